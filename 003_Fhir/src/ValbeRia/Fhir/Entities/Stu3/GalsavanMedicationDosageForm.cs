/*
 * Holds a closed list of medication dosage forms. Each member is a three-letter code, and its
 * System.ComponentModel.DescriptionAttribute carries the German display text. No values are
 * assigned explicitly, so each member's number is its position: None is 0, and the others follow
 * in alphabetical order of code up to ZPA at 274. The type has no state or logic of its own.
 * ToString yields only the code, such as AMP rather than Ampullen, so the display text can be
 * reached only through reflection on the attribute.
 */
namespace ValbeRia.Fhir.Entities.Stu3
{
    /// <summary>
    /// The underlying type is int by default, and any int can be cast to this type without error.
    /// For example, (GalsavanMedicationDosageForm)500 matches no member, its ToString gives "500",
    /// and looking up a field by that name finds nothing, so it has no Description. The values are
    /// plain positions, not bit flags, so combining members with | gives another member by
    /// accident: AEO | AMP is 1 | 2 = 3, which is APA.
    /// </summary>
    public enum GalsavanMedicationDosageForm
    {
        /// <summary>
        /// The empty description marks that no form is set. As value 0, None is also what
        /// default(GalsavanMedicationDosageForm) gives, what a field of this type holds before
        /// assignment, and what Enum.TryParse returns in its out value on failure.
        /// </summary>
        [System.ComponentModel.Description("")]
        None,
        /// <summary>
        /// AEO is the first real form, at value 1 (Ätherisches Öl means essential oil). From here
        /// on members are sorted alphabetically by code, so slotting a new code into its
        /// alphabetical place raises the number of every member after it. Any value already stored
        /// or compared as an integer would then point at a different form.
        /// </summary>
        [System.ComponentModel.Description("Ätherisches Öl")]
        AEO,
        /// <summary>
        /// Ampoules (AMP) and ampoule pairs (APA) take values 2 and 3; other ampoule kinds sit
        /// elsewhere under their own codes, such as IFA, IHA, SPA, STA, TAM, TRA and ZAM.
        /// </summary>
        [System.ComponentModel.Description("Ampullen")]
        AMP,
        [System.ComponentModel.Description("Ampullenpaare")]
        APA,
        /// <summary>
        /// ASN through AUS are eye preparations (Augen means eye), some combined with nose (Nasen)
        /// or ear (Ohren) use: ointments, drops, a bath, a cream and a gel.
        /// </summary>
        [System.ComponentModel.Description("Augen- und Nasensalbe")]
        ASN,
        [System.ComponentModel.Description("Augen- und Ohrensalbe")]
        ASO,
        [System.ComponentModel.Description("Augen- und Ohrentropfen")]
        ATO,
        [System.ComponentModel.Description("Augentropfen")]
        ATR,
        [System.ComponentModel.Description("Augenbad")]
        AUB,
        [System.ComponentModel.Description("Augencreme")]
        AUC,
        [System.ComponentModel.Description("Augengel")]
        AUG,
        [System.ComponentModel.Description("Augensalbe")]
        AUS,
        [System.ComponentModel.Description("Bad")]
        BAD,
        [System.ComponentModel.Description("Balsam")]
        BAL,
        [System.ComponentModel.Description("Bandage")]
        BAN,
        [System.ComponentModel.Description("Beutel")]
        BEU,
        [System.ComponentModel.Description("Binden")]
        BIN,
        [System.ComponentModel.Description("Bonbons")]
        BON,
        [System.ComponentModel.Description("Basisplatte")]
        BPL,
        [System.ComponentModel.Description("Brei")]
        BRE,
        /// <summary>
        /// BTA means effervescent tablets; tablet forms are spread over many codes rather than
        /// grouped under one prefix, for example FTA, KTA, LUT, RET, SMT, SUT, TAB and VTA.
        /// </summary>
        [System.ComponentModel.Description("Brausetabletten")]
        BTA,
        [System.ComponentModel.Description("Creme")]
        CRE,
        [System.ComponentModel.Description("Durchstechflaschen")]
        DFL,
        /// <summary>
        /// DIG stands for digital health applications, not a physical form, so not every member
        /// describes something a patient takes or applies.
        /// </summary>
        [System.ComponentModel.Description("Digitale Gesundheitsanwendungen")]
        DIG,
        [System.ComponentModel.Description("Dilution")]
        DIL,
        [System.ComponentModel.Description("Depot-Injektionssuspension")]
        DIS,
        /// <summary>
        /// DKA (dragees) and TKA (tablets) are the calendar-pack variants of DRA and TAB, kept as
        /// separate members with their own numbers.
        /// </summary>
        [System.ComponentModel.Description("Dragees in Kalenderpackung")]
        DKA,
        [System.ComponentModel.Description("Dosieraerosol")]
        DOS,
        [System.ComponentModel.Description("Dragees")]
        DRA,
        /// <summary>
        /// Magensaftresistent means gastro-resistant. This property is folded into separate codes
        /// rather than expressed as a modifier: DRM, FMR, GMR, HKM, KMP, KMR, MRG, MRP, TMR and WKM
        /// each stand for their own form.
        /// </summary>
        [System.ComponentModel.Description("Dragees magensaftresistent")]
        DRM,
        [System.ComponentModel.Description("Dosierschaum")]
        DSC,
        [System.ComponentModel.Description("Dosierspray")]
        DSS,
        [System.ComponentModel.Description("Einzeldosis-Pipetten")]
        EDP,
        [System.ComponentModel.Description("Einreibung")]
        EIN,
        [System.ComponentModel.Description("Elektroden")]
        ELE,
        [System.ComponentModel.Description("Elixier")]
        ELI,
        [System.ComponentModel.Description("Emulsion")]
        EMU,
        [System.ComponentModel.Description("Essenz")]
        ESS,
        /// <summary>
        /// ESU is the adult form of suppositories. KKS, KSS, KSU and SSU are the toddler,
        /// child-and-infant, child and infant variants, while SUP is the plain form and SMU the one
        /// with a gauze insert.
        /// </summary>
        [System.ComponentModel.Description("Erwachsenen-Suppositorien")]
        ESU,
        [System.ComponentModel.Description("Extrakt")]
        EXT,
        [System.ComponentModel.Description("Filterbeutel")]
        FBE,
        [System.ComponentModel.Description("Franzbranntwein")]
        FBW,
        [System.ComponentModel.Description("Filmdragees")]
        FDA,
        [System.ComponentModel.Description("Fertigspritzen")]
        FER,
        [System.ComponentModel.Description("Fettsalbe")]
        FET,
        [System.ComponentModel.Description("Flasche")]
        FLA,
        /// <summary>
        /// FLE (liquid for oral use) and FLU (liquid) differ only by their description, so pick a
        /// member by its full text, not by a shared word.
        /// </summary>
        [System.ComponentModel.Description("Flüssigkeit zum Einnehmen")]
        FLE,
        [System.ComponentModel.Description("Flüssig")]
        FLU,
        [System.ComponentModel.Description("Filmtabletten magensaftresistent")]
        FMR,
        [System.ComponentModel.Description("Folie")]
        FOL,
        /// <summary>
        /// FRB is a bag holding prolonged-release film tablets, a pack-and-content combination
        /// coded as a single form.
        /// </summary>
        [System.ComponentModel.Description("Beutel mit retardierten Filmtabletten")]
        FRB,
        [System.ComponentModel.Description("Flüssigseife")]
        FSE,
        [System.ComponentModel.Description("Filmtabletten")]
        FTA,
        [System.ComponentModel.Description("Granulat zur Entnahme aus Kapseln")]
        GEK,
        [System.ComponentModel.Description("Gel")]
        GEL,
        /// <summary>
        /// Descriptions range from one word to full phrases like this one, so any label built from
        /// them can be long.
        /// </summary>
        [System.ComponentModel.Description("Gas und Lösungsmittel zur Herstellung einer Injektions-/Infusionsdispersion")]
        GLI,
        [System.ComponentModel.Description("Globuli")]
        GLO,
        [System.ComponentModel.Description("Magensaftresistentes Granulat")]
        GMR,
        [System.ComponentModel.Description("Gelplatte")]
        GPA,
        [System.ComponentModel.Description("Granulat")]
        GRA,
        [System.ComponentModel.Description("Granulat zur Herstellung einer Suspension zum Einnehmen")]
        GSE,
        [System.ComponentModel.Description("Gurgellösung")]
        GUL,
        /// <summary>
        /// HAS (gloves) is a supply item; similar non-drug entries include BAN, BIN, KAN, KAT, KOD,
        /// LAN, WAT and WGA.
        /// </summary>
        [System.ComponentModel.Description("Handschuhe")]
        HAS,
        [System.ComponentModel.Description("Magensaftresistente Hartkapseln")]
        HKM,
        [System.ComponentModel.Description("Hartkapseln")]
        HKP,
        [System.ComponentModel.Description("Hartkapseln mit Pulver zur Inhalation")]
        HPI,
        [System.ComponentModel.Description("Hartkapseln mit veränderter Wirkstofffreisetzung")]
        HVW,
        /// <summary>
        /// IFA through IUP cover infusion (Infusion), injection (Injektion) and inhalation
        /// (Inhalation) forms, plus an implant, an instillation and an intrauterine device. Many
        /// differ only in container or route, such as IFF infusion bottles versus IFL injection
        /// bottles.
        /// </summary>
        [System.ComponentModel.Description("Infusionsampullen")]
        IFA,
        [System.ComponentModel.Description("Infusionsbeutel")]
        IFB,
        [System.ComponentModel.Description("Infusionsdispersion")]
        IFD,
        [System.ComponentModel.Description("Injektionslösung in einer Fertigspritze")]
        IFE,
        [System.ComponentModel.Description("Infusionsflaschen")]
        IFF,
        [System.ComponentModel.Description("Infusionslösungskonzentrat")]
        IFK,
        [System.ComponentModel.Description("Injektionsflaschen")]
        IFL,
        [System.ComponentModel.Description("Infusionsset")]
        IFS,
        [System.ComponentModel.Description("Inhalationsampullen")]
        IHA,
        [System.ComponentModel.Description("Inhalationspulver")]
        IHP,
        /// <summary>
        /// IIE, IIL and INI combine several routes in one member, so one code can apply to more
        /// than one use.
        /// </summary>
        [System.ComponentModel.Description("Injektions- oder Infusionslösung oder Lösung zum Einnehmen")]
        IIE,
        [System.ComponentModel.Description("Injektions-, Infusionslösung")]
        IIL,
        [System.ComponentModel.Description("Injektionslösung zur intramuskulären Anwendung")]
        IIM,
        [System.ComponentModel.Description("Injektionsdispersion")]
        IJD,
        [System.ComponentModel.Description("Inhalationskapseln")]
        IKA,
        [System.ComponentModel.Description("Injektionslösung")]
        ILO,
        [System.ComponentModel.Description("Implantat")]
        IMP,
        [System.ComponentModel.Description("Infusionslösung")]
        INF,
        [System.ComponentModel.Description("Inhalat")]
        INH,
        [System.ComponentModel.Description("Injektions-, Infusionsflaschen")]
        INI,
        [System.ComponentModel.Description("Inhalationslösung")]
        INL,
        [System.ComponentModel.Description("Instant-Tee")]
        INS,
        [System.ComponentModel.Description("Instillation")]
        IST,
        [System.ComponentModel.Description("Injektionssuspension")]
        ISU,
        [System.ComponentModel.Description("Intrauterinpessar")]
        IUP,
        [System.ComponentModel.Description("Kanülen")]
        KAN,
        [System.ComponentModel.Description("Kapseln")]
        KAP,
        [System.ComponentModel.Description("Katheter")]
        KAT,
        [System.ComponentModel.Description("Kaudragees")]
        KDA,
        [System.ComponentModel.Description("Kegel")]
        KEG,
        [System.ComponentModel.Description("Kerne")]
        KER,
        [System.ComponentModel.Description("Kaugummi")]
        KGU,
        /// <summary>
        /// KID and KII are concentrates for infusion or injection; KON is a plain concentrate
        /// without a stated use.
        /// </summary>
        [System.ComponentModel.Description("Konzentrat zur Herstellung einer Infusionsdispersion")]
        KID,
        [System.ComponentModel.Description("Konzentrat zur Herstellung einer Injektions- oder Infusionslösung")]
        KII,
        [System.ComponentModel.Description("Kleinkinder-Suppositorien")]
        KKS,
        [System.ComponentModel.Description("Klistiere")]
        KLI,
        [System.ComponentModel.Description("Klistier-Tabletten")]
        KLT,
        [System.ComponentModel.Description("Hartkapseln mit magensaftresistent überzogenen Pellets")]
        KMP,
        [System.ComponentModel.Description("Kapseln magensaftresistent")]
        KMR,
        [System.ComponentModel.Description("Kondome")]
        KOD,
        [System.ComponentModel.Description("Kompressen")]
        KOM,
        [System.ComponentModel.Description("Konzentrat")]
        KON,
        /// <summary>
        /// KPG marks a combination pack rather than a single dosage form.
        /// </summary>
        [System.ComponentModel.Description("Kombipackung")]
        KPG,
        [System.ComponentModel.Description("Kristallsuspension")]
        KRI,
        [System.ComponentModel.Description("Kinder- und Säuglings-Suppositorien")]
        KSS,
        [System.ComponentModel.Description("Kinder-Suppositorien")]
        KSU,
        [System.ComponentModel.Description("Kautabletten")]
        KTA,
        [System.ComponentModel.Description("Lanzetten")]
        LAN,
        [System.ComponentModel.Description("Lösung zur Injektion, Infusion und Inhalation")]
        LII,
        [System.ComponentModel.Description("Liquidum")]
        LIQ,
        [System.ComponentModel.Description("Lösung")]
        LOE,
        [System.ComponentModel.Description("Lotion")]
        LOT,
        [System.ComponentModel.Description("Lösung für einen Vernebler")]
        LOV,
        /// <summary>
        /// LSE (solution for oral use) is separate from LOE (solution) and LOV (solution for a
        /// nebulizer); all three share the Lösung stem.
        /// </summary>
        [System.ComponentModel.Description("Lösung zum Einnehmen")]
        LSE,
        [System.ComponentModel.Description("Lacktabletten")]
        LTA,
        [System.ComponentModel.Description("Lutschpastillen")]
        LUP,
        [System.ComponentModel.Description("Lutschtabletten")]
        LUT,
        [System.ComponentModel.Description("Milch")]
        MIL,
        [System.ComponentModel.Description("Mischung")]
        MIS,
        [System.ComponentModel.Description("Mixtur")]
        MIX,
        [System.ComponentModel.Description("Magensaftresistentes Retardgranulat")]
        MRG,
        [System.ComponentModel.Description("Magensaftresistente Pellets")]
        MRP,
        [System.ComponentModel.Description("Manteltabletten")]
        MTA,
        [System.ComponentModel.Description("Mundwasser")]
        MUW,
        /// <summary>
        /// NAG through NTR are nasal forms (Nasen means nose). NAW, a medicated nail varnish, sits
        /// among them only because of its code.
        /// </summary>
        [System.ComponentModel.Description("Nasengel")]
        NAG,
        [System.ComponentModel.Description("Nasenöl")]
        NAO,
        [System.ComponentModel.Description("Nasenspray")]
        NAS,
        [System.ComponentModel.Description("Wirkstoffhaltiger Nagellack")]
        NAW,
        [System.ComponentModel.Description("Nasendosierspray")]
        NDS,
        [System.ComponentModel.Description("Nasensalbe")]
        NSA,
        [System.ComponentModel.Description("Nasentropfen")]
        NTR,
        [System.ComponentModel.Description("Ocusert")]
        OCU,
        [System.ComponentModel.Description("Öl")]
        OEL,
        [System.ComponentModel.Description("Ohrentropfen")]
        OHT,
        [System.ComponentModel.Description("Ovula")]
        OVU,
        [System.ComponentModel.Description("Packungsmasse")]
        PAM,
        [System.ComponentModel.Description("Pastillen")]
        PAS,
        [System.ComponentModel.Description("Pellets")]
        PEL,
        /// <summary>
        /// PEN is an injection solution in a prefilled pen, so the code names the device while the
        /// description names the content.
        /// </summary>
        [System.ComponentModel.Description("Injektionslösung in einem Fertigpen")]
        PEN,
        [System.ComponentModel.Description("Perlen")]
        PER,
        [System.ComponentModel.Description("Pflaster")]
        PFL,
        [System.ComponentModel.Description("Pflaster transdermal")]
        PFT,
        /// <summary>
        /// PHI through PLV are powders for preparation (Pulver zur Herstellung); those with "und
        /// Lösungsmittel" include a solvent. They differ only in what is prepared, such as an
        /// injection, infusion, concentrate, suspension or a solution for intravesical use, so
        /// choose by the full description.
        /// </summary>
        [System.ComponentModel.Description("Pulver zur Herstellung einer Injektions-, Infusions- oder Inhalationslösung")]
        PHI,
        [System.ComponentModel.Description("Pulver zur Herstellung einer Injektions- bzw. Infusionslösung oder Pulver und Lösngsmittel zur Herstellung einer Lösung zur intravesikalen Anwendung")]
        PHV,
        [System.ComponentModel.Description("Pulver für ein Konzentrat zur Herstellung einer Infusionslösung, Pulver zur Hertellung einer Lösung zum Einnehmen")]
        PIE,
        [System.ComponentModel.Description("Pulver für ein Konzentrat zur Herstellung einer Infusionslösung, Pulver zur Hertellung einer Lösung zum Einnehmen")]
        PIF,
        [System.ComponentModel.Description("Pulver zur Herstellung einer Injektions- oder Infusionslösung")]
        PII,
        [System.ComponentModel.Description("Pulver zur Herstellung einer Injektionslösung")]
        PIJ,
        [System.ComponentModel.Description("Pulver zur Herstellung eines Infusionslösungskonzentrates")]
        PIK,
        [System.ComponentModel.Description("Pulver zur Herstellung einer Infusionssuspension")]
        PIS,
        [System.ComponentModel.Description("Pulver zur Herstellung einer Injektions- bzw. Infusionslösung oder einer Lösung zur intravesikalen Anwendung")]
        PIV,
        [System.ComponentModel.Description("Pulver für ein Konzentrat zur Herstellung einer Infusionslösung")]
        PKI,
        /// <summary>
        /// PLD, powder and solvent for a depot injection suspension, is distinct from DIS, the
        /// ready depot injection suspension.
        /// </summary>
        [System.ComponentModel.Description("Pulver und Lösungsmittel zur Herstellung einer Depot-Injektionssuspension")]
        PLD,
        [System.ComponentModel.Description("Pulver zur Herstellung einer Lösung zum Einnehmen")]
        PLE,
        [System.ComponentModel.Description("Pulver und Lösungsmittel zur Herstellung einer Infusionslösung")]
        PLF,
        [System.ComponentModel.Description("Perlongetten")]
        PLG,
        [System.ComponentModel.Description("Pulver und Lösungsmittel zur Herstellung einer Injektions- bzw. Infusionslösung")]
        PLH,
        [System.ComponentModel.Description("Pulver und Lösungsmittel zur Herstellung einer Injektionslösung")]
        PLI,
        [System.ComponentModel.Description("Pulver und Lösungsmittel für ein Konzentrat zur Herstellung einer Infusionslösung")]
        PLK,
        [System.ComponentModel.Description("Pulver und Lösungsmittel zur Herstellung einer Injektionssuspension")]
        PLS,
        [System.ComponentModel.Description("Pulver und Lösungsmittel zur Herstellung einer Lösung zur intravesikalen Anwendung")]
        PLV,
        [System.ComponentModel.Description("Pumplösung")]
        PPL,
        [System.ComponentModel.Description("Presslinge")]
        PRS,
        [System.ComponentModel.Description("Pulver zur Herstellung einer Suspension zum Einnehmen")]
        PSE,
        [System.ComponentModel.Description("Paste")]
        PST,
        [System.ComponentModel.Description("Puder")]
        PUD,
        [System.ComponentModel.Description("Pulver")]
        PUL,
        /// <summary>
        /// RED through RUT, except RKA, RSC and RSU, are prolonged-release forms (Retard). RKA, RSC
        /// and RSU are rectal forms (Rektal).
        /// </summary>
        [System.ComponentModel.Description("Retard-Dragees")]
        RED,
        [System.ComponentModel.Description("Retard-Kapseln")]
        REK,
        [System.ComponentModel.Description("Retard-Tabletten")]
        RET,
        [System.ComponentModel.Description("Retard-Granulat")]
        RGR,
        [System.ComponentModel.Description("Rektal-Kapseln")]
        RKA,
        [System.ComponentModel.Description("Retardmikrokapseln und Suspensionsmittel")]
        RMS,
        [System.ComponentModel.Description("Rektalschaum")]
        RSC,
        [System.ComponentModel.Description("Rektalsuspension")]
        RSU,
        [System.ComponentModel.Description("Retard-überzogene Tabletten")]
        RUT,
        /// <summary>
        /// SAF through SWA mix liquids, ointments, soaps, sprays, suppositories and suspensions;
        /// sorting is by code only, not by kind.
        /// </summary>
        [System.ComponentModel.Description("Saft")]
        SAF,
        [System.ComponentModel.Description("Salbe")]
        SAL,
        [System.ComponentModel.Description("Salbe zur Anwendung in der Mundhöhle")]
        SAM,
        [System.ComponentModel.Description("Schaum")]
        SCH,
        [System.ComponentModel.Description("Seife")]
        SEI,
        [System.ComponentModel.Description("Shampoo")]
        SHA,
        [System.ComponentModel.Description("Sirup")]
        SIR,
        [System.ComponentModel.Description("Salz")]
        SLZ,
        [System.ComponentModel.Description("Schmelzfilm")]
        SMF,
        [System.ComponentModel.Description("Schmelztabletten")]
        SMT,
        [System.ComponentModel.Description("Suppositorien mit Mulleinlage")]
        SMU,
        [System.ComponentModel.Description("Spritzampullen")]
        SPA,
        [System.ComponentModel.Description("Sprühflasche")]
        SPF,
        [System.ComponentModel.Description("Spüllösung")]
        SPL,
        [System.ComponentModel.Description("Spray")]
        SPR,
        /// <summary>
        /// SPT is a transdermal spray, while PFT and TSY are the transdermal patch and system.
        /// </summary>
        [System.ComponentModel.Description("Transdermales Spray")]
        SPT,
        [System.ComponentModel.Description("Spritzen")]
        SRI,
        [System.ComponentModel.Description("Säuglings-Suppositorien")]
        SSU,
        [System.ComponentModel.Description("Stechampullen")]
        STA,
        [System.ComponentModel.Description("Stäbchen")]
        STB,
        [System.ComponentModel.Description("Stifte")]
        STI,
        [System.ComponentModel.Description("Streifen")]
        STR,
        [System.ComponentModel.Description("Substanz")]
        SUB,
        [System.ComponentModel.Description("Suspension zum Einnehmen")]
        SUE,
        [System.ComponentModel.Description("Suspension zur Implantation")]
        SUI,
        [System.ComponentModel.Description("Sublingualspray, Lösung")]
        SUL,
        [System.ComponentModel.Description("Suppositorien")]
        SUP,
        [System.ComponentModel.Description("Suspension")]
        SUS,
        [System.ComponentModel.Description("Sublingualtabletten")]
        SUT,
        [System.ComponentModel.Description("Suspension für einen Vernebler")]
        SUV,
        [System.ComponentModel.Description("Schwämme")]
        SWA,
        [System.ComponentModel.Description("Tabletten")]
        TAB,
        [System.ComponentModel.Description("Täfelchen")]
        TAE,
        [System.ComponentModel.Description("Trockenampullen")]
        TAM,
        [System.ComponentModel.Description("Tee")]
        TEE,
        [System.ComponentModel.Description("Tropfen zum Einnehmen")]
        TEI,
        /// <summary>
        /// TES, TST and TTR are tests, test sticks and test strips: diagnostic items, not dosage
        /// forms to take.
        /// </summary>
        [System.ComponentModel.Description("Test")]
        TES,
        [System.ComponentModel.Description("Tinktur")]
        TIN,
        [System.ComponentModel.Description("Tabletten in Kalenderpackung")]
        TKA,
        [System.ComponentModel.Description("Tablette zur Herstellung einer Lösung zum Einnehmen")]
        TLE,
        [System.ComponentModel.Description("Tabletten magensaftresistent")]
        TMR,
        [System.ComponentModel.Description("Tonikum")]
        TON,
        [System.ComponentModel.Description("Tampon")]
        TPN,
        [System.ComponentModel.Description("Tamponaden")]
        TPO,
        [System.ComponentModel.Description("Trinkampullen")]
        TRA,
        [System.ComponentModel.Description("Trituration")]
        TRI,
        [System.ComponentModel.Description("Tropfen")]
        TRO,
        /// <summary>
        /// TRS and TSS are dry substance with and without solvent, two members whose names differ
        /// by one letter.
        /// </summary>
        [System.ComponentModel.Description("Trockensubstanz mit Lösungsmittel")]
        TRS,
        [System.ComponentModel.Description("Trinktabletten")]
        TRT,
        [System.ComponentModel.Description("Trockensaft")]
        TSA,
        [System.ComponentModel.Description("Tabletten zur Herstellung einer Suspension zum Einnehmen für einen Dosierspender")]
        TSD,
        [System.ComponentModel.Description("Tablette zur Herstellung einer Suspension zum Einnehmen")]
        TSE,
        [System.ComponentModel.Description("Trockensubstanz ohne Lösungsmittel")]
        TSS,
        [System.ComponentModel.Description("Teststäbchen")]
        TST,
        [System.ComponentModel.Description("Transdermales System")]
        TSY,
        [System.ComponentModel.Description("Teststreifen")]
        TTR,
        [System.ComponentModel.Description("Tube")]
        TUB,
        [System.ComponentModel.Description("Tücher")]
        TUE,
        [System.ComponentModel.Description("Tupfer")]
        TUP,
        [System.ComponentModel.Description("Tablette mit veränderter Wirkstofffreisetzung")]
        TVW,
        [System.ComponentModel.Description("Überzogene Tabletten")]
        UTA,
        /// <summary>
        /// VAL through VTA are vaginal forms: solution, ring, cream, gel, capsules, ovules, sticks,
        /// suppositories and tablets.
        /// </summary>
        [System.ComponentModel.Description("Vaginallösung")]
        VAL,
        [System.ComponentModel.Description("Vaginalring")]
        VAR,
        [System.ComponentModel.Description("Vaginalcreme")]
        VCR,
        [System.ComponentModel.Description("Verband")]
        VER,
        [System.ComponentModel.Description("Vaginalgel")]
        VGE,
        [System.ComponentModel.Description("Vaginalkapseln")]
        VKA,
        [System.ComponentModel.Description("Vlies")]
        VLI,
        [System.ComponentModel.Description("Vaginalovula")]
        VOV,
        [System.ComponentModel.Description("Vaginalstäbchen")]
        VST,
        [System.ComponentModel.Description("Vaginalsuppositorien")]
        VSU,
        [System.ComponentModel.Description("Vaginaltabletten")]
        VTA,
        /// <summary>
        /// WAT is cotton wool and WGA wound gauze; WKA and WKM are soft capsules, the second
        /// gastro-resistant.
        /// </summary>
        [System.ComponentModel.Description("Watte")]
        WAT,
        [System.ComponentModel.Description("Wundgaze")]
        WGA,
        [System.ComponentModel.Description("Weichkapseln")]
        WKA,
        [System.ComponentModel.Description("Magensaftresistente Weichkapseln")]
        WKM,
        [System.ComponentModel.Description("Würfel")]
        WUE,
        /// <summary>
        /// XDG through XTC are personal-care products, such as shower gel, deodorant spray, face
        /// mask and day and night cream, all grouped under codes starting with X.
        /// </summary>
        [System.ComponentModel.Description("Duschgel")]
        XDG,
        [System.ComponentModel.Description("Deo-Spray")]
        XDS,
        [System.ComponentModel.Description("Festiger")]
        XFE,
        [System.ComponentModel.Description("Gesichtsmaske")]
        XGM,
        [System.ComponentModel.Description("Halsband")]
        XHA,
        [System.ComponentModel.Description("Haarspülung")]
        XHS,
        [System.ComponentModel.Description("Nachtcreme")]
        XNC,
        [System.ComponentModel.Description("Körperpflege")]
        XPK,
        [System.ComponentModel.Description("Tagescreme")]
        XTC,
        /// <summary>
        /// ZAM is cylinder ampoules. ZBU, ZCR, ZGE and ZPA are dental-care items, and ZKA is
        /// capsules meant to be bitten.
        /// </summary>
        [System.ComponentModel.Description("Zylinderampullen")]
        ZAM,
        [System.ComponentModel.Description("Zahnbürste")]
        ZBU,
        [System.ComponentModel.Description("Zahncreme")]
        ZCR,
        [System.ComponentModel.Description("Zahngel")]
        ZGE,
        [System.ComponentModel.Description("Zerbeisskapseln")]
        ZKA,
        /// <summary>
        /// ZPA is the last member, at value 274. Adding a code after it is the only way to leave
        /// every existing number unchanged, but it breaks the alphabetical order.
        /// </summary>
        [System.ComponentModel.Description("Zahnpasta")]
        ZPA,
    }
}
