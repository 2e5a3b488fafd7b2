/*
 * Drives the word-list screen and ControleurListesMots against the text files in the lists folder.
 * Lists are created, edited, saved by leaving the screen, reloaded from disk, renamed and deleted,
 * and the files are read back as code page 1252 text. Other tests add lists straight into the
 * controller's private _listesMots collection to check the title rules and a failed save, and one
 * writes a header by hand to check how it is parsed. Where a test leaves something to undo, it
 * removes it in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Ortho.Metier;
using Welteria.Tools;
using Xunit;

namespace Ortho.Tests.ListesMots
{
    public class ListesMotsTests
    {
        private static string Dossier { get { return Programme.Executer(() => ControleurParametres.Instance.RepListeMots.Chemin).Replace('\\', '/'); } }

        private static string LireFichier(string titre)
        {
            // List files are stored in code page 1252, so they are read back with that encoding.
            return File.ReadAllText(Dossier + titre + ".txt", Encoding.GetEncoding(1252));
        }

        /// <summary>
        /// Goes through the main menu, so each call yields a freshly shown list screen.
        /// </summary>
        private static PanneauListeMots OuvrirEcran()
        {
            Programme.Executer(() => ControleurPrincipal.Instance.AfficherMenu());
            Programme.Cliquer(Programme.Page, "btnListesMots");
            return Assert.IsType<PanneauListeMots>(Programme.Page);
        }

        [Fact]
        public void LesListesFontLAllerRetourParLesFichiers()
        {
            var panneau = OuvrirEcran();
            Programme.Saisir<FenListeMotsFiche>(panneau, "btnCreer", "saiNom", "Animaux");
            // Creating a list makes it the selection; the wait lets that happen before its words
            // are typed.
            Programme.Attendre(() => panneau.ListeMotsSelection != null && panneau.ListeMotsSelection.Titre == "Animaux");
            // The trailing line break is not kept: the file checked below ends with the last
            // phrase.
            Programme.Executer(() => ((TextBox)Programme.Champ(panneau, "saiMots")).Text = "chat\r\nCeci est un (exemple) de phrase.\r\n");
            Programme.Saisir<FenListeMotsFiche>(panneau, "btnCreer", "saiNom", "Fleurs");
            Programme.Attendre(() => panneau.ListeMotsSelection.Titre == "Fleurs");
            // OnCellClick is protected, so it is called by reflection to simulate a click on the
            // first cell of the row holding the second list.
            Programme.Executer(() =>
                {
                    var table = (DataGridView)Programme.Champ(panneau, "tabListes");
                    var ligne = table.Rows.Cast<DataGridViewRow>().Single(r => ((ListeMots)r.DataBoundItem).Titre == "Fleurs").Index;
                    typeof(DataGridView).GetMethod("OnCellClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(table, new object[] { new DataGridViewCellEventArgs(0, ligne) });
                });
            // Leaving the screen is what writes both files, which are read next.
            Programme.Cliquer(panneau, "btnRetournerMenu");

            // The first line is a header with creation and update times and a status; the list
            // whose first cell was clicked ends with status 0, the other with status 1.
            Assert.Matches(@"^;\[creationdatetime=[-0-9 :]+,updatedatetime=[-0-9 :]+,status=1\]\r\nchat\r\nCeci est un \(exemple\) de phrase\.$", LireFichier("Animaux"));
            // A list with no phrase is just the header line and its line break.
            Assert.Matches(@"^;\[creationdatetime=[-0-9 :]+,updatedatetime=[-0-9 :]+,status=0\]\r\n$", LireFichier("Fleurs"));

            // Restart of the lists: they are read again from the files.
            Programme.Executer(() => ControleurListesMots.Instance.ChargerTout());
            var animaux = ControleurListesMots.Instance.ChercherParTitre("Animaux", false);
            Assert.Equal(new[] { "chat", "Ceci est un (exemple) de phrase." }, animaux.Phrases.ToArray());
            Assert.True(animaux.Actif);
            // Status 1 reads back as active and status 0 as inactive.
            Assert.False(ControleurListesMots.Instance.ChercherParTitre("Fleurs", false).Actif);

            // A rename renames the file; a delete asks first, then removes the list and its file.
            panneau = OuvrirEcran();
            Programme.Executer(() => panneau.ListeMotsSelection = ControleurListesMots.Instance.ChercherParTitre("Fleurs", false));
            Programme.Saisir<FenListeMotsFiche>(panneau, "btnModifier", "saiNom", "Arbres");
            // The new file appearing is the sign that the rename has been applied.
            Programme.Attendre(() => File.Exists(Dossier + "Arbres.txt"));
            Assert.False(File.Exists(Dossier + "Fleurs.txt"));
            Programme.Lancer(() => ((Button)Programme.Champ(panneau, "btnSupprimer")).PerformClick());
            // LireMessage(true) is used where the deletion is then expected to go ahead.
            Assert.Equal(Txt.ListeMotsQuestionSupprimer.Chaine("Arbres"), Programme.LireMessage(true));
            Programme.Attendre(() => ControleurListesMots.Instance.ChercherParTitre("Arbres", false) == null);
            Assert.False(File.Exists(Dossier + "Arbres.txt"));
            // Removes the first list through the same confirmed deletion, as cleanup with no
            // assertion.
            Programme.Lancer(() => panneau.ListeMotsSelection = animaux);
            Programme.Lancer(() => ((Button)Programme.Champ(panneau, "btnSupprimer")).PerformClick());
            Programme.LireMessage(true);
        }

        [Theory]
        [InlineData("  ", "Txt.ListeMotsErreurTitreVide")]
        [InlineData("ÉTÉ", "Txt.ListeMotsErreurTitreExistant")]
        [InlineData("ôté", null)]
        public void LeTitreEstVerifieSansAccentNiCasse(string titre, string erreur)
        {
            // An existing title with an accent on each vowel and mixed case.
            var existante = new ListeMots { Titre = "Été" };
            // The list is added straight into the controller's private collection, so no file is
            // involved.
            var listes = (Metier.ListesMots)Programme.Champ(ControleurListesMots.Instance, "_listesMots");
            Programme.Executer(() => listes.Add(existante));
            try
            {
                bool? ok = null;
                // Verifier shows a message when it refuses, so it runs through Lancer and its
                // result is awaited below.
                Programme.Lancer(() => ok = ControleurListesMots.Instance.Verifier(null, new ListeMots { Titre = titre }));
                // The expected error is given by name in the inline data and mapped to its Txt
                // field here.
                if (erreur != null)
                    Assert.Equal(erreur == "Txt.ListeMotsErreurTitreVide" ? Txt.ListeMotsErreurTitreVide : Txt.ListeMotsErreurTitreExistant, Programme.LireMessage());
                Programme.Attendre(() => ok.HasValue);
                // "ÉTÉ" clashes with "Été" once accents and case are ignored; "ôté" has different
                // letters and passes.
                Assert.Equal(erreur == null, ok);
            }
            finally
            {
                Programme.Executer(() => listes.Remove(existante));
            }
        }

        [Fact]
        public void UneListeNonEcriteResteAEnregistrer()
        {
            // Modif marks the list as still to be saved.
            var liste = new ListeMots { Titre = "Bloquee", Modif = true };
            var listes = (Metier.ListesMots)Programme.Champ(ControleurListesMots.Instance, "_listesMots");
            // A folder with the list's file name makes writing the file fail.
            Directory.CreateDirectory(Dossier + "Bloquee.txt");
            Programme.Executer(() => listes.Add(liste));
            try
            {
                Programme.Lancer(() => ControleurListesMots.Instance.EnregistrerTout());
                // The message starts with the save-error text; the part added for the list is not
                // checked.
                Assert.StartsWith(Txt.ListeMotsErreurEnregistrement.Chaine(string.Empty), Programme.LireMessage());
                Directory.Delete(Dossier + "Bloquee.txt");
                // Once the folder is gone, the second save writes the file, which shows the list
                // stayed marked after the failure.
                Programme.Executer(() => ControleurListesMots.Instance.EnregistrerTout());
                Assert.True(File.Exists(Dossier + "Bloquee.txt"));
            }
            finally
            {
                Programme.Executer(() => listes.Remove(liste));
                // The folder may remain if the test failed before deleting it.
                if (Directory.Exists(Dossier + "Bloquee.txt"))
                    Directory.Delete(Dossier + "Bloquee.txt");
                File.Delete(Dossier + "Bloquee.txt");
            }
        }

        [Fact]
        public void LEnteteDuFichierDonneDatesEtEtat()
        {
            // A header with spaces around every part, keys in other cases, an unknown key and no
            // update time, followed by a blank line and one word padded with spaces.
            File.WriteAllText(Dossier + "Entete.txt", "; [ CreationDateTime = 2020-01-02 03:04:05 , inconnu=1, STATUS=0 ]\r\n\r\n mot \r\n", Encoding.GetEncoding(1252));
            try
            {
                Programme.Executer(() => ControleurListesMots.Instance.ChargerTout());
                var liste = ControleurListesMots.Instance.ChercherParTitre("Entete", false);
                // The creation time is read despite the spacing and the upper-case key.
                Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5), liste.DateTimeCreation);
                Assert.False(liste.Actif);
                // The blank line is skipped, which leaves one phrase.
                Assert.Single(liste.Phrases);
            }
            finally
            {
                File.Delete(Dossier + "Entete.txt");
                // Reloading again drops the list that came from the deleted file.
                Programme.Executer(() => ControleurListesMots.Instance.ChargerTout());
            }
        }
    }
}
