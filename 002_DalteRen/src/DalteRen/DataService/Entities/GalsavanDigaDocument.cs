/*
 * Represents a titled document whose body is a collection of items. Each item can carry SubItems
 * of the same collection type, so Title plus Items form the root of a tree.
 */
using System.ComponentModel.DataAnnotations;
using DalteRen.DataService.Entities;
using System.Diagnostics;
using GalsavanFramework;
using ValbeRia.Entities;
using DalteRen.DataService.Extensions;
using Newtonsoft.Json;
using GalsavanFramework.Extensions;
using GalsavanFramework.Text;

namespace DalteRen.DataService.Entities
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	public sealed class GalsavanDigaDocument : Entity
	{
		#region Private Fields

		private string _Title;
		private GalsavanDigaDocumentItemCollection _Items;

		#endregion

		#region Public Properties

		/// <summary>
		/// Used by the class-level DebuggerDisplay attribute to show the Id and the quoted Title.
		/// </summary>
		private string DebuggerDisplay { get { return this.DebuggerDisplay("Id = {0}, Title = {1}", Id, Title.QuotedString()); } }

		public string Title
		{
			get { return _Title; }
			set { Set(ref _Title, value, "Title"); }
		}

		public GalsavanDigaDocumentItemCollection Items
		{
			get { return _Items; }
			set { Set(ref _Items, value, "Items"); }
		}

		#endregion
	}
}
