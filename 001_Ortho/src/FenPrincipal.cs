/*
 * Main window that hosts one swappable panel. Closing it lets the main controller quit first, and
 * AfficherAuRevoir shows the goodbye panel briefly before hiding the window.
 */
using System.ComponentModel;
using Ortho.Properties;

namespace Ortho
{
    public partial class FenPrincipal : FenOrtho
    {
        #region Constructeur

        public FenPrincipal()
        {
            InitializeComponent();
        }

        #endregion

        #region Méthodes

        public void Affecter<T>(ref T nouveauPanneau) where T : Welteria.Tools.IToolsControle, new()
        {
            panneau.Affecter(ref nouveauPanneau);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            ControleurPrincipal.Instance.Quitter();
            base.OnClosing(e);
        }

        public void AfficherAuRevoir()
        {
            panneau.Visible = false;
            panneauAuRevoir.Visible = true;
            // Sleep blocks the message loop, so Refresh paints the window and the pending messages
            // are handed over once to paint the goodbye panel's children; without it the panel
            // would never appear.
            Refresh();
            Welteria.Tools.Projet.TraiterEvenements();
            System.Threading.Thread.Sleep(750);
            Visible = false;
            Refresh();
        }

        #endregion
    }
}
