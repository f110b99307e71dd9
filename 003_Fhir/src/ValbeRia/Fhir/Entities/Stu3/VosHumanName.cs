/*
 * Holds one person name as parts: use, title, prefix word and qualifier, first names, name
 * addition, last name and suffix. It derives the Family and Text strings from these parts unless
 * explicit values were set. Family feeds into Text, so an explicit Family also changes the
 * composed full text. IsEmpty looks only at the parts, not at an explicit Family or Text.
 */
using System.Collections.ObjectModel;
using System.Linq;
using GalsavanFramework.Extensions;
using ValbeRia.Fhir.Entities.Stu3.Base;
using Newtonsoft.Json;

namespace ValbeRia.Fhir.Entities.Stu3
{
    public class VosHumanName : VosEntity
    {
        private string _Text;
        private string _Family;

        public static string ExtensionUrlSuffix { get { return "http://fhir.de/StructureDefinition/humanname-namenszusatz/0.2"; } }
        public VosHumanNameUse Use { get; set; }
        public string Title { get; set; }
        public VosHumanNamePrefixPartQualifier PrefixPartQualifier { get; set; }
        public string PrefixWord { get; set; }
        public ObservableCollection<string> FirstNames { get; set; }
        public string NameAddition { get; set; }
        public string LastName { get; set; }
        public string Suffix { get; set; }

        /// <summary>
        /// An explicit value wins. When the stored value is empty, this joins NameAddition,
        /// PrefixWord and LastName with single spaces and trims only the ends, so inner gaps stay.
        /// For example, NameAddition A, no PrefixWord and LastName B give A, two spaces, B. Setting
        /// null or empty returns to the composed form.
        /// </summary>
        public string Family
        {
            get
            {
                if (_Family.IsNullOrEmpty())
                {
                    return (NameAddition + " "
                                + PrefixWord + " "
                                + LastName
                                ).Trim();
                }
                return _Family;
            } set 
            {
                _Family = value;
            }
        }
        /// <summary>
        /// When no explicit text is stored, this joins Title, the first names separated by comma
        /// and space, and Family, then trims the ends. It appends a comma, a space and Suffix when
        /// one is set. Title T, first names X and Y, Family Z and Suffix S give T X, Y Z, S.
        /// FirstNames must not be null here, because ToArray is called on it.
        /// </summary>
        public string Text
        {
            get
            {
                if (_Text.IsNullOrEmpty())
                {
                    var text = (Title + " "
                            + string.Join(", ", FirstNames.ToArray()) + " "
                            + Family
                            ).Trim();
                    if(!Suffix.IsNullOrEmpty())
                    {
                        text = (text + ", "+ Suffix).Trim();
                    }
                    return text.Trim();
                }
                return _Text;
            } set
            {
                _Text = value;
            }
        }

        [JsonIgnore]
        public override bool IsEmpty
        {
            get
            {
                if (!GalsavanFramework.Extensions.EnumExtensions.GetDescription(Use).IsNullOrEmpty())
                {
                    return false;
                }
                if (!Title.IsNullOrEmpty())
                {
                    return false;
                }
                if (!GalsavanFramework.Extensions.EnumExtensions.GetDescription(PrefixPartQualifier).IsNullOrEmpty())
                {
                    return false;
                }
                if (!PrefixWord.IsNullOrEmpty())
                {
                    return false;
                }
                if (FirstNames.Any())
                {
                    return false;
                }
                if (!NameAddition.IsNullOrEmpty())
                {
                    return false;
                }
                if (!LastName.IsNullOrEmpty())
                {
                    return false;
                }
                if (!Suffix.IsNullOrEmpty())
                {
                    return false;
                }
                return true;
            }
        }


        public VosHumanName() : base()
        {
            Use = VosHumanNameUse.None;
            PrefixPartQualifier = VosHumanNamePrefixPartQualifier.None;
            FirstNames = new ObservableCollection<string>();
        }
    }
    }
