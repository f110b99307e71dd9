using Hl7.Fhir.Model;
using ValbeRia.Fhir.Entities.Stu3;

namespace ValbeRia.Fhir
{
    /// <summary>
    /// DiGA-Extension des Medikaments: FhirMedication ruft SetExtensionMillesimalPricing, das die DiGA-Extension mit AddDiGAExtension
    /// (FhirStu3EntityConverter.BundleVosPvsAndHelpers.cs) schreibt; deren Teil-Extensions ds…eh sind IfProtoType1…13 (FhirStu3EntityConverter.DigaExtensions.cs) und die drei Preisangaben,
    /// in der Reihenfolge der ExtensionUrlMedicationPZNDiGA…-Konstanten.
    /// </summary>
    public partial class FhirStu3EntityConverter
    {
        private struct an
        {
            public VosMedication vosMedication;
        }

        private static void SetExtensionMillesimalPricing(Medication medication, ref VosMedication vosMedication)
        {
            var a = new an { vosMedication = vosMedication };
            AddDiGAExtension(medication, ref a);
        }

        private static void ds(Extension digaExtension, ref an a) => IfProtoType1(digaExtension, ref a.vosMedication);
        private static void dt(Extension digaExtension, ref an a) => IfProtoType2(digaExtension, ref a.vosMedication);
        private static void du(Extension digaExtension, ref an a) => IfProtoType3(digaExtension, ref a.vosMedication);
        private static void dv(Extension digaExtension, ref an a) => IfProtoType4(digaExtension, ref a.vosMedication);
        private static void dw(Extension digaExtension, ref an a) => IfProtoType5(digaExtension, ref a.vosMedication);
        private static void dx(Extension digaExtension, ref an a) => IfProtoType6(digaExtension, ref a.vosMedication);
        private static void dy(Extension digaExtension, ref an a) => IfProtoType7(digaExtension, ref a.vosMedication);
        private static void dz(Extension digaExtension, ref an a) => IfProtoType8(digaExtension, ref a.vosMedication);
        private static void ea(Extension digaExtension, ref an a) => IfProtoType9(digaExtension, ref a.vosMedication);
        private static void eb(Extension digaExtension, ref an a) => IfProtoType10(digaExtension, ref a.vosMedication);
        private static void ec(Extension digaExtension, ref an a) => IfProtoType11(digaExtension, ref a.vosMedication);
        private static void ed(Extension digaExtension, ref an a) => AddDiGAPriceExtension(digaExtension, Entities.Base.VosEntity.ExtensionUrlMedicationPZNDiGAPrice, a.vosMedication.DiGAPrice);
        private static void ee(Extension digaExtension, ref an a) => AddDiGAPriceExtension(digaExtension, Entities.Base.VosEntity.ExtensionUrlMedicationPZNDiGAAdditionalCosts, a.vosMedication.DiGAAdditionalCosts);
        private static void ef(Extension digaExtension, ref an a) => AddDiGAPriceExtension(digaExtension, Entities.Base.VosEntity.ExtensionUrlMedicationPZNDiGAMaximumAmountReimbursementRate, a.vosMedication.DiGAMaximumAmountReimbursementRate);
        private static void eg(Extension digaExtension, ref an a) => IfProtoType12(digaExtension, ref a.vosMedication);
        private static void eh(Extension digaExtension, ref an a) => IfProtoType13(digaExtension, ref a.vosMedication);

        /// <summary>
        /// Preisangabe der DiGA in Euro, wie der AVP der Packung
        /// </summary>
        private static void AddDiGAPriceExtension(Extension digaExtension, string url, decimal price)
        {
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
