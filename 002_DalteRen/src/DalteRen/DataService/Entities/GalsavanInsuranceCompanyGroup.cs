/*
 * Groups insurance companies under a name. The group owns a collection of companies, created empty
 * in the constructor, and a flag that marks a custom entry.
 */
namespace DalteRen.DataService.Entities
{
    using System.Diagnostics;
    using GalsavanFramework;
    using GalsavanFramework.Text;
    using ValbeRia.Entities;

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanInsuranceCompanyGroup :
        Entity
    {
        #region backfields
        private string _Name;
        private GalsavanInsuranceCompanyCollection _InsuranceCompanies;
        #endregion

        #region -------------------- properties -------------------------
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay
        {
            // Reads InsuranceCompanies.Count, so the debugger text depends on the collection being
            // non-null, as the constructor makes it.
            get { return CSharp.DebuggerDisplay<GalsavanInsuranceCompanyGroup>("Id = {0}, Name = {1}, InsuranceCompanies: {2}",
                           Id, new QuotedString(Name), InsuranceCompanies.Count); }
        }

        public string Name
        {
            get { return _Name; }
            set { Set(ref _Name, value, nameof(Name)); }
        }

        public GalsavanInsuranceCompanyCollection InsuranceCompanies
        {
            get { return _InsuranceCompanies; }
            set { Set(ref _InsuranceCompanies, value, nameof(InsuranceCompanies)); }
        }

        /// <summary>
        /// Gets or sets a indicator whether this is a custom InsuranceCompany.
        /// </summary>
        public bool IsCustomInsuranceCompany { get; set; }
        #endregion

        #region constructor
        public GalsavanInsuranceCompanyGroup()
        {
            InsuranceCompanies = new GalsavanInsuranceCompanyCollection();
        }
        #endregion
    }

}
