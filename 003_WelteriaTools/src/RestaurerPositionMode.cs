/*
 * Window restore modes: none, size and position, size only, or position only.
 */
namespace Welteria.Tools
{

	#region RestaurerPositionMode

	public enum RestaurerPositionMode
	{
		Aucun,
		TailleEtPosition,
		TailleSeule,
		PositionSeule,
		SansRedimensionnement = PositionSeule
	}

	#endregion

}
