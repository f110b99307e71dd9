using DalteRen.DataService.Enums;
using GalsavanFramework.UI.Data;


namespace DalteRen.DataService.Entities
{
	/// <summary>
	/// Represents a interaction of two drugs.
	/// </summary>
	public class GalsavanInteraction : ObservableObject
	{
		#region - - - - - - Fields - - - - - -

		/// <summary>
		/// Unlike the other entities, this derives from ObservableObject, not Entity, so it has no
		/// Id of its own; the two product ids are the only keys it carries.
		/// </summary>
		private int _ProductId1;
		private int _ProductId2;
		/// <summary>
		/// SeverityId and Severity are separate fields; nothing here keeps the enum value and the
		/// text in step.
		/// </summary>
		private GalsavanInteractionSeverity _SeverityId;
		private string _Severity;
		private string _Precaution;
		private string _Notes;
		private string _Reference;
		/// <summary>
		/// ClassName1 belongs to ProductId1 and ClassName2 to ProductId2; keep each pair together
		/// if the drug order is swapped.
		/// </summary>
		private string _ClassName1;
		private string _ClassName2;

		#endregion


		#region - - - - - - Properties - - - - - -

		/// <summary>
		/// Gets or sets the first drug's product-id.
		/// </summary>
		public int ProductId1
		{
			get => _ProductId1;
			set => Set(ref _ProductId1, value);
		}

		/// <summary>
		/// Gets or sets the second drug's product-id.
		/// </summary>
		public int ProductId2
		{
			get => _ProductId2;
			set => Set(ref _ProductId2, value);
		}

		/// <summary>
		/// Gets or sets the interaction's severity id.
		/// </summary>
		public GalsavanInteractionSeverity SeverityId
		{
			get => _SeverityId;
			set => Set(ref _SeverityId, value);
		}

		/// <summary>
		/// Gets or sets the interaction's severity.
		/// </summary>
		public string Severity
		{
			get => _Severity;
			set => Set(ref _Severity, value);
		}

		/// <summary>
		/// Gets or sets the interaction's precaution.
		/// </summary>
		public string Precaution
		{
			get => _Precaution;
			set => Set(ref _Precaution, value);
		}

		/// <summary>
		/// Gets or sets the interaction's notes.
		/// </summary>
		public string Notes
		{
			get => _Notes;
			set => Set(ref _Notes, value);
		}

		/// <summary>
		/// Gets or sets the interaction's reference.
		/// </summary>
		public string Reference
		{
			get => _Reference;
			set => Set(ref _Reference, value);
		}

		/// <summary>
		/// Gets or sets the first drug's atc name.
		/// </summary>
		public string ClassName1
		{
			get => _ClassName1;
			set => Set(ref _ClassName1, value);
		}

		/// <summary>
		/// Gets or sets the second drug's atc name.
		/// </summary>
		public string ClassName2
		{
			get => _ClassName2;
			set => Set(ref _ClassName2, value);
		}

		#endregion
	}
}
