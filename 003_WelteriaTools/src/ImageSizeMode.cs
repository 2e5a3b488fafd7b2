/*
 * Image placement modes: centred, stretched to fit, or repeated as tiles.
 */
namespace Welteria.Tools
{

	#region ImageSizeMode

	public enum ImageSizeMode
	{
		Centered,
		Stretched,
		Tiled
	}

	#endregion

}
