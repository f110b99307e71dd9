/*
 * Models a record as a tree of sealed ProEntity subclasses rooted at ProArv. The root holds an id,
 * a price range, a priority, validity values, three package groups, a type, a detail block, a
 * hint, a condition list and a document list. A hint carries links, and each link has a category
 * that owns a nested color, plus lists of packages and pharmaceutical forms. The classes contain
 * only settable properties and a debugger summary. Any consistency between parts, such as
 * PACKAGEID matching PACKAGE, must come from whoever fills them.
 */
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;

namespace DalteRen.Pro.Entities
{
    /// <summary>
    /// Points a hint link at one package by both the numeric PACKAGEID and the PZN string; either
    /// may be null.
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProArvHintLinkPackages : ProEntity
    {
        /// <summary>
        /// PZN is wrapped in QuotedString for the summary, while the numeric id is passed as is.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProArvHintLinkPackages>("PACKAGEID = {0}, PZN = {1}", PACKAGEID, new QuotedString(PZN));

        public int? PACKAGEID { get; set; }
        public string PZN { get; set; }
    }

    /// <summary>
    /// INCLUSION_FLAG is an int? rather than a bool, so null stays distinct from every numeric
    /// value.
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProArvHintLinkPharmForm : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProArvHintLinkPharmForm>("PHARMACEUTICALFORM = {0}, INCLUSION_FLAG = {1}", new QuotedString(PHARMACEUTICALFORM), INCLUSION_FLAG);

