// Stands in for EntityFramework6.Npgsql (not served by NuGet): own code over Npgsql.
// The provider manifest: PostgreSQL store types and their mapping to and from EDM primitive types.
using System;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.IO;
using System.Xml;

namespace Npgsql
{
    internal sealed class NpgsqlProviderManifest : DbXmlEnabledProviderManifest
    {
        /// <summary>
        /// This manifest declares fewer store types than the EF6 Npgsql manifest, which also has
        /// types such as date and time.
        /// </summary>
        private const string Manifest = @"<ProviderManifest Namespace='Npgsql' xmlns='http://schemas.microsoft.com/ado/2006/04/edm/providermanifest'>
  <Types>
    <Type Name='bool' PrimitiveTypeKind='Boolean' />
    <Type Name='int2' PrimitiveTypeKind='Int16' />
    <Type Name='int4' PrimitiveTypeKind='Int32' />
    <Type Name='int8' PrimitiveTypeKind='Int64' />
    <Type Name='float4' PrimitiveTypeKind='Single' />
    <Type Name='float8' PrimitiveTypeKind='Double' />
    <Type Name='numeric' PrimitiveTypeKind='Decimal'>
      <FacetDescriptions>
        <Precision Minimum='1' Maximum='1000' DefaultValue='19' Constant='false' />
        <Scale Minimum='0' Maximum='1000' DefaultValue='4' Constant='false' />
      </FacetDescriptions>
    </Type>
    <Type Name='uuid' PrimitiveTypeKind='Guid' />
    <Type Name='text' PrimitiveTypeKind='String'>
      <FacetDescriptions>
        <MaxLength DefaultValue='1073741823' Constant='true' />
        <Unicode DefaultValue='true' Constant='true' />
        <FixedLength DefaultValue='false' Constant='true' />
      </FacetDescriptions>
    </Type>
    <Type Name='varchar' PrimitiveTypeKind='String'>
      <FacetDescriptions>
        <MaxLength Minimum='1' Maximum='10485760' DefaultValue='10485760' Constant='false' />
        <Unicode DefaultValue='true' Constant='true' />
        <FixedLength DefaultValue='false' Constant='true' />
      </FacetDescriptions>
    </Type>
    <Type Name='bpchar' PrimitiveTypeKind='String'>
      <FacetDescriptions>
        <MaxLength Minimum='1' Maximum='10485760' DefaultValue='1' Constant='false' />
        <Unicode DefaultValue='true' Constant='true' />
        <FixedLength DefaultValue='true' Constant='true' />
      </FacetDescriptions>
    </Type>
    <Type Name='bytea' PrimitiveTypeKind='Binary'>
      <FacetDescriptions>
        <MaxLength DefaultValue='2147483647' Constant='true' />
        <FixedLength DefaultValue='false' Constant='true' />
      </FacetDescriptions>
    </Type>
    <Type Name='timestamp' PrimitiveTypeKind='DateTime'>
      <FacetDescriptions><Precision Minimum='0' Maximum='6' DefaultValue='6' Constant='false' /></FacetDescriptions>
    </Type>
    <Type Name='timestamptz' PrimitiveTypeKind='DateTimeOffset'>
      <FacetDescriptions><Precision Minimum='0' Maximum='6' DefaultValue='6' Constant='false' /></FacetDescriptions>
    </Type>
    <Type Name='interval' PrimitiveTypeKind='Time'>
      <FacetDescriptions><Precision Minimum='0' Maximum='6' DefaultValue='6' Constant='false' /></FacetDescriptions>
    </Type>
  </Types>
</ProviderManifest>";

        public NpgsqlProviderManifest(string serverVersion)
            : base(XmlReader.Create(new StringReader(Manifest)))
        {
            ServerVersion = serverVersion;
        }

        public string ServerVersion { get; }

        /// <summary>Lets EF give Contains on a list as DbInExpression (SQL IN) rather than ORs.</summary>
        public override bool SupportsInExpression() => true;

