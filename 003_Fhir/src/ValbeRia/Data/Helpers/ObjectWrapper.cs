using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;
using GalsavanFramework.UI.Data;

namespace ValbeRia.Data
{
    /// <summary>
    /// Wrapper für Objekte mit Änderungsbenachrichtigung.
    /// </summary>
    /// <typeparam name="T">Typ des Objektes.</typeparam>
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public class ObjectWrapper<T> : ObservableObject
    {
        #region Fields

        /// <summary>
        /// Backing field for Value. Assign through the property so the change goes through Set.
        /// </summary>
        private T _Value;

        #endregion

        #region Properties

        /// <summary>
        /// Ruft den aktuellen Wert ab oder weist ihn zu.
        /// </summary>
        public T Value
        {
            get => this._Value;
            set => this.Set(ref this._Value, value);
        }

        #endregion

        #region Debug Properties

        /// <summary>
        /// Only strings are wrapped in QuotedString. Every other value, including null, is passed
        /// to the display format unchanged.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ObjectWrapper<T>>("Value = {0}", new object[] { this.Value is string text ? (object) new QuotedString(text) : this.Value });

        #endregion

        #region Constructor

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ObjectWrapper{T}"/> Klasse.
        /// </summary>
        public ObjectWrapper()
        {
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ObjectWrapper{T}"/> Klasse.
        /// </summary>
        /// <param name="value">Wert.</param>
        public ObjectWrapper(T value) : this()
        {
            // Goes through the property rather than the field, so the initial value also passes
            // through Set.
            Value = value;
        }

        #endregion
    }
}
