namespace Ortho
{
    public partial class FenListeMotsFiche
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private Welteria.Tools.Saisie saiNom;
        private BoutonOrtho btnValider;
        private BoutonOrtho btnAnnuler;
        private System.ComponentModel.IContainer components = null;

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

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode dans l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.saiNom = new Welteria.Tools.Saisie();
            this.btnAnnuler = new Ortho.BoutonOrtho();
            this.btnValider = new Ortho.BoutonOrtho();
            this.SuspendLayout();
            // 
            // saiNom
            // 
            this.saiNom.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.saiNom.Location = new System.Drawing.Point(3, 3);
            this.saiNom.Name = "saiNom";
            this.saiNom.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0)));
            this.saiNom.Size = new System.Drawing.Size(299, 32);
            this.saiNom.TabIndex = 0;
            // 
            // btnAnnuler
            // 
            this.btnAnnuler.Location = new System.Drawing.Point(192, 41);
            this.btnAnnuler.Name = "btnAnnuler";
            this.btnAnnuler.Size = new System.Drawing.Size(110, 48);
            this.btnAnnuler.TabIndex = 2;
            this.btnAnnuler.Text = "Annuler";
            // 
            // btnValider
            // 
            this.btnValider.Location = new System.Drawing.Point(76, 41);
            this.btnValider.Name = "btnValider";
            this.btnValider.Size = new System.Drawing.Size(110, 48);
            this.btnValider.TabIndex = 1;
            this.btnValider.Text = "Ok";
            // 
            // FenListeFiche
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(305, 95);
            this.Controls.Add(this.btnAnnuler);
            this.Controls.Add(this.btnValider);
            this.Controls.Add(this.saiNom);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "FenListeFiche";
            this.Text = "Nom de la liste";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
