/*
 * Empty abstract base class in Pro namespace; declares no members.
 */
namespace DalteRen.Pro
{
    internal abstract class ProEntity
    {
    }
}
