namespace Ortho.Affichage.Modeles
{
    partial class Afficheur
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.libTitre = new Welteria.Tools.Libelle();
            this.libValeur = new LibelleScoreOrtho();
            this.SuspendLayout();
            // 
            // libTitre
            // 
            this.libTitre.BackColor = System.Drawing.Color.DimGray;
            this.libTitre.Dock = System.Windows.Forms.DockStyle.Top;
            this.libTitre.ForeColor = System.Drawing.Color.White;
            this.libTitre.Location = new System.Drawing.Point(0, 0);
            this.libTitre.Name = "libTitre";
            this.libTitre.Size = new System.Drawing.Size(197, 17);
            this.libTitre.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // libValeur
            // 
            this.libValeur.BackColor = System.Drawing.Color.Transparent;
            this.libValeur.Font = new System.Drawing.Font("Digital Counter 7", 40F);
            this.libValeur.Location = new System.Drawing.Point(0, 29);
            this.libValeur.Name = "libValeur";
            this.libValeur.Size = new System.Drawing.Size(199, 58);
            this.libValeur.Text = "0";
            this.libValeur.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Afficheur
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.libTitre);
            this.Controls.Add(this.libValeur);
            this.Name = "Afficheur";
            this.Size = new System.Drawing.Size(197, 89);
            this.ResumeLayout(false);

        }

        #endregion

        private Welteria.Tools.Libelle libTitre;
        private LibelleScoreOrtho libValeur;
    }
}
