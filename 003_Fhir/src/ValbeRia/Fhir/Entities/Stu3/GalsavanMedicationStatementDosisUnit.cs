/*
 * Dosage units for a medication statement, each member carrying a German or abbreviated unit label
 * in a DescriptionAttribute. The units run from counted items and household measures to metric
 * units at the end. Values are implicit positions, so None is 0 and the default, and the digits
 * and letters in member names are not their numbers.
 */
namespace ValbeRia.Fhir.Entities.Stu3
{
    public enum GalsavanMedicationStatementDosisUnit
    {
        [System.ComponentModel.Description("")]
        None,
        /// <summary>
        /// CodeRoute takes value 1, ahead of the numbered members; its label is a measuring spoon
        /// (Messlöffel).
        /// </summary>
        [System.ComponentModel.Description("Messlöffel")]
        CodeRoute,
        /// <summary>
        /// Code0 is 2, not 0, and each numbered member stays two above its digit: Code5 is 7 and
        /// Code9 is 11, and then Codea is 12.
        /// </summary>
        [System.ComponentModel.Description("Messbecher")]
        Code0,
        [System.ComponentModel.Description("Stück")]
        Code1,
        [System.ComponentModel.Description("Pkg.")]

        Code2,
        [System.ComponentModel.Description("Flasche")]

        Code3,
        [System.ComponentModel.Description("Beutel")]

        Code4,
        [System.ComponentModel.Description("Hub")]

        Code5,
        [System.ComponentModel.Description("Tropfen")]

        Code6,
        [System.ComponentModel.Description("Teelöffel")]

        Code7,
        [System.ComponentModel.Description("Esslöffel")]

        Code8,
        [System.ComponentModel.Description("E")]

        Code9,
        /// <summary>
        /// Codea through Codep continue the count from 12 to 27, with labels running from cup to
        /// applicator filling and single dose.
        /// </summary>
        [System.ComponentModel.Description("Tasse")]

        Codea,
        [System.ComponentModel.Description("Applikatorfüllung")]

        Codeb,
        [System.ComponentModel.Description("Augenbadewanne")]

        Codec,
        [System.ComponentModel.Description("Dosierbriefchen")]

        Coded,
        [System.ComponentModel.Description("Dosierpipette")]

        Codee,
        [System.ComponentModel.Description("Dosierspritze")]

        Codef,
        [System.ComponentModel.Description("Einzeldosis")]

        Codeg,
        [System.ComponentModel.Description("Glas")]

        Codeh,
        [System.ComponentModel.Description("Likörglas")]

        Codei,
        [System.ComponentModel.Description("Messkappe")]

        Codej,
        [System.ComponentModel.Description("Messschale")]

        Codek,
        [System.ComponentModel.Description("Mio E")]

        Codel,
        [System.ComponentModel.Description("Mio IE")]

        Codem,
        [System.ComponentModel.Description("Pipettenteilstrich")]

        Coden,
        [System.ComponentModel.Description("Sprühstoß")]

        Codeo,
        [System.ComponentModel.Description("IE")]

        Codep,
        /// <summary>
        /// Codeq through Codev are metric units (cm, l, ml, g, kg, mg), ending with Codev at 33. A
        /// unit inserted before the end shifts every later value.
        /// </summary>
        [System.ComponentModel.Description("cm")]

        Codeq,
        [System.ComponentModel.Description("l")]

        Coder,
        [System.ComponentModel.Description("ml")]

        Codes,
        [System.ComponentModel.Description("g")]

        Codet,
        [System.ComponentModel.Description("kg")]

        Codeu,
        [System.ComponentModel.Description("mg")]
        
        Codev,
    }

}
