/*
 * Tests the update check against a local test server started by Programme.DemarrerServeur with the
 * given settings. The first test runs Ortho in its own process, accepts the update question from
 * the keyboard, and checks that the update file is downloaded and started and that Ortho exits.
 * The second checks that an equal version brings up no message. The theory checks the two voice
 * buttons of the settings screen. Each server and each process is killed in a finally block.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Welteria.Tools;
using Xunit;

namespace Ortho.Tests.Maj
{
    public class MajTests
    {
        [Fact]
        public void LaMiseAJourProposeeEstTelechargeeLanceeEtLeProgrammeSeTermine()
        {
            var dossier = Path.Combine(Programme.Dossier, "maj");
            Directory.CreateDirectory(dossier);
            // The update is a small program of the test's own, which leaves a mark beside itself.
            var maj = Path.Combine(dossier, "nouvelle-version.exe");
            // CodeDom compiles the source into an executable at maj, and a compile error fails the
            // test here; GetEntryAssembly().Location is the path the program runs from, so the
            // mark is named after whichever copy is started.
            var compilation = CodeDomProvider.CreateProvider("CSharp").CompileAssemblyFromSource(
                new CompilerParameters { GenerateExecutable = true, OutputAssembly = maj },
                "class Maj { static void Main() { System.IO.File.WriteAllText(System.Reflection.Assembly.GetEntryAssembly().Location + \".lancee\", \"\"); } }");
            Assert.False(compilation.Errors.HasErrors);

            // The program started here reads the address of Ortho.exe.config: this machine's port 30000.
            using (var serveur = Programme.DemarrerServeur(30000, "MajDerniereVersion=99.0.0", "FichierMaj=" + maj))
            {
                // The server announces version 99.0.0, above the current one, so an update is
                // offered. Windows already open are noted so that the next new ones are Ortho's
                // main window and then its question.
                var connues = Programme.FenetresOrtho();
                // Ortho is started in the maj folder, where the update file is downloaded.
                using (var processus = Programme.DemarrerOrtho(dossier))
                {
                    try
                    {
                        var principale = Programme.AttendreNouvelleFenetre(connues);
                        var question = Programme.AttendreNouvelleFenetre(connues + principale);
                        // Gives the question focus and presses Return to accept it.
                        Programme.Xdotool("windowfocus --sync " + question + " key Return");
                        Assert.True(processus.WaitForExit(60000), "le programme ne s'est pas terminé");
                        // The downloaded OrthoMaj.exe must hold exactly the bytes of the compiled
                        // update.
                        Assert.Equal(File.ReadAllBytes(maj), File.ReadAllBytes(Path.Combine(dossier, "OrthoMaj.exe")));
                        // The mark OrthoMaj.exe.lancee can only come from running the downloaded
                        // copy, not the one compiled as nouvelle-version.exe.
                        Programme.Attendre(() => File.Exists(Path.Combine(dossier, "OrthoMaj.exe.lancee")));
                        Assert.True(File.Exists(Path.Combine(dossier, "OrthoMaj.exe.lancee")));
                    }
                    finally
                    {
                        // Kills Ortho only if it is still running, so a failed assertion leaves no
                        // process behind.
                        if (!processus.HasExited)
                            processus.Kill();
                        serveur.Kill();
                        serveur.WaitForExit();
                    }
                }
            }
        }

        [Fact]
        public void UneVersionEgaleNeProposeRien()
        {
            Programme.PointerServeur();
            // The server reports the program's own version and an empty voice-install address.
            using (var serveur = Programme.DemarrerServeur(Programme.PortServeur, "MajDerniereVersion=" + Projet.Version, "UrlInstallVoix="))
            {
                try
                {
                    Programme.Executer(() => ControleurMaj.Instance.Connecter());
                    Assert.True(ControleurMaj.Instance.ConnexionResultat.ConnexionOk);
                    // No message window is open, so nothing was offered.
                    Assert.Empty(Programme.Executer(() => Application.OpenForms.OfType<FenMessage>().ToArray()));
                }
                finally
                {
                    Programme.Executer(() => ControleurMaj.Instance.Deconnecter());
                    serveur.Kill();
                    serveur.WaitForExit();
                }
            }
        }

        [Theory]
        [InlineData("btnInstallerVoix", "VoixErreurInstallation")]
        [InlineData("btnConfigurerVoix", "VoixErreurConfiguration")]
        public void LesBoutonsDesVoixDonnentLeurMessageEtRelisentLesVoix(string bouton, string message)
        {
            Programme.Executer(() => ControleurPrincipal.Instance.AfficherMenu());
            Programme.Cliquer(Programme.Page, "btnParametres");
            var parametres = Programme.Page;
            Programme.Lancer(() => ((Button)Programme.Champ(parametres, bouton)).PerformClick());
            // The expected text is read from the Txt field named in the inline data and formatted
            // by Chaine with no argument.
            Assert.Equal(((string)typeof(Txt).GetField(message).GetValue(null)).Chaine(), Programme.LireMessage());
            // After the message, the settings page is replaced by a new one, and the voice list of
            // that new page is checked as not empty.
            Programme.Attendre(() => Programme.Page != parametres);
            var relue = Assert.IsType<PanneauParametres>(Programme.Page);
            Assert.NotEmpty(Programme.Executer(() => ((ListBox)Programme.Champ(relue, "cboVoix")).Items.Cast<object>().ToArray()));
            Programme.Cliquer(relue, "btnRetournerMenu");
        }
    }
}
