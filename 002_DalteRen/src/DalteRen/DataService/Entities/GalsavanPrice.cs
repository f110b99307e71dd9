/*
 * Models one price as a GalsavanPriceType enum value with a decimal amount, plus a collection type
 * for several prices. Setters go through the base class Set helper.
 */
using System.Collections.Generic;
using System.Diagnostics;
using DalteRen.DataService.Enums;
using GalsavanFramework;
using GalsavanFramework.Text;
using ValbeRia.Entities;

namespace DalteRen.DataService.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanPrice : Entity
    {
        private GalsavanPriceType _Type;
        /// <summary>
        /// Non-nullable decimal, so an unset price reads 0m and cannot be told apart from a real
        /// zero price.
        /// </summary>
        private decimal _Value;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay
        {
            get
            {
                // The summary shows the enum name of Type and the decimal Value.
                return CSharp.DebuggerDisplay<GalsavanPrice>(
                    "Type = {0}, Value = {1}",
                    Type, Value);
            }
        }


        public GalsavanPriceType Type
        {
            get { return _Type; }
            set { Set(ref _Type, value, nameof(Type)); }
        }

        public decimal Value
        {
            get { return _Value; }
            set { Set(ref _Value, value, nameof(Value)); }
        }
    }


    public sealed class GalsavanPriceCollection : DataServiceEntityCollection<GalsavanPrice>
    {
        public GalsavanPriceCollection()
        {
        }

        public GalsavanPriceCollection(IEnumerable<GalsavanPrice> prices)
            : base(prices)
        {
        }

        public GalsavanPriceCollection(IEnumerable<GalsavanPrice> prices, int totalCount)
            : base(prices, totalCount)
        {
        }
    }
}
