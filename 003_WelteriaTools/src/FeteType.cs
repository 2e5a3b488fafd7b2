/*
 * Names holiday kinds: one personal entry, then fixed-date and Easter-based French public
 * holidays.
 */
namespace Welteria.Tools
{

	#region FeteType

	public enum FeteType
	{
		Personnel,
		NouvelAn,
		FeteDuTravail,
		Armistice1945,
		FeteNationale,
		Assomption,
		Toussaint,
		Armistice1918,
		Noel,
		Paques,
		LundiDePaques,
		Ascension,
		Pentecote,
		LundiDePentecote
	}

	#endregion

}
