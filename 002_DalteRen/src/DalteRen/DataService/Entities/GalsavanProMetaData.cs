/*
 * Holds metadata as a single entity: a version string and two dates, one for the drug data and one
 * for the price data. Setters go through the base class Set helper, and the debugger summary shows
 * only the quoted Version.
 */
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;
using ValbeRia.Entities;

namespace DalteRen.DataService.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanProMetaData : Entity
    {
        private string _Version;
        /// <summary>
        /// Both dates are non-nullable System.DateTime, so until set they read default(DateTime),
        /// which equals DateTime.MinValue.
        /// </summary>
        private System.DateTime _DatabaseDrugDate;
        private System.DateTime _DatabasePriceDate;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay
        {
            get
            {
                return CSharp.DebuggerDisplay<GalsavanProMetaData>(
                    "Version = {0}",
                    Version.ToQuoted());
            }
        }


        public string Version
        {
            get { return _Version; }
            set { Set(ref _Version, value, nameof(Version)); }
        }

        public System.DateTime DatabaseDrugDate
        {
            get { return _DatabaseDrugDate; }
            set { Set(ref _DatabaseDrugDate, value, nameof(DatabaseDrugDate)); }
        }

        public System.DateTime DatabasePriceDate
        {
            get { return _DatabasePriceDate; }
            set { Set(ref _DatabasePriceDate, value, nameof(DatabasePriceDate)); }
        }
    }
}