        public string PHARMACEUTICALFORM { get; set; }
        public int? INCLUSION_FLAG { get; set; }
    }

    /// <summary>
    /// RGB is kept as a string and is not parsed into components here.
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProArvColor : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProArvColor>("COLORID = {0}, NAME = {1}, RGB = {2}", COLORID, new QuotedString(NAME), new QuotedString(RGB));

        public int? COLORID { get; set; }
        public string NAME { get; set; }
        public string RGB { get; set; }
    }

    /// <summary>
    /// Shared by ProArvHintLink, ProArvIwwIndMolecule and ProArvIwwIndMoleculeHintLink through
    /// their CATEGORY properties.
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProArvIwwCategory : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProArvIwwCategory>("ID = {0}, NAME = {1}", ID, new QuotedString(NAME));

        public int? ID { get; set; }
        public string NAME { get; set; }
        public string DESCRIPTION { get; set; }
        public int? FILEID { get; set; }
        /// <summary>
        /// Nested object rather than an id, so the color travels with the category.
        /// </summary>
        public ProArvColor COLOR { get; set; }
    }

    /// <summary>
    /// Connects an ATC code and description to one category and to optional package and form lists;
    /// both arrays may be null.
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProArvHintLink : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProArvHintLink>("ATCCODE = {0}, DESCRIPTION = {1}", new QuotedString(ATCCODE), new QuotedString(DESCRIPTION));

        public string ATCCODE { get; set; }
        public string DESCRIPTION { get; set; }
        public ProArvIwwCategory CATEGORY { get; set; }
        /// <summary>
        /// Uses ProArvHintLinkPackages, not ProArvPackage, so entries here carry only PACKAGEID and
        /// PZN.
        /// </summary>
        public ProArvHintLinkPackages[] HINTLINKPACKAGE_LIST { get; set; }
        public ProArvHintLinkPharmForm[] HINTLINKPHARMFORM_LIST { get; set; }
    }

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProArvHint : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProArvHint>("TEXT = {0}", new QuotedString(TEXT));

        public string TEXT { get; set; }
        /// <summary>
        /// The debugger summary shows only TEXT, so the number of links is not visible there.
        /// </summary>
        public ProArvHintLink[] LINKS { get; set; }
    }

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProArvDetail : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProArvDetail>("");

        /// <summary>
        /// All eight values are nullable, so any of them may be absent independently of the others.
        /// </summary>
        public decimal? QUOTE_DDD { get; set; }
        public decimal? QUOTE_GROSS { get; set; }
        public decimal? QUOTE_PRESCRIPTION { get; set; }
        public decimal? TARGETPRICE { get; set; }
        public int? V { get; set; }
        public int? DN { get; set; }
        public int? OBJECTIVE_V { get; set; }
        public int? OBJECTIVE_DN { get; set; }
    }

    /// <summary>
    /// ProArv keeps these in an array, so one record can carry several conditions, each with its
    /// own inclusion flag.
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProArvCondition : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProArvCondition>("");

        public int? CONDITION_AGE_MAX { get; set; }
        public int? CONDITION_AGE_MIN { get; set; }
        /// <summary>
        /// The unit is a separate string; nothing here combines it with the min and max values.
        /// </summary>
        public string CONDITION_AGE_UNIT { get; set; }
        public string CONDITION_SEX { get; set; }
        public int? INCLUSION_FLAG { get; set; }
    }

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProArvType : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProArvType>("NAME = {0}", new QuotedString(NAME));

        /// <summary>
        /// Holds two alternative hint texts next to the type name; choosing between them is left to
        /// callers.
        /// </summary>
        public string HINT_ALTERNATIVE { get; set; }
        public string HINT_NOALTERNATIVE { get; set; }
        public string NAME { get; set; }
    }

    /// <summary>
    /// Reused by ProArvIwwIndMolecule.PACKAGES and ProArvIwwIndMoleculeHint.PACKAGES as well as by
    /// package groups.
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProArvPackage : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProArvPackage>("PACKAGEID = {0}", PACKAGEID);

        public decimal? DDDAMOUNT { get; set; }
        /// <summary>
        /// Holds the package object alongside PACKAGEID and PZN; nothing here keeps the three in
        /// agreement.
        /// </summary>
        public ProPackage PACKAGE { get; set; }
        public int? PACKAGEID { get; set; }
        public string PZN { get; set; }
        /// <summary>
        /// Refers to the category by id, unlike the hint link's nested CATEGORY object.
        /// </summary>
        public int? IWWCATEGORYID { get; set; }
        public int? DESIRED_FLAG { get; set; }
        public int? DISCOUNTVALID_FLAG { get; set; }
    }

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProArvPackageGroup : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProArvPackageGroup>("PACKAGECOUNT = {0}", PACKAGECOUNT);

        /// <summary>
        /// Stored independently of PACKAGE_LIST, so the two are not tied together by this class;
        /// PACKAGE_LIST?.Length gives the array's actual length.
        /// </summary>
        public int? PACKAGECOUNT { get; set; }
        public ProArvPackage[] PACKAGE_LIST { get; set; }
    }

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProArv : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProArv>("ID = {0}", ID);

        public int? ID { get; set; }
        /// <summary>
        /// The three groups share one type and differ only by the property that holds them.
        /// </summary>
        public ProArvPackageGroup ALTERNATIVEPACKAGEGROUP { get; set; }
        public ProArvType ARVTYPE { get; set; }
        public ProArvCondition[] CONDITION_LIST { get; set; }
        public ProArvPackageGroup CONTROLLINGPACKAGEGROUP { get; set; }
        public ProArvDetail DETAIL { get; set; }
        public ProArvHint HINT { get; set; }
        public ProArvPackageGroup PACKAGEGROUP { get; set; }
        public decimal? PRICE_MAX { get; set; }
        public decimal? PRICE_MIN { get; set; }
        public int? PRIORITY { get; set; }
        /// <summary>
        /// VALIDFROM, VALIDTO and CREATE_DATE are raw long values; this class does not convert
        /// them.
        /// </summary>
        public long? VALIDFROM { get; set; }
        public long? VALIDTO { get; set; }
        public long? CREATE_DATE { get; set; }
        public ProArvDocument[] DOCUMENT_LIST { get; set; }
    }
}
