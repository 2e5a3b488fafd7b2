using System;
using System.Windows.Forms;

namespace Welteria.Tools
{
   //
   // La classe des sons.
   //


   public class Media
   {
      /// <summary>
      /// Joue le son.
      /// </summary>
      public static Boolean JouerSon(String fichier)
      {
         try
         {
            var player = new System.Media.SoundPlayer(fichier);
            player.Play();
         }
         catch
         {
            return false;
         }

         return true;
      }

      /// <summary>
      /// Fonction statique pour jouer un fichier.
      /// </summary>
      /// <param name="fichier">Nom du fichier.</param>
      public static Boolean Jouer(Fichier fichier)
      {
         return JouerSon(fichier.NomComplet);
      }

      /// <summary>
      /// Arrete la lecture.
      /// </summary>
      public static void ArreterSon()
      {
         var player = new System.Media.SoundPlayer();
         player.Stop();
      }
   }
}
