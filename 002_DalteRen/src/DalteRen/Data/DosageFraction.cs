using System.ComponentModel;

namespace DalteRen.Data {
    /// <summary>
    /// enum for available fraction of a dosage element
    /// </summary>
    public enum DosageFraction {
        /// <summary>
        /// ½
        /// </summary>
        [Description("1/2")]
        Fraction12,
        /// <summary>
        /// ⅓
        /// </summary>
        [Description("1/3")]
        Fraction13,
        /// <summary>
        /// ¼
        /// </summary>
        [Description("1/4")]
        Fraction14,
        /// <summary>
        /// ⅔
        /// </summary>
        [Description("2/3")]
        Fraction23,
        /// <summary>
        /// ¾
        /// </summary>
        [Description("3/4")]
        Fraction34,
        /// <summary>
        /// ⅛
        /// </summary>
        [Description("1/8")]
        Fraction18,
    }
}
