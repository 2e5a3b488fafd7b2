/*
 * Edits a word list's title on a working copy. Valider copies the list, puts the typed title on
 * the copy, and hands the original and the copy to OnVerifier, which must be set before Ok or
 * Enter is used. Only when it accepts is the copy, including any title it cleaned, written back
 * into the caller's list and SaisieOk raised. A cancelled or rejected edit leaves the list
 * untouched.
 */
using System.Windows.Forms;
using Ortho.Metier;

namespace Ortho
{
    public partial class FenListeMotsFiche : FenOrtho
    {
        #region Attributs

        private readonly ListeMots _listeMots;

        #endregion

        #region Accesseurs

        public Generique.VerifierListeMotsDelegate OnVerifier { get; set; }

        public bool SaisieOk { get; set; }

        #endregion

        #region Constructeur

        public FenListeMotsFiche(ListeMots listeMots)
        {
            InitializeComponent();
            SaisieOk = false;
            _listeMots = listeMots;
            btnValider.Click += (sender, e) => Valider();
            btnAnnuler.Click += (sender, e) => Annuler();
        }

        #endregion

        #region Méthodes

        /// <summary>
        /// Enter and Escape are caught here so they act as Ok and Annuler even while the text box
        /// has focus.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Enter:
                    Valider();
                    return true;
                case Keys.Escape:
                    Annuler();
                    return true;
                default:
                    return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        protected override void AvantAffichage()
        {
            saiNom.Text = _listeMots.Titre;
        }

        private void Annuler()
        {
            Fermer();
        }

        private void Valider()
        {
            var nouvelleListeMots = new ListeMots().Copier(_listeMots);
            nouvelleListeMots.Titre = saiNom.Text;
            if (!OnVerifier(_listeMots, nouvelleListeMots))
            {
                saiNom.Focus();
                return;
            }
            _listeMots.Copier(nouvelleListeMots);
            SaisieOk = true;
            Fermer();
        }

        #endregion
    }
}
