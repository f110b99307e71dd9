/*
 * Enumerates the languages a patient's native language can take. Each member pairs a short
 * code-style identifier with a German display name held in its Description attribute. Members
 * carry no explicit values, so they number upward from 0 in declaration order: None is 0, and the
 * list runs through zh_TW at 55. Codes appear alphabetically, each base code followed by its
 * regional variants.
 */
using Hl7.Fhir.Serialization;
using Hl7.Fhir.Model;
using RestSharp;
using System.Xml.Serialization;
using GalsavanFramework;
using ValbeRia.Properties;
using ValbeRia.Rest;

namespace ValbeRia.Fhir.Entities.Stu3
{
    /// <summary>
    /// Definition der möglichen Sprachen.
    /// </summary>
    public enum VosPatientNativeLanguage
    {
        /// <summary>
        /// None is value 0, the enum's default, so an unset field reads as None. Its Description is
        /// empty rather than a language name, so any display built from the attribute shows nothing
        /// for it.
        /// </summary>
        [System.ComponentModel.Description("")] None,

        /// <summary>
        /// Numbering starts here at 1 (ar). Because values are implicit, inserting a member
        /// anywhere shifts every later value: adding one before de would move de from 5 to 6 and
        /// change the meaning of any value already stored as a number.
        /// </summary>
        [System.ComponentModel.Description("Arabisch")] ar,
        [System.ComponentModel.Description("Bengalisch")] bn,
        [System.ComponentModel.Description("Tschechisch")] cs,
        [System.ComponentModel.Description("Dänisch")] da,
        [System.ComponentModel.Description("Deutsch")] de,
        /// <summary>
        /// Regional variants join language and region with an underscore, since a hyphen cannot
        /// appear in a C# identifier. de_AT directly follows de, so base and variant sit side by
        /// side with values 5 and 6.
        /// </summary>
        [System.ComponentModel.Description("Deutsch (Österreich)")] de_AT,
        [System.ComponentModel.Description("Deutsch (Schweiz)")] de_CH,
        [System.ComponentModel.Description("Deutsch (Deutschland)")] de_DE,
        [System.ComponentModel.Description("Griechisch")] el,
        [System.ComponentModel.Description("Englisch")] en,
        [System.ComponentModel.Description("Englisch (Australien)")] en_AU,
        [System.ComponentModel.Description("Englisch (Kanada)")] en_CA,
        [System.ComponentModel.Description("Englisch (Großbritannien)")] en_GB,
        [System.ComponentModel.Description("Englisch (Indien)")] en_IN,
        [System.ComponentModel.Description("Englisch (Neuseeland)")] en_NZ,
        [System.ComponentModel.Description("Englisch (Singapur)")] en_SG,
        [System.ComponentModel.Description("Englisch (USA)")] en_US,
        [System.ComponentModel.Description("Spanisch")] es,
        [System.ComponentModel.Description("Spanisch (Argentinien)")] es_AR,
        [System.ComponentModel.Description("Spanisch (Spanien)")] es_ES,
        [System.ComponentModel.Description("Spanisch (Uruguay)")] es_UY,
        [System.ComponentModel.Description("Finnisch")] fi,
        [System.ComponentModel.Description("Französisch")] fr,
        [System.ComponentModel.Description("Französisch (Belgien)")] fr_BE,
        [System.ComponentModel.Description("Französisch (Schweiz)")] fr_CH,
        [System.ComponentModel.Description("Französisch (Frankreich)")] fr_FR,
        [System.ComponentModel.Description("Friesisch")] fy,
        [System.ComponentModel.Description("Friesisch (Niederlande)")] fy_NL,
        [System.ComponentModel.Description("Hindi")] hi,
        [System.ComponentModel.Description("Kroatisch")] hr,
        [System.ComponentModel.Description("Italienisch")] it,
        [System.ComponentModel.Description("Italienisch (Schweiz)")] it_CH,
        [System.ComponentModel.Description("Italienisch (Italien)")] it_IT,
        [System.ComponentModel.Description("Japanisch")] ja,
        [System.ComponentModel.Description("Koreanisch")] ko,
        [System.ComponentModel.Description("Niederländisch")] nl,
        [System.ComponentModel.Description("Niederländisch (Belgien)")] nl_BE,
        [System.ComponentModel.Description("Niederländisch (Niederlande)")] nl_NL,
        [System.ComponentModel.Description("Norwegisch")] no,
        [System.ComponentModel.Description("Norwegisch (Norwegen)")] no_NO,
        [System.ComponentModel.Description("Punjabi")] pa,
        [System.ComponentModel.Description("Portugiesisch")] pt,
        [System.ComponentModel.Description("Portugiesisch (Brasilien)")] pt_BR,
        [System.ComponentModel.Description("Russisch")] ru,
        [System.ComponentModel.Description("Russisch (Russland)")] ru_RU,
        [System.ComponentModel.Description("Serbisch")] sr,
        [System.ComponentModel.Description("Serbisch (Serbien)")] sr_SP,
        [System.ComponentModel.Description("Schwedisch")] sv,
        [System.ComponentModel.Description("Schwedisch (Schweden)")] sv_SE,
        [System.ComponentModel.Description("Telugu")] te,
        [System.ComponentModel.Description("Chinesisch")] zh,
        [System.ComponentModel.Description("Chinesisch (China)")] zh_CN,
        [System.ComponentModel.Description("Chinesisch (Hong Kong)")] zh_HK,
        [System.ComponentModel.Description("Chinesisch (Singapur)")] zh_SG,
        /// <summary>
        /// zh_TW closes the list at 55, so members appended after it leave all existing values
        /// unchanged.
        /// </summary>
        [System.ComponentModel.Description("Chinesisch (Taiwan)")] zh_TW
    }
}
