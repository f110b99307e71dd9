/*
 * One entry of a house list, identifying a product by ProductId, PackageId and a Pzn string, each
 * stored via the inherited Set helper.
 */
namespace DalteRen.DataService.Entities
{
    using System.Diagnostics;
    using GalsavanFramework;
    using GalsavanFramework.Text;
    using ValbeRia.Entities;

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanHouseListEntry : Entity
    {
        /// <summary>
        /// Plain int values with no nullable form, so an entry whose ids were never assigned
        /// reports 0 for both rather than no value.
        /// </summary>
        private int _ProductId;
        private int _PackageId;
        private string _Pzn;

        /// <summary>
        /// Shows both ids and the quoted Pzn, without the inherited Id.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<GalsavanHouseListEntry>("ProductId = {0}, PackageId = {1}, Pzn = {2}", ProductId, PackageId, new QuotedString(Pzn));

        public int ProductId
        {
            get
            {
                return _ProductId;
            }
            set
            {
                Set(ref _ProductId, value);
            }
        }

        public int PackageId
        {
            get
            {
                return _PackageId;
            }
            set
            {
                Set(ref _PackageId, value);
            }
        }

        public string Pzn
        {
            get
            {
                return _Pzn;
            }
            set
            {
                Set(ref _Pzn, value);
            }
        }
    }
}
