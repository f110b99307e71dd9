using Hl7.Fhir.Model;
using Newtonsoft.Json;

using System.Collections.ObjectModel;
using System.Linq;

using GalsavanFramework;
using GalsavanFramework.Extensions;
using ValbeRia.Fhir.Entities.R4.Base;
using ValbeRia.Fhir.Entities.R4.Converter;

namespace ValbeRia.Fhir.Entities.R4
{
    /// <summary>
    /// Name with separate German name parts. Family and Text fall back to values composed from
    /// those parts when no explicit value is set.
    /// </summary>
    public class VosHumanName : VosEntity
    {
        #region Fields
        private string _Text;
        private string _Family;
        #endregion


        // Some implementers do not correctly implement the specification regarding the Extensions datatype.
        // In order to be globally compatible, the following parameters also exist
        public static string ExtensionUrlNameAddition { get => "http://fhir.de/StructureDefinition/humanname-namenszusatz"; } //Namenszusatz
        public static string ExtensionUrlPrefixWord { get => "http://hl7.org/fhir/StructureDefinition/humanname-own-prefix"; } //Vorsatzwort
        public static string ExtensionUrlLastName { get => "http://hl7.org/fhir/StructureDefinition/humanname-own-name"; } //Nachname des Versicherten
        public static string ExtensionUrlEntityNamePartQualifier { get => "http://hl7.org/fhir/StructureDefinition/iso21090-EN-qualifier"; }



        #region Properties
        public HumanName.NameUse? Use { get; set; }
        /// <summary>
        /// Akademischer Titel (Dr, Prof.)
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// Bsp: PR oder PFX
        /// </summary>
        public string PrefixPartQualifier { get; set; }
        /// <summary>
        /// Vorsatzwort (van, von, des, der)
        /// </summary>
        public string PrefixWord { get; set; }
        /// <summary>
        /// Alle Vornamen
        /// </summary>
        public ObservableCollection<string> FirstNames { get; set; }
        /// <summary>
        /// Namenszusatz (Junior, Senior)
        /// </summary>
        public string NameAddition { get; set; }
        /// <summary>
        /// Nur den Nachnamen
        /// </summary>
        public string LastName { get; set; }
        /// <summary>
        /// Der Familyname kombiniert
        /// </summary>
        public string Family
        {
            get
            {
                // An empty string set on Family counts as unset and falls back to the composed
                // form.
                if (_Family.IsNullOrEmpty())
                {
                    // Missing parts leave their spaces inside the string, and only the ends are
                    // trimmed. PrefixWord "von" and LastName "X" give "von X", while NameAddition
                    // "Jr" with LastName "X" gives "Jr  X" with two spaces.
                    return $"{NameAddition} {PrefixWord} {LastName}".Trim();
                }

                return _Family;
            }
            set
            {
                _Family = value;
            }
        }
        /// <summary>
        /// Title + FirstNames + Family
        /// </summary>
        public string Text
        {
            get
            {
                if (_Text.IsNullOrEmpty())
                {
                    // First names are joined by ", ". Title "Dr", FirstNames ["A","B"] and Family
                    // "X" give "Dr A, B X". FirstNames must be non-null here.
                    return $"{Title} {string.Join(", ", FirstNames.ToArray())} {Family}".Trim();
                }

                return _Text;
            }
            set
            {
                _Text = value;
            }
        }
        #endregion

        public VosHumanName()
        {
            FirstNames = new ObservableCollection<string>();
        }

        /// <summary>
        /// Reads the backing fields, not Family or Text, so the composed fallbacks never make a
        /// name non-empty. Use is ignored.
        /// </summary>
        [JsonIgnore]
        public override bool IsEmpty
        {
            get
            {
                bool baseFields = Title.IsNullOrWhiteSpace() && PrefixPartQualifier.IsNullOrWhiteSpace() && PrefixWord.IsNullOrWhiteSpace() && NameAddition.IsNullOrWhiteSpace() && LastName.IsNullOrWhiteSpace()
                    && _Family.IsNullOrWhiteSpace() && _Text.IsNullOrWhiteSpace();

                //Check if collection is null or empty
                bool collectionField = FirstNames == null || !FirstNames.Any();

                return baseFields && collectionField;
            }
        }
    }
}
