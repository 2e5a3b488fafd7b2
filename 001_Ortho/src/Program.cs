/*
 * Starts the application after enabling visual styles. It takes the ControleurPrincipal instance
 * and calls Initialiser, then Lancer, in that order.
 */
using System;
using System.Windows.Forms;

namespace Ortho
{
    static class Program
    {
        /// <summary>
        /// Point d'entrée principal de l'application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            var controlePrincipal = ControleurPrincipal.Instance;
            controlePrincipal.Initialiser();
            controlePrincipal.Lancer();
        }
    }
}
