/*
 * Drives the running game through its controllers and panels, much as a player would. Preparer
 * writes a one-list word file and a player file for JULES, reloads both and sets the duration,
 * display and voice. Commencer then goes from the menu, through the player choice, to a started
 * game. Each test answers by setting the typed word and calling OnValider. It reads the game
 * controller's private fields by name through Programme.Champ and checks the counters, the smiley
 * state, the player's XML file and the words sent to espeak-ng, which the static constructor's
 * script logs to paroles.txt. Nettoyer runs in finally: it deletes both files and reloads, so each
 * test starts from the same state.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Ortho.Metier;
using Welteria.Tools;
using Xunit;

namespace Ortho.Tests.Jeu
{
    public class JeuTests
    {
        /// <summary>
        /// Lives in the program folder; the script appends to it, and tests delete it to start a
        /// fresh log.
        /// </summary>
        private static readonly string Journal = Path.Combine(Programme.Dossier, "paroles.txt");

        /// <summary>
        /// What the speech stand-in hands to espeak-ng is written down by an espeak-ng placed first
        /// in the PATH, which then runs the real one.
        /// </summary>
        static JeuTests()
        {
            var dossier = Path.Combine(Programme.Dossier, "bin");
            Directory.CreateDirectory(dossier);
            var script = Path.Combine(dossier, "espeak-ng");
            // The script logs nothing for --voices, so listing voices leaves the log untouched,
            // then it execs /usr/bin/espeak-ng with the same arguments.
            File.WriteAllText(script, "#!/bin/sh\n[ \"$1\" = --voices ] || echo \"$@\" >> '" + Journal + "'\nexec /usr/bin/espeak-ng \"$@\"\n");
            Process.Start("chmod", "+x " + script).WaitForExit();
            // The folder is put in front of PATH with the Unix colon separator, so this espeak-ng
            // is found before the system one.
            Environment.SetEnvironmentVariable("PATH", dossier + ":" + Environment.GetEnvironmentVariable("PATH"));
        }

        /// <summary>
        /// Read on the UI thread, with backslashes turned into slashes. File names are appended
        /// straight onto these paths.
        /// </summary>
        private static string Listes { get { return Programme.Executer(() => ControleurParametres.Instance.RepListeMots.Chemin).Replace('\\', '/'); } }
        private static string Joueurs { get { return Programme.Executer(() => ControleurParametres.Instance.RepJoueurs.Chemin).Replace('\\', '/'); } }

        private static void Regler(int duree, int affichage, string voix)
        {
            // Starts from the menu so that btnParametres is on the current page.
            Programme.Executer(() => ControleurPrincipal.Instance.AfficherMenu());
            Programme.Cliquer(Programme.Page, "btnParametres");
            var parametres = (PanneauParametres)Programme.Page;
            Programme.Executer(() =>
                {
                    parametres.JeuDuree = duree;
                    parametres.JeuAffichage = affichage;
                    parametres.SyntheseNomVoix = voix;
                });
            Programme.Cliquer(parametres, "btnRetournerMenu");
        }

        private static void Preparer(string phrases, string historique)
        {
            File.WriteAllText(Listes + "Jeu.txt", ";[status=1]\r\n" + phrases, Encoding.GetEncoding(1252));
            // The player file holds only the given word history and an empty games element, so a
            // saved game shows up as the first "<game " in it.
            File.WriteAllText(Joueurs + "JULES.xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?><player id=\"0\"><words>" + historique + "</words><games /></player>", Encoding.UTF8);
            // Both controllers reload from disk, so the new files replace what was loaded before.
            Programme.Executer(() => ControleurListesMots.Instance.ChargerTout());
            Programme.Executer(() => ControleurJoueurs.Instance.ChargerTout());
            // The first listed voice, so the voice check before a game passes.
            Regler(60, 0, ControleurVoix.Instance.ListerVoix()[0].Name);
        }

        private static void Nettoyer()
        {
            // Deleting and reloading leaves no active word behind; LesVerificationsAvantLaPartie
            // relies on that.
            File.Delete(Listes + "Jeu.txt");
            File.Delete(Joueurs + "JULES.xml");
            Programme.Executer(() => ControleurListesMots.Instance.ChargerTout());
            Programme.Executer(() => ControleurJoueurs.Instance.ChargerTout());
        }

        private static PanneauJeu Commencer()
        {
            Programme.Executer(() => ControleurPrincipal.Instance.AfficherMenu());
            // Started with Lancer so the test can go on to wait for the FenJoueursChoix window
            // that the click opens.
            Programme.Lancer(() => ((Button)Programme.Champ(Programme.Page, "btnJouer")).PerformClick());
            var choix = Programme.AttendreFenetre<FenJoueursChoix>();
            // Picks JULES, the player written by Preparer.
            Programme.Executer(() => choix.Selection = ControleurJoueurs.Instance.Joueurs.Single(j => j.Prenom == "JULES"));
            Programme.Cliquer(choix, "btnValider");
            // Waits for the page to switch before pressing btnDemarrer, which starts the game.
            Programme.Attendre(() => Programme.Page is PanneauJeu);
            var panneau = (PanneauJeu)Programme.Page;
            Programme.Cliquer(panneau, "btnDemarrer");
            return panneau;
        }

        private static T Etat<T>(string champ)
        {
            // Reads a private field of the controller by name on the UI thread and casts it; a
            // wrong name or type fails here.
            return Programme.Executer(() => (T)Programme.Champ(ControleurJeu.Instance, champ));
        }

        private static string MotAttendu { get { return Etat<Occurrence>("_occurrence").Mot; } }

        private static void Repondre(PanneauJeu panneau, string reponse)
        {
            Programme.Executer(() =>
                {
                    // Takes the same path as typing the word and then validating it.
                    panneau.MotSaisi = reponse;
                    panneau.OnValider();
                });
        }

        [Fact]
        public void UnePartieCourteVaDuChoixDuJoueurAuScoreEnregistre()
        {
            // The log is cleared first, so the sentences checked at the end come from this game.
            File.Delete(Journal);
            // The history gives chien four errors, and the game's occurrence of chien is expected
            // to carry them over.
            Preparer("chat\r\nLe (chien) aboie.\r\n", "<word v=\"chien\" n=\"1\" wp=\"4\" we=\"4\" />");
            try
            {
                var panneau = Commencer();
                Assert.Equal(EtatJeu.EnCours, Etat<EtatJeu>("_etatJeu"));
                Assert.Equal(4, Etat<Occurrences>("_occurrences").ChercherOccurrence("chien").NbErreurs);

                var attendu = MotAttendu;
                // The right word in upper case is accepted, so case is not compared.
                Repondre(panneau, attendu.Majuscule());
                Assert.Equal(EtatSmiley.Content, ControleurVoix.Instance.EtatSmileyFinal);
                Repondre(panneau, "FAUX");
                var partie = Etat<Partie>("_partie");
                Assert.Equal(new[] { 2, 1 }, new[] { partie.NbMotsJoues, partie.NbMotsErreurs });
                Assert.Equal(partie.Score_, Programme.Executer(() => panneau.Score));
                Assert.Equal(EtatSmiley.MeContent, ControleurVoix.Instance.EtatSmileyFinal);

                // Pause and resume stop and restart the time.
                Programme.Cliquer(panneau, "btnDemarrer");
                var temps = Etat<int>("_tempsRestant");
                System.Threading.Thread.Sleep(400);
                // While paused, _tempsRestant stays the same over 400 ms.
                Assert.Equal(temps, Etat<int>("_tempsRestant"));
                Programme.Cliquer(panneau, "btnDemarrer");
                // Once resumed, the time falls below the paused value.
                Programme.Attendre(() => (int)Programme.Champ(ControleurJeu.Instance, "_tempsRestant") < temps);

                // The time runs out: the game joins the player's file.
                Programme.Executer(() => typeof(ControleurJeu).GetField("_tempsRestant", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(ControleurJeu.Instance, 150));
                // Back to Initial marks the end of the game; the file is read only after that.
                Programme.Attendre(() => (EtatJeu)Programme.Champ(ControleurJeu.Instance, "_etatJeu") == EtatJeu.Initial);
                var fichier = File.ReadAllText(Joueurs + "JULES.xml");
                // wp=2 and we=1 match the two words and the one error counted above.
                Assert.Matches("<game [^>]*wp=\"2\"[^>]*we=\"1\"", fichier);
                Assert.Contains("<word v=\"" + attendu + "\"", fichier);

                var paroles = File.ReadAllText(Journal);
                Assert.Contains("Jules, la partie commence.", paroles, StringComparison.OrdinalIgnoreCase);
                Assert.Contains("Écris :", paroles);
                Assert.Contains("Le mot s'écrit :", paroles);
                // The closing sentence states the same Score_ as the game object.
                Assert.Contains("La partie est terminée. Tu as " + partie.Score_ + " point", paroles);
            }
            finally
            {
                Nettoyer();
            }
        }

        [Fact]
        public void LesReponsesChangentCompteursVisageEtCorrection()
        {
            Preparer("été\r\n", string.Empty);
            try
            {
                var panneau = Commencer();
                // Cleared after the start, so only the speech for this answer is checked.
                File.Delete(Journal);
                Repondre(panneau, "ETE");
                var partie = Etat<Partie>("_partie");
                // Two accented letters are wrong, among three letters.
                Assert.Equal(new[] { 1, 1, 3, 2, 2, 2 }, new[] { partie.NbMotsJoues, partie.NbMotsErreurs, partie.NbLettresJouees,
                                                                 partie.NbLettresErreurs, partie.NbAccentsJoues, partie.NbAccentsErreurs });
                Assert.Equal("ÉTÉ", Programme.Executer(() => ((TextBox)Programme.Champ(panneau, "saiCorrection")).Text));
                // The correction is spelt letter by letter, in lower case with its accents.
                Assert.Contains("é, t, é", File.ReadAllText(Journal));
                Repondre(panneau, "ET");
                // A second wrong answer in a row gives TresMeContent.
                Assert.Equal(EtatSmiley.TresMeContent, ControleurVoix.Instance.EtatSmileyFinal);

                Repondre(panneau, "MERDE");
                Assert.Equal(EtatSmiley.EnColere, ControleurVoix.Instance.EtatSmileyFinal);
                // The rude word is not counted; the two words are still those of ETE and ET.
                Assert.Equal(2, partie.NbMotsJoues);
                // Either reply passes, as the game may speak one or the other.
                Assert.Matches("Ne soyez pas grossier|merde toi-même", File.ReadAllText(Journal));

                Repondre(panneau, "ÉTÉ");
                Repondre(panneau, "ÉTÉ");
                Assert.Equal(EtatSmiley.TresContent, ControleurVoix.Instance.EtatSmileyFinal);
                // Two right answers in a row give TresContent and make four words, two of them
                // wrong.
                Assert.Equal(new[] { 4, 2 }, new[] { partie.NbMotsJoues, partie.NbMotsErreurs });

                // Back to the menu asks first; no keeps the game, yes leaves it unsaved.
                Programme.Lancer(() => panneau.OnRetournerMenu());
                // Answering no to the abandon question keeps the game page.
                Assert.Equal(Txt.JeuQuestionAbandonner, Programme.LireMessage(false));
                Assert.IsType<PanneauJeu>(Programme.Page);
                Programme.Lancer(() => panneau.OnRetournerMenu());
                // Answering yes returns to the menu, and the player file still has no saved game.
                Programme.LireMessage(true);
                Programme.Attendre(() => Programme.Page is PanneauMenu);
                Assert.DoesNotContain("<game ", File.ReadAllText(Joueurs + "JULES.xml"));
            }
            finally
            {
                Nettoyer();
            }
        }

        [Fact]
        public void LesVerificationsAvantLaPartie()
        {
            Programme.Executer(() => ControleurListesMots.Instance.ChargerTout());
            // With no Jeu.txt, no word is active, so Jouer must stop with the no-word message.
            Assert.Equal(0, ControleurListesMots.Instance.NbMotsActifs);
            Programme.Lancer(() => ControleurJeu.Instance.Jouer());
            Assert.Equal(Txt.JeuErreurAucunMot.Chaine(), Programme.LireMessage());

            Preparer("chat\r\n", string.Empty);
            try
            {
                // An unknown voice name blocks the game with the select-voice message.
                Regler(60, 0, "Voix absente");
                Programme.Lancer(() => ControleurJeu.Instance.Jouer());
                Assert.Equal(Txt.JeuSelectionnerVoix.Chaine(), Programme.LireMessage());

                Regler(60, 0, ControleurVoix.Instance.ListerVoix()[0].Name);
                Programme.Lancer(() => ControleurJeu.Instance.Jouer());
                // Cancelling the player choice closes the window and leaves the menu as the page.
                Programme.Cliquer(Programme.AttendreFenetre<FenJoueursChoix>(), "btnAnnuler");
                Programme.Attendre(() => !Application.OpenForms.OfType<FenJoueursChoix>().Any());
                Assert.IsType<PanneauMenu>(Programme.Page);
            }
            finally
            {
                Nettoyer();
            }
        }
    }
}
