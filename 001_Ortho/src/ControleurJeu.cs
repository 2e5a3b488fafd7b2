/*
 * Runs a game from the menu entry Jouer to the saved score. Before the game, there must be active
 * words and the configured voice must be installed; the player is then chosen and the game screen
 * shows in its initial state. Jouer starts the game, the same button pauses and resumes it, and a
 * timer counts the remaining time down on the panel. Each turn the next word is chosen among the
 * active phrases, whose counts come from the player's own history, shown first for the
 * pre-display time when it is set, then said. Enter checks the typed word: the game's counts, the
 * player's history, the score and the face follow; a wrong word is shown and spelt out, a rude one
 * only answered. When the time is up, the game joins the player, whose file is written. The face
 * itself is kept by the game panel, which is built with the controller, since the voice
 * controller rewrites it from the moment it exists.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Welteria.Tools;
using Ortho.Generique;
using Ortho.Metier;

namespace Ortho
{
    public class ControleurJeu
    {
        #region Attributs

        private static readonly object _instanceLock = new object();
        private static ControleurJeu _instance;

        /// <summary>
        /// Folder of the program, where its data files are shipped: the rude words, one a line in
        /// upper case, and the sounds.
        /// </summary>
        private static readonly string CheminProgramme = new Fichier(typeof(ControleurJeu).Assembly.Location).Chemin;

        private PanneauJeu _panneauJeu;
        private readonly Timer _timerJeu;
        private readonly Stopwatch _chrono;
        private readonly ListeString _motsGrossiers;

        private EtatJeu _etatJeu;
        private Joueur _joueur;
        private Partie _partie;
        private Occurrences _occurrences;
        private Occurrence _occurrence;
        private int _tempsRestant;
        private bool? _dernierMotJuste;

        #endregion

        #region Accesseurs

        /// <summary>
        /// Renvoie l'instance unique de l'attribut
        /// </summary>
        public static ControleurJeu Instance
        {
            get
            {
                lock (_instanceLock)
                {
                    if (_instance == null)
                    {
                        _instance = new ControleurJeu();
                    }
                }
                return _instance;
            }
        }

        public EtatSmiley EtatSmiley
        {
            get { return _panneauJeu.EtatSmiley; }
            set { _panneauJeu.EtatSmiley = value; }
        }

        #endregion

        #region Constructeur

        private ControleurJeu()
        {
            _panneauJeu = new PanneauJeu
                              {
                                  OnDemarrer = Demarrer,
                                  OnRetournerMenu = RetournerMenu,
                                  OnPrononcer = Prononcer,
                                  OnValider = Valider,
                                  OnCaractere = TraiterCaractere
                              };
            _timerJeu = new Timer { Interval = 100 };
            _timerJeu.Tick += (sender, e) => DecompterTemps();
            _chrono = new Stopwatch();
            _motsGrossiers = new ListeString();
            foreach (var mot in Fichier.LireTout(CheminProgramme + "Grossiers.txt").SepareeParSautDeLigne(true))
                _motsGrossiers.Add(mot.Trim().Majuscule());
        }

        #endregion

        #region Méthodes

        /// <summary>
        /// Menu entry Jouer. A cancelled choice of player leaves the menu on show.
        /// </summary>
        public void Jouer()
        {
            if (ControleurListesMots.Instance.NbMotsActifs == 0)
            {
                ControleurPrincipal.Erreur(Txt.JeuErreurAucunMot);
                return;
            }
            if (!ControleurVoix.Instance.TesterVoix(ControleurParametres.Instance.SyntheseNomVoix))
            {
                ControleurPrincipal.Erreur(Txt.JeuSelectionnerVoix);
                return;
            }

            var joueur = ControleurJoueurs.Instance.Choisir();
            if (joueur == null)
                return;
            _joueur = joueur;

            ControleurPrincipal.Instance.Affecter(ref _panneauJeu);
            _etatJeu = EtatJeu.Initial;
            _panneauJeu.AfficherEtat(EtatJeu.Initial);
            _panneauJeu.MasquerCorrection();
        }

        /// <summary>
        /// The one start button starts the game, pauses it and resumes it. The pause is shown as
        /// the state Perdu, whose button reads Reprendre.
        /// </summary>
        private void Demarrer()
        {
            switch (_etatJeu)
            {
                case EtatJeu.Initial:
                    Commencer();
                    break;
                case EtatJeu.EnCours:
                    _timerJeu.Stop();
                    _etatJeu = EtatJeu.Perdu;
                    _panneauJeu.AfficherEtat(EtatJeu.Perdu);
                    Dire(Txt.JeuPartiePause);
                    break;
                case EtatJeu.Perdu:
                    _etatJeu = EtatJeu.EnCours;
                    _panneauJeu.AfficherEtat(EtatJeu.EnCours);
                    Dire(Txt.JeuPartieReprend);
                    DemarrerTemps();
                    break;
            }
        }

        /// <summary>
        /// The game keeps what it was played on: the active words, their letters and accents, and a
        /// hash of them.
        /// </summary>
        private void Commencer()
        {
            var phrases = ControleurListesMots.Instance.Phrases;
            _partie = new Partie
                          {
                              Duree = ControleurParametres.Instance.JeuDuree,
                              Affichage = ControleurParametres.Instance.JeuAffichage,
                              HashMots = Cryptage.CalculerHash(string.Join("\n", phrases))
                          };
            _occurrences = new Occurrences();
            foreach (var phrase in phrases)
            {
                var occurrence = new Occurrence { Phrase = phrase };
                var historique = _joueur.Occurrences_.ChercherOccurrence(occurrence.Mot);
                if (historique != null)
                    occurrence.CopierStatistiques(historique);
                _occurrences.Add(occurrence);
                _partie.NbMotsDisponibles++;
                _partie.NbLettresDisponibles += occurrence.Mot.Length;
                _partie.NbAccentsDisponibles += occurrence.Mot.CompterAccents();
            }
            _occurrence = null;
            _dernierMotJuste = null;

            _tempsRestant = _partie.Duree * 1000;
            _panneauJeu.TempsMaximum = _tempsRestant;
            _panneauJeu.Score = 0;
            _panneauJeu.NbMotsJoues = 0;
            _panneauJeu.NbMotsErreurs = 0;
            _panneauJeu.MasquerCorrection();
            _etatJeu = EtatJeu.EnCours;
            _panneauJeu.AfficherEtat(EtatJeu.EnCours);

            DemarrerTemps();
            Dire(Txt.JeuPartieCommence.Chaine(_joueur.Prenom));
            if (_etatJeu == EtatJeu.EnCours)
                MotSuivant();
        }

        private void DemarrerTemps()
        {
            _chrono.Restart();
            _timerJeu.Start();
        }

        private void DecompterTemps()
        {
            _tempsRestant -= (int)_chrono.ElapsedMilliseconds;
            _chrono.Restart();
            _panneauJeu.Temps = Math.Max(0, _tempsRestant);
            if (_tempsRestant <= 0)
                Terminer();
        }

        /// <summary>
        /// Speaks each phrase after the previous one has been said; keys are ignored meanwhile.
        /// </summary>
        private void Dire(params string[] phrases)
        {
            _panneauJeu.IgnorerTouches = true;
            foreach (var phrase in phrases)
            {
                ControleurVoix.Instance.Prononcer(phrase);
                ControleurVoix.Instance.AttendreFinPhrase();
            }
            _panneauJeu.IgnorerTouches = false;
        }

        private void DireMot()
        {
            Dire(Txt.JeuPrononcerCommentSecrit,
                 _occurrence.Exemple != string.Empty
                     ? Txt.JeuPrononcerMotAvecExemple.Chaine(_occurrence.Mot, _occurrence.Exemple)
                     : Txt.JeuPrononcerMotSansExemple.Chaine(_occurrence.Mot));
        }

        /// <summary>
        /// With a pre-display setting above zero, the word shows in the correction box for that
        /// many tenths of a second before it is said; keys are ignored meanwhile.
        /// </summary>
        private void MotSuivant()
        {
            _occurrence = _occurrences.Choisir(_occurrence);
            var affichage = ControleurParametres.Instance.JeuAffichage;
            if (affichage > 0)
            {
                _panneauJeu.IgnorerTouches = true;
                _panneauJeu.AfficherCorrection(_occurrence.Mot.Majuscule());
                var attente = Stopwatch.StartNew();
                while (attente.ElapsedMilliseconds < affichage * 100)
                    Projet.TraiterEvenements();
                _panneauJeu.MasquerCorrection();
                _panneauJeu.IgnorerTouches = false;
            }
            DireMot();
        }

        /// <summary>
        /// Tab or a click on the face: the word again, or what keeps it from being said.
        /// </summary>
        private void Prononcer()
        {
            switch (_etatJeu)
            {
                case EtatJeu.Initial:
                    Dire(Txt.JeuPrononcerPartiePasCommencee);
                    break;
                case EtatJeu.Perdu:
                    Dire(Txt.JeuPrononcerPartiePause);
                    break;
                default:
                    DireMot();
                    break;
            }
        }

        private void TraiterCaractere()
        {
            JouerSon(TypeSon.ToucheCaractere);
            _panneauJeu.MasquerCorrection();
        }

        /// <summary>
        /// Compares the typed word, in upper case, with the expected one. A wrong letter is one
        /// that differs from the expected word at the same place, or is missing, and it counts as
        /// a wrong accent when the expected letter is outside A to Z. A wrong answer that is a rude
        /// word is only answered, and the same word stays to write.
        /// </summary>
        private void Valider()
        {
            if (_etatJeu != EtatJeu.EnCours)
                return;
            JouerSon(TypeSon.ToucheValidation);

            var saisi = _panneauJeu.MotSaisi;
            var mot = _occurrence.Mot.Majuscule();
            var erreur = saisi != mot;
            _panneauJeu.MotSaisi = string.Empty;

            if (erreur && _motsGrossiers.Contains(saisi))
            {
                ControleurVoix.Instance.EtatSmileyFinal = EtatSmiley.EnColere;
                Dire(Hasard.Entier(2) == 0 ? Txt.JeuGrossierExclamation : Txt.JeuGrossierToiMeme.Chaine(saisi.Minuscule()));
                return;
            }

            _partie.NbMotsJoues++;
            _partie.NbLettresJouees += mot.Length;
            _partie.NbAccentsJoues += mot.CompterAccents();
            if (erreur)
            {
                _partie.NbMotsErreurs++;
                for (var i = 0; i < mot.Length; i++)
                    if (i >= saisi.Length || saisi[i] != mot[i])
                    {
                        _partie.NbLettresErreurs++;
                        if (mot[i].ToString().CompterAccents() > 0)
                            _partie.NbAccentsErreurs++;
                    }
            }
            _joueur.AjouterOccurrence(_occurrence.Mot, erreur);
            _occurrence.NbJoues++;
            if (erreur)
                _occurrence.NbErreurs++;
            _occurrence.Numero = _partie.NbMotsJoues;

            _panneauJeu.NbMotsJoues = _partie.NbMotsJoues;
            _panneauJeu.NbMotsErreurs = _partie.NbMotsErreurs;
            _panneauJeu.Score = _partie.Score_;

            // Two answers in a row with the same outcome give the stronger face.
            var encore = _dernierMotJuste == !erreur;
            _dernierMotJuste = !erreur;
            if (erreur)
            {
                JouerSon(TypeSon.MotErreur);
                ControleurVoix.Instance.EtatSmileyFinal = encore ? EtatSmiley.TresMeContent : EtatSmiley.MeContent;
                _panneauJeu.AfficherCorrection(mot);
                Dire(Txt.JeuPrononcerEpeler, string.Join(", ", _occurrence.Mot.ToCharArray()));
            }
            else
            {
                JouerSon(TypeSon.MotOk);
                ControleurVoix.Instance.EtatSmileyFinal = encore ? EtatSmiley.TresContent : EtatSmiley.Content;
            }

            if (_etatJeu == EtatJeu.EnCours)
                MotSuivant();
        }

        /// <summary>
        /// The game joins the player's games, the player's file is written, and the screen goes
        /// back to its initial state for a new game.
        /// </summary>
        private void Terminer()
        {
            _timerJeu.Stop();
            _etatJeu = EtatJeu.Initial;
            _panneauJeu.AfficherEtat(EtatJeu.Initial);
            _joueur.AjouterPartie(_partie);
            ControleurJoueurs.Instance.Enregistrer(_joueur);
            Dire(Txt.JeuPartieTerminee.Plurialiser(_partie.Score_));
        }

        /// <summary>
        /// A game in progress, running or paused, is left only when the player agrees; it is then
        /// not kept.
        /// </summary>
        private void RetournerMenu()
        {
            if (_etatJeu != EtatJeu.Initial)
            {
                var enCours = _timerJeu.Enabled;
                _timerJeu.Stop();
                if (!ControleurPrincipal.OuiNon(Txt.JeuQuestionAbandonner))
                {
                    if (enCours)
                        DemarrerTemps();
                    return;
                }
                _etatJeu = EtatJeu.Initial;
                _panneauJeu.AfficherEtat(EtatJeu.Initial);
            }
            ControleurPrincipal.Instance.AfficherMenu();
        }

        /// <summary>
        /// The sounds are files of the folder Sons beside the program, named after their type.
        /// </summary>
        private static void JouerSon(TypeSon typeSon)
        {
            if (ControleurParametres.Instance.JeuSons)
                Media.JouerSon(CheminProgramme + @"Sons\" + typeSon + ".wav");
        }

        #endregion
    }
}
