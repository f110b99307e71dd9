/*
 * One contact entry for an address, made of a GalsavanContactType value and its Text, both stored
 * via the inherited Set helper. No constructor is declared, so Type starts at the enum's default
 * value and Text starts at null.
 */
namespace DalteRen.DataService.Entities
{
    using global::System.Diagnostics;
    using DalteRen.DataService.Enums;
    using GalsavanFramework;
    using GalsavanFramework.Text;
    using ValbeRia.Entities;

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanContact : Entity
    {
        private GalsavanContactType _Type;
        private string _Text;

        /// <summary>
        /// Unlike most entities here it omits Id and shows only Type and the quoted Text.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<GalsavanContact>("Type = {0}, Text = {1}", Type, new QuotedString(Text));

        public GalsavanContactType Type
        {
            get
            {
                return _Type;
            }
            set
            {
                Set(ref _Type, value);
            }
        }

        public string Text
        {
            get
            {
                return _Text;
            }
            set
            {
                Set(ref _Text, value);
            }
        }
    }
}
