/*
 * Gives every database entity an integer primary key named Id, marked with [Key]; GetIds lazily
 * projects a sequence of entities onto those keys.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace ValbeRia.Sql
{
    /// <summary>
    /// Basis der Datenbank-Entitäten (Entity Framework).
    /// </summary>
    public abstract class SqlEntity
    {
        [Key]
        public int Id { get; set; }
    }

    public static class SqlEntityExtensions
    {
        public static IEnumerable<int> GetIds<T>(this IEnumerable<T> entities) where T : SqlEntity => entities.Select(entity => entity.Id);
    }
}
