/*
 * Holds one medication dosage and renders it as text for three outputs: a printed prescription, an
 * electronic prescription and a medication plan. Mode picks which data counts: nothing, a fixed
 * phrase from DosageStringConstant, the free Text, or the four-slot schema in Dosage1 to Dosage4.
 * Every property setter goes through Set inherited from ObservableObject. Each constructor fills
 * all four slots, so the schema branches can call ToString on them directly.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

using Newtonsoft.Json;

using GalsavanFramework;
using GalsavanFramework.Extensions;
using GalsavanFramework.UI.Data;

namespace DalteRen.Data
{
    /// <summary>
    /// The debugger shows the Mode summary built by the private DebuggerDisplay property instead of
    /// the type name.
    /// </summary>
    [DebuggerDisplay("{" + nameof(DebuggerDisplay) + ",nq}")]
    public sealed class Dosage : ObservableObject
    {
        #region Private Properties
        //------------------------------
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay
        {
            get { return CSharp.DebuggerDisplay<DosageValue>("Mode = {0}", Mode); }
        }
        #endregion

        #region Public Properties
        //--------------------------------------------------
        private DosageMode _Mode;
        public DosageMode Mode
        {
            get { return _Mode; }
            set { Set(ref _Mode, value); }
        }

        private string _Text;
        public string Text
        {
            get { return _Text; }
            set { Set(ref _Text, value); }
        }

        private string _Note;
        public string Note
        {
            get { return _Note; }
            set { Set(ref _Note, value); }
        }

        private bool _IsNoteSelected;
        public bool IsNoteSelected
        {
            get { return _IsNoteSelected; }
            set { Set(ref _IsNoteSelected, value); }
        }

        /// <summary>
        /// Slots of the schema mode, read in order Dosage1 to Dosage4 by all three output methods.
        /// </summary>
        private DosageValue _Dosage1;
        public DosageValue Dosage1
        {
            get { return _Dosage1; }
            set { Set(ref _Dosage1, value); }
        }

        private DosageValue _Dosage2;
        public DosageValue Dosage2
        {
            get { return _Dosage2; }
            set { Set(ref _Dosage2, value); }
        }

        private DosageValue _Dosage3;
        public DosageValue Dosage3
        {
            get { return _Dosage3; }
            set { Set(ref _Dosage3, value); }
        }

        private DosageValue _Dosage4;
        public DosageValue Dosage4
        {
            get { return _Dosage4; }
            set { Set(ref _Dosage4, value); }
        }
        #endregion

        #region Constructor
        //--------------------------------------------------
        public Dosage()
        {
            // Text and Note stay null here; only the mode and the four schema slots are set.
            Mode = DosageMode.None;
            Dosage1 = new DosageValue();
            Dosage2 = new DosageValue();
            Dosage3 = new DosageValue();
            Dosage4 = new DosageValue();
        }

        public Dosage(DosageMode mode)
            : this()
        {
            // Runs after the parameterless constructor, so the slots already exist and only Mode
            // is replaced.
            Mode = mode;
        }

        /// <summary>
        /// Does not chain to the parameterless constructor. Every field is taken from the source,
        /// and each slot is a new DosageValue built from the source's slot, so the copy does not
        /// hold the source's slot references. A null source fails on the first read.
        /// </summary>
        public Dosage(Dosage dosage)
        {
            Mode = dosage.Mode;
            Text = dosage.Text;
            Note = dosage.Note;
            IsNoteSelected = dosage.IsNoteSelected;
            Dosage1 = new DosageValue(dosage.Dosage1);
            Dosage2 = new DosageValue(dosage.Dosage2);
            Dosage3 = new DosageValue(dosage.Dosage3);
            Dosage4 = new DosageValue(dosage.Dosage4);
        }
        #endregion

        #region Methods
        //--------------------------------------------------
        public string ToPrescriptionString(bool isNarcotic)
        {
            switch (Mode)
            {
                case DosageMode.None:
                    return null;
                case DosageMode.NoneNotRequired:
                    return "»" + DosageStringConstant.NoneNotRequired + "«";
                case DosageMode.Default:
                    // Only the printed prescription varies by isNarcotic; the electronic form
                    // always uses Default.
                    return "»" + (isNarcotic ? DosageStringConstant.DefaultNarcotic : DosageStringConstant.Default) + "«";
                case DosageMode.Text:
                    return "»" + Text + "«";
                case DosageMode.Schema:
                    var values = new[] { Dosage1.ToString(), Dosage2.ToString(), Dosage3.ToString(), Dosage4.ToString() };
                    // A fourth slot rendering as "0" is dropped only in this output: slots 1, 0,
                    // 1, 0 give »1-0-1«, while 1, 0, 1, 1 give »1-0-1-1«.
                    if (values[3] == "0")
                        values = values.Take(3).ToArray();
                    return "»" + values.AsString("-") + "«";
                default:
                    // Reached only for a Mode value outside the named members, such as a cast
                    // integer.
                    throw new InvalidEnumArgumentException();
            }
        }

        /// <summary>
        /// Same cases as the printed form, but without the » « marks and without the narcotic
        /// variant. It keeps all four slots, so 1, 0, 1, 0 stays 1-0-1-0.
        /// </summary>
        public string ToElectronicPrescriptionString()
        {
            switch (Mode)
            {
                case DosageMode.None:
                    return null;
                case DosageMode.NoneNotRequired:
                    return DosageStringConstant.NoneNotRequired;
                case DosageMode.Default:
                    return DosageStringConstant.Default;
                case DosageMode.Text:
                    return Text;
                case DosageMode.Schema:
                    return (new[] { Dosage1.ToString(), Dosage2.ToString(), Dosage3.ToString(), Dosage4.ToString() }).AsString("-");
                default:
                    throw new InvalidEnumArgumentException();
            }
        }

        public string ToMedPlanString()
        {
            switch (Mode)
            {
                // Fixed phrases are not written to the medication plan; only free text or the
                // schema yields a value.
                case DosageMode.None:
                case DosageMode.Default:
                case DosageMode.NoneNotRequired:
                    return null;
                case DosageMode.Text:
                    return Text;
                case DosageMode.Schema:
                    return (new[] { Dosage1.ToString(), Dosage2.ToString(), Dosage3.ToString(), Dosage4.ToString() }).AsString("-");
                default:
                    throw new InvalidEnumArgumentException();
            }
        }
        #endregion
    }

    /// <summary>
    /// Fixed dosage phrases shared by the output methods of Dosage, each exposed as a get-only
    /// property returning a constant literal.
    /// </summary>
    public static class DosageStringConstant
    {
        public static string NoneNotRequired
        {
            get { return "Keine Dosierangabe"; }
        }

        public static string Default
        {
            get { return "Dj"; }
        }

        public static string DefaultNarcotic
        {
            get { return "gemäß schriftlicher Anweisung"; }
        }
    }
}
