/*
 * Gives a WinForms control an off-screen bitmap to draw on and shows that bitmap as the control's
 * background image. Drawing calls go to Graphics or straight to the Bitmap's pixels. They change
 * nothing on screen until Repeindre invalidates the control, whose Paint handler then calls
 * Afficher to attach the bitmap. The current pen, text brush, fill brush and font are kept between
 * calls; they start from the control's colours and font and are changed with Stylo, Brosse and
 * Fonte. Instance methods return the same object so calls can be chained, and static helpers
 * measure and draw text on any Graphics.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

///////////////////////////////////////////////////////////////////////////////////////////////////
// Simplifications pour le dessin

namespace Welteria.Tools
{
    #region Dessin

    public class Dessin
    {
        private readonly Control _control;
        private Pen _pen;
        private Brush _brushTexte;
        private Brush _brush;
        private Font _font;
        /// <summary>
        /// True once the current bitmap has been assigned as background; Repeindre clears it so the
        /// next Paint assigns it again.
        /// </summary>
        private bool _affichageOk;

        /// <summary>
        /// Draws into Bitmap; Debuter replaces both together.
        /// </summary>
        public System.Drawing.Graphics Graphics { get; set; }
        public System.Drawing.Bitmap Bitmap { get; set; }

        public Dessin(Control control)
        {
            _control = control;

            // Keeps the background image at its own size at the top-left, so bitmap pixels line up
            // with control coordinates.
            _control.BackgroundImageLayout = ImageLayout.None;

            _font = control.Font;
            _pen = new Pen(control.ForeColor);
            _brushTexte = new SolidBrush(control.ForeColor);
            _brush = new SolidBrush(control.BackColor);

            // The bitmap gets the control's size at this moment; if the control is resized later,
            // only a new Debuter call makes a bitmap of the new size.
            Debuter();

            // Every Paint goes through Afficher, which attaches the bitmap only on the first Paint
            // after construction or after Repeindre.
            control.Paint += (sender, e) => Afficher();
        }

        public static int TexteLargeur(System.Drawing.Graphics graphics, Font fonte, string texte)
        {
            return TexteTaille(graphics, fonte, texte).Width;
        }

        public static int TexteHauteur(System.Drawing.Graphics graphics, Font fonte, string texte)
        {
            return TexteTaille(graphics, fonte, texte).Height;
        }

        /// <summary>
        /// The graphics argument is not used: TextRenderer measures the text from the font alone.
        /// </summary>
        public static Size TexteTaille(System.Drawing.Graphics graphics, Font fonte, string texte)
        {
            return TextRenderer.MeasureText(texte, fonte);
        }

        public static void TracerTexte(
            System.Drawing.Graphics graphics,
            Font font,
            Brush brush,
            Rectangle rectangle,
            string texte,
            StringFormat format)
        {
            // Draws glyphs without anti-aliasing, fitted to the pixel grid; the hint stays set on
            // this Graphics for later drawing.
            graphics.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
            graphics.DrawString(texte, font, brush, rectangle, format);
        }

        public static void TracerTexte(
            System.Drawing.Graphics graphics,
            Font font,
            Brush brush,
            float x,
            float y,
            string texte)
        {
            graphics.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
            graphics.DrawString(texte, font, brush, x, y);
        }

        public Dessin TracerTexte(Rectangle rectangle, string texte, StringFormat format)
        {
            TracerTexte(Graphics, _font, _brushTexte, rectangle, texte, format);
            return this;
        }

        public Dessin TracerTexte(float x, float y, string texte)
        {
            TracerTexte(Graphics, _font, _brushTexte, x, y, texte);
            return this;
        }

        /// <summary>
        /// Replaces the bitmap and its Graphics with blank ones sized to the control; if an earlier
        /// bitmap was already shown, the new one appears only after Repeindre, since Afficher won't
        /// reassign it before then.
        /// </summary>
        public Dessin Debuter()
        {
            Bitmap = new System.Drawing.Bitmap(_control.Width, _control.Height);
            Graphics = System.Drawing.Graphics.FromImage(Bitmap);
            return this;
        }

        public Dessin Afficher()
        {
            if (!_affichageOk)
            {
                _affichageOk = true;
                _control.BackgroundImage = Bitmap;
            }
            return this;
        }

        /// <summary>
        /// Needed after drawing, because the drawing calls change only the bitmap; Invalidate leads
        /// to a Paint in which Afficher attaches it again.
        /// </summary>
        public Dessin Repeindre()
        {
            _affichageOk = false;
            _control.Invalidate();
            return this;
        }

        /// <summary>
        /// The text brush follows the pen colour, so text drawn afterwards has the same colour as
        /// lines.
        /// </summary>
        public Dessin Stylo(Pen pen)
        {
            _pen = pen;
            _brushTexte = new SolidBrush(pen.Color);
            return this;
        }

        public Dessin Stylo(Color couleur, System.Drawing.Drawing2D.DashStyle dashStyle = System.Drawing.Drawing2D.DashStyle.Solid, float epaisseur = 1)
        {
            // Thickness is clamped to at least 1, so 0.5 becomes 1.
            _pen = new Pen(couleur, epaisseur < 1 ? 1 : epaisseur)
            {
                DashStyle = dashStyle
            };
            _brushTexte = new SolidBrush(couleur);

            return this;
        }

        /// <summary>
        /// The fill brush is used by RemplirRectangle and RemplirCercle.
        /// </summary>
        public Dessin Brosse(Brush brush)
        {
            _brush = brush;
            return this;
        }

        public Dessin Brosse(Color couleur)
        {
            _brush = new SolidBrush(couleur);
            return this;
        }

        public Dessin Fonte(Font font)
        {
            _font = font;
            return this;
        }

        /// <summary>
        /// Flood fill from (x, y): a breadth-first walk over the four side neighbours paints every
        /// reachable pixel that is neither the limit colour nor already the fill colour, and
        /// returns how many pixels it painted, the start pixel included.
        /// </summary>
        public int Remplir(int x, int y, Color couleurRemplissage, Color couleurLimite)
        {
            var offsets = new Point[] { new Point(0, -1), new Point(0, 1), new Point(-1, 0), new Point(1, 0) };
            var result = 1;

            // The whole bitmap is locked as 32-bit ARGB so each pixel is one int; comparisons use
            // ToArgb values, so alpha must match too.
            BitmapData data = Bitmap.LockBits(new Rectangle(0, 0, Bitmap.Width, Bitmap.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            // Stride is in bytes, so each row holds Stride / 4 ints; with Stride 400, pixel (3, 2)
            // is at index 3 + 2 * 100 = 203.
            var pixels = new int[data.Stride / 4 * data.Height];
            Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);

            var bord = new LinkedList<Point>();
            var remplissage = couleurRemplissage.ToArgb();
            var limite = couleurLimite.ToArgb();

            // The start pixel is painted and counted whatever its colour.
            pixels[x + y * data.Stride / 4] = remplissage;
            bord.AddLast(new Point(x, y));
            while (bord.Count > 0)
            {
                var first = bord.First.Value;
                bord.RemoveFirst();

                foreach (var voisin in offsets)
                {
                    var p = new Point(first.X + voisin.X, first.Y + voisin.Y);
                    if (p.X >= 0)
                        if (p.Y >= 0)
                            if (p.X < data.Width)
                                if (p.Y < data.Height)
                                {
                                    var index = p.X + p.Y * data.Stride / 4;
                                    var couleurPoint = pixels[index];
                                    // A pixel is coloured as soon as it is queued, so it is never
                                    // queued twice and the loop ends when no unpainted neighbour
                                    // remains.
                                    if ((couleurPoint != limite) && (couleurPoint != remplissage))
                                    {
                                        bord.AddLast(p);
                                        pixels[index] = remplissage;
                                        result += 1;
                                    }
                                }
                }
            }

            // The painted pixels are written back before unlocking; Repeindre then shows the
            // result.
            Marshal.Copy(pixels, 0, data.Scan0, pixels.Length);
            Bitmap.UnlockBits(data);

            Repeindre();
            return result;
        }

        /// <summary>
        /// Coordinates are truncated to int, and no repaint is requested.
        /// </summary>
        public Dessin TracerPixel(float x, float y, Color couleur)
        {
            Bitmap.SetPixel((int)x, (int)y, couleur);
            return this;
        }

        public Color ObtenirPixel(float x, float y)
        {
            return Bitmap.GetPixel((int)x, (int)y);
        }

        public Dessin TracerImage(float x, float y, Image image)
        {
            // Drawn at the image's own width and height, with its position truncated to int.
            Graphics.DrawImage(image, new Rectangle((int)x, (int)y, image.Width, image.Height));
            return this;
        }

        public Dessin TracerRectangle(float x, float y, float largeur, float hauteur)
        {
            Graphics.DrawRectangle(_pen, x, y, largeur, hauteur);
            return this;
        }

        public Dessin TracerLigne(float x1, float y1, float x2, float y2)
        {
            Graphics.DrawLine(_pen, x1, y1, x2, y2);
            return this;
        }

        /// <summary>
        /// ControlPaint.DrawReversibleLine draws in screen coordinates, not into the bitmap;
        /// drawing the same line again restores what was there.
        /// </summary>
        public Dessin TracerLigneXOR(float x1, float y1, float x2, float y2)
        {
            ControlPaint.DrawReversibleLine(
                new Point((int)x1, (int)y1),
                new Point((int)x2, (int)y2),
                _pen.Color);
            return this;
        }

        public Dessin RemplirRectangle(float x, float y, float largeur, float hauteur)
        {
            Graphics.FillRectangle(_brush, x, y, largeur, hauteur);
            return this;
        }

        /// <summary>
        /// Draws the ellipse inside the box with top-left (x, y) and the given width and height.
        /// </summary>
        public Dessin TracerCercle(float x, float y, float largeur, float hauteur)
        {
            Graphics.DrawEllipse(_pen, x, y, largeur, hauteur);
            return this;
        }

        public Dessin RemplirCercle(float x, float y, float largeur, float hauteur)
        {
            Graphics.FillEllipse(_brush, x, y, largeur, hauteur);
            return this;
        }

        public System.Drawing.Bitmap YUV420ToBitmap(int largeur, int hauteur, byte[] data)
        {
            var resultat = new System.Drawing.Bitmap(largeur, hauteur);

            if (data.Length * 8 != largeur * hauteur * 12)
                return null;
            else
                return resultat;
        }
    }

    #endregion
}
