using System;
using System.IO;
using System.Windows.Forms;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Welteria.Tools
{
   /// <summary>
   /// Les outils de gestion des fichiers Pdf.
   /// </summary>
   public static class Pdf
   {
      /// <summary>
      /// Fusionne plusieurs fichiers "Pdf" en un seul.
      /// </summary>
      public static void Fusionner(String nomFichierFusion, params String[] nomFichiers)
      {
         // L'arborescence du fichier fusion doit préalablement exister.
         var pdfDocument = new PdfDocument();

         foreach (string nomFichier in nomFichiers)
         {
            // On ouvre le document, on en lit toutes les pages
            // et on les ajoute au document fusion.
            var document = PdfReader.Open(nomFichier, PdfDocumentOpenMode.Import);

            for (var i = 0; i < document.PageCount; i++)
               pdfDocument.AddPage(document.Pages[i]);
         }

         // On sauvegarde le document fusionné.
         pdfDocument.Save(nomFichierFusion);
      }

      /// <summary>
      /// Fusionne plusieurs fichiers "Pdf" en un seul.
      /// </summary>
      public static void Fusionner(Stream streamFusion, params String[] nomFichiers)
      {
         var pdfDocument = new PdfDocument();

         foreach (String nomFichier in nomFichiers)
         {
            // On ouvre le document, on en lit toutes les pages
            // et on les ajoute au document fusion.
            var document = PdfReader.Open(nomFichier, PdfDocumentOpenMode.Import);

            for (var i = 0; i < document.PageCount; i++)
               pdfDocument.AddPage(document.Pages[i]);
         }

         // On sauvegarde le document fusionné.
         pdfDocument.Save(streamFusion);
      }

      /// <summary>
      /// Fusionne plusieurs fichiers "Pdf" en un seul.
      /// </summary>
      public static void Fusionner(Stream streamFusion, params Stream[] streams)
      {
         var pdfDocument = new PdfDocument();

         foreach (Stream stream in streams)
         {
            // On ouvre le document, on en lit toutes les pages
            // et on les ajoute au document fusion.
            var document = PdfReader.Open(stream, PdfDocumentOpenMode.Import);

            for (var i = 0; i < document.PageCount; i++)
               pdfDocument.AddPage(document.Pages[i]);
         }

         // On sauvegarde le document fusionné.
         pdfDocument.Save(streamFusion);
      }
   }
}
