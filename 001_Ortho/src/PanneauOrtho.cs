/*
 * Base of every page of the program: a toolkit panel with a title band across its top. The band is
 * a title label added by the constructor, so the controls that a page's designer adds later are
 * brought in front of it; Titre reads and writes the band's text.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ortho
{
    public class PanneauOrtho : Welteria.Tools.Panneau
    {
        #region Attributs

        private readonly LibelleTitreOrtho _libTitre;

        #endregion

        #region Accesseurs

        [Browsable(true), Category("Apparence"), DefaultValue("")]
        public string Titre
        {
            get { return _libTitre.Text; }
            set { _libTitre.Text = value; }
        }

        #endregion

        #region Constructeur

        public PanneauOrtho()
        {
            _libTitre = new LibelleTitreOrtho
                            {
                                BackColor = Color.SteelBlue,
                                Dock = DockStyle.Top,
                                ForeColor = Color.White,
                                Height = 60,
                                Name = "libTitre",
                                Text = string.Empty,
                                TextAlign = ContentAlignment.MiddleLeft
                            };
            Controls.Add(_libTitre);
        }

        #endregion
    }
}
