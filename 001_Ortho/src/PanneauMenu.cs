/*
 * Turns menu button clicks into calls to the actions that the hosting code assigns. Play,
 * settings, word lists, scores and quit each map to one action. The About button and the logo both
 * map to OnApropos. The handlers call the actions directly, so each one must be set before the
 * user can click.
 */
using System;
using System.Windows.Forms;
using Welteria.Tools;

namespace Ortho
{
    public partial class PanneauMenu : PanneauOrtho
    {
        #region Evenements

        public Action OnJouer { get; set; }
        public Action OnGererListes { get; set; }
        public Action OnConsulterRecords { get; set; }
        public Action OnParametrer { get; set; }
        public Action OnApropos { get; set; }
        public Action OnQuitter { get; set; }

        #endregion

        #region Constructeur

        public PanneauMenu()
        {
            InitializeComponent();
            btnQuitter.Click += (object sender, EventArgs e) => OnQuitter();
            btnJouer.Click += (object sender, EventArgs e) => OnJouer();
            btnParametres.Click += (object sender, EventArgs e) => OnParametrer();
            btnListesMots.Click += (object sender, EventArgs e) => OnGererListes();
            btnApropos.Click += (object sender, EventArgs e) => OnApropos();
            btnScores.Click += (object sender, EventArgs e) => OnConsulterRecords();
            // The logo is a second way to reach the about action, so changing OnApropos affects
            // both the logo and the About button.
            boiteImageLogo.Click += (object sender, EventArgs e) => OnApropos();
        }

        #endregion
    }
}
