/*
 * Shows a message with either confirm and cancel buttons or a single OK button. The constructor
 * stores the text and mode and wires the buttons. AvantAffichage fills the label and grows the
 * form to fit the measured text. Enter and Escape follow the same paths as the buttons, and
 * callers read SaisieOk to learn whether the user confirmed.
 */
#region

using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace Ortho
{
    public class FenMessage : FenOrtho
    {
        private readonly string _message;
        private readonly bool _ouiNon;
        /// <summary>
        /// Only Valider sets this to true, so any other way of closing leaves it false.
        /// </summary>
        public bool SaisieOk;
        private IContainer components;
        private BoutonOrtho btnAnnuler;
        private BoutonOrtho btnValider;
        private LibelleOrtho libMessage;

        public FenMessage(string message, bool ouiNon)
        {
            InitializeComponent();
            _message = message;
            _ouiNon = ouiNon;

            btnValider.Click += (sender, e) => Valider();
            btnAnnuler.Click += (sender, e) => Annuler();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Returning true keeps the key from reaching the focused control; Enter still confirms
            // when the confirm button is hidden.
            if (keyData == Keys.Return)
            {
                Valider();
                return true;
            }
            else if (keyData == Keys.Escape)
            {
                Annuler();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void AvantAffichage()
        {
            if (!_ouiNon)
            {
                btnValider.Visible = false;
                btnAnnuler.Text = Txt.MessageOk;
            }

            libMessage.Text = _message;
            // The text is measured wrapped at the label's width. For example, a measured height of
            // 80.4 px gives 81, so a 41 px label makes the form 40 px taller.
            var height = libMessage.CreateGraphics().MeasureString(_message, libMessage.Font, libMessage.Width).Height;
            Height = Height + ((int) height + 1 - libMessage.Height);
        }

        private void Annuler()
        {
            Fermer();
        }

        private void Valider()
        {
            SaisieOk = true;
            Fermer();
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        ///   Nettoyage des ressources utilisées.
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
        ///   Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        ///   le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnAnnuler = new Ortho.BoutonOrtho();
            this.btnValider = new Ortho.BoutonOrtho();
            this.libMessage = new Ortho.LibelleOrtho();
            this.SuspendLayout();
            // 
            // btnAnnuler
            // 
            this.btnAnnuler.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnnuler.Location = new System.Drawing.Point(334, 69);
            this.btnAnnuler.Name = "btnAnnuler";
            this.btnAnnuler.Size = new System.Drawing.Size(110, 48);
            this.btnAnnuler.Text = "Annuler";
            // 
            // btnValider
            // 
            this.btnValider.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnValider.Location = new System.Drawing.Point(218, 69);
            this.btnValider.Name = "btnValider";
            this.btnValider.Size = new System.Drawing.Size(110, 48);
            this.btnValider.Text = "Ok";
            // 
            // libMessage
            // 
            this.libMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.libMessage.BackColor = System.Drawing.Color.Transparent;
            this.libMessage.Location = new System.Drawing.Point(14, 14);
            this.libMessage.Name = "libMessage";
            this.libMessage.Size = new System.Drawing.Size(422, 41);
            this.libMessage.Text = "...";
            this.libMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FenMessage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(450, 123);
            this.Controls.Add(this.libMessage);
            this.Controls.Add(this.btnAnnuler);
            this.Controls.Add(this.btnValider);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "FenMessage";
            this.Text = "Ortho !";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
