/*
 * Options for the scrolling image grid: what the display follows, and three scale steps.
 */
namespace Welteria.Tools
{

	#region BoiteImageScrollGridDisplayMode

	public enum BoiteImageScrollGridDisplayMode
	{
		None,
		Client,
		Image
	}

	#endregion

	#region BoiteImageScrollGridScale

	public enum BoiteImageScrollGridScale
	{
		Small,
		Medium,
		Large
	}

	#endregion

}
