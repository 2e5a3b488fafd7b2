/*
 * Records that Impression appends while recording and replays in order in ImprimerPage, which
 * chooses a drawing routine by element type. Coordinates are stored in millimetres and already
 * include the margins. ImpressionFonte switches the font for the text that follows, and
 * ImpressionPage carries no data and ends the current page.
 */
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using PdfSharp;
using PdfSharp.Pdf;
using Welteria.Tools;

namespace Welteria.Tools
{
	internal class ImpressionElement {}
	internal class ImpressionElements : Liste<ImpressionElement> {}

	internal class ImpressionTexte : ImpressionElement
	{
		public Pen Pen;
		public float X;
		public float Y;
		public string Texte;
		public ImpressionAlignement Alignement;
	}
	internal class ImpressionZone : ImpressionElement
	{
		public ImpressionTexte It;
		public float Largeur;
		public float Hauteur;
	}
	internal class ImpressionLigne : ImpressionElement
	{
		public Pen Pen;
		public float X1;
		public float Y1;
		public float X2;
		public float Y2;
	}
	/// <summary>
	/// Zero Largeur and Hauteur draw the image at its own size. A zero SourceLargeur scales the
	/// whole image. Otherwise, the source rectangle, in pixels, is cropped into the destination.
	/// </summary>
	internal class ImpressionImage : ImpressionElement
	{
		public float X;
		public float Y;
		public float Largeur;
		public float Hauteur;
		public float SourceX;
		public float SourceY;
		public float SourceLargeur;
		public float SourceHauteur;
		public Image Image;
	}
	/// <summary>
	/// A null Pen means fill only, and a null Brush means outline only.
	/// </summary>
	internal class ImpressionRectangle : ImpressionElement
	{
		public Pen Pen;
		public Brush Brush;
		public float X;
		public float Y;
		public float Largeur;
		public float Hauteur;
	}
	internal class ImpressionEllipse : ImpressionElement
	{
		public Pen Pen;
		public Brush Brush;
		public float X;
		public float Y;
		public float Largeur;
		public float Hauteur;
	}
	internal class ImpressionCourbeFermee : ImpressionElement
	{
		public Pen Pen;
		public Brush Brush;
		public PointF[] Points;
	}
	internal class ImpressionChart : ImpressionElement
	{
		public Chart Chart;
		public float X;
		public float Y;
		public float Largeur;
		public float Hauteur;
	}
	internal class ImpressionFonte : ImpressionElement
	{
		public System.Drawing.Font Fonte;
	}
	internal class ImpressionPage : ImpressionElement {}
}
