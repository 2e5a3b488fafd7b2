namespace Ortho
{
    partial class PanneauJeu
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private BoutonOrtho btnRetournerMenu;
        private BoutonOrtho btnDemarrer;
        private JaugeOrtho jaugeTemps;
        private Welteria.Tools.Saisie saiCorrection;
        private Welteria.Tools.Saisie saiMot;
        private Welteria.Tools.BoiteImage imgSmiley;
        private Ortho.Affichage.Modeles.Afficheur afficheurScore;
        private Ortho.Affichage.Modeles.Afficheur afficheurTemps;
        private Ortho.Affichage.Modeles.Afficheur afficheurMots;
        private Ortho.Affichage.Modeles.Afficheur afficheurErreurs;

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
            this.btnDemarrer = new Ortho.BoutonOrtho();
            this.btnRetournerMenu = new Ortho.BoutonOrtho();
            this.jaugeTemps = new Ortho.JaugeOrtho();
            this.saiCorrection = new Welteria.Tools.Saisie();
            this.saiMot = new Welteria.Tools.Saisie();
            this.imgSmiley = new Welteria.Tools.BoiteImage();
            this.afficheurScore = new Ortho.Affichage.Modeles.Afficheur();
            this.afficheurTemps = new Ortho.Affichage.Modeles.Afficheur();
            this.afficheurMots = new Ortho.Affichage.Modeles.Afficheur();
            this.afficheurErreurs = new Ortho.Affichage.Modeles.Afficheur();
            ((System.ComponentModel.ISupportInitialize)(this.imgSmiley)).BeginInit();
            this.SuspendLayout();
            // 
            // btnDemarrer
            // 
            this.btnDemarrer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDemarrer.Location = new System.Drawing.Point(502, 6);
            this.btnDemarrer.Name = "btnDemarrer";
            this.btnDemarrer.Size = new System.Drawing.Size(219, 48);
            this.btnDemarrer.Text = "Démarrer la partie";
            // 
            // btnRetournerMenu
            // 
            this.btnRetournerMenu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRetournerMenu.Location = new System.Drawing.Point(727, 6);
            this.btnRetournerMenu.Name = "btnRetournerMenu";
            this.btnRetournerMenu.Size = new System.Drawing.Size(230, 48);
            this.btnRetournerMenu.Text = "Retourner au menu";
            // 
            // jaugeTemps
            // 
            this.jaugeTemps.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.jaugeTemps.Location = new System.Drawing.Point(211, 261);
            this.jaugeTemps.Name = "jaugeTemps";
            this.jaugeTemps.Size = new System.Drawing.Size(746, 285);
            this.jaugeTemps.TabIndex = 16;
            // 
            // saiCorrection
            // 
            this.saiCorrection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.saiCorrection.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.saiCorrection.CharacterCasing = Welteria.Tools.CharacterCasing.Upper;
            this.saiCorrection.Enabled = false;
            this.saiCorrection.Font = new System.Drawing.Font("Verdana", 52F, System.Drawing.FontStyle.Bold);
            this.saiCorrection.ForeColor = System.Drawing.Color.Gray;
            this.saiCorrection.Format = null;
            this.saiCorrection.Location = new System.Drawing.Point(211, 164);
            this.saiCorrection.MontrerCurseurTexte = false;
            this.saiCorrection.Name = "saiCorrection";
            this.saiCorrection.ReadOnly = true;
            this.saiCorrection.Size = new System.Drawing.Size(746, 92);
            this.saiCorrection.TabIndex = 17;
            this.saiCorrection.TabStop = false;
            this.saiCorrection.VideSiZero = false;
            // 
            // saiMot
            // 
            this.saiMot.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.saiMot.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.saiMot.CharacterCasing = Welteria.Tools.CharacterCasing.Upper;
            this.saiMot.Font = new System.Drawing.Font("Verdana", 52F, System.Drawing.FontStyle.Bold);
            this.saiMot.Format = null;
            this.saiMot.Location = new System.Drawing.Point(211, 66);
            this.saiMot.Name = "saiMot";
            this.saiMot.Size = new System.Drawing.Size(746, 92);
            this.saiMot.TabIndex = 0;
            this.saiMot.VideSiZero = false;
            // 
            // imgSmiley
            // 
            this.imgSmiley.BackColor = System.Drawing.Color.Transparent;
            this.imgSmiley.Image = global::Ortho.Properties.Resources.smileyContent;
            this.imgSmiley.Location = new System.Drawing.Point(6, 71);
            this.imgSmiley.Name = "imgSmiley";
            this.imgSmiley.Size = new System.Drawing.Size(199, 86);
            this.imgSmiley.TabIndex = 19;
            this.imgSmiley.TabStop = false;
            // 
            // afficheurScore
            // 
            this.afficheurScore.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.afficheurScore.Location = new System.Drawing.Point(6, 164);
            this.afficheurScore.Name = "afficheurScore";
            this.afficheurScore.Size = new System.Drawing.Size(199, 91);
            this.afficheurScore.TabIndex = 22;
            this.afficheurScore.Titre = "SCORE";
            this.afficheurScore.Value = 0;
            // 
            // afficheurTemps
            // 
            this.afficheurTemps.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.afficheurTemps.Location = new System.Drawing.Point(6, 261);
            this.afficheurTemps.Name = "afficheurTemps";
            this.afficheurTemps.Size = new System.Drawing.Size(199, 91);
            this.afficheurTemps.TabIndex = 25;
            this.afficheurTemps.Titre = "SECONDES";
            this.afficheurTemps.Value = 0;
            // 
            // afficheurMots
            // 
            this.afficheurMots.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.afficheurMots.Location = new System.Drawing.Point(6, 358);
            this.afficheurMots.Name = "afficheurMots";
            this.afficheurMots.Size = new System.Drawing.Size(199, 91);
            this.afficheurMots.TabIndex = 26;
            this.afficheurMots.Titre = "MOTS";
            this.afficheurMots.Value = 0;
            // 
            // afficheurErreurs
            // 
            this.afficheurErreurs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.afficheurErreurs.Location = new System.Drawing.Point(6, 455);
            this.afficheurErreurs.Name = "afficheurErreurs";
            this.afficheurErreurs.Size = new System.Drawing.Size(199, 91);
            this.afficheurErreurs.TabIndex = 27;
            this.afficheurErreurs.Titre = "ERREURS";
            this.afficheurErreurs.Value = 0;
            // 
            // PanneauJeu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.afficheurErreurs);
            this.Controls.Add(this.afficheurMots);
            this.Controls.Add(this.afficheurTemps);
            this.Controls.Add(this.afficheurScore);
            this.Controls.Add(this.imgSmiley);
            this.Controls.Add(this.saiMot);
            this.Controls.Add(this.saiCorrection);
            this.Controls.Add(this.jaugeTemps);
            this.Controls.Add(this.btnRetournerMenu);
            this.Controls.Add(this.btnDemarrer);
            this.Name = "PanneauJeu";
            this.Size = new System.Drawing.Size(963, 553);
            this.Controls.SetChildIndex(this.btnDemarrer, 0);
            this.Controls.SetChildIndex(this.btnRetournerMenu, 0);
            this.Controls.SetChildIndex(this.jaugeTemps, 0);
            this.Controls.SetChildIndex(this.saiCorrection, 0);
            this.Controls.SetChildIndex(this.saiMot, 0);
            this.Controls.SetChildIndex(this.imgSmiley, 0);
            this.Controls.SetChildIndex(this.afficheurScore, 0);
            this.Controls.SetChildIndex(this.afficheurTemps, 0);
            this.Controls.SetChildIndex(this.afficheurMots, 0);
            this.Controls.SetChildIndex(this.afficheurErreurs, 0);
            ((System.ComponentModel.ISupportInitialize)(this.imgSmiley)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
