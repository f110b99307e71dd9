#region Using Directives

using System;
using System.Diagnostics;
using System.Linq;
using Newtonsoft.Json;
using GalsavanFramework.Extensions;
using GalsavanFramework.UI.Data;

#endregion

namespace ValbeRia.Entities
{
    /// <summary>
    /// Basis Entität
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public abstract class Entity : ObservableObject
    {
        #region Fields

        private int _Id;
        private Boolean _IsChecked;
        private Boolean _IsVisible;
        /// <summary>
        /// UI state flags. They are excluded from JSON below, so only Id and subclass data travel
        /// with the entity.
        /// </summary>
        private Boolean _IsExpanded;

        #endregion

        #region Properties

        /// <summary>
        /// Eindeutiger ID-Wert. Wird verwendet für Lokaldaten- und Netzwerkübertragung.
        /// </summary>
        [JsonProperty(Order = -2147483648)] // Int32.MinValue
        public int Id
        {
            get => this._Id;
            set => this.Set(ref this._Id, value);
        }

        /// <summary>
        /// Verfolgt die angekreuzt von Eigenschaft.
        /// </summary>
        [JsonIgnore]
        public Boolean IsChecked
        {
            get => this._IsChecked;
            set => this.Set(ref this._IsChecked, value);
        }

        /// <summary>
        /// Verfolgt die Sichtbarkeit.
        /// </summary>
        [JsonIgnore]
        public Boolean IsVisible
        {
            get => this._IsVisible;
            set => this.Set(ref this._IsVisible, value);
        }

        /// <summary>
        /// Verfolgt den erweiterten Status.
        /// </summary>
        [JsonIgnore]
        public Boolean IsExpanded
        {
            get => this._IsExpanded;
            set => this.Set(ref this._IsExpanded, value);
        }

        #endregion

        #region Debug Properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => GalsavanFramework.CSharp.DebuggerDisplay(this.GetType(), "Id = {0}", new object[] { this.Id });

        #endregion

        #region Constructor

        /// <summary>
        /// Initialisiert ein neue Instanz der <see cref="Entity"/> Klasse.
        /// </summary>
        protected Entity()
        {
            // New entities start visible. IsChecked and IsExpanded keep their default of false.
            this.IsVisible = true;
        }

        #endregion

        /// <summary>
        /// Durchläuft den übergeordneten Baum.
        /// </summary>
        /// <param name="entity">Untergeordnete Entität.</param>
        /// <param name="parentSelector">Methode für Auswahl zum übereordneten Objekt.</param>
        /// <param name="action">Methode, die für jedes übergeordnete Objekt ausgeführt wird.</param>
        public static void TraverseParents<T>(T entity, Func<T, T> parentSelector, Action<T> action) where T : Entity
        {
            // The starting entity itself is never passed to action; only its ancestors are,
            // nearest first. parentSelector must eventually return null, or the loop never ends.
            var parent = parentSelector(entity);
            while (parent != null)
            {
                action(parent);
                parent = parentSelector(parent);
            }
        }

        /// <summary>
        /// Nachbehandlung eines Textes.
        /// </summary>
        /// <param name="str">Zeichenfolge zur Nachbehandlung.</param>
        /// <param name="allowNull">Gibt an, ob bei einer leeren Zeichenfolge <see langword="null"/> zurückgegeben werden soll.</param>
        /// <param name="maxLength">Maximale Länge der Zeichenfolge.</param>
        public static string WellformString(string str, Boolean allowNull = true, int? maxLength = null)
        {
            // Trimming comes first, so a blank-only string counts as empty and surrounding blanks
            // do not count toward maxLength.
            str = str?.Trim();

            // When allowNull is false, an empty result stays an empty string instead of null.
            if (allowNull)
                str = str.ToNullIfEmpty();

            if (maxLength != null)
                str = str?.Left(maxLength.Value);

            return str;
        }

        /// <summary>
        /// Nachbehandlung einer Zeichenfolgenauflistung.
        /// </summary>
        /// <param name="str">Zeichenfolge zur Nachbehandlung.</param>
        /// <param name="toNullIfEmpty">Gibt an, ob bei einer leeren Zeichenfolge <see langword="null"/> zurückgegeben werden soll.</param>
        /// <param name="maxLength">Maximale Länge der Zeichenfolge.</param>
        /// <param name="ignoreEmptyEntries">Gibt an, ob leere Zeichenfolgen ignoriert werden sollen.</param>
        public static string[] WellformStringArray(string[] str, Boolean toNullIfEmpty, int? maxLength, Boolean ignoreEmptyEntries)
        {
            // Only null results are dropped. With toNullIfEmpty false, empty strings survive even
            // if ignoreEmptyEntries is true. For example, {" a ", "  "} with both flags true gives
            // {"a"}; with ignoreEmptyEntries false it gives {"a", null}.
            var responseArray = str?.Select(itm => WellformString(itm, toNullIfEmpty, maxLength)).Where(itm => ignoreEmptyEntries == false || itm != null).ToArray();

            // A null input array yields an empty array, never null.
            return responseArray ?? new string[0] { };
        }

        public string GetAutomationId(Object parameter, string value)
        {
            // A null parameter contributes nothing. Spaces in value become underscores, so
            // parameter "Btn" and value "Save all" give "BtnSave_all". A null value throws
            // NullReferenceException.
            return $"{parameter}{value.Replace(" ", "_")}";
        }
    }
}
