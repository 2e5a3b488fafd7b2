using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Ortho.Metier;
using Welteria.Tools;
using Xunit;

namespace Ortho.Tests.Serveur
{
    /// <summary>
    /// The about screen of the running program (see Programme) and the web service behind it, on
    /// the free port of this machine that Programme gives the client. Only the test that starts
    /// the server stand-in has anything listening there.
    /// </summary>
    public class AproposTests
    {
        [Fact]
        public void UnCommentaireEnvoyeArriveDansLeFichierDuServeur()
        {
            Programme.PointerServeur();
            var fichier = Path.Combine(Programme.Dossier, "commentaires.csv");
            using (var serveur = Programme.DemarrerServeur(Programme.PortServeur, "FichierCommentaires=" + fichier))
            {
                try
                {
                    ControleurServeur.Instance.CreerClientWebService(string.Empty, string.Empty);
                    // The round trip keeps commas, quotes and accents unchanged.
                    Assert.Equal("Écho, \"été\"", ControleurServeur.Instance.Echo("Écho, \"été\""));

                    var apropos = Ouvrir();
                    Assert.Equal(Txt.AproposEnvoiOk, Envoyer(apropos, " eleve@ecole.fr ", "Un commentaire,\r\nsur deux lignes"));
                    // The comment is 32 characters, CR and LF included, and the expected 968
                    // equals 1000 minus those 32.
                    Assert.Equal(new[] { "968 caractères restants", Txt.AproposCommentaireOk },
                        Programme.Executer(() => new[] { ((Control)Programme.Champ(apropos, "libCaracteresRestants")).Text, ((Button)Programme.Champ(apropos, "btnEnvoyer")).Text }));
                    var contenu = File.ReadAllText(fichier);
                    // The e-mail appears without its surrounding spaces, and the comment is quoted
                    // with its comma and line break kept.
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

        /// <summary>
        /// No server listens in these cases, so a valid e-mail and text end in the send error.
        /// </summary>
        [Theory]
        [InlineData("", "Un texte", "AproposErreurEmail")]
        [InlineData("eleve@ecole", "Un texte", "AproposErreurEmail")]
        [InlineData("eleve@ecole.fr", " \r\n ", "AproposErreurTexte")]
        [InlineData("eleve@ecole.fr", "Un texte", "AproposErreurEnvoi")]
        public void UnCommentaireNonEnvoyeEstSignale(string email, string texte, string message)
        {
            Programme.PointerServeur();
            var apropos = Ouvrir();
            // The message text is read by field name, and {RC2} becomes two line breaks, as in the
            // message shown.
            var attendu = ((string)typeof(Txt).GetField(message).GetValue(null)).Replace("{RC2}", "\r\n\r\n");
            Assert.Equal(attendu, Envoyer(apropos, email, texte));
            // After a refusal the button keeps its send text; after the successful send it shows
            // AproposCommentaireOk instead.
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
            // Lancer does not wait, because the click opens a modal message window; LireMessage
            // then waits for that window and closes it.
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
