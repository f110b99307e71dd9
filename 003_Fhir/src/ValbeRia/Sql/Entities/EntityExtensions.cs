#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GalsavanFramework.Extensions;

#endregion

namespace ValbeRia.Entities
{
    /// <summary>
    /// Hilfsklasse für Entitäten.
    /// </summary>
    public static class EntityExtensions
    {
        #region Public Methods

        /// <summary>
        /// Gibt alle im Auflistung enthaltenen IDs zurück.
        /// </summary>
        /// <typeparam name="T">Typ der Entität.</typeparam>
        /// <param name="entities">Auflistung der Entitäten.</param>
        /// <returns>Auflistung der IDs.</returns>
        public static IEnumerable<int> GetIds<T>(this IEnumerable<T> entities) where T : Entity
        {
            // Lazy: the ids are read from the entities only when the result is enumerated.
            return entities.Select(entity => entity.Id);
        }

        /// <summary>
        /// Gibt die Entität mit der angegebenen ID zurück.
        /// </summary>
        /// <typeparam name="T">Typ der Entität.</typeparam>
        /// <param name="entities">Auflistung der Entitäten.</param>
        /// <param name="id">ID der Entität.</param>
        /// <returns>Entität oder <see langword="null"/>.</returns>
        public static T FindById<T>(this IEnumerable<T> entities, Int32 id) where T : Entity
        {
            // If several entities share the id, the first in enumeration order wins.
            return entities.FirstOrDefault(entity => entity.Id == id);
        }

        /// <summary>
        /// Gibt die Entität mit der angegebenen ID zurück. Der untergeordnete Hierarchiebaum wird dabei durchsucht.
        /// </summary>
        /// <typeparam name="T">Typ der Entität.</typeparam>
        /// <param name="entities">Auflistung der Entitäten.</param>
        /// <param name="id">ID der Entität.</param>
        /// <param name="childSelector">Methode für die Auswahl des untergeordneten Objektes.</param>
        /// <returns>Entität oder <see langword="null"/>.</returns>
        public static T FindByIdTree<T>(this IEnumerable<T> entities, Int32 id, Func<T, EntityCollection<T>> childSelector) where T : Entity
        {
            // The whole current level is checked before any subtree. A match at this level
            // therefore wins over a deeper entity with the same id.
            var match = entities.FindById(id);
            if (!ReferenceEquals(match, null))
                return match;

            // This enumerates entities a second time, so a lazily computed source is evaluated
            // again here. Subtrees are then searched in order: the first entity's full subtree is
            // searched before the next entity is visited.
            foreach (var entity in entities)
            {
                var collection = childSelector(entity);

                // childSelector must return a collection for every entity, empty for leaves.
                var subMatch = collection.FindByIdTree(id, childSelector);
                if (!ReferenceEquals(subMatch, null))
                    return subMatch;
            }

            return null;
        }

        /// <summary>
        /// Gibt alle Entitäten mit der angegebenen ID zurück.
        /// </summary>
        /// <typeparam name="T">Typ der Entität.</typeparam>
        /// <param name="entities">Auflistung der Entitäten.</param>
        /// <param name="ids">Auflistung der IDs der Entitäten.</param>
        /// <returns>Entität oder <see langword="null"/>.</returns>
        public static IEnumerable<T> FindByIds<T>(this IEnumerable<T> entities, IEnumerable<Int32> ids) where T : Entity
        {
            // ids are materialized once here, so they are enumerated a single time even though the
            // result is filtered lazily.
            var idArray = ids.ToArray();

            // The result follows the order of entities, not of ids. Duplicate ids do not duplicate
            // results. Each Contains is a linear scan of idArray.
            return entities.Where(entity => idArray.Contains(entity.Id));
        }

