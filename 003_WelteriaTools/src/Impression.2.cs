/*
 * Printing types: a parameterless callback delegate, a four-edge integer rectangle, and alignment
 * choices covering left, centre, right and vertical.
 */
namespace Welteria.Tools
{

	#region --------------------------------------------------------------- Types

	#region --------------------------------------------------- ImpressionDelegate

	public delegate void ImpressionDelegate();

	#endregion

	#region ------------------------------------------------ RECT

	/// <summary>
	/// Fields follow Win32 order left, top, right, bottom, so right and bottom are edge
	/// coordinates, not width and height.
	/// </summary>
	public struct RECT
	{
		public int left;
		public int top;
		public int right;
		public int bottom;
	}

	#endregion

	#region -------------------------------------------- ImpressionAlignement

	public enum ImpressionAlignement
	{
		AlignGauche,
		AlignCentre,
		AlignDroite,
		AlignVertical
	}

	#endregion

	#endregion

}
