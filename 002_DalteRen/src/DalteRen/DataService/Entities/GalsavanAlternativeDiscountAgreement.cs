/*
 * Carries one optional product id as an entity, storing it through the base class Set helper and
 * showing it in the debugger summary.
 */
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;
using ValbeRia.Entities;

namespace DalteRen.DataService.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanAlternativeDiscountAgreement : Entity
    {
        private int? _ProductId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay
        {
            get
            {
                return CSharp.DebuggerDisplay<GalsavanAlternativeDiscountAgreement>(
                    "ProductId = {0}",
                    ProductId);
            }
        }


        /// <summary>
        /// Null stands for no product id; the setter hands the field by reference, the new value
        /// and the name ProductId to Set instead of assigning directly.
        /// </summary>
        public int? ProductId
        {
            get { return _ProductId; }
            set { Set(ref _ProductId, value, nameof(ProductId)); }
        }
    }
}
