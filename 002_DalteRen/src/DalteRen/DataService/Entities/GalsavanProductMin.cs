/*
 * Slim product entity holding only the base Entity id and a name. The name setter goes through
 * Entity.Set like the full product's properties.
 */
using System.Diagnostics;
using JetBrains.Annotations;
using GalsavanFramework;
using GalsavanFramework.Text;
using ValbeRia.Entities;


namespace DalteRen.DataService.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanProductMin : Entity
    {
        private string _Name;


        /// <summary>
        /// Hidden from the debugger's member list. The DebuggerDisplay attribute shows the id and
        /// the quoted name, so a null name still displays.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<GalsavanProductMin>("Id = {0}, Name = {1}",
                                                                                Id,
                                                                                new QuotedString(Name));


        [CanBeNull]
        public string Name
        {
            get => _Name;
            set => Set(ref _Name, value, nameof(Name));
        }
    }
}
