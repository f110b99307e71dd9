/*
 * Holds one product record of the Pro data. The property names are upper case, like the fields
 * they hold. Most flags are nullable integers, so a value that is absent stays null instead of
 * becoming 0. Packages, items, ICD-10 codes and additional flags are held as nested arrays, and
 * the debugger shows each product by its ID and its quoted name.
 */
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;

namespace DalteRen.Pro.Entities
{
    //------------------------------------------------------------------------------
    // TYPE: Product Entity
    //------------------------------------------------------------------------------
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    sealed class ProProduct : ProEntity
    {
        /// <summary>
        /// Hidden from the debugger's member list; only the DebuggerDisplay attribute on the class
        /// uses it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        //------------------------------------------------------------------------------
        string DebuggerDisplay =>
        CSharp.DebuggerDisplay<ProProduct>("ID = {0}, NAME = {1}", ID, new QuotedString(NAME));

        /// <summary>
        /// Nullable like the other numeric fields, so the debugger display may show an empty ID.
        /// </summary>
        public int? ID { get; set; }
        public string NAME { get; set; }
        public string COMPANYNAME { get; set; }
        public string DISPENSINGTYPECODE { get; set; }
        /// <summary>
        /// Each _FLAG property is a nullable int, not a bool; null means the value is absent.
        /// </summary>
        public int? LIFESTYLE_FLAG { get; set; }
        public int? NEGATIVE_FLAG { get; set; }
        public int? TRANSFUSIONLAW_FLAG { get; set; }
        public int? MEDICINEPRODUCT_FLAG { get; set; }
        public int? MEDICINEPRODUCTEXCEPTION_FLAG { get; set; }
        public int? IMPORT_FLAG { get; set; }
        public int? RECIPET_FLAG { get; set; }
        public int? PRISCUS_FLAG { get; set; }
        public int? PHARMACEUTICAL_FLAG { get; set; }
        public int? DIGA_FLAG { get; set; }
        public int? OTC_FLAG { get; set; }
        public int? OTX_FLAG { get; set; }
        public int? PRESCRIBERIDNEEDED_FLAG { get; set; }
        public int? DISAGR_FLAG { get; set; }
        public int? BANDAGE_FLAG { get; set; }
        /// <summary>
        /// Flags beyond the fixed _FLAG properties, held as ProFlag entries.
        /// </summary>
        public ProFlag[] ADDITIONALFLAGS { get; set; }
        public string THERAPYHINTNAME { get; set; }
        /// <summary>
        /// The TEXT_ properties hold ids of texts, not the texts themselves.
        /// </summary>
        public int? TEXT_BASEINFO_ID { get; set; }
        public int? TEXT_SPC_ID { get; set; }
        public int? TEXT_SPC_ORIGINAL_ID { get; set; }
        /// <summary>
        /// The nested lists are arrays, so the product holds its items, packages and ICD-10 codes
        /// directly.
        /// </summary>
        public ProItem[] ITEM_LIST { get; set; }
        public ProProductPackage[] PACKAGE_LIST { get; set; }
        public ProCatalogEntry[] ICD10CODE_LIST { get; set; }
    }
}
