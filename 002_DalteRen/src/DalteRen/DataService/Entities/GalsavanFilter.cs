/*
 * Models a named filter with a list of values, plus a collection type for filters. The constructor
 * fills Values with an empty collection, so a new filter can be used at once and shown in the
 * debugger. Setters go through the base class Set helper.
 */
using System.Collections.Generic;
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;
using ValbeRia.Entities;

namespace DalteRen.DataService.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanFilter : Entity
    {
        private string _Name;
        private GalsavanFilterValueCollection _Values;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay
        {
            get
            {
                // Reads Values.Count, so Values must not be null while the debugger evaluates
                // this; after Values is set to null the summary cannot be built.
                return CSharp.DebuggerDisplay<GalsavanFilter>(
                    "Name = {0}, Values: {1}",
                    Name.ToQuoted(), Values.Count);
            }
        }


        public string Name
        {
            get { return _Name; }
            set { Set(ref _Name, value, nameof(Name)); }
        }

        public GalsavanFilterValueCollection Values
        {
            get { return _Values; }
            set { Set(ref _Values, value, nameof(Values)); }
        }


        public GalsavanFilter()
        {
            // Assigns through the setter, so Set also runs for this initial empty collection.
            Values = new GalsavanFilterValueCollection();
        }
    }


    public sealed class GalsavanFilterCollection : DataServiceEntityCollection<GalsavanFilter>
    {
        public GalsavanFilterCollection()
        {
        }

        public GalsavanFilterCollection(IEnumerable<GalsavanFilter> filters)
            : base(filters)
        {
        }

        public GalsavanFilterCollection(IEnumerable<GalsavanFilter> filters, int totalCount)
            : base(filters, totalCount)
        {
        }
    }
}
