/*
 * Starts external programs in three ways: directly with a chosen window style, optional wait and
 * working directory; with an elevation request; or by opening a file. Only Executer can wait for
 * the process to end.
 */
using System.Diagnostics;             // ProcessStartInfo

//////////////////////////////////////////////////////////////////////////////
// Classe pour démarrer un executable

namespace Welteria.Tools
{
    public class Executable
    {
        public static void Executer(string application, string commande, ProcessWindowStyle modeOuverture = ProcessWindowStyle.Normal, bool attenteFin = false, string repTravail = "")
        {
            // With UseShellExecute off, application must be an executable, and a hidden style also
            // sets CreateNoWindow; an empty repTravail leaves the current directory in use.
            var startInfo = new ProcessStartInfo(application, commande)
            {
                WindowStyle = modeOuverture,
                WorkingDirectory = repTravail,
                UseShellExecute = false,
                CreateNoWindow = modeOuverture == ProcessWindowStyle.Hidden
            };
            var process = new Process() { StartInfo = startInfo };

            // Disposing the Process object frees its handle but leaves the started program
            // running.
            using (process)
            {
                process.Start();
                if (attenteFin)
                    process.WaitForExit();
            }
        }

        /// <summary>
        /// The runas verb asks Windows to start the program with administrator rights; nothing
        /// waits for it.
        /// </summary>
        public static void ExecuterAvecElevation(string application, string commande = "")
        {
            Process.Start(
                new ProcessStartInfo(application, commande)
                {
                    Verb = "runas"
                });
        }

        // Renvoi false s'il y a eu une erreur.
        public static bool ExecuterFichier(string nomFichier)
        {
            try
            {
                var startInfo = new ProcessStartInfo(nomFichier);
                var processus = new Process() { StartInfo = startInfo };
                using (processus)
                    processus.Start();
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
