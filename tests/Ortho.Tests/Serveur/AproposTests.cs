using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Ortho.Metier;
using Welteria.Tools;
using Xunit;

namespace Ortho.Tests.Serveur
{
    /// <summary>
    /// The about screen of the running program (see Programme) and the web service behind it. The
    /// client reads its address from the UrlServeur setting, which the test host's configuration
    /// lacks; appSettings are read-only and never reloaded under Mono, so the setting is added
    /// once to the loaded configuration, on a free port of this machine. Only the test that
    /// starts the server stand-in has anything listening there.
    /// </summary>
    public class AproposTests
    {
        private static readonly Lazy<int> _port = new Lazy<int>(() =>
            {
                var ecoute = new TcpListener(IPAddress.Loopback, 0);
                ecoute.Start();
                var port = ((IPEndPoint)ecoute.LocalEndpoint).Port;
                ecoute.Stop();
                var url = "http://localhost:" + port + "/ws.ortho";
                if (FichierConfig.AppSettingsLire("UrlServeur") == null)
                {
                    var systeme = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                    var configuration = (Configuration)systeme.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(systeme);
                    configuration.AppSettings.Settings.Add("UrlServeur", url);
                }
                Assert.Equal(url, FichierConfig.AppSettingsLire("UrlServeur"));
                return port;
            });

        [Fact]
        public void UnCommentaireEnvoyeArriveDansLeFichierDuServeur()
        {
            var fichier = Path.Combine(Programme.Dossier, "commentaires.csv");
            var demarrage = new ProcessStartInfo("mono", string.Format("\"{0}\" Port={1} \"FichierCommentaires={2}\"",
                Path.Combine(Path.GetDirectoryName(typeof(AproposTests).Assembly.Location), "OrthoServeur.exe"), _port.Value, fichier))
                { UseShellExecute = false, RedirectStandardOutput = true, StandardOutputEncoding = Encoding.UTF8 };
            using (var serveur = Process.Start(demarrage))
            {
                try
                {
                    var ligne = Task.Run(() => serveur.StandardOutput.ReadLine());
                    Assert.True(ligne.Wait(30000), "le serveur n'a pas démarré");
                    Assert.StartsWith("Serveur Ortho", ligne.Result);

                    ControleurServeur.Instance.CreerClientWebService(string.Empty, string.Empty);
                    Assert.Equal("Écho, \"été\"", ControleurServeur.Instance.Echo("Écho, \"été\""));

                    var apropos = Ouvrir();
                    Assert.Equal(Txt.AproposEnvoiOk, Envoyer(apropos, " eleve@ecole.fr ", "Un commentaire,\r\nsur deux lignes"));
                    Assert.Equal(new[] { "968 caractères restants", Txt.AproposCommentaireOk },
                        Programme.Executer(() => new[] { ((Control)Programme.Champ(apropos, "libCaracteresRestants")).Text, ((Button)Programme.Champ(apropos, "btnEnvoyer")).Text }));
                    var contenu = File.ReadAllText(fichier);
                    Assert.Contains(",eleve@ecole.fr,\"Un commentaire,\r\nsur deux lignes\",", contenu);
                    RetournerMenu(apropos);
                }
                finally
                {
                    serveur.Kill();
                    serveur.WaitForExit();
                }
            }
        }

        [Theory]
        [InlineData("", "Un texte", "AproposErreurEmail")]
        [InlineData("eleve@ecole", "Un texte", "AproposErreurEmail")]
        [InlineData("eleve@ecole.fr", " \r\n ", "AproposErreurTexte")]
        [InlineData("eleve@ecole.fr", "Un texte", "AproposErreurEnvoi")]
        public void UnCommentaireNonEnvoyeEstSignale(string email, string texte, string message)
        {
            Assert.NotEqual(0, _port.Value);
            var apropos = Ouvrir();
            var attendu = ((string)typeof(Txt).GetField(message).GetValue(null)).Replace("{RC2}", "\r\n\r\n");
            Assert.Equal(attendu, Envoyer(apropos, email, texte));
            Assert.Equal(Txt.AproposCommentaireEnvoyer, Programme.Executer(() => ((Button)Programme.Champ(apropos, "btnEnvoyer")).Text));
            RetournerMenu(apropos);
        }

        private static PanneauApropos Ouvrir()
        {
            Programme.Executer(() => ControleurPrincipal.Instance.AfficherMenu());
            Programme.Cliquer(Programme.Page, "btnApropos");
            return Assert.IsType<PanneauApropos>(Programme.Page);
        }

        /// <summary>Fills the screen, sends, and returns the message shown.</summary>
        private static string Envoyer(PanneauApropos apropos, string email, string texte)
        {
            Programme.Executer(() =>
                {
                    ((TextBox)Programme.Champ(apropos, "saiEmail")).Text = email;
                    ((TextBox)Programme.Champ(apropos, "saiCommentaire")).Text = texte;
                });
            Programme.Lancer(() => ((Button)Programme.Champ(apropos, "btnEnvoyer")).PerformClick());
            return Programme.LireMessage();
        }

        private static void RetournerMenu(PanneauApropos apropos)
        {
            Programme.Cliquer(apropos, "btnRetournerMenu");
            Assert.IsType<PanneauMenu>(Programme.Page);
        }
    }
}
