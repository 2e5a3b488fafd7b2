/*
 * Extension methods for System.Drawing surfaces and images. RemplirAvecImage tiles a source
 * rectangle across a target rectangle without stretching, and RemplirAvecNinePatch builds a
 * nine-region frame from it, first cutting one state strip from the image with ExtrairePartie when
 * several states share it. The image helpers resize to fit or to cover a size, encode to bytes
 * with an optional quality setting, read and write files, and recolour through colour matrices,
 * either by saturation alone or by hue, brightness and saturation.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.IO;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Welteria.Tools
{
  public static class ExtensionGraphics
  {
    /// <summary>
    /// Permet de remplir une portion graphe avec une image d'un fond d'écran par exemple.
    /// Le fonctionnement déborde quelques fois de la surface de la portion, c'est pourquoi il est conseillé
    /// d'utiliser ce procédé dans une bitmap plus grande que la surface graphe.
    /// </summary>
    /// <param name="graphics"></param>
    /// <param name="imageSource"></param>
    /// <param name="rectangleSource"></param>
    /// <param name="rectangleDestination"></param>
    public static void RemplirAvecImage(this Graphics graphics, Image imageSource, Rectangle rectangleSource, Rectangle rectangleDestination)
    {      
      // Rectangle is a struct, so source and cible are working copies that move and shrink per
      // tile, while rectangleSource and rectangleDestination stay fixed as the tile size and the
      // column start.
      var source = new Rectangle(rectangleSource.Location, rectangleSource.Size);
      var cible = new Rectangle(rectangleDestination.Location, rectangleDestination.Size);
      int largeur = cible.Width;
      // A zero-sized source tile would never reduce largeur or hauteur, so the loops could not
      // end; such sizes throw here instead.
      if ((cible.Width < 1) || (cible.Height < 1) || (rectangleSource.Width < 1) || (rectangleSource.Height < 1)) throw new Exception("La taille de l'image de remplissage n'est pas suffisante");
      // Columns are filled left to right. Example: a 250-wide target with a 100-wide source gives
      // columns of 100, 100 and 50; the last takes the left 50 pixels of the source, since
      // source.X never moves.
      while (largeur > 0)
      {
        source.Width = Math.Min(largeur, rectangleSource.Width);
        // Each column starts again at the top of the target with a full-height tile; only its last
        // row gets trimmed.
        source.Height = rectangleSource.Height;
        cible.Y = rectangleDestination.Y;
        cible.Width = source.Width;
        int hauteur = rectangleDestination.Height;
        while (hauteur > 0)
        {
          // The last row is clipped to the remaining height, e.g. 70 pixels left with a 50-high
          // source gives rows of 50 and 20.
          source.Height = Math.Min(hauteur, rectangleSource.Height);
          cible.Height = source.Height;
          // Source and target rectangles are the same size here, so the tile is not stretched.
          graphics.DrawImage(imageSource, cible, source, GraphicsUnit.Pixel);
          hauteur -= cible.Height;
          cible.Y += cible.Height;
        }
        largeur -= cible.Width;
        cible.X += cible.Width;
      }
    }

    /// <summary>
    /// Draws a frame sized to ninePatchable.Width and Height: corners are copied once at their
    /// margin sizes, edges are tiled along their length from the matching source strip, and the
    /// centre is tiled only when NinePatchCentre is set.
    /// </summary>
    public static void RemplirAvecNinePatch(this Graphics graphics, INinePatchable ninePatchable, int nbEtats = 1, BoutonEtat numEtat = BoutonEtat.Repos)
    {
      var source = ninePatchable.NinePatchImage;
      if (source == null) return;
      // With several states the image is split into nbEtats equal side-by-side strips and the one
      // at index numEtat is used, so all source coordinates below are relative to that strip.
      if (nbEtats > 1) source = source.ExtrairePartie(nbEtats, (int)numEtat);
      // A corner needs both adjoining margins positive, because RemplirAvecImage throws on a
      // zero-sized rectangle.
      if ((ninePatchable.NinePatchLeftMargin > 0) && (ninePatchable.NinePatchTopMargin > 0)) graphics.RemplirAvecImage(source,
        new Rectangle(0, 0, ninePatchable.NinePatchLeftMargin, ninePatchable.NinePatchTopMargin),
        new Rectangle(0, 0, ninePatchable.NinePatchLeftMargin, ninePatchable.NinePatchTopMargin));
      // Example: a 30-wide source with margins of 10 and a 100-wide target tiles a 10-pixel strip
      // eight times over target x 10 to 89. Middle widths must be at least 1, or RemplirAvecImage
      // throws.
      if (ninePatchable.NinePatchTopMargin > 0) graphics.RemplirAvecImage(source,
        new Rectangle(ninePatchable.NinePatchLeftMargin, 0, source.Width - ninePatchable.NinePatchLeftMargin - ninePatchable.NinePatchRightMargin, ninePatchable.NinePatchTopMargin),
        new Rectangle(ninePatchable.NinePatchLeftMargin, 0, ninePatchable.Width - ninePatchable.NinePatchLeftMargin - ninePatchable.NinePatchRightMargin, ninePatchable.NinePatchTopMargin));
      // Right and bottom pieces are anchored to the far edges of both the source and the target,
      // so they stay flush whatever the target size.
      if ((ninePatchable.NinePatchRightMargin > 0) && (ninePatchable.NinePatchTopMargin > 0)) graphics.RemplirAvecImage(source,
        new Rectangle(source.Width - ninePatchable.NinePatchRightMargin, 0, ninePatchable.NinePatchRightMargin, ninePatchable.NinePatchTopMargin),
        new Rectangle(ninePatchable.Width - ninePatchable.NinePatchRightMargin, 0, ninePatchable.NinePatchRightMargin, ninePatchable.NinePatchTopMargin));
      if ((ninePatchable.NinePatchLeftMargin > 0) && (ninePatchable.NinePatchBottomMargin > 0)) graphics.RemplirAvecImage(source,
        new Rectangle(0, source.Height - ninePatchable.NinePatchBottomMargin, ninePatchable.NinePatchLeftMargin, ninePatchable.NinePatchBottomMargin),
        new Rectangle(0, ninePatchable.Height - ninePatchable.NinePatchBottomMargin, ninePatchable.NinePatchLeftMargin, ninePatchable.NinePatchBottomMargin));
      if (ninePatchable.NinePatchBottomMargin > 0) graphics.RemplirAvecImage(source,
        new Rectangle(ninePatchable.NinePatchLeftMargin, source.Height - ninePatchable.NinePatchBottomMargin, source.Width - ninePatchable.NinePatchLeftMargin - ninePatchable.NinePatchRightMargin, ninePatchable.NinePatchBottomMargin),
        new Rectangle(ninePatchable.NinePatchLeftMargin, ninePatchable.Height - ninePatchable.NinePatchBottomMargin, ninePatchable.Width - ninePatchable.NinePatchLeftMargin - ninePatchable.NinePatchRightMargin, ninePatchable.NinePatchBottomMargin));
      if ((ninePatchable.NinePatchRightMargin > 0) && (ninePatchable.NinePatchBottomMargin > 0)) graphics.RemplirAvecImage(source,
        new Rectangle(source.Width - ninePatchable.NinePatchRightMargin, source.Height - ninePatchable.NinePatchBottomMargin, ninePatchable.NinePatchRightMargin, ninePatchable.NinePatchBottomMargin),
        new Rectangle(ninePatchable.Width - ninePatchable.NinePatchRightMargin, ninePatchable.Height - ninePatchable.NinePatchBottomMargin, ninePatchable.NinePatchRightMargin, ninePatchable.NinePatchBottomMargin));
      // Side edges span only the height between the top and bottom margins, and their middle
      // heights must likewise be at least 1.
      if (ninePatchable.NinePatchLeftMargin > 0) graphics.RemplirAvecImage(source,
        new Rectangle(0, ninePatchable.NinePatchTopMargin, ninePatchable.NinePatchLeftMargin, source.Height - ninePatchable.NinePatchTopMargin - ninePatchable.NinePatchBottomMargin),
        new Rectangle(0, ninePatchable.NinePatchTopMargin, ninePatchable.NinePatchLeftMargin, ninePatchable.Height - ninePatchable.NinePatchTopMargin - ninePatchable.NinePatchBottomMargin));
      if (ninePatchable.NinePatchRightMargin > 0) graphics.RemplirAvecImage(source,
        new Rectangle(source.Width - ninePatchable.NinePatchRightMargin, ninePatchable.NinePatchTopMargin, ninePatchable.NinePatchRightMargin, source.Height - ninePatchable.NinePatchTopMargin - ninePatchable.NinePatchBottomMargin),
        new Rectangle(ninePatchable.Width - ninePatchable.NinePatchRightMargin, ninePatchable.NinePatchTopMargin, ninePatchable.NinePatchRightMargin, ninePatchable.Height - ninePatchable.NinePatchTopMargin - ninePatchable.NinePatchBottomMargin));
      if (ninePatchable.NinePatchCentre) graphics.RemplirAvecImage(source,
        new Rectangle(ninePatchable.NinePatchLeftMargin, ninePatchable.NinePatchTopMargin, source.Width - ninePatchable.NinePatchLeftMargin - ninePatchable.NinePatchRightMargin, source.Height - ninePatchable.NinePatchTopMargin - ninePatchable.NinePatchBottomMargin),
        new Rectangle(ninePatchable.NinePatchLeftMargin, ninePatchable.NinePatchTopMargin, ninePatchable.Width - ninePatchable.NinePatchLeftMargin - ninePatchable.NinePatchRightMargin, ninePatchable.Height - ninePatchable.NinePatchTopMargin - ninePatchable.NinePatchBottomMargin));
    }

    /// <summary>
    /// Dessine un rectangle remplie.
    /// </summary>
    /// <param name="graphics"></param>
    /// <param name="brushFond"></param>
    /// <param name="penContour"></param>
    /// <param name="rectangle"></param>
    public static void DessinerRectangle(this Graphics graphics, Brush brushFond, Pen penContour, Rectangle rectangle)
    {
     // Fill first, then outline, so the outline is drawn over the fill's edge.
     graphics.FillRectangle(brushFond, rectangle);
     graphics.DrawRectangle(penContour, rectangle);
    }

    /// <summary>
    /// Dessine un rectangle remplie.
    /// </summary>
    /// <param name="graphics"></param>
    /// <param name="brushFond"></param>
    /// <param name="penContour"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="largeur"></param>
    /// <param name="hauteur"></param>
    public static void DessinerRectangle(this Graphics graphics, Brush brushFond, Pen penContour, int x, int y, int largeur, int hauteur)
    {
      Rectangle rect = new Rectangle(x, y, largeur, hauteur);
      graphics.FillRectangle(brushFond, rect);
      graphics.DrawRectangle(penContour, rect);
    }     
  }

  public static class ExtensionImage
  {
    public static Image ExtrairePartie(this Image image, int nbParties, int numPartie)
    {
      // Below two parts the input instance itself is returned, not a copy.
      if (nbParties < 2) return image;
      var largeurPartie = image.Width / nbParties;
      // The width must divide evenly: 120 pixels in 3 parts gives 40-pixel strips, with part 2
      // (counting from 0) read from x 80, while 121 pixels throws.
      if (largeurPartie * nbParties != image.Width) throw new Exception("La taille de l'image doit être multiple du nombre de parties.");
      var imageDestination = new Bitmap(largeurPartie, image.Height);
      var graphics = Graphics.FromImage(imageDestination);
      graphics.DrawImage(image, 
        new Rectangle(0, 0, imageDestination.Width, imageDestination.Height),
        new Rectangle(largeurPartie * numPartie, 0, largeurPartie, image.Height),
        GraphicsUnit.Pixel);
      return imageDestination;
    }

    /// <summary>
    /// Change la taille d'une image.    
    /// </summary>
    /// <param name="imageToResize"></param>
    /// <param name="size"></param>
    /// <returns></returns>
    public static Image Redimensionner(this Image imageToResize, Size size, bool overscan)
    {
      int sourceWidth = imageToResize.Width;
      int sourceHeight = imageToResize.Height;
      float resizeRatio = 0;
      float width_ratio = 0;
      float height_ratio = 0;
      width_ratio = (float)size.Width / (float)sourceWidth;
      height_ratio = (float)size.Height / (float)sourceHeight;
      int destWidth, destHeight;
      int destX, destY;
      Bitmap bitmap;
      if (overscan)
      {
        // Covering: the larger ratio fills the whole canvas, which has exactly the requested size,
        // and the overflow is centred and cropped. Example: 200x100 into 100x100 gives ratios 0.5
        // and 1, so a 200x100 image is drawn at x -50.
        resizeRatio = Math.Max(width_ratio, height_ratio);
        bitmap = new Bitmap(size.Width, size.Height);
        destWidth = ExtensionFloat.ArrondirEntier(resizeRatio * sourceWidth);
        destHeight = ExtensionFloat.ArrondirEntier(resizeRatio * sourceHeight);
        destX = (size.Width - destWidth) / 2;
        destY = (size.Height - destHeight) / 2;
      }
      else
      {
        // Fitting: the smaller ratio keeps the whole image, and the bitmap takes the scaled size
        // rather than the requested one, so 200x100 into 100x100 returns 100x50.
        resizeRatio = Math.Min(width_ratio, height_ratio);
        destWidth = ExtensionFloat.ArrondirEntier(sourceWidth * resizeRatio);
        destHeight = ExtensionFloat.ArrondirEntier(sourceHeight * resizeRatio);
        bitmap = new Bitmap(destWidth, destHeight);
        destX = 0;
        destY = 0;
      }
      Graphics objGraphics = Graphics.FromImage(bitmap);
      objGraphics.InterpolationMode = InterpolationMode.HighQualityBicubic;           
      objGraphics.DrawImage(imageToResize, destX, destY, destWidth, destHeight);
      objGraphics.Dispose();
      return bitmap;
    }

    public static byte[] ToByteArray(this Image image, ImageFormat format, int compression = -1)
    {
      using (var ms = new MemoryStream())
      {
        // A negative compression, the default, saves with the format's default settings; any other
        // value becomes the encoder Quality parameter.
        if (compression < 0)
        {
          image.Save(ms, format);
        }
        else
        {
          ImageCodecInfo codec = null;
          foreach (var c in ImageCodecInfo.GetImageEncoders())
          {
            if (c.FormatID == format.Guid)
            {
              codec = c;
              break;
            }
          }
          // Returns null, not an empty array, when no installed encoder has this format's Guid as
          // its FormatID.
          if (codec == null) return null;
          var param = new EncoderParameters(1);
          param.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)compression);
          image.Save(ms, codec, param);
        }
        return ms.ToArray();
      }
    }

    public static byte[] ToByteArray(this Image image)
    {
      using (MemoryStream ms = new MemoryStream())
      {
        // Saves in RawFormat, the format the image reports for its own data, with no encoder
        // settings.
        image.Save(ms, image.RawFormat);        
        return ms.ToArray();        
      }
    }

    public static byte[] ToByteArrayJpeg(this Image image, int qualite)
    {
      return image.ToByteArray(ImageFormat.Jpeg, qualite);
    }

    /// <summary>
    /// Returns the first installed encoder whose MIME type equals mimeType exactly, or null.
    /// </summary>
    private static ImageCodecInfo GetEncoderInfo(string mimeType)
    {
      foreach (ImageCodecInfo encoder in ImageCodecInfo.GetImageEncoders())
        if (encoder.MimeType == mimeType) return encoder;
      return null;
    }

    public static Image Lire(this Image image, string nomFichier)
    {
      using (var tampon = new FileStream(nomFichier, FileMode.Open, FileAccess.Read))
      {
        // Image.FromStream needs its stream open for the image's lifetime, so the image is copied
        // into a new Bitmap before the using block closes the file.
        return new Bitmap(Image.FromStream(tampon));
      }
    }

    /// <summary>
    /// Encodes with the same format and compression rules as ToByteArray, then writes the bytes
    /// through Fichier.EcrireToutBinaire.
    /// </summary>
    public static void Sauver(this Image image, string nomFichier, ImageFormat format, int compression = -1)
    {
      Fichier.EcrireToutBinaire(nomFichier, image.ToByteArray(format, compression));
    }

    /// <summary>
    /// Permet d'obtenir les paramètres d'appel de draw pour rendre la surface dessinée en noir et blanc.
    /// Valeur de 0 à 1. 0 indique noir et blanc, 1 couleurs normales.
    /// </summary>
    /// <param name="saturation"></param>
    /// <returns></returns>
    public static ImageAttributes ObtenirSaturationImageAttributes(float saturation)
    {
      var result = new ImageAttributes();
      // At saturation 0 each output channel becomes 0.3086 R + 0.6094 G + 0.0820 B, so colours
      // turn grey; at 1 the matrix is the identity. Example: 0.5 gives rS 0.1543 and a red
      // diagonal of 0.6543.
      float sat = 1f - saturation;
      float rS = 0.3086f * sat; 
      float gS = 0.6094f * sat; 
      float bS = 0.0820f * sat;
      // Row i holds input channel i's share of each output channel; the three weights sum to 1, so
      // a grey pixel keeps its value, alpha passes through and no offset is added.
      ColorMatrix cm = new ColorMatrix(new float[][]
                            {
                                new float[] {rS + saturation, rS, rS, 0, 0},
                                new float[] {gS, gS + saturation, gS, 0, 0},
                                new float[] {bS, bS, bS + saturation, 0, 0},
                                new float[] {0, 0, 0, 1, 0},
                                new float[] {0, 0, 0, 0, 1}
                            });
      result.ClearColorKey();
      result.SetColorMatrix(cm);
      return result;
    }

    /// <summary>
    /// Permet d'obtenir une image modifiée par saturation. Une valeur de 1 ne change rien, une valeur de 0 fera une image noir et blanc.
    /// </summary>
    /// <param name="imageSource"></param>
    /// <param name="saturation"></param>
    /// <returns></returns>
    public static Image Saturer(this Image image, float saturation)
    {
      var imageAttributes = ObtenirSaturationImageAttributes(saturation);
      // The copy sets the result's size; the original is then drawn over it through the matrix at
      // the same size.
      Bitmap result = new Bitmap(image);
      using (var g = Graphics.FromImage(result))
      {
        g.DrawImage(image,
            new Rectangle(0, 0, image.Width, image.Height),
            0, 0, image.Width, image.Height, GraphicsUnit.Pixel, imageAttributes);
        return result;
      }
    }

    /// <summary>
    /// Permet de modifer une teinte, une luminosité et une saturation sur une image.
    /// </summary>
    /// <param name="image"></param>
    /// <param name="teinte">Donnée en degrés de 0 à 360 (une valeur plus grande est ramenée à son équivalent dans cet intervalle)</param>
    /// <param name="luminosite">Donnée en pourcentage de -100 à 100 (au delà de ces valeurs l'image devient noire ou blanche)</param>
    /// <param name="saturation">Donnée en pourcentage de -100 à 100 (au delà de -100 l'image devient noir et blanc)</param>
    /// <param name="utiliserGDI">Indique si on veut utiliser la fonction GDI pour le changement ou forcer à l'ancienne méthode</param>
    /// <returns></returns>
    public static Image TLS(this Image image, float teinte, float luminosite, float saturation, bool utiliserGDI = false)
    {
      // Brightness goes from -100..100 to -1..1 and saturation to 0..2, so 0 leaves saturation at
      // 1, -100 gives 0 and 50 gives 1.5.
      luminosite /= 100.0f;
      saturation = saturation/ 100.0f + 1;
      Bitmap result;
      // Both branches call RotateHue, SetSaturation2 and SetBrightness in that order on a new
      // QColorMatrix.
      if (utiliserGDI)
      {
        ImageAttributes imageAttributes = new ImageAttributes();
        var colorMatrix = new QColorMatrix();
        colorMatrix.RotateHue(teinte);
        colorMatrix.SetSaturation2(saturation);
        colorMatrix.SetBrightness(luminosite);
        imageAttributes.SetColorMatrix(colorMatrix.ToColorMatrix());
        // The GDI path draws onto a new blank bitmap, applying the matrix in one DrawImage call.
        result = new Bitmap(image.Width, image.Height);
        using (Graphics g = Graphics.FromImage(result))
        {
          Rectangle rectangle = new Rectangle(0, 0, image.Width, image.Height);
          g.DrawImage(image, rectangle, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, imageAttributes);
        }
      }
      else
      {
        // The other path copies the image and rewrites each pixel with GetPixel and SetPixel,
        // passing its colour vector through TransformVector.
        result = new Bitmap(image);
        var colorMatrix = new QColorMatrix();
        colorMatrix.RotateHue(teinte);
        colorMatrix.SetSaturation2(saturation);
        colorMatrix.SetBrightness(luminosite);
        for (int i = 0; i < result.Width; i++)
        {
          for (int j = 0; j < result.Height; j++)
          {
            Color pixelColor = result.GetPixel(i, j);
            pixelColor = QColorMatrix.Vector2Color((colorMatrix.TransformVector(QColorMatrix.Color2Vector(pixelColor), true)));
            result.SetPixel(i, j, pixelColor);
          }
        }
      }
      return result;
    }    
  }
}