        /// <summary>
        /// Gibt alle Entitäten zurück die in der angegeben Auflistung vorhanden sind.
        /// </summary>
        /// <typeparam name="TEntity">Basis Typ der Entität.</typeparam>
        /// <typeparam name="TSql">SQL Entität.</typeparam>
        /// <param name="entities">Auflistung der Entitäten.</param>
        /// <param name="matchingEntities">Übereinstimmende Entitäten zur entnehmen der IDs.</param>
        /// <returns>Auflistung der Entitäten.</returns>
        public static IEnumerable<TEntity> FindMatching<TEntity, TSql>(this IEnumerable<TEntity> entities, IEnumerable<TSql> matchingEntities) where TEntity : Entity where TSql : Sql.SqlEntity
        {
            // Matching is by Id only, so entities of different types match whenever their ids are
            // equal.
            var ids = Sql.SqlEntityExtensions.GetIds(matchingEntities);
            return entities.FindByIds(ids);
        }

        /// <summary>
        /// Gibt alle Entitäten zurück die in der angegeben Auflistung vorhanden sind.
        /// </summary>
        /// <typeparam name="T">Typ der Entität.</typeparam>
        /// <param name="entities">Auflistung der Entitäten.</param>
        /// <param name="matchingEntities">Übereinstimmende Entitäten zur entnehmen der IDs.</param>
        /// <returns>Auflistung der Entitäten.</returns>
        public static IEnumerable<T> FindMatching<T>(this IEnumerable<T> entities, IEnumerable<T> matchingEntities) where T : Entity
        {
            // Matching is by Id only, not by reference. An equal-Id copy counts as a match.
            var ids = GetIds(matchingEntities);
            return entities.FindByIds(ids);
        }

        /// <summary>
        /// Gibt den Status, ob alle Eigenschaften in der Entität angekreuzt sind.
        /// </summary>
        /// <typeparam name="T">Typ der Entität.</typeparam>
        /// <param name="entities">Auflistung der Entitäten.</param>
        /// <returns>Status der Eigenschaft <see cref="Entity.IsChecked"/>. Sind nicht alle Eigenschaften identisch wird <see langword="null"/> zurückgegeben.</returns>
        public static bool? GetCheckedState<T>(this IEnumerable<T> entities) where T : Entity
        {
            // Mixed values yield null, as the summary states.
            return entities.Select(itm => itm.IsChecked).ToIndeterminate();
        }

        /// <summary>
        /// Gibt den Sichtbarkeitsstatus aller Entitäten zurück.
        /// </summary>
        /// <typeparam name="T">Typ der Entität.</typeparam>
        /// <param name="entities">Auflistung der Entitäten.</param>
        /// <returns>Status der Eigenschaft <see cref="Entity.IsVisible"/>. Sind nicht alle Eigenschaften identisch wird <see langword="null"/> zurückgegeben.</returns>
        public static bool? GetVisibleState<T>(this IEnumerable<T> entities) where T : Entity
        {
            return entities.Select(itm => itm.IsVisible).ToIndeterminate();
        }

        /// <summary>
        /// Gibt den Erweiterungsstatus aller Eigenschaften in der Entität zurück.
        /// </summary>
        /// <typeparam name="T">Typ der Entität.</typeparam>
        /// <param name="entities">Auflistung der Entitäten.</param>
        /// <returns>Status der Eigenschaft <see cref="Entity.IsExpanded"/>. Sind nicht alle Eigenschaften identisch wird <see langword="null"/> zurückgegeben.</returns>
        public static bool? GetExpandedState<T>(this IEnumerable<T> entities) where T : Entity
        {
            return entities.Select(itm => itm.IsExpanded).ToIndeterminate();
        }

        /// <summary>
        /// Aktualisiert den Ankreuzstatus der Entitäten.
        /// </summary>
        /// <typeparam name="T">Typ der Entität.</typeparam>
        /// <param name="entities">Auflistung der Entitäten.</param>
        /// <param name="isChecked">Wert vom Ankreuzstatus zugewiesen wird.</param>
        public static void SetChecked<T>(this IEnumerable<T> entities, Boolean isChecked) where T : Entity
        {
            // Each entity is assigned on its own, so any reaction to a change fires once per
            // entity.
            foreach (var entity in entities)
            {
                entity.IsChecked = isChecked;
            }
        }

