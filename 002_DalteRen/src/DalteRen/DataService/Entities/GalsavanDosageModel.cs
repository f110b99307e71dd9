/*
 * Holds a list of named dosage entries and can fill it with five ready-made schema templates. The
 * constructor creates Items so GenerateDefaultTemplates can add to it directly; replacing Items
 * with null afterwards would make that call throw.
 */
using System.Collections.ObjectModel;
using DalteRen.Data;
using GalsavanFramework;
using ValbeRia.Collections;
using ValbeRia.Entities;

namespace DalteRen.DataService.Entities
{
	public sealed class GalsavanDosageModel : Entity
	{
		#region Private Fields

		private ObservableCollection<GalsavanDosageBlockEntry> _Items;

		#endregion

		#region Public Properties

		public ObservableCollection<GalsavanDosageBlockEntry> Items { get { return _Items; } set { Set(ref _Items, value, "Items"); } }

		#endregion

		#region Public Constructors

		public GalsavanDosageModel()
		{
			Items = new ObservableCollection<GalsavanDosageBlockEntry>();
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Appends rather than replaces, so calling it twice leaves ten entries. It returns the
		/// same instance, which allows new GalsavanDosageModel().GenerateDefaultTemplates().
		/// </summary>
		public GalsavanDosageModel GenerateDefaultTemplates()
		{
			// Every filled slot gets this amount; the empty slots are plain new DosageValue
			// objects.
			const decimal base_quantity = 1;

			// Across the five templates, Morgens sets only Dosage1, Mittags only Dosage2 and
			// Abends only Dosage3. The two combined entries set slots 1 and 3, or slots 1, 2 and
			// 3, and Dosage4 is never set.
			Items.Add(new GalsavanDosageBlockEntry() { Mode = DosageMode.Schema, Name = "Morgens", Dosage = new Dosage(DosageMode.Schema) { Dosage1 = new DosageValue() { Number = base_quantity }, Dosage2 = new DosageValue(), Dosage3 = new DosageValue(), Dosage4 = new DosageValue(), Text = string.Empty } });
			Items.Add(new GalsavanDosageBlockEntry() { Mode = DosageMode.Schema, Name = "Mittags", Dosage = new Dosage(DosageMode.Schema) { Dosage1 = new DosageValue(), Dosage2 = new DosageValue() { Number = base_quantity }, Dosage3 = new DosageValue(), Dosage4 = new DosageValue(), Text = string.Empty } });
			Items.Add(new GalsavanDosageBlockEntry() { Mode = DosageMode.Schema, Name = "Abends", Dosage = new Dosage(DosageMode.Schema) { Dosage1 = new DosageValue(), Dosage2 = new DosageValue(), Dosage3 = new DosageValue() { Number = base_quantity }, Dosage4 = new DosageValue(), Text = string.Empty } });
			Items.Add(new GalsavanDosageBlockEntry() { Mode = DosageMode.Schema, Name = "Morgens und abends", Dosage = new Dosage(DosageMode.Schema) { Dosage1 = new DosageValue() { Number = base_quantity }, Dosage2 = new DosageValue(), Dosage3 = new DosageValue() { Number = base_quantity }, Dosage4 = new DosageValue(), Text = string.Empty } });
			Items.Add(new GalsavanDosageBlockEntry() { Mode = DosageMode.Schema, Name = "Morgens, mittags und abends", Dosage = new Dosage(DosageMode.Schema) { Dosage1 = new DosageValue() { Number = base_quantity }, Dosage2 = new DosageValue() { Number = base_quantity }, Dosage3 = new DosageValue() { Number = base_quantity }, Dosage4 = new DosageValue(), Text = string.Empty } });

			return this;
		}

		#endregion
	}
}
