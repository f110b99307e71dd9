/*
 * Holds a single molecule name, stored through the inherited Set helper and starting null, since
 * the class declares no constructor.
 */
namespace DalteRen.DataService.Entities
{
    using System.Diagnostics;
    using GalsavanFramework;
    using GalsavanFramework.Text;
    using ValbeRia.Entities;

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanMolecule : Entity
    {
        private string _Name;

        /// <summary>
        /// Debugger text shows just the quoted Name, not the inherited Id.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<GalsavanMolecule>("Name = {0}", new QuotedString(Name));

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                Set(ref _Name, value);
            }
        }
    }
}
