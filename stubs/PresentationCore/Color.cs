// Stands in for WPF's System.Windows.Media.Color (PresentationCore), which Mono lacks.
// GalsavanIwwIndicationMolecule holds a Color: without the type, no type of the DalteRen assembly
// can be listed, and Entity Framework lists them when it builds the user-management model.
namespace System.Windows.Media
{
    public struct Color
    {
    }
}
