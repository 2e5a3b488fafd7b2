/*
 * Window that shows the progress of an update download. Once it is displayed, ApresAffichage
 * repaints the form and calls the caller's OnTelecharger. Progress is then pushed into the gauge
 * through PositionnerJauge. The Abandonner button and any closing of the form both call
 * OnAbandonner, so both actions must be set before the window is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Welteria.Tools;

namespace Ortho
{
    public class FenMaj : FenOrtho
    {
        #region Propriétés

        public Action OnAbandonner { get; set; }
        public Action OnTelecharger { get; set; }

        #endregion

        //************************************************************
        #region Variables

        /// <summary>
        ///Requis pour la conception
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Welteria.Tools.Jauge jaugeTelechargement;
        private Ortho.LibelleOrtho libEtape;
        private Ortho.BoutonOrtho btnAbandonner;

        #endregion

        //************************************************************
        #region Constructeurs

        /// <summary>
        /// Constructeur.
        /// </summary>
        public FenMaj()
        {
            InitializeComponent();

            btnAbandonner.Click += (sender, e) => OnAbandonner();
            // Any close of the form also calls OnAbandonner, not only a click on the button.
            FormClosing += (sender, e) => OnAbandonner();
        }

        #endregion

        //************************************************************
        #region Méthodes

        protected override void ApresAffichage()
        {
            // Refresh paints the form before OnTelecharger runs, so the window appears drawn even
            // while that work occupies the UI thread.
            Refresh();
            OnTelecharger();
        }

        /// <summary>
        /// The current value is clamped to the total, so a call with (150, 100) shows a full gauge
        /// at 100.
        /// </summary>
        public void PositionnerJauge(Int32 valeurCourante, Int32 valeurTotale)
        {
            if (valeurCourante > valeurTotale)
            {
                valeurCourante = valeurTotale;
            }
            // Maximum is changed only when the total differs, and always before Value. For
            // example, (150, 200) after a total of 100 sets Maximum to 200 first and then Value to
            // 150.
            if (jaugeTelechargement.Maximum != valeurTotale)
            {
                jaugeTelechargement.Maximum = valeurTotale;
            }
            jaugeTelechargement.Value = valeurCourante;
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
            jaugeTelechargement = new Welteria.Tools.Jauge();
            libEtape = new Ortho.LibelleOrtho();
            btnAbandonner = new Ortho.BoutonOrtho();
            SuspendLayout();
            // 
            // jaugeTelechargement
            // 
            jaugeTelechargement.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            jaugeTelechargement.Location = new Point(6, 44);
            jaugeTelechargement.Name = "jaugeTelechargement";
            jaugeTelechargement.Size = new Size(376, 23);
            jaugeTelechargement.TabIndex = 0;
            // 
            // libEtape
            // 
            libEtape.AutoSize = true;
            libEtape.BackColor = Color.Transparent;
            libEtape.Location = new Point(8, 12);
            libEtape.Name = "libEtape";
            libEtape.Size = new Size(350, 24);
            libEtape.Text = "Téléchargement de la mise à jour";
            // 
            // btnAbandonner
            // 
            btnAbandonner.Location = new Point(184, 73);
            btnAbandonner.Name = "btnAbandonner";
            btnAbandonner.Size = new Size(198, 48);
            btnAbandonner.Text = "Abandonner";
            // 
            // FenMaj
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(388, 126);
            Controls.Add(btnAbandonner);
            Controls.Add(libEtape);
            Controls.Add(jaugeTelechargement);
            Location = new Point(0, 0);
            Name = "FenMaj";
            Text = "Mise à jour";
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