        /// <summary>
        /// Aktualisiert den Sichtbarkeitsstatus der Entitäten.
        /// </summary>
        /// <typeparam name="T">Typ der Entität.</typeparam>
        /// <param name="entities">Auflistung der Entitäten.</param>
        /// <param name="isVisible">Wert vom Sichtbarkeitsstatus zugewiesen wird.</param>
        public static void SetVisible<T>(this IEnumerable<T> entities, Boolean isVisible) where T : Entity
        {
            foreach (var entity in entities)
            {
                entity.IsVisible = isVisible;
            }
        }

        /// <summary>
        /// Aktualisiert den Erweiterungsstatus der Eigenschaft in der Entität.
        /// </summary>
        /// <typeparam name="T">Typ der Entität.</typeparam>
        /// <param name="entities">Auflistung der Entitäten.</param>
        /// <param name="isExpanded">Wert vom <see cref="Entity.IsExpanded"/> Status zugewiesen wird.</param>
        public static void SetExpanded<T>(this IEnumerable<T> entities, Boolean isExpanded) where T : Entity
        {
            foreach (var entity in entities)
            {
                entity.IsExpanded = isExpanded;
            }
        }

        /// <summary>
        /// Gibt die Entitäten zurück in dennen <see cref="Entity.IsChecked"/> dem bestimmten Ankreuzen Status entspricht.
        /// </summary>
        /// <typeparam name="T">Typ der Eigenschaft.</typeparam>
        /// <param name="entities">Auflistung der Entitäten.</param>
        /// <param name="isChecked">Ankreuz-Status der zurückgegeben werden soll.</param>
        /// <returns>Entität mit dem angegebenen Ankreuz-Status.</returns>
        public static IEnumerable<T> SelectChecked<T>(this IEnumerable<T> entities, Boolean isChecked) where T : Entity
        {
            // Lazy filter. The flag is evaluated at enumeration time, so changing IsChecked while
            // enumerating affects which later items qualify.
            return entities.Where(itm => itm.IsChecked == isChecked);
        }

        /// <summary>
        /// Gibt die Entitäten zurück in dennen <see cref="Entity.IsVisible"/> dem angegebenen Sichtbarkeitsstatus entspricht.
        /// </summary>
        /// <typeparam name="T">Typ der Eigenschaft.</typeparam>
        /// <param name="entities">Auflistung der Entitäten.</param>
        /// <param name="isVisible">Sichtbarkeits-Status der zurückgegeben werden soll.</param>
        /// <returns>Entität mit dem angegebenen Sichtbarkeits-Status.</returns>
        public static IEnumerable<T> SelectVisible<T>(this IEnumerable<T> entities, Boolean isVisible) where T : Entity
        {
            return entities.Where(itm => itm.IsVisible == isVisible);
        }

        /// <summary>
        /// Gibt die Entitäten zurück in dennen <see cref="Entity.IsExpanded"/> dem angegebenen Erweiterungsstatus der Eigenschaften entspricht.
        /// </summary>
        /// <typeparam name="T">Typ der Entität.</typeparam>
        /// <param name="entities">Auflistung der Entitäten.</param>
        /// <param name="isExpanded">Eigenschafts-Erweiterungsstatus der zurückgegeben werden soll.</param>
        /// <returns>Entität mit dem angegebenen Erweiterungsstatus der Eigenschaften.</returns>
        public static IEnumerable<T> SelectExpanded<T>(this IEnumerable<T> entities, Boolean isExpanded) where T : Entity
        {
            return entities.Where(itm => itm.IsExpanded == isExpanded);
        }

        #endregion
    }
}
