using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Ortho.Tests.Principal
{
    public class DemarrageTests
    {
        [Fact]
        public void LeProgrammeDemarreSurLeMenu()
        {
            var page = Programme.Page;
            Assert.IsType<PanneauMenu>(page);
            Assert.True(Programme.Executer(() => page.Visible && Programme.Fenetre.Visible));
        }

        [Fact]
        public void LesParametresSontGardesApresUnRedemarrage()
        {
            Programme.Executer(() => ControleurPrincipal.Instance.AfficherMenu());
            Programme.Cliquer(Programme.Page, "btnParametres");
            var parametres = Assert.IsType<PanneauParametres>(Programme.Page);
            var voix = ControleurVoix.Instance.ListerVoix()[1].Name;
            Programme.Executer(() =>
                {
                    parametres.JeuDuree = 600;
                    parametres.JeuAffichage = 7;
                    parametres.JeuSons = true;
                    parametres.SyntheseNomVoix = voix;
                });
            Programme.Cliquer(parametres, "btnRetournerMenu");
            Assert.IsType<PanneauMenu>(Programme.Page);

            // Restart: the settings are read again from the user's file by a new controller.
            var reglages = (ApplicationSettingsBase)typeof(ControleurParametres).Assembly
                .GetType("Ortho.Properties.Settings").GetProperty("Default").GetValue(null);
            reglages.Reload();
            var relu = (ControleurParametres)Activator.CreateInstance(typeof(ControleurParametres), true);
            Assert.Equal(new object[] { 600, 7, true, voix }, new object[] { relu.JeuDuree, relu.JeuAffichage, relu.JeuSons, relu.SyntheseNomVoix });
        }

        [Fact]
        public void QuitterEnregistreEtTermineLeProcessus()
        {
            var dossier = Path.Combine(Programme.Dossier, "quitter");
            var demarrage = new ProcessStartInfo("mono", "\"" + typeof(ControleurPrincipal).Assembly.Location + "\"") { UseShellExecute = false };
            Programme.DefinirDossiers(demarrage, dossier);
            demarrage.EnvironmentVariables["MONO_IOMAP"] = "all";
            var dejaOuvertes = Xdotool("search --onlyvisible --name \"^Ortho !$\"");
            using (var processus = Process.Start(demarrage))
            {
                try
                {
                    // The window of the started program is the one that was not there before.
                    string fenetre = null;
                    for (var i = 0; i < 100 && fenetre == null; i++, System.Threading.Thread.Sleep(200))
                        fenetre = Xdotool("search --onlyvisible --name \"^Ortho !$\"").Split('\n')
                            .FirstOrDefault(id => id.Trim() != string.Empty && !dejaOuvertes.Contains(id));
                    Assert.NotNull(fenetre);
                    // The Quitter button of the menu.
                    Xdotool("mousemove --sync --window " + fenetre + " 700 300 click 1");
                    Assert.True(processus.WaitForExit(20000), "le processus ne s'est pas terminé");
                    Assert.Equal(0, processus.ExitCode);
                    Assert.NotEmpty(Directory.GetFiles(Path.Combine(dossier, "XDG_DATA_HOME"), "user.config", SearchOption.AllDirectories));
                }
                finally
                {
                    if (!processus.HasExited)
                        processus.Kill();
                }
            }
        }

        private static string Xdotool(string arguments)
        {
            using (var xdotool = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                var sortie = xdotool.StandardOutput.ReadToEnd();
                Assert.True(xdotool.WaitForExit(30000), "xdotool " + arguments);
                return sortie;
            }
        }
    }
}
