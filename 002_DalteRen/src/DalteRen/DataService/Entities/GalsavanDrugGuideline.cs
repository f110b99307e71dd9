/*
 * Pairs a Description with a FileName. This class does not load or check the file; it only stores
 * the name.
 */
using ValbeRia.Entities;

namespace DalteRen.DataService.Entities
{
	public sealed class GalsavanDrugGuideline : Entity
	{
		#region Private Fields

		private string _Description;
		private string _FileName;

		#endregion

		#region Public Properties

		public string Description
		{
			get { return _Description; }
			set { Set(ref _Description, value, "Description"); }
		}
		public string FileName
		{
			get { return _FileName; }
			set { Set(ref _FileName, value, "FileName"); }
		}

		#endregion
	}
}
