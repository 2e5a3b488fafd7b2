using Ortho.Properties;

namespace Ortho
{
    public partial class FenPrincipal
    {
        private System.ComponentModel.IContainer components = null;

        private Welteria.Tools.PanneauInterne panneau;
        private Welteria.Tools.Panneau panneauBarre;
        private Welteria.Tools.BoiteImage imgBulle;
        private LibelleTitreOrtho libMessage;
        private Welteria.Tools.BoiteImage imgSmiley;
        private Welteria.Tools.Panneau panneauAuRevoir;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panneau = new Welteria.Tools.PanneauInterne();
            this.panneauBarre = new Welteria.Tools.Panneau();
            this.imgSmiley = new Welteria.Tools.BoiteImage();
            this.imgBulle = new Welteria.Tools.BoiteImage();
            this.libMessage = new Ortho.LibelleTitreOrtho();
            this.panneauAuRevoir = new Welteria.Tools.Panneau();
            ( (System.ComponentModel.ISupportInitialize)( this.imgSmiley ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.imgBulle ) ).BeginInit();
            this.imgBulle.SuspendLayout();
            this.panneauAuRevoir.SuspendLayout();
            this.SuspendLayout();
            // 
            // panneau
            // 
            this.panneau.Anchor = ( ( (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
             | System.Windows.Forms.AnchorStyles.Left)
             | System.Windows.Forms.AnchorStyles.Right);
            this.panneau.BackColor = System.Drawing.Color.Transparent;
            this.panneau.Location = new System.Drawing.Point(0, 0);
            this.panneau.Name = "panneau";
            this.panneau.Size = new System.Drawing.Size(963, 557);
            this.panneau.TabIndex = 0;
            this.panneau.Valeur = null;
            // 
            // panneauBarre
            // 
            this.panneauBarre.Anchor = ( (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
             | System.Windows.Forms.AnchorStyles.Right);
            this.panneauBarre.BackColor = System.Drawing.Color.Silver;
            this.panneauBarre.Location = new System.Drawing.Point(18, 17);
            this.panneauBarre.Name = "panneauBarre";
            this.panneauBarre.Size = new System.Drawing.Size(816, 40);
            this.panneauBarre.TabIndex = 0;
            // 
            // imgSmiley
            // 
            this.imgSmiley.BackColor = System.Drawing.Color.Transparent;
            this.imgSmiley.Image = Resources.smileyTresContent;
            this.imgSmiley.Location = new System.Drawing.Point(15, 12);
            this.imgSmiley.Name = "imgSmiley";
            this.imgSmiley.Size = new System.Drawing.Size(102, 97);
            this.imgSmiley.TabIndex = 0;
            this.imgSmiley.TabStop = false;
            // 
            // imgBulle
            // 
            this.imgBulle.BackColor = System.Drawing.Color.Transparent;
            this.imgBulle.Controls.Add(this.libMessage);
            this.imgBulle.Image = Resources.bulle;
            this.imgBulle.Location = new System.Drawing.Point(52, 95);
            this.imgBulle.Name = "imgBulle";
            this.imgBulle.Size = new System.Drawing.Size(389, 223);
            this.imgBulle.TabIndex = 1;
            this.imgBulle.TabStop = false;
            // 
            // libMessage
            // 
            this.libMessage.BackColor = System.Drawing.Color.Transparent;
            this.libMessage.Font = new System.Drawing.Font("Cuckoo", 20F);
            this.libMessage.Location = new System.Drawing.Point(13, 61);
            this.libMessage.Name = "libMessage";
            this.libMessage.Size = new System.Drawing.Size(330, 90);
            this.libMessage.Text = "À bientôt !";
            this.libMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panneauAuRevoir
            // 
            this.panneauAuRevoir.Anchor = ( ( (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
             | System.Windows.Forms.AnchorStyles.Left)
             | System.Windows.Forms.AnchorStyles.Right);
            this.panneauAuRevoir.BackColor = System.Drawing.Color.Transparent;
            this.panneauAuRevoir.Controls.Add(this.imgBulle);
            this.panneauAuRevoir.Controls.Add(this.imgSmiley);
            this.panneauAuRevoir.Location = new System.Drawing.Point(240, 91);
            this.panneauAuRevoir.Name = "panneauAuRevoir";
            this.panneauAuRevoir.Size = new System.Drawing.Size(470, 344);
            this.panneauAuRevoir.TabIndex = 2;
            this.panneauAuRevoir.Visible = false;
            // 
            // FenPrincipal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(963, 557);
            this.Controls.Add(this.panneauAuRevoir);
            this.Controls.Add(this.panneau);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "FenPrincipal";
            this.RestaurerPosition = Welteria.Tools.RestaurerPositionMode.SansRedimensionnement;
            this.ShowInTaskbar = true;
            this.Text = "Ortho !";
            ( (System.ComponentModel.ISupportInitialize)( this.imgSmiley ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.imgBulle ) ).EndInit();
            this.imgBulle.ResumeLayout(false);
            this.panneauAuRevoir.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
