/*
 * Separator kinds for the button bar: normal or right-hand placement.
 */
namespace Welteria.Tools
{

	#region BarreBoutonsSeparateurType

	public enum BarreBoutonsSeparateurType
	{
		Normal,
		Droite
	}

	#endregion

}
