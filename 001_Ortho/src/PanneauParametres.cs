/*
 * Drives the settings screen: two sliders set game length and word pre-display time, a switch
 * toggles sounds, and a list picks the speech voice. The caller sets the Jeu* values,
 * ListeVoiceInfo and SyntheseNomVoix, then reads them back after the user leaves. AvantAffichage
 * fills the voice list and refreshes both slider labels before the panel is shown. Each slider
 * change rewrites its label. Each list change writes the chosen voice name into SyntheseNomVoix.
 * The three buttons and the Escape key do no work here; they only call the Action callbacks the
 * owner supplies.
 */
using System;
using System.Windows.Forms;
using Welteria.Tools;

namespace Ortho
{
    public class PanneauParametres : PanneauOrtho
    {
        /// <summary>
        /// Backs the voice list's DataSource and holds one Voix wrapper per installed voice.
        /// </summary>
        private readonly Liste<Voix> _listeVoix;

        /// <summary>
        /// Released in Dispose only when set.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private BoutonOrtho btnRetournerMenu;
        private TrackBar trackBarDuree;
        private Libelle libDuree;
        private Libelle libVoix;
        private Libelle libAffichage;
        private TrackBar trackBarAffichage;
        private Interrupteur intSons;
        private Libelle libInfoScore;
        private BoutonOrtho btnInstallerVoix;
        private BoutonOrtho btnConfigurerVoix;
        private ListBox cboVoix;

        /// <summary>
        /// Exposed in seconds while the slider holds minutes (1 to 30), so the getter returns 60 to
        /// 1800. The setter uses integer division: 150 gives 2 minutes, and any value below 60
        /// gives 0, which TrackBar rejects with ArgumentOutOfRangeException.
        /// </summary>
        public int JeuDuree
        {
            get { return trackBarDuree.Value * 60; }
            set { trackBarDuree.Value = value / 60; }
        }

        /// <summary>
        /// Passed through unchanged; the slider accepts 0 to 50 and throws outside that range.
        /// </summary>
        public int JeuAffichage
        {
            get { return trackBarAffichage.Value; }
            set { trackBarAffichage.Value = value; }
        }

        public bool JeuSons
        {
            get { return intSons.Checked; }
            set { intSons.Checked = value; }
        }

        /// <summary>
        /// Must be set before the panel is shown, because AvantAffichage enumerates it without a
        /// null check.
        /// </summary>
        public Liste<System.Speech.Synthesis.VoiceInfo> ListeVoiceInfo { get; set; }
        /// <summary>
        /// Both input and output: it is read once to preselect a voice, then overwritten by every
        /// selection change in the list.
        /// </summary>
        public string SyntheseNomVoix { get; set; }
        public Action OnRetournerMenu { get; set; }
        public Action OnInstallerVoix { get; set; }
        public Action OnConfigurerVoix { get; set; }

        /// <summary>
        /// Wraps VoiceInfo to expose a Description property that the list can display.
        /// </summary>
        private class Voix
        {
            public System.Speech.Synthesis.VoiceInfo VoiceInfo { get; set; }

            public string Description
            {
                get { return VoiceInfo.Description; }
            }
        }

