/*
 * Contract for controls drawn from a nine-patch image: their size, the image, four margins, and a
 * flag for the centre area.
 */
namespace Welteria.Tools
{
	using System.Drawing;

	public interface INinePatchable
	{
		int Width { get; set; }

		int Height { get; set; }

		bool NinePatchCentre { get; set; }

		Image NinePatchImage { get; set; }

		int NinePatchTopMargin { get; set; }

		int NinePatchBottomMargin { get; set; }

		int NinePatchLeftMargin { get; set; }

		int NinePatchRightMargin { get; set; }

	}

}
