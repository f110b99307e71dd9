// Namespaces that the files import without using a type from them.
namespace DalteRen.Pro.Processors { }
namespace DalteRen.DataService.Extensions { }
namespace GalsavanFramework.Messaging { }
