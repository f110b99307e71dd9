// Stands in for EntityFramework6.Npgsql (not served by NuGet): own code over Npgsql.
// PostgreSQL SQL from EF6 command trees (query, insert, update, delete).
//
// Every relational node becomes a SELECT (class Sel). A node is merged into the SELECT of its
// input when SQL's clause order allows it (WHERE before GROUP BY before ORDER BY before
// LIMIT/OFFSET); otherwise the input is wrapped as a derived table. A Shape tells, for each
// (nested) member of a row, the SQL expression that yields it; binding variables map to shapes.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Npgsql
{
    internal sealed class SqlGenerator
    {
        private readonly NpgsqlParameterCollection parameters; // null: constants are written inline
        private readonly Dictionary<string, Shape> variables = new Dictionary<string, Shape>();
        private readonly HashSet<string> aliases = new HashSet<string>();
        private bool constantsAsParameters;

        /// <param name="parameters">where the constants of insert/update/delete trees go; null to inline them</param>
        public SqlGenerator(NpgsqlParameterCollection parameters) => this.parameters = parameters;

        public string Generate(DbCommandTree tree)
        {
            if (tree is DbQueryCommandTree query)
                return Emit(Relation(query.Query, "Query"), out _);
            if (tree is DbModificationCommandTree modification)
                return Modification(modification);
            throw new NotSupportedException("Command tree " + tree.CommandTreeKind);
        }

        private sealed class Shape
        {
            public readonly string Sql; // a leaf's expression
            public readonly List<KeyValuePair<string, Shape>> Members; // a row's members

            public Shape(string sql) => Sql = sql;
            public Shape(IEnumerable<KeyValuePair<string, Shape>> members) => Members = members.ToList();

            public Shape this[string name] => Members.First(m => m.Key == name).Value;

            public IEnumerable<string> Leaves() => Members == null ? new[] { Sql } : Members.SelectMany(m => m.Value.Leaves());

            public Shape Map(Func<string, string> leaf)
                => Members == null ? new Shape(leaf(Sql)) : new Shape(Members.Select(m => Member(m.Key, m.Value.Map(leaf))));
        }

        private sealed class Sel
        {
            public string From; // null: no FROM (one row)
            public Shape Row;   // the element, in expressions valid inside this SELECT
            public string Where, OrderBy, Limit, Offset;
            public List<string> GroupBy; // not null: grouped (maybe without keys)
            public bool Distinct, Projected, IsJoin;

            public bool Plain => Where == null && OrderBy == null && Limit == null && Offset == null
                                 && GroupBy == null && !Distinct && !Projected && From != null;
        }

        private static KeyValuePair<string, Shape> Member(string name, Shape shape) => new KeyValuePair<string, Shape>(name, shape);

        private sealed class Scope : IDisposable
        {
            private readonly Action restore;
            public Scope(Action restore) => this.restore = restore;
            public void Dispose() => restore();
        }

        private IDisposable Bind(string name, Shape shape)
        {
            var had = variables.TryGetValue(name, out var old);
            variables[name] = shape;
            return new Scope(() => { if (had) variables[name] = old; else variables.Remove(name); });
        }

        // ---------------------------------------------------------------- relational nodes

        private Sel Relation(DbExpression e, string hint)
        {
            switch (e)
            {
                case DbScanExpression scan:
                {
                    var alias = Alias(hint);
                    return new Sel
                    {
                        From = Table(scan.Target) + " AS " + Quote(alias),
                        Row = new Shape(Properties(scan.Target).Select(p => Member(p.Name, new Shape(Quote(alias) + "." + Quote(p.Name)))))
                    };
                }
                case DbFilterExpression filter:
                {
                    var s = Input(filter.Input, x => x.GroupBy == null && !x.Distinct && x.Limit == null && x.Offset == null);
                    using (Bind(filter.Input.VariableName, s.Row))
                    {
                        var predicate = Scalar(filter.Predicate);
                        s.Where = s.Where == null ? predicate : s.Where + " AND " + predicate;
                    }
                    return s;
                }
                case DbProjectExpression project:
                {
                    var s = Input(project.Input, x => !x.Distinct);
                    using (Bind(project.Input.VariableName, s.Row))
                        s.Row = Value(project.Projection);
                    s.Projected = true;
                    return s;
                }
                case DbSortExpression sort:
                {
                    var s = Input(sort.Input, x => x.Limit == null && x.Offset == null && !x.Distinct);
                    using (Bind(sort.Input.VariableName, s.Row))
                        s.OrderBy = OrderBy(sort.SortOrder);
                    return s;
                }
                case DbSkipExpression skip:
                {
                    var s = Input(skip.Input, x => x.Limit == null && x.Offset == null && !x.Distinct);
                    using (Bind(skip.Input.VariableName, s.Row))
                        s.OrderBy = OrderBy(skip.SortOrder);
                    s.Offset = Scalar(skip.Count);
                    return s;
                }
                case DbLimitExpression limit:
                {
                    var s = Relation(limit.Argument, hint);
                    if (s.Limit != null)
                        s = Wrap(s, hint);
                    s.Limit = Scalar(limit.Limit);
                    return s;
                }
                case DbDistinctExpression distinct:
                {
                    var s = Relation(distinct.Argument, hint);
                    if (s.Limit != null || s.Offset != null || s.OrderBy != null)
                        s = Wrap(s, hint);
                    s.Distinct = true;
                    return s;
                }
                case DbGroupByExpression group:
                    return GroupBy(group);
                case DbJoinExpression join:
                {
                    var left = FromItem(join.Left, false);
                    var right = FromItem(join.Right, true);
                    var kind = join.ExpressionKind == DbExpressionKind.InnerJoin ? " INNER JOIN "
                        : join.ExpressionKind == DbExpressionKind.LeftOuterJoin ? " LEFT OUTER JOIN " : " FULL OUTER JOIN ";
                    using (Bind(join.Left.VariableName, left.Row))
                    using (Bind(join.Right.VariableName, right.Row))
                        return Joined(left.From + kind + right.From + " ON " + Scalar(join.JoinCondition),
                            Member(join.Left.VariableName, left.Row), Member(join.Right.VariableName, right.Row));
                }
                case DbCrossJoinExpression cross:
                {
                    var inputs = cross.Inputs.Select((b, i) => FromItem(b, i > 0)).ToList();
                    return Joined(string.Join(" CROSS JOIN ", inputs.Select(i => i.From)),
                        cross.Inputs.Select((b, i) => Member(b.VariableName, inputs[i].Row)).ToArray());
                }
                case DbApplyExpression apply:
                {
                    var left = FromItem(apply.Input, false);
                    using (Bind(apply.Input.VariableName, left.Row))
                    {
                        var right = Wrap(Relation(apply.Apply.Expression, apply.Apply.VariableName), apply.Apply.VariableName);
                        var from = apply.ExpressionKind == DbExpressionKind.CrossApply
                            ? left.From + " CROSS JOIN LATERAL " + right.From
                            : left.From + " LEFT OUTER JOIN LATERAL " + right.From + " ON TRUE";
                        return Joined(from, Member(apply.Input.VariableName, left.Row), Member(apply.Apply.VariableName, right.Row));
                    }
                }
                case DbUnionAllExpression _:
                case DbIntersectExpression _:
                case DbExceptExpression _:
                {
                    var binary = (DbBinaryExpression)e;
                    var op = e is DbUnionAllExpression ? " UNION ALL " : e is DbIntersectExpression ? " INTERSECT " : " EXCEPT ";
                    var left = Emit(Relation(binary.Left, hint), out var shape);
                    var right = Emit(Relation(binary.Right, hint), out _);
                    return Derived("(" + left + ")" + op + "(" + right + ")", shape, hint);
                }
                case DbNewInstanceExpression rows when rows.ResultType.EdmType is CollectionType:
                {
                    // A literal collection: one row without FROM, or a UNION ALL of such rows.
                    if (rows.Arguments.Count == 1)
                        return new Sel { Row = Value(rows.Arguments[0]), Projected = true };
                    if (rows.Arguments.Count == 0)
                        throw new NotSupportedException("An empty literal collection");
                    Shape shape = null;
                    var selects = rows.Arguments.Select(a => "(" + Emit(new Sel { Row = Value(a) }, out shape) + ")").ToList();
                    return Derived(string.Join(" UNION ALL ", selects), shape, hint);
                }
                default:
                    throw new NotSupportedException("Relational expression " + e.ExpressionKind);
            }
        }

        private Sel GroupBy(DbGroupByExpression group)
        {
            var s = Relation(group.Input.Expression, group.Input.VariableName);
            if (s.GroupBy != null || s.Distinct || s.Limit != null || s.Offset != null)
                s = Wrap(s, group.Input.VariableName);
            s.OrderBy = null;
            var members = ((RowType)((CollectionType)group.ResultType.EdmType).TypeUsage.EdmType).Properties;
            using (Bind(group.Input.VariableName, s.Row))
            using (Bind(group.Input.GroupVariableName, s.Row))
            {
                var keys = group.Keys.Select(Key).ToList();
                var values = keys.Concat(group.Aggregates.Select(Aggregate)).ToList();
                s.GroupBy = keys;
                s.Row = new Shape(members.Select((m, i) => Member(m.Name, new Shape(values[i]))));
            }
            s.Projected = true;
            return s;
        }

        private string Aggregate(DbAggregate aggregate)
        {
            if (!(aggregate is DbFunctionAggregate function))
                throw new NotSupportedException("Aggregate " + aggregate.GetType().Name);
            string name;
            switch (function.Function.Name)
            {
                case "Count":
                case "BigCount": name = "COUNT"; break;
                case "Max":
                case "Min":
                case "Sum":
                case "Avg": name = function.Function.Name.ToUpperInvariant(); break;
                default: throw new NotSupportedException("Aggregate function " + function.Function.Name);
            }
            var arguments = string.Join(", ", function.Arguments.Select(Scalar));
            // PostgreSQL widens COUNT/SUM/AVG: cast back to the type EF reads.
            return "CAST(" + name + "(" + (function.Distinct ? "DISTINCT " : "") + arguments + ") AS " + TypeName(aggregate.ResultType) + ")";
        }

        private Sel Input(DbExpressionBinding binding, Func<Sel, bool> canMerge)
        {
            var s = Relation(binding.Expression, binding.VariableName);
            return canMerge(s) ? s : Wrap(s, binding.VariableName);
        }

        /// <summary>An input of a join: a plain table or join is used as it is, anything else as a derived table.</summary>
        private Sel FromItem(DbExpressionBinding binding, bool right)
        {
            var s = Relation(binding.Expression, binding.VariableName);
            if (!s.Plain)
                return Wrap(s, binding.VariableName);
            if (right && s.IsJoin)
                s.From = "(" + s.From + ")";
            return s;
        }

        private static Sel Joined(string from, params KeyValuePair<string, Shape>[] members)
            => new Sel { From = from, Row = new Shape(members), IsJoin = true };

        private Sel Wrap(Sel s, string hint) => Derived(Emit(s, out var shape), shape, hint);

        private Sel Derived(string sql, Shape columns, string hint)
        {
            var alias = Alias(hint);
            return new Sel { From = "(" + sql + ") AS " + Quote(alias), Row = columns.Map(c => Quote(alias) + "." + Quote(c)) };
        }

        private string Emit(Sel s, out Shape columns)
        {
            var list = new List<string>();
            columns = Flatten(s.Row, "C", list, new HashSet<string>());
            var sql = new StringBuilder("SELECT ");
            if (s.Distinct)
                sql.Append("DISTINCT ");
            sql.Append(string.Join(", ", list));
            if (s.From != null)
                sql.Append(" FROM ").Append(s.From);
            if (s.Where != null)
                sql.Append(" WHERE ").Append(s.Where);
            if (s.GroupBy != null && s.GroupBy.Count > 0)
                sql.Append(" GROUP BY ").Append(string.Join(", ", s.GroupBy));
            if (s.OrderBy != null)
                sql.Append(" ORDER BY ").Append(s.OrderBy);
            if (s.Limit != null)
                sql.Append(" LIMIT ").Append(s.Limit);
            if (s.Offset != null)
                sql.Append(" OFFSET ").Append(s.Offset);
            return sql.ToString();
        }

        /// <summary>Adds "expr AS name" per leaf; returns the shape with the column names as leaves.</summary>
        private static Shape Flatten(Shape row, string name, List<string> columns, HashSet<string> names)
        {
            if (row.Members != null)
                return new Shape(row.Members.Select(m => Member(m.Key, Flatten(m.Value, m.Key, columns, names))));
            var unique = name;
            for (var i = 1; !names.Add(unique); i++)
                unique = name + i;
            columns.Add(row.Sql + " AS " + Quote(unique));
            return new Shape(unique);
        }

        private string OrderBy(IEnumerable<DbSortClause> keys)
            => string.Join(", ", keys.Select(k => Key(k.Expression) + (k.Ascending ? " ASC" : " DESC")));

        /// <summary>A sort or group key; a bare literal there would be read as a column position, so it gets a cast.</summary>
        private string Key(DbExpression e)
        {
            var sql = Scalar(e);
            var literal = sql == "TRUE" || sql == "FALSE" || sql.StartsWith("'") || sql.StartsWith("(-") || char.IsDigit(sql[0]);
            return literal ? "CAST(" + sql + " AS " + TypeName(e.ResultType) + ")" : sql;
        }

        private string Alias(string hint)
        {
            var alias = hint;
            for (var i = 1; !aliases.Add(alias); i++)
                alias = hint + "_" + i;
            return alias;
        }

        private static IEnumerable<EdmProperty> Properties(EntitySetBase set) => set.ElementType.Members.OfType<EdmProperty>();

        private static string Table(EntitySetBase set)
        {
            var entitySet = (EntitySet)set;
            var table = Quote(entitySet.Table ?? entitySet.Name);
            return entitySet.Schema == null ? table : Quote(entitySet.Schema) + "." + table;
        }

        // ---------------------------------------------------------------- insert, update, delete

        private string Modification(DbModificationCommandTree tree)
        {
            var set = ((DbScanExpression)tree.Target.Expression).Target;
            var table = Table(set);
            var row = new Shape(Properties(set).Select(p => Member(p.Name, new Shape(Quote(p.Name)))));
            constantsAsParameters = parameters != null;
            using (Bind(tree.Target.VariableName, row))
            {
                switch (tree)
                {
                    case DbInsertCommandTree insert:
                    {
                        var clauses = insert.SetClauses.Cast<DbSetClause>().ToList();
                        var sql = clauses.Count == 0
                            ? "INSERT INTO " + table + " DEFAULT VALUES"
                            : "INSERT INTO " + table + " (" + string.Join(", ", clauses.Select(c => Scalar(c.Property)))
                              + ") VALUES (" + string.Join(", ", clauses.Select(c => Scalar(c.Value))) + ")";
                        return sql + Returning(insert.Returning);
                    }
                    case DbUpdateCommandTree update:
                    {
                        var sets = update.SetClauses.Cast<DbSetClause>().Select(c => Scalar(c.Property) + " = " + Scalar(c.Value)).ToList();
                        if (sets.Count == 0)
                        {
                            var key = Quote(set.ElementType.KeyMembers[0].Name);
                            sets.Add(key + " = " + key);
                        }
                        return "UPDATE " + table + " SET " + string.Join(", ", sets) + " WHERE " + Scalar(update.Predicate) + Returning(update.Returning);
                    }
                    case DbDeleteCommandTree delete:
                        return "DELETE FROM " + table + " WHERE " + Scalar(delete.Predicate);
                    default:
                        throw new NotSupportedException("Command tree " + tree.CommandTreeKind);
                }
            }
        }

        private string Returning(DbExpression returning)
        {
            if (returning == null)
                return "";
            var columns = new List<string>();
            Flatten(Value(returning), "C", columns, new HashSet<string>());
            return " RETURNING " + string.Join(", ", columns);
        }

        // ---------------------------------------------------------------- values

        /// <summary>The shape of a value: variables and their members stay structured, all else is a leaf.</summary>
        private Shape Value(DbExpression e)
        {
            switch (e)
            {
                case DbVariableReferenceExpression variable:
                    return variables[variable.VariableName];
                case DbPropertyExpression property:
                    var instance = Value(property.Instance);
                    if (instance.Members == null)
                        throw new NotSupportedException("Property of a scalar value: " + property.Property.Name);
                    return instance[property.Property.Name];
                case DbNewInstanceExpression instanceOf when instanceOf.ResultType.EdmType is StructuralType type:
                    return new Shape(type.Members.OfType<EdmProperty>().Select((p, i) => Member(p.Name, Value(instanceOf.Arguments[i]))));
                default:
                    return new Shape(Scalar(e));
            }
        }

        private string Scalar(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Constant:
                    return Constant((DbConstantExpression)e);
                case DbExpressionKind.Null:
                    return "CAST(NULL AS " + TypeName(e.ResultType) + ")";
                case DbExpressionKind.ParameterReference:
                    return "@" + ((DbParameterReferenceExpression)e).ParameterName;
                case DbExpressionKind.VariableReference:
                case DbExpressionKind.Property:
                    return Value(e).Sql ?? throw new NotSupportedException("A row where a scalar value is expected");
                case DbExpressionKind.Equals: return Binary(e, " = ");
                case DbExpressionKind.NotEquals: return Binary(e, " <> ");
                case DbExpressionKind.LessThan: return Binary(e, " < ");
                case DbExpressionKind.LessThanOrEquals: return Binary(e, " <= ");
                case DbExpressionKind.GreaterThan: return Binary(e, " > ");
                case DbExpressionKind.GreaterThanOrEquals: return Binary(e, " >= ");
                case DbExpressionKind.And: return Binary(e, " AND ");
                case DbExpressionKind.Or: return Binary(e, " OR ");
                case DbExpressionKind.Plus: return Binary(e, " + ");
                case DbExpressionKind.Minus: return Binary(e, " - ");
                case DbExpressionKind.Multiply: return Binary(e, " * ");
                case DbExpressionKind.Divide: return Binary(e, " / ");
                case DbExpressionKind.Modulo: return Binary(e, " % ");
                case DbExpressionKind.UnaryMinus:
                    return "(- " + Scalar(((DbArithmeticExpression)e).Arguments[0]) + ")";
                case DbExpressionKind.Not:
                    return "(NOT " + Scalar(((DbNotExpression)e).Argument) + ")";
                case DbExpressionKind.IsNull:
                    // A row (an entity from an outer join) is null when all its columns are.
                    var leaves = Value(((DbIsNullExpression)e).Argument).Leaves();
                    return "(" + string.Join(" AND ", leaves.Select(l => l + " IS NULL")) + ")";
                case DbExpressionKind.Case:
                    var c = (DbCaseExpression)e;
                    var whens = c.When.Select((w, i) => " WHEN " + Scalar(w) + " THEN " + Scalar(c.Then[i]));
                    return "(CASE" + string.Concat(whens) + " ELSE " + Scalar(c.Else) + " END)";
                case DbExpressionKind.Cast:
                    return "CAST(" + Scalar(((DbCastExpression)e).Argument) + " AS " + TypeName(e.ResultType) + ")";
                case DbExpressionKind.Like:
                    var like = (DbLikeExpression)e;
                    var escape = like.Escape is DbNullExpression ? "" : " ESCAPE " + Scalar(like.Escape);
                    return "(" + Scalar(like.Argument) + " LIKE " + Scalar(like.Pattern) + escape + ")";
                case DbExpressionKind.In:
                    var @in = (DbInExpression)e;
                    return @in.List.Count == 0 ? "FALSE" : "(" + Scalar(@in.Item) + " IN (" + string.Join(", ", @in.List.Select(Scalar)) + "))";
                case DbExpressionKind.Function:
                    return Function((DbFunctionExpression)e);
                case DbExpressionKind.IsEmpty:
                    return "(NOT EXISTS (" + Emit(Relation(((DbIsEmptyExpression)e).Argument, "Exists"), out _) + "))";
                case DbExpressionKind.Element:
                    return "(" + Emit(Relation(((DbElementExpression)e).Argument, "Element"), out _) + ")";
                default:
                    throw new NotSupportedException("Expression " + e.ExpressionKind);
            }
        }

        private string Binary(DbExpression e, string op)
        {
            var binary = e as DbBinaryExpression;
            var left = binary?.Left ?? ((DbArithmeticExpression)e).Arguments[0];
            var right = binary?.Right ?? ((DbArithmeticExpression)e).Arguments[1];
            return "(" + Scalar(left) + op + Scalar(right) + ")";
        }

        private string Constant(DbConstantExpression constant)
        {
            if (!constantsAsParameters)
                return Literal(constant.Value);
            var name = "p" + parameters.Count;
            parameters.Add(new NpgsqlParameter(name, NpgsqlServices.DbTypeOf(constant.ResultType)) { Value = constant.Value });
            return "@" + name;
        }

        private string Function(DbFunctionExpression f)
        {
            var a = f.Arguments.Select(Scalar).ToList();
            string Call(string name) => name + "(" + string.Join(", ", a) + ")";
            string Part(string part) => "CAST(floor(date_part('" + part + "', " + a[0] + ")) AS int4)";
            string Add(string unit) => "(" + a[0] + " + " + a[1] + " * INTERVAL '1 " + unit + "')";
            if (f.Function.NamespaceName != "Edm")
                return Call(f.Function.Name);
            switch (f.Function.Name)
            {
                case "Concat": return "(" + a[0] + " || " + a[1] + ")";
                case "Contains": return "(strpos(" + a[0] + ", " + a[1] + ") > 0)";
                case "StartsWith": return "(strpos(" + a[0] + ", " + a[1] + ") = 1)";
                case "EndsWith": return "(right(" + a[0] + ", length(" + a[1] + ")) = " + a[1] + ")";
                case "IndexOf": return "strpos(" + a[1] + ", " + a[0] + ")";
                case "Length": return Call("char_length");
                case "Substring": return Call("substr");
                case "ToLower": return Call("lower");
                case "ToUpper": return Call("upper");
                case "Trim": return Call("btrim");
                case "LTrim": return Call("ltrim");
                case "RTrim": return Call("rtrim");
                case "Replace": return Call("replace");
                case "Left": return Call("left");
                case "Right": return Call("right");
                case "Reverse": return Call("reverse");
                case "Year": return Part("year");
                case "Month": return Part("month");
                case "Day": return Part("day");
                case "Hour": return Part("hour");
                case "Minute": return Part("minute");
                case "Second": return Part("second");
                case "CurrentDateTime": return "LOCALTIMESTAMP";
                case "CurrentUtcDateTime": return "(now() AT TIME ZONE 'UTC')";
                case "CurrentDateTimeOffset": return "now()";
                case "TruncateTime": return "date_trunc('day', " + a[0] + ")";
                case "AddYears": return Add("year");
                case "AddMonths": return Add("month");
                case "AddDays": return Add("day");
                case "AddHours": return Add("hour");
                case "AddMinutes": return Add("minute");
                case "AddSeconds": return Add("second");
                case "AddMilliseconds": return Add("millisecond");
                case "Abs": return Call("abs");
                case "Ceiling": return Call("ceil");
                case "Floor": return Call("floor");
                case "Round": return Call("round");
                case "Truncate": return Call("trunc");
                case "Power": return Call("power");
                case "NewGuid": return "gen_random_uuid()";
                case "BitwiseAnd": return "(" + a[0] + " & " + a[1] + ")";
                case "BitwiseOr": return "(" + a[0] + " | " + a[1] + ")";
                case "BitwiseXor": return "(" + a[0] + " # " + a[1] + ")";
                case "BitwiseNot": return "(~ " + a[0] + ")";
                default: throw new NotSupportedException("Function Edm." + f.Function.Name);
            }
        }

        private static string TypeName(TypeUsage type)
            => NpgsqlProviderManifest.StoreTypeName(((PrimitiveType)type.EdmType).PrimitiveTypeKind);

        internal static string Quote(string identifier) => "\"" + identifier.Replace("\"", "\"\"") + "\"";

        /// <summary>A PostgreSQL literal of the value's own type.</summary>
        internal static string Literal(object value)
        {
            var inv = CultureInfo.InvariantCulture;
            switch (value)
            {
                case null: return "NULL";
                case Enum e: return Literal(Convert.ChangeType(e, Enum.GetUnderlyingType(e.GetType()), inv));
                case bool b: return b ? "TRUE" : "FALSE";
                case string s: return "'" + s.Replace("'", "''") + "'";
                case int i: return i < 0 ? "(" + i.ToString(inv) + ")" : i.ToString(inv);
                case long l: return "CAST(" + l.ToString(inv) + " AS int8)";
                case short _:
                case byte _:
                case sbyte _: return "CAST(" + Convert.ToString(value, inv) + " AS int2)";
                case decimal d: return "CAST(" + d.ToString(inv) + " AS numeric)";
                case double d: return "CAST('" + d.ToString("R", inv) + "' AS float8)";
                case float f: return "CAST('" + f.ToString("R", inv) + "' AS float4)";
                case Guid g: return "CAST('" + g.ToString("D") + "' AS uuid)";
                case DateTime d: return "CAST('" + d.ToString("yyyy-MM-dd HH:mm:ss.ffffff", inv) + "' AS timestamp)";
                case DateTimeOffset d: return "CAST('" + d.ToString("yyyy-MM-dd HH:mm:ss.ffffffzzz", inv) + "' AS timestamptz)";
                case TimeSpan t: return "CAST('" + (t.Ticks / 10).ToString(inv) + " microseconds' AS interval)";
                case byte[] bytes: return "CAST('\\x" + BitConverter.ToString(bytes).Replace("-", "") + "' AS bytea)";
                default: throw new NotSupportedException("Literal of type " + value.GetType());
            }
        }
    }
}
