using System;
using System.Diagnostics;
using System.Security.Principal;
using System.Windows.Forms;
using System.Reflection;

namespace Welteria.Tools
{
    public class Projet
    {
      #region Champs publiques

      private static int _enModeTest;

      /// <summary>
      /// Récupère le nom du programme en cours d'éxécution.
      /// </summary>
      public static String NomComplet { get { return Application.ExecutablePath; } }
      /// <summary>
      /// Récupère le répertoire courant.
      /// </summary>
      public static String Chemin { get { return new Fichier(Application.ExecutablePath).Chemin; } }
      /// <summary>
      /// Récupère la collection de fenêtres actives dans l'application.
      /// </summary>
      public static FormCollection Fenetres { get { return Application.OpenForms; } }
      /// <summary>
      /// Récupère le nom de l'application indiqué dans les propriétés de l'assembly.
      /// </summary>
      public static String Produit { get { return Application.ProductName; } }
      /// <summary>
      /// Récupère le séparateur utilisé pour les valeurs décimales.
      /// </summary>
      public static String SeparateurDecimal { get { return Application.CurrentCulture.NumberFormat.NumberDecimalSeparator; } }
      /// <summary>
      /// Récupère le droit d'ateur indiqué dans les propriétés de l'assembly.
      /// </summary>
      public static String Copyright
      {
         get
         {
            var attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);

            if (attributes.Length == 0)
               return "";

            return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
         }
      }
      /// <summary>
      /// Récupère le nom de la société indiqué dans les propriétés de l'assembly.
      /// </summary>
      public static String Societe
      {
         get
         {
            var attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);

            if (attributes.Length == 0)
               return "";

            return ((AssemblyCompanyAttribute)attributes[0]).Company;
         }
      }
      /// <summary>
      /// Récupère le nom de l'application indiqué dans les propriétés de l'assembly.
      /// </summary>
      public static String Nom { get { return Application.ProductName; } }
      /// <summary>
      /// Récupère la version de l'application indiquée dans les propriétés de l'assembly.
      /// </summary>
      public static String Version { get { return Application.ProductVersion; } }
      /// <summary>
      /// Récupère le nom du répertoire courant.
      /// </summary>
      public static String CheminBase { get { return new Repertoire(AppDomain.CurrentDomain.BaseDirectory).Chemin; } }

      /// <summary>
      /// Valeur booléenne indiquant si l'application est en train d'exécuter son code spécifique au mode debug.
      /// </summary>
      public static bool EnModeDebug
      {
         get
         {
#if DEBUG
            return true;
#else
            return false;
#endif
         }
      }

      /// <summary>
      /// Valeur booléenne indiquant si l'application est en train d'exécuter son code spécifique au mode test.
      /// </summary>
      public static bool EnModeTest
      {
         get { return _enModeTest != 0 ? _enModeTest == 1 : Debugger.IsAttached; }
         set { _enModeTest = value ? 1 : 2; }
      }

      #endregion Champs publiques

      #region Méthodes publiques

      /// <summary>
      /// Permet de quitter l'application instantanément.
      /// </summary>
      public static void FinProgramme(String name = "")
      {
         if (name != String.Empty)
         {
            name = name.Majuscule();
            foreach (Process procObj in Process.GetProcesses())
            {
               if (procObj.ProcessName.Majuscule().CommencePar(name))
                  procObj.Kill();
            }
         }
         Process.GetCurrentProcess().Kill();
      }

      /// <summary>
      /// Vérifie si la fenêtre de l'application en cours est bien la fenêtre active.
      /// </summary>
      /// <returns>Retour vrai ou faux, true ou false.</returns>
      public static bool EstActif()
      {
         var activeHwnd = Api.GetForegroundWindow();
         Int32 activePID;
         Api.GetWindowThreadProcessId(activeHwnd, out activePID);
         Process activeProc = null;

         foreach (Process procObj in Process.GetProcesses())
         {
            if (procObj.Id == activePID)
            {
               activeProc = procObj;
               break;
            }
         }
         return activeProc != null && (activeProc.Id == Process.GetCurrentProcess().Id);
      }

      /// <summary>
      /// Traite tous les événements courants de la queue des messages Windows,
      /// puis les passent au contrôle actif afin de les traiter.
      /// </summary>
      public static void TraiterEvenements()
      {
         Application.DoEvents();
      }

      #endregion Méthodes publiques
   }
}
