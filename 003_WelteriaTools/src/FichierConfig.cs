/*
 * Reads and assigns appSettings entries by key through ConfigurationManager.AppSettings; a missing
 * key reads as null.
 */
namespace Welteria.Tools
{
    using System.Configuration;

    public class FichierConfig
    {

        public static string AppSettingsLire(string rubrique)
        {
            return ConfigurationManager.AppSettings[rubrique];
        }

        public static void AppSettingsEcrire(string rubrique, string valeur)
        {
            ConfigurationManager.AppSettings[rubrique] = valeur;
        }
    }
}
