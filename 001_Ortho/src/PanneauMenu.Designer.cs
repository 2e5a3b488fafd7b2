namespace Ortho
{
    partial class PanneauMenu
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Welteria.Tools.BoiteImage boiteImageLogo;
        private BoutonMenuOrtho btnQuitter;
        private BoutonMenuOrtho btnApropos;
        private BoutonMenuOrtho btnParametres;
        private BoutonMenuOrtho btnJouer;
        private BoutonMenuOrtho btnScores;
        private BoutonMenuOrtho btnListesMots;

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.boiteImageLogo = new Welteria.Tools.BoiteImage();
            this.btnQuitter = new Ortho.BoutonMenuOrtho();
            this.btnApropos = new Ortho.BoutonMenuOrtho();
            this.btnParametres = new Ortho.BoutonMenuOrtho();
            this.btnJouer = new Ortho.BoutonMenuOrtho();
            this.btnScores = new Ortho.BoutonMenuOrtho();
            this.btnListesMots = new Ortho.BoutonMenuOrtho();
            ((System.ComponentModel.ISupportInitialize)(this.boiteImageLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // boiteImageLogo
            // 
            this.boiteImageLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.boiteImageLogo.BackColor = System.Drawing.Color.Transparent;
            this.boiteImageLogo.Image = global::Ortho.Properties.Resources.imgOrtho;
            this.boiteImageLogo.Location = new System.Drawing.Point(792, 362);
            this.boiteImageLogo.Name = "boiteImageLogo";
            this.boiteImageLogo.Size = new System.Drawing.Size(128, 128);
            this.boiteImageLogo.TabIndex = 23;
            this.boiteImageLogo.TabStop = false;
            // 
            // btnQuitter
            // 
            this.btnQuitter.BackColor = System.Drawing.Color.Red;
            this.btnQuitter.Image = global::Ortho.Properties.Resources.iconeQuitter;
            this.btnQuitter.Location = new System.Drawing.Point(593, 226);
            this.btnQuitter.Name = "btnQuitter";
            this.btnQuitter.Padding = new System.Windows.Forms.Padding(6);
            this.btnQuitter.Taille = Ortho.BoutonMenuOrthoTaille.Moyen;
            this.btnQuitter.Text = "Quitter";
            // 
            // btnApropos
            // 
            this.btnApropos.BackColor = System.Drawing.Color.Silver;
            this.btnApropos.Image = global::Ortho.Properties.Resources.iconeApropos;
            this.btnApropos.Location = new System.Drawing.Point(593, 98);
            this.btnApropos.Name = "btnApropos";
            this.btnApropos.Padding = new System.Windows.Forms.Padding(6);
            this.btnApropos.Taille = Ortho.BoutonMenuOrthoTaille.Moyen;
            this.btnApropos.Text = "À propos";
            // 
            // btnParametres
            // 
            this.btnParametres.BackColor = System.Drawing.Color.MediumSeaGreen;
            this.btnParametres.Image = global::Ortho.Properties.Resources.iconeApropos;
            this.btnParametres.Location = new System.Drawing.Point(337, 98);
            this.btnParametres.Name = "btnParametres";
            this.btnParametres.Padding = new System.Windows.Forms.Padding(6);
            this.btnParametres.Taille = Ortho.BoutonMenuOrthoTaille.Grand;
            this.btnParametres.Text = "Paramètres";
            // 
            // btnJouer
            // 
            this.btnJouer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnJouer.Image = global::Ortho.Properties.Resources.iconeJouer;
            this.btnJouer.Location = new System.Drawing.Point(81, 98);
            this.btnJouer.Name = "btnJouer";
            this.btnJouer.Padding = new System.Windows.Forms.Padding(6);
            this.btnJouer.Taille = Ortho.BoutonMenuOrthoTaille.Grand;
            this.btnJouer.Text = "Jouer";
            // 
            // btnScores
            // 
            this.btnScores.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.btnScores.Image = global::Ortho.Properties.Resources.iconeRecords;
            this.btnScores.Location = new System.Drawing.Point(337, 354);
            this.btnScores.Name = "btnScores";
            this.btnScores.Padding = new System.Windows.Forms.Padding(6);
            this.btnScores.Taille = Ortho.BoutonMenuOrthoTaille.Moyen;
            this.btnScores.Text = "Scores";
            // 
            // btnListesMots
            // 
            this.btnListesMots.BackColor = System.Drawing.Color.MediumTurquoise;
            this.btnListesMots.Image = global::Ortho.Properties.Resources.iconeListesMots;
            this.btnListesMots.Location = new System.Drawing.Point(81, 354);
            this.btnListesMots.Name = "btnListesMots";
            this.btnListesMots.Padding = new System.Windows.Forms.Padding(6);
            this.btnListesMots.Taille = Ortho.BoutonMenuOrthoTaille.Moyen;
            this.btnListesMots.Text = "Listes de mots";
            // 
            // PanneauMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.btnListesMots);
            this.Controls.Add(this.btnScores);
            this.Controls.Add(this.btnJouer);
            this.Controls.Add(this.btnParametres);
            this.Controls.Add(this.btnApropos);
            this.Controls.Add(this.btnQuitter);
            this.Controls.Add(this.boiteImageLogo);
            this.Name = "PanneauMenu";
            this.Size = new System.Drawing.Size(930, 500);
            this.Titre = "Ortho ! Le jeu de l\'orthographe";
            this.Controls.SetChildIndex(this.boiteImageLogo, 0);
            this.Controls.SetChildIndex(this.btnQuitter, 0);
            this.Controls.SetChildIndex(this.btnApropos, 0);
            this.Controls.SetChildIndex(this.btnParametres, 0);
            this.Controls.SetChildIndex(this.btnJouer, 0);
            this.Controls.SetChildIndex(this.btnScores, 0);
            this.Controls.SetChildIndex(this.btnListesMots, 0);
            ((System.ComponentModel.ISupportInitialize)(this.boiteImageLogo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
