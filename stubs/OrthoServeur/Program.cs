/*
 * Starts the server stand-in. Each setting is read from the command line as Cle=valeur, else from
 * the appSettings of OrthoServeur.exe.config, else takes its default; the server then listens
 * until the process is stopped (Ctrl+C), its listening thread keeping the process alive.
 */
using System;
using System.Linq;
using Welteria.Tools;

namespace Ortho.Serveur
{
    static class Program
    {
        private static string[] _arguments;

        static void Main(string[] args)
        {
            _arguments = args;
            var serveur = new ServeurOrtho(Lire("FichierCommentaires", "commentaires.csv"), Lire("FichierMaj", string.Empty),
                                           Lire("MajDerniereVersion", string.Empty), Lire("UrlInstallVoix", string.Empty));
            serveur.Initialiser(Lire("Hote", "localhost"), Lire("Port", "30000").ToInteger());
            serveur.Demarrer();
            Console.WriteLine("Serveur Ortho à l'écoute sur http://{0}:{1}/", serveur.Hote, serveur.Port);
        }

        private static string Lire(string cle, string defaut)
        {
            var argument = _arguments.FirstOrDefault(a => a.StartsWith(cle + "=", StringComparison.OrdinalIgnoreCase));
            if (argument != null)
                return argument.Substring(cle.Length + 1);
            return FichierConfig.AppSettingsLire(cle) ?? defaut;
        }
    }
}
