using DalteRen.Medic.Entities;

namespace DalteRen.Medic.Results
{
	/// <summary>
	///		Rote-Hand-Briefe einer Seite und ihre Gesamtanzahl
	/// </summary>
	public sealed class MedicGetRedHandLettersResult : MedicResult<RedHandLettersPackage>
	{
	}
}