        public PanneauParametres()
        {
            InitializeComponent();
            _listeVoix = new Liste<Voix>();

            // The callbacks are invoked without a null check, so the owner must assign them before
            // the user can click or press Escape.
            btnRetournerMenu.Click += (sender, e) =>
                {
                    OnRetournerMenu();
                };

            btnInstallerVoix.Click += (sender, e) =>
                {
                    OnInstallerVoix();
                };

            btnConfigurerVoix.Click += (sender, e) =>
            {
                OnConfigurerVoix();
            };

            trackBarDuree.ValueChanged += (sender, e) =>
                {
                    TraiterModifDuree();
                };

            trackBarAffichage.ValueChanged += (sender, e) =>
               {
                   TraiterModifAffichage();
               };

            cboVoix.SelectedIndexChanged += (sender, e) =>
                {
                    TraiterModifVoix();
                };

            // Replaces the TopLeft alignment that InitializeComponent sets just before.
            intSons.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                OnRetournerMenu();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void AvantAffichage()
        {
            // Slider labels are refreshed here because ValueChanged does not fire for values that
            // were set before the panel was shown.
            TraiterModifDuree();
            TraiterModifAffichage();

            Voix voixSelectionnee = null;

            foreach (var voiceInfo in ListeVoiceInfo)
            {
                var voix = new Voix { VoiceInfo = voiceInfo };

                // The match is found before binding, so a selection change raised during binding
                // cannot alter which voice is chosen.
                if (voiceInfo.Name == SyntheseNomVoix)
                    voixSelectionnee = voix;

                _listeVoix.Add(voix);
            }

            cboVoix.DataSource = _listeVoix;
            cboVoix.DisplayMember = Reflexion.GetNom<string>(() => new Voix().Description);

            // With no name match, the first voice is selected. With an empty list, nothing is
            // selected and SyntheseNomVoix keeps its earlier value.
            if (voixSelectionnee == null)
            {
                if (_listeVoix.Count > 0)
                    cboVoix.SelectedIndex = 0;
            }
            else
            {
                cboVoix.SelectedItem = voixSelectionnee;
            }
        }

        private void TraiterModifDuree()
        {
            libDuree.Text = Txt.ParametresDureePartie.Plurialiser(trackBarDuree.Value);
        }

        private void TraiterModifAffichage()
        {
            libAffichage.Text = Txt.ParametresDureeAffichage.Plurialiser(trackBarAffichage.Value);
        }

        private void TraiterModifVoix()
        {
            // SelectedIndex is -1 when nothing is selected, and then the stored name is left
            // alone.
            if (cboVoix.SelectedIndex >= 0)
            {
                SyntheseNomVoix = (cboVoix.SelectedItem as Voix).VoiceInfo.Name;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the duration slider range to 1..30 and leaves the display slider at 0..50, since
        /// its Minimum is not set. Each control is then moved to child index 0 in turn, so the last
        /// one moved ends up frontmost.
        /// </summary>
        private void InitializeComponent()
        {
            btnRetournerMenu = new BoutonOrtho();
            trackBarDuree = new TrackBar();
            libDuree = new Libelle();
            libVoix = new Libelle();
            libAffichage = new Libelle();
            trackBarAffichage = new TrackBar();
            intSons = new Interrupteur();
            libInfoScore = new Libelle();
            btnInstallerVoix = new BoutonOrtho();
            btnConfigurerVoix = new BoutonOrtho();
            cboVoix = new ListBox();
            ((System.ComponentModel.ISupportInitialize)trackBarDuree).BeginInit();
            ((System.ComponentModel.ISupportInitialize)trackBarAffichage).BeginInit();
            SuspendLayout();
            // 
            // btnRetournerMenu
            // 
            btnRetournerMenu.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnRetournerMenu.Location = new System.Drawing.Point(694, 6);
            btnRetournerMenu.Name = "btnRetournerMenu";
            btnRetournerMenu.Size = new System.Drawing.Size(230, 48);
            btnRetournerMenu.Text = "Retourner au menu";
            // 
            // trackBarDuree
            // 
            trackBarDuree.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            trackBarDuree.Location = new System.Drawing.Point(28, 112);
            trackBarDuree.Maximum = 30;
            trackBarDuree.Minimum = 1;
            trackBarDuree.Name = "trackBarDuree";
            trackBarDuree.Size = new System.Drawing.Size(570, 45);
            trackBarDuree.TabIndex = 2;
            trackBarDuree.Value = 1;
            // 
            // libDuree
            // 
            libDuree.BackColor = System.Drawing.Color.Transparent;
            libDuree.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            libDuree.Location = new System.Drawing.Point(28, 81);
            libDuree.Name = "libDuree";
            libDuree.Size = new System.Drawing.Size(570, 25);
            libDuree.Text = "Durée d'une partie :";
            // 
            // libVoix
            // 
            libVoix.BackColor = System.Drawing.Color.Transparent;
            libVoix.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            libVoix.Location = new System.Drawing.Point(28, 270);
            libVoix.Name = "libVoix";
            libVoix.Size = new System.Drawing.Size(140, 25);
            libVoix.Text = "Voix à utiliser :";
            // 
            // libAffichage
            // 
            libAffichage.BackColor = System.Drawing.Color.Transparent;
            libAffichage.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            libAffichage.Location = new System.Drawing.Point(28, 156);
            libAffichage.Name = "libAffichage";
            libAffichage.Size = new System.Drawing.Size(570, 25);
            libAffichage.Text = "Affichage préalable des mots :";
            // 
            // trackBarAffichage
            // 
            trackBarAffichage.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            trackBarAffichage.Location = new System.Drawing.Point(28, 187);
            trackBarAffichage.Maximum = 50;
            trackBarAffichage.Name = "trackBarAffichage";
            trackBarAffichage.Size = new System.Drawing.Size(570, 45);
            trackBarAffichage.TabIndex = 4;
            trackBarAffichage.Value = 1;
            // 
            // intSons
            // 
            intSons.BulleTexte = "Cochez cette case pour que des sons soient émis durant le jeu";
            intSons.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            intSons.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            intSons.Location = new System.Drawing.Point(39, 227);
            intSons.Name = "intSons";
            intSons.Size = new System.Drawing.Size(516, 29);
            intSons.TabIndex = 15;
            intSons.Text = "Émettre des sons durant le jeu";
            // 
            // libInfoScore
            // 
            libInfoScore.BackColor = System.Drawing.Color.Transparent;
            libInfoScore.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            libInfoScore.Location = new System.Drawing.Point(613, 124);
            libInfoScore.Name = "libInfoScore";
            libInfoScore.Size = new System.Drawing.Size(302, 120);
            libInfoScore.Text = "Pour un score optimum, réglez la durée sur au moins 5 minutes, ôtez l'affichage préalable des mots, et utilisez des listes totalisant au moins 250 mots.";
            // 
            // btnInstallerVoix
            // 
            btnInstallerVoix.Location = new System.Drawing.Point(28, 432);
            btnInstallerVoix.Name = "btnInstallerVoix";
            btnInstallerVoix.Size = new System.Drawing.Size(390, 60);
            btnInstallerVoix.Text = "Installer des voix de synthèse";
            // 
            // btnConfigurerVoix
            // 
            btnConfigurerVoix.Location = new System.Drawing.Point(424, 432);
            btnConfigurerVoix.Name = "btnConfigurerVoix";
            btnConfigurerVoix.Size = new System.Drawing.Size(390, 60);
            btnConfigurerVoix.Text = "Configurer les voix de synthèse";
            // 
            // cboVoix
            // 
            cboVoix.BackColor = System.Drawing.Color.WhiteSmoke;
            cboVoix.Font = new System.Drawing.Font("Tahoma", 15.75F);
            cboVoix.FormattingEnabled = true;
            cboVoix.ItemHeight = 25;
            cboVoix.Location = new System.Drawing.Point(28, 298);
            cboVoix.Name = "cboVoix";
            cboVoix.Size = new System.Drawing.Size(786, 129);
            cboVoix.TabIndex = 19;
            // 
            // PanneauParametres
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(cboVoix);
            Controls.Add(btnConfigurerVoix);
            Controls.Add(btnInstallerVoix);
            Controls.Add(libInfoScore);
            Controls.Add(intSons);
            Controls.Add(trackBarAffichage);
            Controls.Add(libAffichage);
            Controls.Add(btnRetournerMenu);
            Controls.Add(libVoix);
            Controls.Add(libDuree);
            Controls.Add(trackBarDuree);
            Name = "PanneauParametres";
            Size = new System.Drawing.Size(930, 507);
            Titre = "Paramètres";
            Controls.SetChildIndex(trackBarDuree, 0);
            Controls.SetChildIndex(libDuree, 0);
            Controls.SetChildIndex(libVoix, 0);
            Controls.SetChildIndex(btnRetournerMenu, 0);
            Controls.SetChildIndex(libAffichage, 0);
            Controls.SetChildIndex(trackBarAffichage, 0);
            Controls.SetChildIndex(intSons, 0);
            Controls.SetChildIndex(libInfoScore, 0);
            Controls.SetChildIndex(btnInstallerVoix, 0);
            Controls.SetChildIndex(btnConfigurerVoix, 0);
            Controls.SetChildIndex(cboVoix, 0);
            ((System.ComponentModel.ISupportInitialize)trackBarDuree).EndInit();
            ((System.ComponentModel.ISupportInitialize)trackBarAffichage).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
