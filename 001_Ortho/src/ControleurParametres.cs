/*
 * Holds the user's settings and shows the settings screen. The values are read from the program's
 * settings at the start and written back each time they change; the word lists and the players
 * live in the folders Listes and Joueurs of the user's application data, whose paths end with a
 * separator. Each display builds a
 * new settings panel, filled from the values here and from the installed voices, and going back to
 * the menu copies the panel's values back before saving them. The voice buttons open the install
 * address that the web service gave, or the system's speech settings, then read the voices again.
 */
using System;
using System.IO;
using Welteria.Tools;
using Ortho.Properties;

namespace Ortho
{
    public class ControleurParametres
    {
        #region Attributs

        private static readonly object _instanceLock = new object();
        private static ControleurParametres _instance;

        private PanneauParametres _panneauParametres;

        #endregion

        #region Accesseurs

        /// <summary>
        /// Renvoie l'instance unique de l'attribut
        /// </summary>
        public static ControleurParametres Instance
        {
            get
            {
                lock (_instanceLock)
                {
                    if (_instance == null)
                    {
                        _instance = new ControleurParametres();
                    }
                }
                return _instance;
            }
        }

        public Repertoire RepListeMots { get; private set; }

        public Repertoire RepJoueurs { get; private set; }

        /// <summary>
        /// Length of a game, in seconds.
        /// </summary>
        public int JeuDuree { get; private set; }

        /// <summary>
        /// Time a word shows before it is said, in tenths of a second.
        /// </summary>
        public int JeuAffichage { get; private set; }

        public bool JeuSons { get; private set; }

        public string SyntheseNomVoix { get; private set; }

        #endregion

        #region Constructeur

        private ControleurParametres()
        {
            var repertoire = Repertoire.GetRepertoireStandard(Environment.SpecialFolder.ApplicationData).Chemin + @"Ortho\";
            RepListeMots = new Repertoire(repertoire + "Listes");
            RepListeMots.Creer();
            RepJoueurs = new Repertoire(repertoire + "Joueurs");
            RepJoueurs.Creer();

            JeuDuree = Settings.Default.JeuDuree;
            JeuAffichage = Settings.Default.JeuAffichage;
            JeuSons = Settings.Default.JeuSons;
            SyntheseNomVoix = Settings.Default.SyntheseNomVoix;
        }

        #endregion

        #region Méthodes

        public void Afficher()
        {
            if (_panneauParametres != null)
                _panneauParametres.Dispose();
            _panneauParametres = new PanneauParametres
                                     {
                                         JeuDuree = JeuDuree,
                                         JeuAffichage = JeuAffichage,
                                         JeuSons = JeuSons,
                                         SyntheseNomVoix = SyntheseNomVoix,
                                         ListeVoiceInfo = ControleurVoix.Instance.ListerVoix(),
                                         OnRetournerMenu = RetournerMenu,
                                         OnInstallerVoix = InstallerVoix,
                                         OnConfigurerVoix = ConfigurerVoix
                                     };
            ControleurPrincipal.Instance.Affecter(ref _panneauParametres);
        }

        public void Enregistrer()
        {
            Settings.Default.JeuDuree = JeuDuree;
            Settings.Default.JeuAffichage = JeuAffichage;
            Settings.Default.JeuSons = JeuSons;
            Settings.Default.SyntheseNomVoix = SyntheseNomVoix;
            Settings.Default.Save();
        }

        private void Recuperer()
        {
            JeuDuree = _panneauParametres.JeuDuree;
            JeuAffichage = _panneauParametres.JeuAffichage;
            JeuSons = _panneauParametres.JeuSons;
            SyntheseNomVoix = _panneauParametres.SyntheseNomVoix;
            Enregistrer();
        }

        private void RetournerMenu()
        {
            Recuperer();
            ControleurPrincipal.Instance.AfficherMenu();
        }

        /// <summary>
        /// Opens the voice install address that the web service gave at the connection.
        /// </summary>
        private void InstallerVoix()
        {
            var connexionResultat = ControleurMaj.Instance.ConnexionResultat;
            if (connexionResultat == null || connexionResultat.UrlInstallVoix == string.Empty ||
                !Executable.ExecuterFichier(connexionResultat.UrlInstallVoix))
                ControleurPrincipal.Erreur(Txt.VoixErreurInstallation);
            RelireVoix();
        }

        /// <summary>
        /// Opens the speech applet of the system's control panel.
        /// </summary>
        private void ConfigurerVoix()
        {
            var applet = new Fichier(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), @"Speech\SpeechUX\sapi.cpl"));
            if (!applet.Existe() || !Executable.ExecuterFichier(applet.NomComplet))
                ControleurPrincipal.Erreur(Txt.VoixErreurConfiguration);
            RelireVoix();
        }

        /// <summary>
        /// The voices may have changed: the screen is shown again with the values chosen so far.
        /// </summary>
        private void RelireVoix()
        {
            Recuperer();
            Afficher();
        }

        #endregion
    }
}
