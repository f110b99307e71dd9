using GalsavanFramework;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace ValbeRia.Data
{
    /// <summary>
    /// Wrapper auflisting von Objekten mit Änderungsbenachrichtigung.
    /// </summary>
    /// <typeparam name="T">Typ der Objekte.</typeparam>
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class ObjectWrapperCollection<T> : ObservableCollection<ObjectWrapper<T>>
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ObjectWrapperCollection{T}"/> Klasse.
        /// </summary>
        public ObjectWrapperCollection()
        {
        }

        /// <summary>
        /// Gibt die Werte zurück in den Wrappern gebunden sind.
        /// </summary>
        /// <returns>Wert.</returns>
        public T[] GetValues()
        {
            // Returns a new array in collection order. Later changes to the collection or to a
            // wrapper's Value do not alter an array already returned.
            return this.Select(obj => obj.Value).ToArray();
        }
    }
}
