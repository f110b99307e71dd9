// Namensräume, die die FHIR-Dateien einbinden, ohne einen Typ daraus zu verwenden.
namespace ValbeRia.Fhir.R4 { internal static class Namespace { } }
namespace ValbeRia.Fhir.StructureDefinition.R4 { internal static class Namespace { } }
namespace ValbeRia.Fhir.Extensions { internal static class Namespace { } }
namespace ValbeRia.Fhir.Entities.RestHttp { internal static class Namespace { } }
namespace ValbeRia.Fhir.Entities.R4.Converter { internal static class Namespace { } }
namespace ValbeRia.Fhir.Entities.R4.Medication { internal static class Namespace { } }
namespace ValbeRia.Validation { internal static class Namespace { } }
namespace ValbeRia.Fhir.Entities.Stu3 { internal static class Namespace { } }
