/*
 * Dialog for editing a player's first name. AvantAffichage loads the field from the given player.
 * Ok or Enter then copies the player, puts the typed name on the copy, and asks the caller's
 * OnVerifierJoueur to accept it. Only on acceptance is the copy written back into the original and
 * SaisieOk set to true before closing. Annuler or Escape close with SaisieOk still false, so the
 * caller reads SaisieOk to know whether the player changed.
 */
using System.Windows.Forms;

using Welteria.Tools;

using Ortho.Generique;
using Ortho.Metier;

namespace Ortho
{
    public class FenJoueurFiche : FenOrtho
    {
        //************************************************************
        #region Variables

        /// <summary>
        ///Requis pour la conception
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The player being edited; it is modified only after the check accepts the new name.
        /// </summary>
        private readonly Joueur _joueur;
        private Welteria.Tools.Saisie saiPrenom;
        private Ortho.BoutonOrtho btnValider;
        private Ortho.BoutonOrtho btnAnnuler;

        #endregion

        //************************************************************
        #region Propriétés

        public bool SaisieOk { get; set; }

        /// <summary>
        /// Called with the original player and the candidate copy. Returning false keeps the dialog
        /// open, and the caller must set it before the user validates.
        /// </summary>
        public VerifierJoueurDelegate OnVerifierJoueur { get; set; }

        #endregion

        //************************************************************
        #region Constructeurs

        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="joueur"></param>
        public FenJoueurFiche(Joueur joueur)
        {
            InitializeComponent();

            SaisieOk = false;

            _joueur = joueur;

            btnValider.Click += (sender, e) => Valider();
            btnAnnuler.Click += (sender, e) => Annuler();
        }

        #endregion

        //************************************************************
        #region Méthodes

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Enter and Escape are caught at form level so they work while the text field has
            // focus. Returning true stops further handling of the key.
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
            saiPrenom.Text = _joueur.Prenom;
        }

        private void Annuler()
        {
            Fermer();
        }

        private void Valider()
        {
            // Working on a copy means a refused name never reaches the original player.
            var joueurTemporaire = new Joueur().Copier(_joueur);
            joueurTemporaire.Prenom = saiPrenom.Text;
            if (!OnVerifierJoueur(_joueur, joueurTemporaire))
            {
                // Focus goes back to the field so the user can correct the name.
                saiPrenom.Focus();
                return;
            }
            SaisieOk = true;
            // The accepted copy is copied back into the original, so the caller's own player
            // object holds the change.
            _joueur.Copier(joueurTemporaire);
            Fermer();
        }

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            saiPrenom = new Welteria.Tools.Saisie();
            btnValider = new Ortho.BoutonOrtho();
            btnAnnuler = new Ortho.BoutonOrtho();
            SuspendLayout();
            // 
            // saiPrenom
            // 
            saiPrenom.Anchor = AnchorStyles.Top | AnchorStyles.Left
                               | AnchorStyles.Right;
            saiPrenom.CharacterCasing = Welteria.Tools.CharacterCasing.Capital;
            saiPrenom.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular,
                                                     System.Drawing.GraphicsUnit.Point, 0);
            saiPrenom.Format = null;
            saiPrenom.Location = new System.Drawing.Point(3, 3);
            saiPrenom.MaxLength = 20;
            saiPrenom.Name = "saiPrenom";
            saiPrenom.Size = new System.Drawing.Size(299, 33);
            saiPrenom.TabIndex = 0;
            saiPrenom.VideSiZero = false;
            // 
            // btnValider
            // 
            btnValider.Location = new System.Drawing.Point(76, 41);
            btnValider.Name = "btnValider";
            btnValider.Size = new System.Drawing.Size(110, 48);
            btnValider.Text = "Ok";
            // 
            // btnAnnuler
            // 
            btnAnnuler.Location = new System.Drawing.Point(192, 41);
            btnAnnuler.Name = "btnAnnuler";
            btnAnnuler.Size = new System.Drawing.Size(110, 48);
            btnAnnuler.Text = "Annuler";
            // 
            // FenJoueurFiche
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(305, 95);
            Controls.Add(btnAnnuler);
            Controls.Add(btnValider);
            Controls.Add(saiPrenom);
            Location = new System.Drawing.Point(0, 0);
            Name = "FenJoueurFiche";
            Text = "Prénom du joueur";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
