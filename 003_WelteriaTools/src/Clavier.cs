using System.Windows.Forms;

namespace Welteria.Tools {
    /// <summary>
    /// Classe des procédures de gestion des touches du clavier.
    /// </summary>
    public static class Clavier {
        #region Shift, Ctrl et Alt

        /// <summary>
        /// Etat de la touche SHIFT : true si enfoncée, false sinon.
        /// </summary>
        public static bool ToucheShiftEnfoncee {
            get { return ( Control.ModifierKeys & Keys.Shift ) == Keys.Shift; }
        }
        /// <summary>
        /// Etat de la touche Ctrl : true si enfoncée, false sinon.
        /// </summary>
        public static bool ToucheCtrlEnfoncee {
            get { return ( Control.ModifierKeys & Keys.Control ) == Keys.Control; }
        }
        /// <summary>
        /// Etat de la touche Alt : true si enfoncée, false sinon.
        /// </summary>
        public static bool ToucheAltEnfoncee {
            get { return ( Control.ModifierKeys & Keys.Alt ) == Keys.Alt; }
        }
        #endregion

        /// <summary>
        /// Renvoi un libellé de touche à partir de la représentation mathématique d'une touche récupérée dans un événement KeyDown ou KeyUp.
        /// </summary>
        /// <param name="keys">La représentation mathématique de la touche du clavier.</param>
        /// <returns>Le libellé de la touche.</returns>
        public static string ObtenirLibelleTouche( Keys keys ) {
            //https://msdn.microsoft.com/en-us/library/system.windows.forms.keyeventargs_properties(v=vs.80).aspx
            string resultat = string.Empty;
            if( ( keys & Keys.Control ) > 0 ) {
                resultat += "Ctrl+";
            }
            if( ( keys & Keys.Alt ) > 0 ) {
                resultat += "Alt+";
            }
            if( ( keys & Keys.Shift ) > 0 ) {
                resultat += "Maj+";
            }
            string cle = string.Empty;
            Keys k = ( keys & ~Keys.Control & ~Keys.Alt & ~Keys.Shift );
            switch( k ) {
                case Keys.Return:
                    cle = "Entrée";
                    break;
                case Keys.Escape:
                    cle = "Échap";
                    break;
                case Keys.Prior:
                    cle = "PageHaut";
                    break;
                case Keys.Next:
                    cle = "PageBas";
                    break;
                case Keys.Delete:
                    cle = "Suppr";
                    break;
                case Keys.Back:
                    cle = "RetourArrière";
                    break;
                case Keys.Home:
                    cle = "Début";
                    break;
                case Keys.End:
                    cle = "Fin";
                    break;
                case Keys.Insert:
                    cle = "Insère";
                    break;
                case Keys.Left:
                    cle = "FlècheGauche";
                    break;
                case Keys.Right:
                    cle = "FlècheDroite";
                    break;
                case Keys.Up:
                    cle = "FlècheHaut";
                    break;
                case Keys.Down:
                    cle = "FlècheBas";
                    break;
                default:
                    cle = k.ToString();
                    break;
            }
            return resultat + cle;
        }
    }
}
