/*
 * Declares a name-only entity and a collection type for it; the collection comes first, which C#
 * allows because types resolve regardless of declaration order.
 */
using System.Collections.Generic;
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;
using ValbeRia.Entities;

namespace DalteRen.DataService.Entities
{
    public sealed class GalsavanArvTypeCollection : DataServiceEntityCollection<GalsavanArvType>
    {
        public GalsavanArvTypeCollection()
        {
        }

        public GalsavanArvTypeCollection(IEnumerable<GalsavanArvType> arvTypes)
            : base(arvTypes)
        {
        }

        public GalsavanArvTypeCollection(IEnumerable<GalsavanArvType> arvTypes, int totalCount)
            : base(arvTypes, totalCount)
        {
        }
    }


    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanArvType : Entity
    {
        private string _Name;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay
        {
            get
            {
                // Shows the quoted name as the debugger summary.
                return CSharp.DebuggerDisplay<GalsavanArvType>(
                    "Name = {0}",
                    Name.ToQuoted());
            }
        }


        /// <summary>
        /// The only data this entity adds to Entity; the setter passes the field and the name Name
        /// to Set.
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { Set(ref _Name, value, nameof(Name)); }
        }
    }
}
