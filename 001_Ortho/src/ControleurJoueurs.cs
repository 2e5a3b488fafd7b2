/*
 * Keeps the players in step with one XML file per player in the players folder, named after the
 * first name in upper case. ChargerTout rebuilds the collection from the folder's .xml files; a player is written
 * at once after each change. Choisir opens the choice dialog, whose creation and rename go through
 * the first-name dialog with Verifier as its check, and AfficherRecords shows every player ranked
 * by best score on the records screen.
 */
using System;
using System.Text;
using Welteria.Tools;
using Ortho.Metier;

namespace Ortho
{
    public class ControleurJoueurs
    {
        #region Attributs

        private static readonly object _instanceLock = new object();
        private static ControleurJoueurs _instance;

        private readonly Joueurs _joueurs;
        private Joueur _joueurSelection;
        private FenJoueursChoix _fenJoueursChoix;
        private PanneauJoueurs _panneauJoueurs;

        #endregion

        #region Accesseurs

        /// <summary>
        /// Renvoie l'instance unique de l'attribut
        /// </summary>
        public static ControleurJoueurs Instance
        {
            get
            {
                lock (_instanceLock)
                {
                    if (_instance == null)
                    {
                        _instance = new ControleurJoueurs();
                    }
                }
                return _instance;
            }
        }

        public Joueurs Joueurs
        {
            get { return _joueurs; }
        }

        #endregion

        #region Constructeur

        private ControleurJoueurs()
        {
            _joueurs = new Joueurs();
        }

        #endregion

        #region Méthodes

        /// <summary>
        /// The file name gives the first name; a content that DepuisXml refuses is reported and
        /// leaves the player with no history, as a list that can't be read is kept empty.
        /// </summary>
        private Joueur Charger(Fichier fichier)
        {
            var joueur = new Joueur(fichier);
            try
            {
                joueur.DepuisXml(fichier.LireTout(Encoding.UTF8));
            }
            catch (Exception)
            {
                ControleurPrincipal.Erreur(Txt.JoueursErreurDonneesCorrompues);
            }
            joueur.Charge_ = true;
            return joueur;
        }

        public void ChargerTout()
        {
            _joueurs.Clear();
            string[] fichiers;
            try
            {
                fichiers = Repertoire.RecupererFichiers(ControleurParametres.Instance.RepJoueurs.Chemin, "*.xml", false);
            }
            catch (Exception e)
            {
                ControleurPrincipal.Erreur(Txt.JoueursErreurListe.Chaine(e.Message));
                return;
            }

            foreach (var fichier in fichiers)
                _joueurs.Add(Charger(new Fichier(fichier)));
        }

        /// <summary>
        /// The file is named in upper case, as a first name is read back from it, so that a player
        /// keeps one file where names are case-sensitive.
        /// </summary>
        private Fichier ObtenirFichier(Joueur joueur)
        {
            return new Fichier("{0}{1}.xml".Chaine(ControleurParametres.Instance.RepJoueurs.Chemin, Fichier.CorrigerNom(joueur.Prenom.Trim()).Majuscule()));
        }

        public void Enregistrer(Joueur joueur)
        {
            ObtenirFichier(joueur).EcrireTout(joueur.VersXml(), Encoding.UTF8);
        }

        /// <summary>
        /// Cleans the candidate's first name in place (trimmed, fit for a file name). It fails on an
        /// empty name, or when another player's name matches once both are lowered and stripped of
        /// accents and punctuation; the original player is skipped.
        /// </summary>
        public bool Verifier(Joueur joueurOriginal, Joueur joueurAVerifier)
        {
            joueurAVerifier.Prenom = Fichier.CorrigerNom(joueurAVerifier.Prenom.Trim());

            if (joueurAVerifier.Prenom == string.Empty)
            {
                ControleurPrincipal.Erreur(Txt.JoueursErreurPrenomVide);
                return false;
            }

            foreach (var joueur in _joueurs)
                if (joueur != joueurOriginal)
                    if (joueur.Prenom.Minuscule().SansAccent().SansPonctuation() ==
                        joueurAVerifier.Prenom.Minuscule().SansAccent().SansPonctuation())
                    {
                        ControleurPrincipal.Erreur(Txt.JoueursErreurPrenomExistant);
                        return false;
                    }
            return true;
        }

