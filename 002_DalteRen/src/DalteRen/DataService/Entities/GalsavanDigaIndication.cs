/*
 * Pairs a Code with Display text; both are plain strings stored through the inherited Set call
 * under their property names.
 */
using System.Diagnostics;
using GalsavanFramework;
using ValbeRia.Entities;

namespace DalteRen.DataService.Entities
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	public sealed class GalsavanDigaIndication : Entity
	{
		#region Private Fields

		private string _Code;
		private string _Display;

		#endregion

		#region Public Properties

		public string Code
		{
			get { return _Code; }
			set { Set(ref _Code, value, "Code"); }
		}
		public string Display
		{
			get { return _Display; }
			set { Set(ref _Display, value, "Display"); }
		}

		#endregion
	}
}
