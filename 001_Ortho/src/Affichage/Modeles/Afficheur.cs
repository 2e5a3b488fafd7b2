/*
 * Shows a title above an integer value, both held only as label text, so reading Value parses the
 * label back with ToInteger.
 */
using System;
using System.Drawing;
using Welteria.Tools;

namespace Ortho.Affichage.Modeles
{
    public partial class Afficheur : System.Windows.Forms.UserControl
    {
        public string Titre
        {
            get { return this.libTitre.Text.Trim(); }
            set
            {
                // The added leading space is padding, and the getter's Trim strips it again.
                this.libTitre.Text = " " + value.Trim().Majuscule();
                this.libTitre.Refresh();
            }
        }

        public int Value
        {
            get { return this.libValeur.Text.ToInteger(); }
            set
            {
                this.libValeur.Text = value.ToStringI();
                this.libValeur.Refresh();
            }
        }

        public Afficheur()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the shared score font replaces the one set in the
            // designer.
            this.libValeur.Font = ControleurPrincipal.FonteScore;
        }
    }
}
