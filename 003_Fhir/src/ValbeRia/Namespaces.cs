// Namespaces that the files import without using a type from them.
namespace ValbeRia.Properties { }
namespace ValbeRia.Collections { internal static class Namespace { } }
