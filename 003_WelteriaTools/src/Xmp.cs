namespace Welteria.Tools
{
	using System.Drawing;
	using System.IO;
	using System.Windows.Media.Imaging;

	/// <summary>Classe permettant la gestion des données XMP dans les images JPEG.</summary>
	public class Xmp
	{
		/// <summary>Lire les métadonnées XMP sur une image.</summary>
		/// <param name="octets">Un tableau d'octets contenant les informations d'une image à partir de laquelle retrouver une valeur.</param>
		/// <param name="requete">La requête de lecture pour obtenir la valeur souhaitée concernant les métadonnées XMP.</param>
		/// <returns>Une valeur de type string.</returns>
		public string Lire(byte[] octets, string requete)
		{
			using (var stream = new MemoryStream(octets))
			{
				var jpegDecoder = (JpegBitmapDecoder) BitmapDecoder.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.None);
				var frame = jpegDecoder.Frames[0];
				var metadata = (BitmapMetadata) frame.Metadata;
				return (string) metadata.GetQuery(requete);
			}
		}

		/// <summary>Ecrire les métadonnées XMP sur une image.</summary>
		/// <param name="octets">Un tableau d'octets contenant les informations d'une image à partir de laquelle retrouver une valeur.</param>
		/// <param name="requete">La requête d'écriture pour affecter la valeur souhaitée concernant les métadonnées XMP.
		/// Les requêtes sont de type pseudo-XPATH telles que :
		/// <para>"/xmp/{string}:{qname of Property}/rdf:Bag[{index}]" pour un array</para>
		/// <para>"/xmp/{string}:{qname of Property}/rdf:Alt[rdf:li[@xml:lang="{culture specific}"]]" pour un alt</para>
		/// <para>"/xmp/{string}:{qname of Property}/rdf:Seq[{index}]" pour une array ordonné</para>
		/// <para>"/xmp/{string}:{qname of Property}" uniquement pour les propriétés scalaires (string, int, bool, etc.)
		/// et structure.</para>
		/// </param>
		/// <param name="valeur">La valeur à mettre à jour ou à créer dans les métadonnées XMP d'une image.</param>
		/// <returns>Un tableau d'octets avec les informations concernées ajoutées ou modifiées.</returns>
		public byte[] Ecrire(byte[] octets, string requete, string valeur)
		{
			using (var stream = new MemoryStream(octets))
			{
				// Ouvrir l'image
				var jpegDecoder = (JpegBitmapDecoder)BitmapDecoder.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.None);
				var frame = jpegDecoder.Frames[0];

				// Lire les métdadonnées existantes
				var metadata = (BitmapMetadata) frame.Metadata.Clone();

				// Mettre à jour les métadonnées
				metadata.SetQuery(requete, valeur == null ? string.Empty : valeur);

				// Ré-encoder l'image avec les nouvelles métadonnées
				var encoder = new JpegBitmapEncoder();
				encoder.Frames.Add(BitmapFrame.Create(jpegDecoder.Frames[0], jpegDecoder.Thumbnail, metadata, jpegDecoder.Frames[0].ColorContexts));

				// Retourner l'image renvoyé en tableau d'octets
				using (var stream2 = new MemoryStream())
				{
					encoder.Save(stream2);	                           
					return stream2.ToArray();
				}
			}
		}

		/// <summary>Lire les métadonnées XMP sur une image.</summary>
		/// <param name="image">Une image à partir de laquelle retrouver une valeur.</param>
		/// <param name="requete">La requête de lecture pour obtenir la valeur souhaitée concernant les métadonnées XMP.</param>
		/// <returns>Une valeur de type string.</returns>
		public string Lire(Image image, string requete)
		{
			using (var stream = new MemoryStream(image.ToByteArrayJpeg(100)))
			{
				var jpegDecoder = (JpegBitmapDecoder)BitmapDecoder.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.None);
				var frame = jpegDecoder.Frames[0];
				var metadata = (BitmapMetadata) frame.Metadata;
				return (string) metadata.GetQuery(requete);
			}
		}

		/// <summary>Ecrire les métadonnées XMP sur une image.</summary>
		/// <param name="image">Une image contenant les informations d'une image à partir de laquelle retrouver une valeur.</param>
		/// <param name="requete">La requête d'écriture pour affecter la valeur souhaitée concernant les métadonnées XMP.
		/// Les requêtes sont de type pseudo-XPATH telles que :
		/// <para>"/xmp/{string}:{qname of Property}/rdf:Bag[{index}]" pour un array</para>
		/// <para>"/xmp/{string}:{qname of Property}/rdf:Alt[rdf:li[@xml:lang="{culture specific}"]]" pour un alt</para>
		/// <para>"/xmp/{string}:{qname of Property}/rdf:Seq[{index}]" pour une array ordonné</para>
		/// <para>"/xmp/{string}:{qname of Property}" uniquement pour les propriétés scalaires (string, int, bool, etc.)
		/// et structure.</para>
		/// </param>
		/// <param name="valeur">La valeur à mettre à jour ou à créer dans les métadonnées XMP d'une image.</param>
		/// <returns>Une image modifiée.</returns>
		public Image Ecrire(Image image, string requete, string valeur)
		{
			using (var stream = new MemoryStream(image.ToByteArrayJpeg(100)))
			{
				// Ouvrir l'image
				var jpegDecoder = (JpegBitmapDecoder)BitmapDecoder.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.None);
				var frame = jpegDecoder.Frames[0];

				// Lire les métdadonnées existantes
				var metadata = (BitmapMetadata) frame.Metadata.Clone();

				// Mettre à jour les métadonnées
				metadata.SetQuery(requete, valeur == null ? string.Empty : valeur);

				// Ré-encoder l'image avec les nouvelles métadonnées
				var encoder = new JpegBitmapEncoder();
				encoder.Frames.Add(BitmapFrame.Create(jpegDecoder.Frames[0], jpegDecoder.Thumbnail, metadata, jpegDecoder.Frames[0].ColorContexts));

				// Retourner l'image renvoyé en tableau d'octets
				using (var stream2 = new MemoryStream())
				{
					encoder.Save(stream2);
					return stream2.GetBuffer().ToImage();
				}
			}
		}
	}
}
