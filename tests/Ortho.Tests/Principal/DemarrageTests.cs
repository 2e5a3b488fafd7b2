/*
 * Drives the running program through Programme. It checks that the program starts on the menu,
 * that settings changed on the settings screen survive a reload of the settings file, and that a
 * separately started instance saves its settings and exits with code 0 when its Quitter button is
 * clicked.
 */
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
            // The first read of Page starts the program, because Page reaches Fenetre and its lazy
            // start.
            var page = Programme.Page;
            Assert.IsType<PanneauMenu>(page);
            Assert.True(Programme.Executer(() => page.Visible && Programme.Fenetre.Visible));
        }

        [Fact]
        public void LesParametresSontGardesApresUnRedemarrage()
        {
            // Starts from the menu whatever page an earlier test left on show.
            Programme.Executer(() => ControleurPrincipal.Instance.AfficherMenu());
            Programme.Cliquer(Programme.Page, "btnParametres");
            var parametres = Assert.IsType<PanneauParametres>(Programme.Page);
            // Fails when fewer than two voices are listed.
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
            // Reload discards the values held in memory and reads the file again, so the
            // comparison shows only what was saved.
            reglages.Reload();
            // The true argument allows the non-public constructor, giving a controller separate
            // from Instance.
            var relu = (ControleurParametres)Activator.CreateInstance(typeof(ControleurParametres), true);
            Assert.Equal(new object[] { 600, 7, true, voix }, new object[] { relu.JeuDuree, relu.JeuAffichage, relu.JeuSons, relu.SyntheseNomVoix });
        }

        [Fact]
        public void QuitterEnregistreEtTermineLeProcessus()
        {
            // Its own folder keeps the started process's settings apart from those of the
            // in-process program.
            var dossier = Path.Combine(Programme.Dossier, "quitter");
            var dejaOuvertes = Programme.FenetresOrtho();
            using (var processus = Programme.DemarrerOrtho(dossier))
            {
                try
                {
                    // The window of the started program is the one that was not there before.
                    var fenetre = Programme.AttendreNouvelleFenetre(dejaOuvertes);
                    // The Quitter button of the menu.
                    Programme.Xdotool("mousemove --sync --window " + fenetre + " 700 300 click 1");
                    // Waits at most 20 seconds, then fails with the given message.
                    Assert.True(processus.WaitForExit(20000), "le processus ne s'est pas terminé");
                    Assert.Equal(0, processus.ExitCode);
                    Assert.NotEmpty(Directory.GetFiles(Path.Combine(dossier, "XDG_DATA_HOME"), "user.config", SearchOption.AllDirectories));
                }
                finally
                {
                    // Runs even when an assertion failed, so a process still running is killed
                    // rather than left open.
                    if (!processus.HasExited)
                        processus.Kill();
                }
            }
        }
    }
}
