/*
 * Groups packages: PackageList holds the members, and PACKAGECOUNT is a separate plain value that
 * is not computed from the list, so the two can disagree.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using GalsavanFramework;
using Newtonsoft.Json;
using ValbeRia.Entities;

namespace DalteRen.DataService.Entities
{
	public sealed class GalsavanArvPackageGroup : Entity
	{
		#region Public Properties

		private string DebuggerDisplay { get { return CSharp.DebuggerDisplay(this, "Id = {0}", Id); } }

		public int? PACKAGECOUNT { get; set; }
		public GalsavanArvPackageGroupCollection PackageList { get; set; }

		#endregion
	}
}
