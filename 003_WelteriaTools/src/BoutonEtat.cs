/*
 * Visual button states: rest, pressed, greyed, selected and hovered.
 */
namespace Welteria.Tools
{

	#region BoutonEtat

	public enum BoutonEtat
	{
		Repos,
		Enfonce,
		Grise,
		Selectionne,
		Survole
	}

	#endregion

}