        /// <summary>
        /// Returns the player chosen in the dialog, or null when it was cancelled; the last choice
        /// is highlighted the next time.
        /// </summary>
        public Joueur Choisir()
        {
            using (_fenJoueursChoix = new FenJoueursChoix(_joueurs, _joueurSelection)
                                          {
                                              OnCreer = Creer,
                                              OnModifier = Modifier,
                                              OnSupprimer = Supprimer
                                          })
            {
                _fenJoueursChoix.OuvrirModale();
                if (_fenJoueursChoix.Joueur != null)
                    _joueurSelection = _fenJoueursChoix.Joueur;
                return _fenJoueursChoix.Joueur;
            }
        }

        private void Creer()
        {
            var nouveauJoueur = new Joueur { DateCreation = DateHeure.Maintenant };
            using (var fenetre = new FenJoueurFiche(nouveauJoueur) { OnVerifierJoueur = Verifier })
            {
                fenetre.OuvrirModale();
                if (fenetre.SaisieOk)
                {
                    _joueurs.Add(nouveauJoueur);
                    Enregistrer(nouveauJoueur);
                    _fenJoueursChoix.Selection = nouveauJoueur;
                }
            }
        }

        /// <summary>
        /// The dialog copies the new first name into the player, so the file is renamed from the
        /// path taken before it opened.
        /// </summary>
        private void Modifier()
        {
            var joueur = _fenJoueursChoix.Selection;
            if (joueur == null)
                return;

            var fichierActuel = ObtenirFichier(joueur);
            using (var fenetre = new FenJoueurFiche(joueur) { OnVerifierJoueur = Verifier })
            {
                fenetre.OuvrirModale();
                if (fenetre.SaisieOk)
                {
                    fichierActuel.Renommer(ObtenirFichier(joueur).NomComplet);
                    _joueurs.ResetBindings();
                    _fenJoueursChoix.Selection = joueur;
                }
            }
        }

        private void Supprimer()
        {
            var joueur = _fenJoueursChoix.Selection;
            if (joueur == null)
                return;

            if (!ControleurPrincipal.OuiNon(Txt.JoueursQuestionSupprimer.Chaine(joueur.Prenom)))
                return;

            try
            {
                ObtenirFichier(joueur).Supprimer();
                // The grid is bound anew rather than told of one row removed, which the grid of
                // Mono may refuse for its current row.
                _joueurs.RaiseListChangedEvents = false;
                _joueurs.Remove(joueur);
                _joueurs.RaiseListChangedEvents = true;
                _joueurs.ResetBindings();
                if (_joueurSelection == joueur)
                    _joueurSelection = null;
            }
            catch (Exception e)
            {
                ControleurPrincipal.Erreur(Txt.JoueursErreurSupprimer.Chaine(e.Message));
            }
        }

        /// <summary>
        /// Ranks a copy of the players, so that the order kept for the choice dialog stays.
        /// </summary>
        public void AfficherRecords()
        {
            var joueurs = new Joueurs();
            joueurs.AddRange(_joueurs);
            joueurs.Classer();
            if (_panneauJoueurs != null)
                _panneauJoueurs.Dispose();
            _panneauJoueurs = new PanneauJoueurs
                                  {
                                      Joueurs = joueurs,
                                      OnRetournerMenu = ControleurPrincipal.Instance.AfficherMenu
                                  };
            ControleurPrincipal.Instance.Affecter(ref _panneauJoueurs);
        }

        #endregion
    }
}
