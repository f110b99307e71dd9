// Namensräume, die die STU3-Dateien einbinden, ohne einen Typ daraus zu verwenden.
namespace ValbeRia.Properties { internal static class Namespace { } }
namespace ValbeRia.Localization { internal static class Namespace { } }
namespace ValbeRia.Fhir.Constants { internal static class Namespace { } }
