/*
 * Holds one dosage slot as a positive decimal amount or as one of a set of fractions, and turns it
 * into text or a decimal. A positive Number takes precedence over Fraction in both ToString and
 * HasValue, while GetFractionAsNumber reads only Fraction. Null properties are left out of the
 * JSON output, and HasValue is derived and never serialized.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;

using Newtonsoft.Json;

using GalsavanFramework;
using GalsavanFramework.Extensions;
using GalsavanFramework.UI.Data;

namespace DalteRen.Data
{
    [DebuggerDisplay("{" + nameof(DebuggerDisplay) + ",nq}")]
    public sealed class DosageValue : ObservableObject
    {
        #region Private Properties
        //------------------------------
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay
        {
            get { return CSharp.DebuggerDisplay<DosageValue>("Number = {0}, Fraction = {1}", Number, Fraction); }
        }
        #endregion

        #region Public Properties
        //------------------------------
        private decimal? _Number;
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public decimal? Number
        {
            get { return _Number; }
            set { Set(ref _Number, value); }
        }

        private DosageFraction? _Fraction;
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public DosageFraction? Fraction
        {
            get { return _Fraction; }
            set { Set(ref _Fraction, value); }
        }

        [JsonIgnore]
        public bool HasValue
        {
            // A null, zero or negative Number with no Fraction counts as empty. A null Number
            // compares false against 0 under lifted comparison.
            get { return 0 < Number || Fraction.HasValue; }
        }
        #endregion

        #region Constructor
        //--------------------------------------------------
        public DosageValue()
        {
        }

        public DosageValue(DosageValue dosageValue)
            : this()
        {
            Number = dosageValue.Number;
            Fraction = dosageValue.Fraction;
        }
        #endregion

        #region Methods
        //--------------------------------------------------
        public override string ToString()
        {
            // Going through a double drops trailing zeros kept in the decimal's scale, so 1.50
            // prints as "1,5"; the dot becomes a comma. If parsing fails, the decimal's own text
            // is used, still with the comma.
            if (0 < Number)
                return double.TryParse(Number.Value.ToStringInvariant(), NumberStyles.Float, CultureInfo.InvariantCulture, out double numberValue)
                    ? numberValue.ToStringInvariant().Replace('.', ',')
                    : Number.Value.ToStringInvariant().Replace('.', ',');

            // Reached only when Number is not positive, so a slot with both a number and a
            // fraction prints the number.
            if (Fraction.HasValue)
            {
                switch (Fraction.Value)
                {
                    case DosageFraction.Fraction12:
                        return "1/2";
                    case DosageFraction.Fraction13:
                        return "1/3";
                    case DosageFraction.Fraction14:
                        return "1/4";
                    case DosageFraction.Fraction23:
                        return "2/3";
                    case DosageFraction.Fraction34:
                        return "3/4";
                    case DosageFraction.Fraction18:
                        return "1/8";
                    default:
                        throw new InvalidEnumArgumentException();
                }
            }

            // An empty slot prints "0"; Dosage relies on this text to drop an empty fourth slot.
            return "0";
        }

        /// <summary>
        /// Ignores Number entirely and returns null when no fraction is set. Thirds are cut to two
        /// places, so 1/3 plus 2/3 gives 0.99, not 1.
        /// </summary>
        public decimal? GetFractionAsNumber()
        {
            if (Fraction.HasValue)
            {
                switch (Fraction.Value)
                {
                    case DosageFraction.Fraction12:
                        return 0.5m;
                    case DosageFraction.Fraction13:
                        return 0.33m;
                    case DosageFraction.Fraction14:
                        return 0.25m;
                    case DosageFraction.Fraction23:
                        return 0.66m;
                    case DosageFraction.Fraction34:
                        return 0.75m;
                    case DosageFraction.Fraction18:
                        return 0.125m;
                    default:
                        throw new InvalidEnumArgumentException();
                }
            }

            return (decimal?)null;
        }

        public DosageValue Clone()
        {
            // Makes a shallow copy. Number and Fraction are nullable value types, so later changes
            // to the clone's values leave the source untouched.
            return (DosageValue)MemberwiseClone();
        }
        #endregion
    }
}