        /// <summary>
        /// This stub throws for every information type, whereas the EF6 Npgsql provider returns its
        /// store schema definition and mapping for those requests.
        /// </summary>
        protected override XmlReader GetDbInformation(string informationType)
            => throw new ProviderIncompatibleException("Npgsql provides no " + informationType);

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var kind = ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind;
            var fixedLength = Facet(edmType, "FixedLength") as bool? == true;
            var precision = Facet(edmType, "Precision") as byte?;
            switch (kind)
            {
                case PrimitiveTypeKind.String:
                    var maxLength = Facet(edmType, "MaxLength") as int?;
                    if (maxLength == null)
                        return TypeUsage.CreateStringTypeUsage(Store("text"), true, false);
                    return TypeUsage.CreateStringTypeUsage(Store(fixedLength ? "bpchar" : "varchar"), true, fixedLength, maxLength.Value);
                case PrimitiveTypeKind.Binary:
                    return TypeUsage.CreateBinaryTypeUsage(Store("bytea"), false);
                case PrimitiveTypeKind.Decimal:
                    var scale = Facet(edmType, "Scale") as byte?;
                    return precision.HasValue && scale.HasValue
                        ? TypeUsage.CreateDecimalTypeUsage(Store("numeric"), precision.Value, scale.Value)
                        : TypeUsage.CreateDecimalTypeUsage(Store("numeric"));
                case PrimitiveTypeKind.DateTime:
                    return TypeUsage.CreateDateTimeTypeUsage(Store("timestamp"), precision);
                case PrimitiveTypeKind.DateTimeOffset:
                    return TypeUsage.CreateDateTimeOffsetTypeUsage(Store("timestamptz"), precision);
                case PrimitiveTypeKind.Time:
                    return TypeUsage.CreateTimeTypeUsage(Store("interval"), precision);
                default:
                    return TypeUsage.CreateDefaultTypeUsage(Store(StoreTypeName(kind)));
            }
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            var edm = PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind);
            var precision = Facet(storeType, "Precision") as byte?;
            switch (storeType.EdmType.Name)
            {
                case "text": return TypeUsage.CreateStringTypeUsage(edm, true, false);
                case "varchar": return TypeUsage.CreateStringTypeUsage(edm, true, false, (int)Facet(storeType, "MaxLength"));
                case "bpchar": return TypeUsage.CreateStringTypeUsage(edm, true, true, (int)Facet(storeType, "MaxLength"));
                case "bytea": return TypeUsage.CreateBinaryTypeUsage(edm, false);
                case "numeric":
                    var scale = Facet(storeType, "Scale") as byte?;
                    return precision.HasValue && scale.HasValue
                        ? TypeUsage.CreateDecimalTypeUsage(edm, precision.Value, scale.Value)
                        : TypeUsage.CreateDecimalTypeUsage(edm);
                case "timestamp": return TypeUsage.CreateDateTimeTypeUsage(edm, precision);
                case "timestamptz": return TypeUsage.CreateDateTimeOffsetTypeUsage(edm, precision);
                case "interval": return TypeUsage.CreateTimeTypeUsage(edm, precision);
                default: return TypeUsage.CreateDefaultTypeUsage(edm);
            }
        }

        /// <summary>The store type name for an EDM primitive kind (strings without length: text).</summary>
        internal static string StoreTypeName(PrimitiveTypeKind kind)
        {
            switch (kind)
            {
                case PrimitiveTypeKind.Boolean: return "bool";
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16: return "int2";
                case PrimitiveTypeKind.Int32: return "int4";
                case PrimitiveTypeKind.Int64: return "int8";
                case PrimitiveTypeKind.Single: return "float4";
                case PrimitiveTypeKind.Double: return "float8";
                case PrimitiveTypeKind.Decimal: return "numeric";
                case PrimitiveTypeKind.Guid: return "uuid";
                case PrimitiveTypeKind.String: return "text";
                case PrimitiveTypeKind.Binary: return "bytea";
                case PrimitiveTypeKind.DateTime: return "timestamp";
                case PrimitiveTypeKind.DateTimeOffset: return "timestamptz";
                case PrimitiveTypeKind.Time: return "interval";
                default: throw new NotSupportedException("No PostgreSQL type for " + kind);
            }
        }

        private PrimitiveType Store(string name) => StoreTypeNameToStorePrimitiveType[name];

        private static object Facet(TypeUsage type, string name)
            => type.Facets.TryGetValue(name, false, out var facet) && !facet.IsUnbounded ? facet.Value : null;
    }
}
