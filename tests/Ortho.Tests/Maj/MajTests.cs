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
        private static string Xdotool(string arguments)
        {
            using (var xdotool = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                var sortie = xdotool.StandardOutput.ReadToEnd();
                xdotool.WaitForExit();
                return sortie;
            }
        }

        /// <summary>Waits for a window of the program that the given ones do not hold.</summary>
        private static string AttendreNouvelleFenetre(string connues)
        {
            for (var i = 0; i < 150; i++, System.Threading.Thread.Sleep(200))
            {
                var nouvelle = Xdotool("search --onlyvisible --name \"^Ortho !$\"").Split('\n')
                    .FirstOrDefault(id => id.Trim() != string.Empty && !connues.Contains(id));
                if (nouvelle != null)
                    return nouvelle;
            }
            throw new TimeoutException("aucune nouvelle fenêtre");
        }

        [Fact]
        public void LaMiseAJourProposeeEstTelechargeeLanceeEtLeProgrammeSeTermine()
        {
            var dossier = Path.Combine(Programme.Dossier, "maj");
            Directory.CreateDirectory(dossier);
            // The update is a small program of the test's own, which leaves a mark beside itself.
            var maj = Path.Combine(dossier, "nouvelle-version.exe");
            var compilation = CodeDomProvider.CreateProvider("CSharp").CompileAssemblyFromSource(
                new CompilerParameters { GenerateExecutable = true, OutputAssembly = maj },
                "class Maj { static void Main() { System.IO.File.WriteAllText(System.Reflection.Assembly.GetEntryAssembly().Location + \".lancee\", \"\"); } }");
            Assert.False(compilation.Errors.HasErrors);

            // The program started here reads the address of Ortho.exe.config: this machine's port 30000.
            using (var serveur = Programme.DemarrerServeur(30000, "MajDerniereVersion=99.0.0", "FichierMaj=" + maj))
            {
                var demarrage = new ProcessStartInfo("mono", "\"" + typeof(ControleurPrincipal).Assembly.Location + "\"") { UseShellExecute = false };
                Programme.DefinirDossiers(demarrage, dossier);
                demarrage.EnvironmentVariables["MONO_IOMAP"] = "all";
                demarrage.EnvironmentVariables["TMPDIR"] = dossier;
                var connues = Xdotool("search --onlyvisible --name \"^Ortho !$\"");
                using (var processus = Process.Start(demarrage))
                {
                    try
                    {
                        var principale = AttendreNouvelleFenetre(connues);
                        var question = AttendreNouvelleFenetre(connues + principale);
                        Xdotool("windowfocus --sync " + question + " key Return");
                        Assert.True(processus.WaitForExit(60000), "le programme ne s'est pas terminé");
                        Assert.Equal(File.ReadAllBytes(maj), File.ReadAllBytes(Path.Combine(dossier, "OrthoMaj.exe")));
                        Programme.Attendre(() => File.Exists(Path.Combine(dossier, "OrthoMaj.exe.lancee")));
                        Assert.True(File.Exists(Path.Combine(dossier, "OrthoMaj.exe.lancee")));
                    }
                    finally
                    {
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
            using (var serveur = Programme.DemarrerServeur(Programme.PortServeur, "MajDerniereVersion=" + Projet.Version, "UrlInstallVoix="))
            {
                try
                {
                    Programme.Executer(() => ControleurMaj.Instance.Connecter());
                    Assert.True(ControleurMaj.Instance.ConnexionResultat.ConnexionOk);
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
            Assert.Equal(((string)typeof(Txt).GetField(message).GetValue(null)).Chaine(), Programme.LireMessage());
            Programme.Attendre(() => Programme.Page != parametres);
            var relue = Assert.IsType<PanneauParametres>(Programme.Page);
            Assert.NotEmpty(Programme.Executer(() => ((ListBox)Programme.Champ(relue, "cboVoix")).Items.Cast<object>().ToArray()));
            Programme.Cliquer(relue, "btnRetournerMenu");
        }
    }
}
