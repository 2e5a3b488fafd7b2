/*
 * Records drawing commands in millimetres as a list of element objects, then replays that list to
 * a printer, through a print preview, or into a PDF built with PDFsharp. Each public drawing
 * method adds the margins to its coordinates, clones the current pen or brush and appends an
 * element. FixerFonte also appends a font element, so replay switches fonts in recording order.
 * Imprimer resets the replay index, then either runs ImprimerPdf or hands the PrintDocument to a
 * preview window or the printer, whose PrintPage events call ImprimerPage. ImprimerPage draws
 * elements from the shared index until it meets a page marker, which ends the current page; the
 * next call resumes after that marker.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Drawing.Layout;
using Welteria.Tools;

namespace Welteria.Tools
{
	/// <summary>
	/// Imprimer un document ou générer un pdf
	/// </summary>
	public class Impression
	{
		/// <summary>
		/// Called with the saved file name when PdfOuvrir is set. Being static, it applies to every
		/// instance; the static constructor points it at OuvrirPdf, and it can be replaced.
		/// </summary>
		public static OuvrirPdfDelegate OuvrirPdfHandler {get;set;}
		public float MargeGauche {get;private set;}
		public float MargeDroite {get;private set;}
		public float MargeHaute {get;private set;}
		public float MargeBasse {get;private set;}
		/// <summary>
		/// Paper sizes are held in hundredths of an inch for portrait, so landscape swaps width and
		/// height. For example, a portrait height of 1169 gives 1169*254/1000 = 296.9 mm, which
		/// becomes LargeurPage when Paysage is set.
		/// </summary>
		public float HauteurPage {get {return ConvertirCentiemesInchesVersMm(Paysage ? _document.DefaultPageSettings.PaperSize.Width : _document.DefaultPageSettings.PaperSize.Height);}}
		public float LargeurPage {get {return ConvertirCentiemesInchesVersMm(Paysage ? _document.DefaultPageSettings.PaperSize.Height : _document.DefaultPageSettings.PaperSize.Width);}}
		/// <summary>
		/// Usable area between the margins, in millimetres.
		/// </summary>
		public float HauteurZoneCliente {get {return HauteurPage-MargeHaute-MargeBasse;}}
		public float LargeurZoneCliente {get {return LargeurPage-MargeGauche-MargeDroite;}}
		public bool Pdf {get;set;}
		public string PdfNomFichier {get;set;}
		public bool PdfOuvrir {get;set;}
		public bool Apercu{get; set;}
		public int PageNumero{get;set;}
		public float X {get;set;}
		public float Y {get;set;}
		public float HauteurPolice{get {return _hauteurPolice;}}
		public System.Drawing.Pen Pen {get;set;}
		public Brush Brush {get;set;}
		public bool Paysage {get {return _document.DefaultPageSettings.Landscape;} set {_document.DefaultPageSettings.Landscape = value;}}
		public PaperKind FormatPapier
		{
			get {return _document.DefaultPageSettings.PaperSize.Kind;}
			set
			{
				// The paper is chosen by comparing the enum name with the printer's paper names.
				// When none matches, the previous paper size stays in place and no error is
				// raised.
				string nomFormat = value.ToString();
				foreach (PaperSize format in _document.PrinterSettings.PaperSizes)
				{
					if (format.PaperName == nomFormat)
					{
						_document.DefaultPageSettings.PaperSize = format;
						return;
					}
				}
			}
		}
		/// <summary>
		/// Position in _elements of the next element to replay. It persists between PrintPage
		/// calls, so each page resumes where the last page marker stopped; Imprimer resets it to
		/// zero.
		/// </summary>
		int _indiceElementCourant;
		private readonly ImpressionElements _elements;
	
		Graphics _graphics;
		/// <summary>
		/// Printer-based graphics in millimetres, used while recording to measure text and font
		/// height, apart from the Graphics of the page being printed.
		/// </summary>
		private readonly Graphics _measurementGraphics;
		private readonly PrintDocument _document;
		Font _fonte;
		Font _fonteRubriqueLibelle;
		Font _fonteRubriqueDonnee;
		float _hauteurPolice;
		/// <summary>
		/// Used only while ImprimerPdf runs; _xgraphics is replaced for each new PDF page.
		/// </summary>
		PdfDocument _xdocument;
		XGraphics _xgraphics;
	
		/// <summary>
		/// Sets the default PDF opener once for the type.
		/// </summary>
		static Impression()
		{
			OuvrirPdfHandler = OuvrirPdf;
		}
	
		public Impression()
		{
  			// Création d'un PrintDocument
			_elements = new ImpressionElements();
			_document = new PrintDocument();
			// Each page requested by printing or preview replays the next part of the element
			// list.
			_document.PrintPage += (sender,e) => {ImprimerPage(e);};
			// Must exist before FixerFonte runs, because FixerFonte computes the font height with
			// it.
			_measurementGraphics = _document.PrinterSettings.CreateMeasurementGraphics();
			_measurementGraphics.PageUnit = GraphicsUnit.Millimeter;
			_document.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
			// Also records the default font as the first element, so replay starts with it.
			FixerFonte(new Font("Arial",8.25F,FontStyle.Regular));
			PageNumero = 1;
			FixerMarges(0,0,0,0);
			Apercu = true;
			Paysage = false;
			// Takes effect only if the installed printer lists a paper with this name; otherwise
			// the existing size stays.
			FormatPapier = PaperKind.A4;
			PdfOuvrir = true;
			Pen = new System.Drawing.Pen(System.Drawing.Color.Black,.1F);
			Brush = Brushes.Black;
		}
	
		//---------------------------------------
		// Fonctions Privées
		//
		private static void OuvrirPdf(string nomFichierPdf)
		{
			// Opens the file through the shell with the application associated with its type.
			Process.Start(nomFichierPdf);
		}
		private float ConvertirCentiemesInchesVersMm(float  centiemesInches)
		{
			// An inch is 25.4 mm, so hundredths of an inch times 0.254 gives millimetres: 827
			// becomes 210.058.
			return centiemesInches*254/1000;		
		}
		private PointF[] DecalerDesMarges(PointF[] points)
		{
			// Builds a new array, so the caller's points are not shifted in place.
			return Array.ConvertAll(points, p => new PointF(p.X+MargeGauche,p.Y+MargeHaute));
		}
		private void ImprimerTexte(ImpressionTexte it)
		{
			if (Pdf)
			{
				// Maps each System.Drawing style flag onto the matching PDFsharp flag.
				XFontStyle style = 0;
				if ((Int32)(_fonte.Style & (FontStyle.Bold)) > 0) style |= XFontStyle.Bold;
				if ((Int32)(_fonte.Style & (FontStyle.Italic)) > 0) style |= XFontStyle.Italic;
				if ((Int32)(_fonte.Style & (FontStyle.Strikeout)) > 0) style |= XFontStyle.Strikeout;
				if ((Int32)(_fonte.Style & (FontStyle.Underline)) > 0) style |= XFontStyle.Underline;
				
				// The GDI+ size is divided by a fixed factor for PDFsharp. The text point is moved
				// down by 0.35 times the font size (2.89 mm for 8.25) because a PDFsharp point
				// string is placed by its baseline by default, while GDI+ places it by its top.
				XFont font = new XFont(_fonte.FontFamily.Name,_fonte.Size/2.845759f,style);
				if (it.Alignement == ImpressionAlignement.AlignVertical)
				{
					// Rotating by -90 degrees maps drawing point (x', y') to page point (y', -x').
					// Drawing at (-Y, X) therefore starts the text at page (X, Y), running upward,
					// and the rotation back by +90 restores the transform for later elements.
					_xgraphics.RotateTransform(-90);
					_xgraphics.DrawString(it.Texte,font,new XSolidBrush(it.Pen.Color.VersX()),-it.Y,it.X+(_fonte.Size*.35F));
					_xgraphics.RotateTransform(90);
				}
				else
					_xgraphics.DrawString(it.Texte,font,new XSolidBrush(it.Pen.Color.VersX()),it.X,it.Y+(_fonte.Size*.35F));
			}
			else
			{
				if (it.Alignement == ImpressionAlignement.AlignVertical)
				{
					// Same rotation as in the PDF branch, without the baseline offset.
					_graphics.RotateTransform(-90);
					_graphics.DrawString(it.Texte,_fonte,new SolidBrush(it.Pen.Color),-it.Y,it.X);
					_graphics.RotateTransform(90);
				}
				else
					_graphics.DrawString(it.Texte,_fonte,new SolidBrush(it.Pen.Color),it.X,it.Y);
			}
		}

		private void ImprimerLigne(ImpressionLigne il)
		{
			if (Pdf)
				_xgraphics.DrawLine(il.Pen.VersX(),il.X1,il.Y1,il.X2,il.Y2);
			else
				_graphics.DrawLine(il.Pen,il.X1,il.Y1,il.X2,il.Y2);
			
		}

		/// <summary>
		/// Changes the font for every text and zone element replayed after this one, following the
		/// recording order.
		/// </summary>
		private void ImprimerFonte(ImpressionFonte impressionFonte)
		{
			_fonte = impressionFonte.Fonte;
		}
		private void ImprimerImage(ImpressionImage ii)
		{
			// When both destination sizes are zero, as recorded by ImageEntiere, the image is
			// drawn at its own size.
			if (ii.Largeur == 0 && ii.Hauteur == 0)
			{
				if (Pdf)
					_xgraphics.DrawImage(ii.Image.VersX(),ii.X,ii.Y);
				else
					_graphics.DrawImage(ii.Image,ii.X,ii.Y);
			}
			else
			{
				// image entière ?
				if (ii.SourceLargeur == 0) 
					if (Pdf)
						_xgraphics.DrawImage(ii.Image.VersX(),ii.X,ii.Y,ii.Largeur,ii.Hauteur);
					else
						_graphics.DrawImage(ii.Image,ii.X,ii.Y,ii.Largeur,ii.Hauteur);
				else
				{
					// For PDF, the source rectangle is first cropped into a bitmap at five pixels
					// per destination millimetre and then placed in the destination rectangle. For
					// example, 40 x 20 mm gives 200 x 100 pixels. The int cast applies before the
					// multiplication, so 40.7 mm counts as 40.
					if (Pdf)
					{
						Bitmap bm = new Bitmap((int)ii.Largeur*5,(int)ii.Hauteur*5);
						using (Graphics g = Graphics.FromImage(bm))
						{
							g.DrawImage(ii.Image,
							            new RectangleF(0,0,bm.Width,bm.Height),
							            new RectangleF(ii.SourceX,ii.SourceY,ii.SourceLargeur,ii.SourceHauteur),
							            GraphicsUnit.Pixel);
						}
						_xgraphics.DrawImage(bm.VersX(),new XRect(ii.X,ii.Y,ii.Largeur,ii.Hauteur));
					}
					else
						_graphics.DrawImage(ii.Image,
						                    new RectangleF(ii.X,ii.Y,ii.Largeur,ii.Hauteur),
						                    new RectangleF(ii.SourceX,ii.SourceY,ii.SourceLargeur,ii.SourceHauteur),
						                    GraphicsUnit.Pixel);
				}
			}
		}
		private void ImprimerZone(ImpressionZone iz)
		{
			if (Pdf) 
			{
				XFontStyle style = 0;
				if ((Int32)(_fonte.Style & (FontStyle.Bold)) > 0) style |= XFontStyle.Bold;
				if ((Int32)(_fonte.Style & (FontStyle.Italic)) > 0) style |= XFontStyle.Italic;
				if ((Int32)(_fonte.Style & (FontStyle.Strikeout)) > 0) style |= XFontStyle.Strikeout;
				if ((Int32)(_fonte.Style & (FontStyle.Underline)) > 0) style |= XFontStyle.Underline;
				XFont font = new XFont(_fonte.FontFamily.Name,_fonte.Size/2.845759f,style);
				// Créer un formateur de texte.
				XTextFormatter formatter = new XTextFormatter(_xgraphics);
				
				// Créer un XRect représentant le rectangle dans lequel tracer le texte.
				XRect box = new XRect(iz.It.X, iz.It.Y, iz.Largeur, iz.Hauteur);
				
				// Tracer le texte.
				formatter.DrawString(iz.It.Texte, font, XBrushes.Black, box);
			}
			else
				_graphics.DrawString(iz.It.Texte,_fonte,new SolidBrush(iz.It.Pen.Color),new RectangleF(iz.It.X,iz.It.Y,iz.Largeur,iz.Hauteur));
		}
		private void ImprimerRectangle(ImpressionRectangle ir)
		{
			if (Pdf)
			{
				// A null brush gives an outline only, a null pen with a brush gives a fill only,
				// and both give a filled, outlined shape.
				if (ir.Brush == null)
					_xgraphics.DrawRectangle(ir.Pen.VersX(),ir.X,ir.Y,ir.Largeur,ir.Hauteur);
				else
					if (ir.Pen == null)
						_xgraphics.DrawRectangle(ir.Brush.VersX(),ir.X,ir.Y,ir.Largeur,ir.Hauteur);
					else
						_xgraphics.DrawRectangle(ir.Pen.VersX(),ir.Brush.VersX(),ir.X,ir.Y,ir.Largeur,ir.Hauteur);
			}
			else
			{
				// The fill is drawn before the outline so the outline stays on top.
				if (ir.Brush != null)
					_graphics.FillRectangle(ir.Brush,ir.X,ir.Y,ir.Largeur,ir.Hauteur);
				if (ir.Pen != null)
					_graphics.DrawRectangle(ir.Pen,ir.X,ir.Y,ir.Largeur,ir.Hauteur);
			}
		}
		private void ImprimerEllipse(ImpressionEllipse ie)
		{
			if (Pdf)
			{
				// Same pen and brush choice as in ImprimerRectangle.
				if (ie.Brush == null)
					_xgraphics.DrawEllipse(ie.Pen.VersX(),ie.X,ie.Y,ie.Largeur,ie.Hauteur);
				else
					if (ie.Pen == null)
						_xgraphics.DrawEllipse(ie.Brush.VersX(),ie.X,ie.Y,ie.Largeur,ie.Hauteur);
					else
						_xgraphics.DrawEllipse(ie.Pen.VersX(),ie.Brush.VersX(),ie.X,ie.Y,ie.Largeur,ie.Hauteur);
			}
			else
			{
				if (ie.Brush != null)
					_graphics.FillEllipse(ie.Brush,ie.X,ie.Y,ie.Largeur,ie.Hauteur);
				if (ie.Pen != null)
					_graphics.DrawEllipse(ie.Pen,ie.X,ie.Y,ie.Largeur,ie.Hauteur);
			}
		}
		private void ImprimerCourbeFermee(ImpressionCourbeFermee icf)
		{
			if (Pdf)
			{
				// Same choice as in ImprimerRectangle, using the margin-shifted points converted
				// to XPoint.
				if (icf.Brush == null)
					_xgraphics.DrawClosedCurve(icf.Pen.VersX(),icf.Points.VersX());
				else
					if (icf.Pen == null)
						_xgraphics.DrawClosedCurve(icf.Brush.VersX(),icf.Points.VersX());
					else
						_xgraphics.DrawClosedCurve(icf.Pen.VersX(),icf.Brush.VersX(),icf.Points.VersX());
			}
			else
			{
				if (icf.Brush != null)
					_graphics.FillClosedCurve(icf.Brush,icf.Points);
				if (icf.Pen != null)
					_graphics.DrawClosedCurve(icf.Pen,icf.Points);
			}
		}
		private void ImprimerChart(ImpressionChart ic)
		{
			// Charts are drawn only onto a printer Graphics; in PDF output they produce nothing.
			if (Pdf) return;
			
			// ensure the lines are thicker for printing
			ic.Chart.ChartAreas[0].BorderWidth = 10;
			ic.Chart.ChartAreas[0].AxisX.LineWidth = 10;
			ic.Chart.ChartAreas[0].AxisX2.LineWidth = 10;
			ic.Chart.ChartAreas[0].AxisY.LineWidth = 10;
			ic.Chart.ChartAreas[0].AxisY2.LineWidth = 10;
			// These widths are written onto the chart object itself, so they remain on it after
			// printing. Only the first chart area and the first series are changed, and a chart
			// without them throws here.
			ic.Chart.Series[0].BorderWidth = 10;
			// Coordinates are truncated to whole millimetres because PrintPaint takes an integer
			// Rectangle.
			ic.Chart.Printing.PrintPaint(_graphics, new Rectangle((int)ic.X, (int)ic.Y, (int)ic.Largeur, (int)ic.Hauteur));
		}
		// fonctions partagées ----------------------------------------------

		public void ImprimerPage(System.Drawing.Printing.PrintPageEventArgs e)
		{
			// In PDF mode, ImprimerPdf has already set _xgraphics and e carries no Graphics, so
			// the GDI+ graphics are taken only when printing.
			if (!Pdf)
			{
				_graphics = e.Graphics;
				// Each page arrives with a new Graphics, so the unit has to be set again every
				// time; all recorded coordinates are in millimetres.
				_graphics.PageUnit = GraphicsUnit.Millimeter;
			}
			while (_indiceElementCourant < _elements.Count)
			{
				ImpressionElement ie = _elements[_indiceElementCourant];
				// The index is advanced before dispatching, so a page marker is consumed and the
				// next call starts after it.
				_indiceElementCourant++;
				if (ie is ImpressionTexte)
				{
					ImprimerTexte((ie as ImpressionTexte));
				}
				else
					if (ie is ImpressionZone)
				{
					ImprimerZone((ie as ImpressionZone));
				}
				else
					if (ie is ImpressionLigne)
				{
					ImprimerLigne((ie as ImpressionLigne));
				}
				else
					if (ie is ImpressionRectangle)
				{
					ImprimerRectangle((ie as ImpressionRectangle));
				}
				else 
					if (ie is ImpressionFonte)
				{
					ImprimerFonte((ie as ImpressionFonte));
				}
				else
					if (ie is ImpressionImage)
				{
					ImprimerImage((ie as ImpressionImage));
				}
				else
					if (ie is ImpressionEllipse)
				{
					ImprimerEllipse((ie as ImpressionEllipse));
				}
				else
					if (ie is ImpressionCourbeFermee)
				{
					ImprimerCourbeFermee((ie as ImpressionCourbeFermee));
				}
				else
					if (ie is ImpressionChart)
				{
					ImprimerChart((ie as ImpressionChart));
				}
				else if (ie is ImpressionPage)
				{
					// The caller is told another page follows; both ImprimerPdf and the
					// PrintDocument call again, resuming from the saved index.
					e.HasMorePages = true;
					return;
				}
			}
			// Reached when the list is exhausted. If the list ends with a page marker, this final
			// call yields one empty page.
			e.HasMorePages = false;
		}
		public void Imprimer(FenApercu fenApercu = null)
		{
			// Rewinds replay so the same recorded content can be printed or exported again.
			_indiceElementCourant = 0;
			if (Pdf)
			{
				ImprimerPdf();
				return;
			}
			if (Apercu)
			{
				// A caller may pass its own preview window; in either case it is disposed here
				// after it closes.
				if (fenApercu == null) fenApercu = new FenApercu();
				fenApercu.Document = _document;
				fenApercu.Impression = this;
				fenApercu.ShowDialog();
				fenApercu.Dispose();
			}
			else
				_document.Print();
		}
		public void ImprimerPdf()
		{
			_xdocument = new PdfDocument();
			// These event args carry no Graphics; in PDF mode ImprimerPage uses them only for
			// HasMorePages.
			PrintPageEventArgs e = new PrintPageEventArgs(null,new Rectangle(),new Rectangle(),null);
			do 
			{
				PdfSharp.Pdf.PdfPage page = _xdocument.AddPage();
				// A page and a millimetre graphics are created before each ImprimerPage call, so
				// an empty list still produces one page.
				_xgraphics = XGraphics.FromPdfPage(page,XGraphicsUnit.Millimeter);
				ImprimerPage(e);
			} while (e.HasMorePages);

			// A null or empty name falls back to export.pdf, relative to the current directory,
			// and the property keeps that value afterwards.
			if (PdfNomFichier == null || PdfNomFichier == string.Empty) PdfNomFichier = "export.pdf";
			_xdocument.Save(PdfNomFichier);
			if (PdfOuvrir) OuvrirPdfHandler(PdfNomFichier);
		}
		public void Page()
		{
			// PageNumero counts recorded pages and starts at 1. The marker is what splits replay
			// into pages.
			PageNumero += 1;
			_elements.Add(new ImpressionPage());
		}

		// calculs ---------------------------------------------
		
		public float LargeurTexte(string texte,Font fonte = null)
		{
			// Measured in millimetres with the current recording font unless another font is
			// given.
			return _measurementGraphics.MeasureString(texte,fonte ?? _fonte).Width;
		}
		
		public float HauteurTexte(string texte,Font fonte = null)
		{
			return _measurementGraphics.MeasureString(texte,fonte ?? _fonte).Height;
		}
		
		public float HauteurZone(string texte,float largeur,float hauteur = 999,Font fonte = null)
		{
			// Height of the text once wrapped to largeur; hauteur caps the layout box and defaults
			// to 999 mm.
			return _measurementGraphics.MeasureString(texte,fonte ?? _fonte,new SizeF(largeur,hauteur)).Height;
		}

		// marges --------------------------------------------

		public void FixerMarges(float margeGauche,float margeDroite,float margeHaute,float margeBasse)
		{
			// Margins are added when elements are recorded, so a change affects only later calls.
			MargeGauche = margeGauche;
			MargeDroite = margeDroite;
			MargeHaute = margeHaute;
			MargeBasse = margeBasse;
		}

		// fonte ---------------------------------------------
		
		public void FixerFonte(Font fonte)
		{
			// The element makes replay switch fonts at this point. _fonte is updated at once so
			// later measurement and alignment use the new font. A null font fails on GetHeight.
			_elements.Add(new ImpressionFonte{Fonte = fonte});
			_fonte = fonte;
			_hauteurPolice = _fonte.GetHeight(_measurementGraphics);
		}
		
		// texte ---------------------------------------------
		
		public string TronquerTexte(string texte,float largeur,Font fonte = null)
		{
			// Shortens the text with Diminuer(1) and measures again after each step, stopping once
			// it fits or its length drops below 1.
			while (LargeurTexte(texte,fonte) > largeur)
			{
				if (texte.Length < 1) break;
				texte = texte.Diminuer(1);
			}
			return texte;
		}
		
		public void TexteXY(float x,float y,string texte,ImpressionAlignement alignement = ImpressionAlignement.AlignGauche)
		{
			// Alignment is resolved now, with the current font. For AlignDroite, x is the right
			// edge; for AlignCentre, it is the centre. For example, a 30 mm text at x 100 starts
			// at 85 when centred and at 70 when right-aligned. AlignVertical keeps x and only
			// rotates at replay.
			if (alignement != ImpressionAlignement.AlignGauche)
			{
				float largeur = LargeurTexte(texte);
				switch (alignement)
				{
					case ImpressionAlignement.AlignVertical:
						break;
					case ImpressionAlignement.AlignDroite:
						x -= largeur;
						break;
					case ImpressionAlignement.AlignCentre:
						x -= largeur/2;
						break;
				}
			}
			// The pen is cloned so later changes to Pen do not alter this element; margins are
			// added here, not at replay.
			_elements.Add(new ImpressionTexte{Pen = (System.Drawing.Pen)Pen.Clone(),X = x+MargeGauche,Y = y+MargeHaute,Texte = texte,Alignement = alignement});
		}
		
		public void Texte(string texte)
		{
			TexteXY(X,Y,texte);
			// Moves the cursor past the text so consecutive calls continue along the same line.
			X += LargeurTexte(texte);
		}
		
		public void TexteLigne(string texte)
		{
			Texte(texte);
			// Moves down by one line of the current font height; X stays where Texte left it.
			Y += _hauteurPolice;
		}
		
		// zone ----------------------------------------------
		
		public void Zone(float x,float y,float largeur,float hauteur,string texte,ImpressionAlignement alignement = ImpressionAlignement.AlignGauche)
		{
			// At replay, the text wraps inside the largeur by hauteur box starting at the
			// margin-shifted point.
			_elements.Add(new ImpressionZone{It = new ImpressionTexte{Pen = (System.Drawing.Pen)Pen.Clone(),X = x+MargeGauche,Y = y+MargeHaute,Texte = texte,Alignement = alignement},Largeur = largeur,Hauteur = hauteur});
		}
		
		public void Zone(float x,float y,float largeur,string texte,ImpressionAlignement alignement = ImpressionAlignement.AlignGauche)
		{
			// Uses a fixed box height of 297.
			Zone(x,y,largeur,297,texte,alignement);
		}
		
		// ligne ---------------------------------------------
		
		public void LigneXY(float x1,float y1,float x2,float y2)
		{
			_elements.Add(new ImpressionLigne{Pen = (System.Drawing.Pen)Pen.Clone(),X1 = x1+MargeGauche,Y1 = y1+MargeHaute,X2 = x2+MargeGauche,Y2 = y2+MargeHaute});
		}
		
		public void LigneLH(float x,float y,float largeur,float hauteur)
		{
			// largeur and hauteur are offsets to the end point, so the line may be diagonal.
			LigneXY(x,y,x+largeur,y+hauteur);
		}
		
		public void LigneHorizontale(float x,float y,float largeur)
		{
			LigneXY(x,y,x+largeur,y);
		}
		
		public void LigneVerticale(float x,float y,float hauteur)
		{
			LigneXY(x,y,x,y+hauteur);
		}
		
		// rectangle --------------------------------------
		
		public void RectangleLR(float  x,float y,float largeur,float hauteur)
		{
			_elements.Add(new ImpressionRectangle{Pen = (System.Drawing.Pen)Pen.Clone(),X = x+MargeGauche,Y = y+MargeHaute,Largeur = largeur,Hauteur = hauteur});
		}
		
		public void RectangleXY(float x1,float y1,float x2,float y2)
		{
			// The corners become a position and a size; if x2 is less than x1, the width is
			// negative.
			RectangleLR(x1,y1,x2-x1,y2-y1);
		}

		public void RectanglePleinLR(float  x,float y,float largeur,float hauteur)
		{
			// Only a brush is stored, so replay fills without an outline.
			_elements.Add(new ImpressionRectangle{Brush = (Brush)Brush.Clone(),X = x+MargeGauche,Y = y+MargeHaute,Largeur = largeur,Hauteur = hauteur});
		}
		
		public void RectanglePleinXY(float x1,float y1,float x2,float y2)
		{
			RectanglePleinLR(x1,y1,x2-x1,y2-y1);
		}

		public void EllipseLR(float  x,float y,float largeur,float hauteur)
		{
			_elements.Add(new ImpressionEllipse{Pen = (System.Drawing.Pen)Pen.Clone(),X = x+MargeGauche,Y = y+MargeHaute,Largeur = largeur,Hauteur = hauteur});
		}
		
		public void EllipsePleineLR(float  x,float y,float largeur,float hauteur)
		{
			_elements.Add(new ImpressionEllipse{Brush = (Brush)Brush.Clone(),X = x+MargeGauche,Y = y+MargeHaute,Largeur = largeur,Hauteur = hauteur});
		}

		public void CourbeFermee(PointF[] points)
		{
			// The margin-shifted copy of the points is stored.
			_elements.Add(new ImpressionCourbeFermee{Pen = (System.Drawing.Pen)Pen.Clone(),Points = DecalerDesMarges(points)});
		}
		
		public void CourbeFermeePleine(PointF[] points)
		{
			_elements.Add(new ImpressionCourbeFermee{Brush =(Brush)Brush.Clone(),Points = DecalerDesMarges(points)});
		}
		
		public void CourbeFermeePleineAvecContour(PointF[] points)
		{
			// Both pen and brush are stored, so replay fills and then outlines.
			_elements.Add(new ImpressionCourbeFermee{Pen = (System.Drawing.Pen)Pen.Clone(),Brush = (Brush)Brush.Clone(),Points = DecalerDesMarges(points)});
		}
		
		public void Chart(Chart chart,float x,float y,float largeur,float hauteur)
		{
			// The chart is kept by reference, so it is drawn as it stands at replay time, not as
			// it was when recorded.
			_elements.Add(new ImpressionChart{Chart = chart,X = x+MargeGauche,Y = y+MargeHaute,Largeur = largeur,Hauteur = hauteur});
		}
		
		// rubrique (utile pour les cartouches, titres en gras));
		
		public void RubriqueFontes(Font fonteLibelle,Font fonteDonnee)
		{
			// Must be called before RubriqueXY, which passes these fonts to FixerFonte.
			_fonteRubriqueLibelle = fonteLibelle;
			_fonteRubriqueDonnee = fonteDonnee;
		}
		
		public void RubriqueXY(float x,float y,float largeur,string libelle,string donnee)
		{
			// The label is right-aligned to end 1 mm left of x, and the data starts at x, each
			// recorded with its own font. The data font stays current afterwards.
			FixerFonte(_fonteRubriqueLibelle);
			TexteXY(x-1,y,libelle,ImpressionAlignement.AlignDroite);
			FixerFonte(_fonteRubriqueDonnee);
			TexteXY(x,y,donnee,ImpressionAlignement.AlignGauche);
		}
		
		public void Rubrique(float largeur,string libelle,string donnee)
		{
			RubriqueXY(X,Y,largeur,libelle,donnee);
			// Advances by the data font's height plus 1 mm, since that font is current after
			// RubriqueXY.
			Y += _hauteurPolice + 1;
		}
		
		// image ---------------------------------------------
		
		public void ImageLR(Image image,float x,float y,float largeur,float hauteur)
		{
			// Zero source sizes make replay scale the whole image into the destination.
			ImageLR(image,x,y,largeur,hauteur,0,0,0,0);
		}
		public void ImageLR(Image image,float destX,float  destY,float destLargeur,float destHauteur,float sourceX,float sourceY,float sourceLargeur,float sourceHauteur)
		{
			// The image is kept by reference. Source values are pixels of the image; destination
			// values are millimetres.
			_elements.Add(new ImpressionImage{Image = image,X = destX+MargeGauche,Y = destY+MargeHaute,Largeur = destLargeur,Hauteur = destHauteur,SourceX = sourceX,SourceY = sourceY, SourceLargeur = sourceLargeur,SourceHauteur = sourceHauteur});
		}
		public void ImageEntiere(Image image,float x,float y)
		{
			// With all sizes zero, replay draws the image at its own size.
			ImageLR(image,x,y,0,0,0,0,0,0);
		}
		
		/// <summary>
		/// Signature of OuvrirPdfHandler.
		/// </summary>
		public delegate void OuvrirPdfDelegate(string nomFichier);
	}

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

	/// <summary>
	/// AlignVertical rotates text to run upward from its point and leaves x unchanged.
	/// </summary>
	public enum ImpressionAlignement
	{
		AlignGauche,
		AlignCentre,
		AlignDroite,
		AlignVertical
	}

	#endregion

	#endregion

	#region ------------------------------------------------ ExtensionPdfSharp

	/// <summary>
	/// Passage des stylos, brosses, couleurs, images et points de System.Drawing aux types de PDFsharp
	/// </summary>
	internal static class ExtensionPdfSharp
	{
		public static XColor VersX(this System.Drawing.Color couleur)
		{
			// Goes through the packed ARGB value, so alpha is kept.
			return XColor.FromArgb(couleur.ToArgb());
		}

		public static XPen VersX(this System.Drawing.Pen pen)
		{
			// Only colour and width carry over to the PDF pen.
			return pen == null ? null : new XPen(pen.Color.VersX(), pen.Width);
		}

		/// <summary>Les brosses autres que pleines sont rendues en noir</summary>
		public static XBrush VersX(this Brush brush)
		{
			if (brush == null) return null;
			return brush is SolidBrush ? new XSolidBrush((brush as SolidBrush).Color.VersX()) : XBrushes.Black;
		}

		public static XImage VersX(this Image image)
		{
			System.IO.MemoryStream flux = new System.IO.MemoryStream();
			// The image is encoded as PNG in memory, and the stream is rewound so PDFsharp reads
			// it from the start.
			image.Save(flux, System.Drawing.Imaging.ImageFormat.Png);
			flux.Position = 0;
			return XImage.FromStream(flux);
		}

		public static XPoint[] VersX(this PointF[] points)
		{
			return Array.ConvertAll(points, p => new XPoint(p.X, p.Y));
		}
	}

	#endregion
}
