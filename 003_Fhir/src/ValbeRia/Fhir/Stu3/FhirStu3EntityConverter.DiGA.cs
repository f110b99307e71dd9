using Hl7.Fhir.Model;
using ValbeRia.Fhir.Entities.Stu3;

namespace ValbeRia.Fhir
{
    /// <summary>
    /// DiGA-Extension des Medikaments: FhirMedication ruft SetExtensionMillesimalPricing, das die DiGA-Extension mit AddDiGAExtension
    /// (FhirStu3EntityConverter.BundleVosPvsAndHelpers.cs) schreibt; deren Teil-Extensions schreiben die AddDiGA…Extension-Methoden (FhirStu3EntityConverter.DigaExtensions.cs) und die drei Preisangaben,
    /// in der Reihenfolge der ExtensionUrlMedicationPZNDiGA…-Konstanten.
    /// </summary>
    public partial class FhirStu3EntityConverter
    {
        private struct DiGAExtensionSource
        {
            public VosMedication vosMedication;
        }

        /// <summary>
        /// This is the entry point used by FhirMedication. The DiGA extension itself is built in
        /// AddDiGAExtension.
        /// </summary>
        private static void SetExtensionMillesimalPricing(Medication medication, ref VosMedication vosMedication)
        {
            var source = new DiGAExtensionSource { vosMedication = vosMedication };
            AddDiGAExtension(medication, ref source);
        }

        /// <summary>
        /// Preisangabe der DiGA in Euro, wie der AVP der Packung
        /// </summary>
        private static void AddDiGAPriceExtension(Extension digaExtension, string url, decimal price)
        {
            // Each price is appended as a further sub-extension, so the call order sets their
            // order in digaExtension. Code and Unit both carry the AVP package code.
            digaExtension.Extension.Add(new Extension
            {
                Url = url,
                Value = new Money
                {
                    Code = Entities.Base.VosEntity.CodePackageExtensionAvp,
                    Unit = Entities.Base.VosEntity.CodePackageExtensionAvp,
                    System = Entities.Base.VosEntity.SystemUriPackage_ExtensionAvp,
                    Value = price
                }
            });
        }
    }
}
