/*
 * Joins the game screen to the voice controller. The face shown on the game screen is read and set
 * here; the voice controller rewrites it every 25 ms from the moment it exists, so the panel is
 * built with the controller, before the game screen has ever been shown.
 */
using Ortho.Metier;

namespace Ortho
{
    public class ControleurJeu
    {
        #region Attributs

        private static readonly object _instanceLock = new object();
        private static ControleurJeu _instance;

        private PanneauJeu _panneauJeu;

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
            _panneauJeu = new PanneauJeu();
        }

        #endregion
    }
}
