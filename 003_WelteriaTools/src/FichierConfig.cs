/*
 * Reads appSettings entries by key through ConfigurationManager.AppSettings, a missing key reading
 * as null; writes them into the program's configuration file, then reads that section again.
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
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings.Remove(rubrique);
            config.AppSettings.Settings.Add(rubrique, valeur);
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
        }
    }
}
