/*
 * Starts and ends the program. Initialiser loads the settings, the word lists and the players,
 * builds the main window and wakes the voice controller on the interface thread; Lancer shows the
 * menu and runs the message loop on the main window, which connects to the web service once it
 * shows. Every page is shown through Affecter, in place of the previous one. Quitter saves what is
 * pending, disconnects, shows the goodbye view and ends the process, since the voice controller
 * keeps a foreground thread alive. Erreur and OuiNon show FenMessage after replacing the {RC} and
 * {RC2} markers of the Txt strings, and the three fonts fall back to the sans-serif family of the
 * machine, sized in pixels, when the one named is not installed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Welteria.Tools;

namespace Ortho
{
    public class ControleurPrincipal
    {
        #region Attributs

        private static readonly object _instanceLock = new object();
        private static ControleurPrincipal _instance;

        private FenPrincipal _fenPrincipal;
        private PanneauMenu _panneauMenu;
        private bool _quitterEnCours;

        #endregion

        #region Accesseurs

        /// <summary>
        /// Renvoie l'instance unique de l'attribut
        /// </summary>
        public static ControleurPrincipal Instance
        {
            get
            {
                lock (_instanceLock)
                {
                    if (_instance == null)
                    {
                        _instance = new ControleurPrincipal();
                    }
                }
                return _instance;
            }
        }

        public static Font Fonte16 { get; private set; }

        public static Font Fonte20 { get; private set; }

        public static Font FonteScore { get; private set; }

        #endregion

        #region Constructeur

        /// <summary>
        /// The fonts are built before any control reads them, even at design time.
        /// </summary>
        static ControleurPrincipal()
        {
            Fonte16 = CreerFonte("Cuckoo", 16);
            Fonte20 = CreerFonte("Cuckoo", 20);
            FonteScore = CreerFonte("Digital Counter 7", 40);
        }

        private ControleurPrincipal()
        {
        }

        #endregion

        #region Méthodes

        /// <summary>
        /// A font that is not installed is refused on Windows and replaced by another under Mono;
        /// either way the sans-serif family takes its place, sized in pixels, since it is taller
        /// than the fonts named and its lines would no longer fit the labels laid out for them.
        /// </summary>
        private static Font CreerFonte(string nom, float taille)
        {
            try
            {
                var famille = new FontFamily(nom);
                if (famille.Name == nom)
                    return new Font(famille, taille);
            }
            catch (ArgumentException)
            {
            }
            return new Font(FontFamily.GenericSansSerif, taille, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// An exception that nothing caught is shown with its details, then the program stops.
        /// </summary>
        public void Initialiser()
        {
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += (sender, e) => TraiterException(e.Exception);

            ControleurListesMots.Instance.ChargerTout();
            ControleurJoueurs.Instance.ChargerTout();
            _fenPrincipal = new FenPrincipal();
            var controleurVoix = ControleurVoix.Instance;
        }

        /// <summary>
        /// The connection to the web service waits until the menu shows.
        /// </summary>
        public void Lancer()
        {
            AfficherMenu();
            _fenPrincipal.Shown += (sender, e) => ControleurMaj.Instance.Connecter();
            Application.Run(_fenPrincipal);
        }

        public void Affecter<T>(ref T panneau) where T : IToolsControle, new()
        {
            _fenPrincipal.Affecter(ref panneau);
        }

        public void AfficherMenu()
        {
            if (_panneauMenu == null)
                _panneauMenu = new PanneauMenu
                                   {
                                       OnJouer = ControleurJeu.Instance.Jouer,
                                       OnParametrer = ControleurParametres.Instance.Afficher,
                                       OnGererListes = ControleurListesMots.Instance.Afficher,
                                       OnConsulterRecords = ControleurJoueurs.Instance.AfficherRecords,
                                       OnApropos = ControleurApropos.Instance.Afficher,
                                       OnQuitter = Quitter
                                   };
            Affecter(ref _panneauMenu);
        }

        /// <summary>
        /// Closing the window from here would call Quitter again through FenPrincipal.OnClosing, so
        /// a second call does nothing.
        /// </summary>
        public void Quitter()
        {
            if (_quitterEnCours)
                return;
            _quitterEnCours = true;

            ControleurParametres.Instance.Enregistrer();
            ControleurListesMots.Instance.EnregistrerTout();
            ControleurMaj.Instance.Deconnecter();
            _fenPrincipal.AfficherAuRevoir();
            Environment.Exit(0);
        }

        private static void TraiterException(Exception e)
        {
            Erreur(Txt.PrincipalException.Chaine(e.Message, e.StackTrace));
            Environment.Exit(1);
        }

        /// <summary>
        /// Only the line-break markers are replaced: a message may already hold a text with braces,
        /// such as an error's own message.
        /// </summary>
        private static string AvecSautsDeLigne(string message)
        {
            return message.Replace("{RC2}", "\r\n\r\n").Replace("{RC}", "\r\n");
        }

        public static void Erreur(string message)
        {
            using (var fenMessage = new FenMessage(AvecSautsDeLigne(message), false))
                fenMessage.OuvrirModale();
        }

        public static bool OuiNon(string message)
        {
            using (var fenMessage = new FenMessage(AvecSautsDeLigne(message), true))
            {
                fenMessage.OuvrirModale();
                return fenMessage.SaisieOk;
            }
        }

        #endregion
    }
}
