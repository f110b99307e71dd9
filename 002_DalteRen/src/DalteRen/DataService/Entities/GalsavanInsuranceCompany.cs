/*
 * Holds one insurance company as an Iknr and a Name, both stored through the base Entity's Set
 * helper, with debugger text that shows the two values.
 */
namespace DalteRen.DataService.Entities
{
    using System.Diagnostics;
    using GalsavanFramework;
    using GalsavanFramework.Text;
    using ValbeRia.Entities;

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanInsuranceCompany :
        Entity
    {
        #region backfields
        private string _Iknr;
        private string _Name;
        #endregion

        #region -------------------- properties -------------------------
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay
        {
            // Only Name is wrapped in QuotedString; Iknr is passed as it stands, and unlike the
            // other entities the text shows no Id.
            get { return CSharp.DebuggerDisplay<GalsavanInsuranceCompany>("Iknr = {0}, Name = {1}", Iknr, new QuotedString(Name)); }
        }

        /// <summary>
        /// Gets or sets the Iknr.
        /// </summary>
        public string Iknr
        {
            get { return _Iknr; }
            set { Set(ref _Iknr, value, nameof(Iknr)); }
        }

        public string Name
        {
            get { return _Name; }
            set { Set(ref _Name, value, nameof(Name)); }
        }
        #endregion
    }
}
