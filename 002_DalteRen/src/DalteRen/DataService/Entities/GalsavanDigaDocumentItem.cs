/*
 * One node of a document tree: Title and Text hold its content, and SubItems holds child nodes of
 * the same type, so this class puts no limit on nesting depth.
 */
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using Newtonsoft.Json;
using DalteRen.DataService.Extensions;
using GalsavanFramework;
using GalsavanFramework.Extensions;
using GalsavanFramework.Text;
using ValbeRia.Entities;

namespace DalteRen.DataService.Entities
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	public sealed class GalsavanDigaDocumentItem : Entity
	{
		#region Private Fields

		private string _Title;
		private string _Text;
		private GalsavanDigaDocumentItemCollection _SubItems;

		#endregion

		#region Public Properties

		private string DebuggerDisplay { get { return this.DebuggerDisplay("Id = {0}, Title = {1}", Id, Title.QuotedString()); } }

		public string Title
		{
			get { return _Title; }
			set { Set(ref _Title, value, "Title"); }
		}

		public string Text
		{
			get { return _Text; }
			set { Set(ref _Text, value, "Text"); }
		}
		/// <summary>
		/// Not initialized here, so it stays null until assigned; code that walks the tree should
		/// check it before recursing.
		/// </summary>
		public GalsavanDigaDocumentItemCollection SubItems
		{
			get { return _SubItems; }
			set { Set(ref _SubItems, value, "SubItems"); }
		}

		#endregion
	}
}
