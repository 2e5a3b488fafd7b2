using System.Windows.Forms;

namespace Welteria.Tools
{
   /// <summary>
   /// Classe permettant d'adapter des texte dans la zone de copie Windows.
   /// </summary>
   public static class PressePapier
   {
      /// <summary>
      /// Copie le texte spécifié dans la zone de copie Windows.
      /// </summary>
      public static void Ecrire(string texte)
      {
         Clipboard.SetText(texte);
      }

      /// <summary>
      /// Retourne le texte de la zone de copie Windows.
      /// </summary>
      public static string Lire()
      {
         return Clipboard.GetText();
      }
   }
}
