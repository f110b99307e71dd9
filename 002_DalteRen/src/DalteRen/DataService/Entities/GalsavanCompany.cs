/*
 * Pairs a company name with a GalsavanAddress, and both are stored through the inherited Set
 * helper. No constructor creates Address, so it stays null until assigned, unlike the Contacts
 * collection that GalsavanAddress creates for itself.
 */
namespace DalteRen.DataService.Entities
{
    using System.Diagnostics;
    using GalsavanFramework;
    using GalsavanFramework.Text;
    using ValbeRia.Entities;

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanCompany : Entity
    {
        private string _Name;
        private GalsavanAddress _Address;

        /// <summary>
        /// Debugger text combines the inherited Id with Name wrapped in QuotedString.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<GalsavanCompany>("Id = {0}, Name = {1}", Id, new QuotedString(Name));

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                Set(ref _Name, value);
            }
        }

        public GalsavanAddress Address
        {
            get
            {
                return _Address;
            }
            set
            {
                Set(ref _Address, value);
            }
        }
    }
}
