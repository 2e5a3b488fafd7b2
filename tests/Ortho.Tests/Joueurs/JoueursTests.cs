/*
 * Drives the player screens from start to finish. Each test writes player XML files straight into
 * the players folder, reloads them through ControleurJoueurs, works the forms through the
 * Programme helpers, then deletes the files and reloads again so later tests find the folder as
 * before. The scores test checks ranking, totals and the linked tables. The choice test creates,
 * renames and deletes players through the dialogs. The last test checks that an unreadable file
 * brings up the corrupted-data message.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Ortho.Metier;
using Welteria.Tools;
using Xunit;

namespace Ortho.Tests.Joueurs
{
    public class JoueursTests
    {
        /// <summary>
        /// Turns backslashes into slashes; file names are appended to this path directly, so the
        /// tests rely on Chemin ending with a separator.
        /// </summary>
        private static string Dossier { get { return Programme.Executer(() => ControleurParametres.Instance.RepJoueurs.Chemin).Replace('\\', '/'); } }

        /// <summary>
        /// Writes a player file with a fixed id, the given word entries inside words and the given
        /// game entries inside games, encoded in UTF-8.
        /// </summary>
        private static void EcrireJoueur(string prenom, string parties, string mots = "")
        {
            File.WriteAllText(Dossier + prenom + ".xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?><player id=\"0\"><words>" + mots +
                              "</words><games>" + parties + "</games></player>", Encoding.UTF8);
        }

        /// <summary>
        /// Builds one game entry: wp gets the number of words played, lp four times that, we the
        /// number of errors, and every other attribute a fixed value.
        /// </summary>
        private static string Partie(string date, int joues, int erreurs)
        {
            return "<game dt=\"" + date + "\" ds=\"0\" s=\"60\" wp=\"" + joues + "\" lp=\"" + joues * 4 + "\" ap=\"0\" we=\"" + erreurs + "\" le=\"0\" ae=\"0\" wc=\"20\" lc=\"80\" ac=\"0\" wh=\"\" />";
        }

        private static void Recharger()
        {
            // Reloads every player so the controller sees the files just written or deleted.
            Programme.Executer(() => ControleurJoueurs.Instance.ChargerTout());
        }

        [Fact]
        public void LesRecordsClassentLesJoueursDesFichiers()
        {
            // The first player has two games (10 words with 2 errors, then 5 with 1) and two word
            // entries; the second player has one game of 30 words with no error.
            EcrireJoueur("PAUL", Partie("2026-12-01 10:00:00", 10, 2) + Partie("2026-12-02 10:00:00", 5, 1),
                         "<word v=\"chat\" n=\"3\" wp=\"3\" we=\"1\" /><word v=\"exemple\" n=\"2\" wp=\"2\" we=\"0\" />");
            EcrireJoueur("ZOÉ", Partie("2026-12-03 10:00:00", 30, 0));
            try
            {
                Recharger();
                Programme.Executer(() => ControleurPrincipal.Instance.AfficherMenu());
                Programme.Cliquer(Programme.Page, "btnScores");
                var panneau = Assert.IsType<PanneauJoueurs>(Programme.Page);
                // The player with 30 words and no error ranks ahead of the one with 15 words and 3
                // errors, at places 1 and 2.
                Assert.Equal(new[] { "ZOÉ", "PAUL" }, panneau.Joueurs.Select(j => j.Prenom).Take(2).ToArray());
                Assert.Equal(new[] { 1, 2 }, panneau.Joueurs.Select(j => j.Place_).Take(2).ToArray());

                var paul = panneau.Joueurs.Single(j => j.Prenom == "PAUL");
                // Selecting a player in tabJoueurs is what fills the labels and the games and
                // words tables checked next.
                Programme.Executer(() => ((TableOrtho)Programme.Champ(panneau, "tabJoueurs")).SelectedObject = paul);
                // Totals are summed over both games: 10 + 5 = 15 played, 2 + 1 = 3 errors, and 15
                // minus 3 = 12 right.
                Assert.Equal(new[] { "15", "12", "3" }, Programme.Executer(() => new[] { "libMotsJoues", "libMotsJustes", "libMotsErreurs" }
                                                                      .Select(l => ((Control)Programme.Champ(panneau, l)).Text.Trim()).ToArray()));
                // The games table is bound to the player's own Parties_ collection, the same
                // instance.
                Assert.Same(paul.Parties_, Programme.Executer(() => ((TableOrtho)Programme.Champ(panneau, "tabParties")).DataSource));
                Assert.Equal(2, Programme.Executer(() => ((TableOrtho)Programme.Champ(panneau, "tabMots")).Rows.Count));
                // With no player selected, the words table is emptied.
                Programme.Executer(() => ((TableOrtho)Programme.Champ(panneau, "tabJoueurs")).ClearSelection());
                Assert.Equal(0, Programme.Executer(() => ((TableOrtho)Programme.Champ(panneau, "tabMots")).Rows.Count));
                Programme.Cliquer(panneau, "btnRetournerMenu");
                Assert.IsType<PanneauMenu>(Programme.Page);
            }
            finally
            {
                // Cleanup runs even when an assertion fails, so the files do not carry over into
                // other tests.
                File.Delete(Dossier + "PAUL.xml");
                File.Delete(Dossier + "ZOÉ.xml");
                Recharger();
            }
        }

        [Fact]
        public void LeChoixCreeRenommeEtSupprimeLesJoueurs()
        {
            EcrireJoueur("PAUL", string.Empty);
            Recharger();
            // Starts as a non-null player, so the final null check proves that cancelling returned
            // null.
            Joueur choisi = new Joueur();
            // Choisir is started through Lancer while the test goes on to drive the dialog it
            // opens, and its result is awaited at the end.
            Programme.Lancer(() => choisi = ControleurJoueurs.Instance.Choisir());
            var choix = Programme.AttendreFenetre<FenJoueursChoix>();

            // A name made only of spaces is refused as empty.
            Programme.Saisir<FenJoueurFiche>(choix, "btnNouveau", "saiPrenom", "  ");
            Assert.Equal(Txt.JoueursErreurPrenomVide, Programme.LireMessage());
            // A lower-case copy of an existing name is refused, so names are compared without
            // regard to case.
            Programme.Saisir<FenJoueurFiche>(choix, null, "saiPrenom", "paul");
            Assert.Equal(Txt.JoueursErreurPrenomExistant, Programme.LireMessage());
            Programme.Saisir<FenJoueurFiche>(choix, null, "saiPrenom", "Léa");
            // The file is named after the upper-cased name, accented letters included.
            Programme.Attendre(() => File.Exists(Dossier + "LÉA.xml"));
            Assert.True(File.Exists(Dossier + "LÉA.xml"));

            Programme.Saisir<FenJoueurFiche>(choix, "btnRenommer", "saiPrenom", "Lou");
            Programme.Attendre(() => File.Exists(Dossier + "LOU.xml"));
            Assert.False(File.Exists(Dossier + "LÉA.xml"));
            // The displayed name keeps the case it was typed in; only the file name is
            // upper-cased.
            Assert.Equal("Lou", Programme.Executer(() => choix.Selection.Prenom));

            Programme.Lancer(() => ((Button)Programme.Champ(choix, "btnSupprimer")).PerformClick());
            // Deletion first asks a question naming the player; the test then expects both the
            // file and the player to be gone.
            Assert.Equal(Txt.JoueursQuestionSupprimer.Chaine("Lou"), Programme.LireMessage(true));
            Programme.Attendre(() => !File.Exists(Dossier + "LOU.xml"));
            Assert.False(File.Exists(Dossier + "LOU.xml"));
            Assert.DoesNotContain(ControleurJoueurs.Instance.Joueurs, j => j.Prenom == "Lou");

            Programme.Lancer(() => ((Button)Programme.Champ(choix, "btnAnnuler")).PerformClick());
            Programme.Attendre(() => choisi == null);
            Assert.Null(choisi);
            File.Delete(Dossier + "PAUL.xml");
            Recharger();
        }

        [Fact]
        public void UnFichierCorrompuEstSignale()
        {
            // Plain text under an xml file name, which cannot be read as a player file.
            File.WriteAllText(Dossier + "Casse.xml", "pas du xml");
            try
            {
                // Loading goes through Lancer because the error message it shows is read back with
                // LireMessage before the test goes on.
                Programme.Lancer(() => ControleurJoueurs.Instance.ChargerTout());
                Assert.Equal(Txt.JoueursErreurDonneesCorrompues, Programme.LireMessage());
            }
            finally
            {
                File.Delete(Dossier + "Casse.xml");
                Recharger();
            }
        }
    }
}
