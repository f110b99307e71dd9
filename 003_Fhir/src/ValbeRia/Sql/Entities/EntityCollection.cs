#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

#endregion

namespace ValbeRia.Entities
{
    /// <summary>
    /// Auflistung von Entitäten.
    /// </summary>
    /// <typeparam name="T">Typ der Entität.</typeparam>
    public abstract class EntityCollection<T> : ObservableCollection<T> where T : Entity
    {
        #region Properties

        /// <summary>
        /// Status, ob alle Eigenschaften in der Entität angekreuzt sind.
        /// </summary>
        /// <value><see langword="true"/> wenn alle Elemente angekreuzt sind, <see langword="false"/> wenn alle Elemente nicht angekreuzt sind oder <see langword="null"/> um anzuzeigen, dass nicht alle angekreuzt sind.</value>
        public bool? CheckedState => this.GetCheckedState();

        /// <summary>
        /// Sichtbarkeitsstatus
        /// </summary>
        /// <value><see langword="true" />, wenn alle Elemente sichtbar sind, <see langword="false" />, wenn alle Elemente unsichtbar sind oder <see langword="null" />, um anzuzeigen, dass einige angekreuzt sind nicht angekreuzt.</value>
        public bool? VisibleState => this.GetVisibleState();

        /// <summary>
        /// Erweiterungsstatus.
        /// </summary>
        /// <value><see langword="true" />, wenn alle Eigenschaften erweitert sind , <see langword="false" />, wenn alle Eigenschaften nicht erweitert sind, oder <see langword="null" />, um anzuzeigen, dass einige Eigenschaften sind nicht erweitert.</value>
        public bool? ExpandedState => this.GetExpandedState();

        #endregion

        #region Constructor

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="EntityCollection{T}"/> Klasse.
        /// </summary>
        protected EntityCollection()
        {
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="EntityCollection{T}"/> Klasse mit den Elementen.
        /// </summary>
        protected EntityCollection(IEnumerable<T> items) : base(items ?? new T[0])
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Fügt alle Eigenschaften in der Entitätenauflistung in eine flache Entitäten neben einander ein.
        /// </summary>
        /// <param name="childSelector">Auswahl für untergeordnete Entitätenauflistung.</param>
        public T[] FlattenHierarchy(Func<T, EntityCollection<T>> childSelector)
        {
            // Depth-first pre-order: each entity comes before its children, and its whole subtree
            // comes before its next sibling. For example, A with children A1 and A2, then B, gives
            // A, A1, A2, B.
            var entities = new List<T>();
            Populate(this);

            return entities.ToArray();

            // Recursion depth equals tree depth. An entity reachable from two parents is added
            // once per occurrence.
            void Populate(EntityCollection<T> tree)
            {
                foreach (var entity in tree)
                {
                    entities.Add(entity);
                    // childSelector must return a collection for every entity, an empty one for
                    // leaves. A null would fail in the foreach.
                    Populate(childSelector(entity));
                }
            }
        }

        #endregion
    }
}
