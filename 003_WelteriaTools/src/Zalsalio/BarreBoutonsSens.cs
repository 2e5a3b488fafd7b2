/*
 * Direction in which a button bar lays out its buttons: from the left or from the right edge.
 */
namespace Zalsalio
{

	#region BarreBoutonsSens

	public enum BarreBoutonsSens
	{
		DepuisGauche,
		DepuisDroite
	}

	#endregion

}
