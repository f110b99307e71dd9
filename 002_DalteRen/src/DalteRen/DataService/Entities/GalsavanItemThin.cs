/*
 * Models an item with a PharmForm string and a list of composition elements; GalsavanProductThin
 * holds these in its Items.
 */
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;
using ValbeRia.Entities;

namespace DalteRen.DataService.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanItemThin : Entity
    {
        private string _PharmForm;
        private GalsavanCompositionElementThinCollection _CompositionElements;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay
        {
            get
            {
                // The summary shows Id from the Entity base and the quoted PharmForm.
                return CSharp.DebuggerDisplay<GalsavanItemThin>(
                    "Id = {0}, PharmForm = {1}",
                    Id, PharmForm.ToQuoted());
            }
        }


        public string PharmForm
        {
            get { return _PharmForm; }
            set { Set(ref _PharmForm, value, nameof(PharmForm)); }
        }

        public GalsavanCompositionElementThinCollection CompositionElements
        {
            get { return _CompositionElements; }
            set { Set(ref _CompositionElements, value, nameof(CompositionElements)); }
        }


        public GalsavanItemThin()
        {
            // Starts with an empty GalsavanCompositionElementThinCollection, so callers can add
            // elements without a null check; it is set through the setter, so Set runs during
            // construction.
            CompositionElements = new GalsavanCompositionElementThinCollection();
        }
    }
}
