/*
 * Dialog that lists the players in a one-column grid so the user can pick one. Its buttons hand
 * creation, renaming and deletion to actions supplied by the caller. AvantAffichage sorts the list
 * by first name, binds the column to the Prenom property and the grid to the list, and preselects
 * the player given at construction. ApresAffichage calls OnCreer straight away when the list is
 * empty. Ok, Enter or a double-click store the selected row in Joueur and close the dialog, while
 * Annuler or Escape close it with Joueur still null.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Welteria.Tools;

using Ortho.Metier;

namespace Ortho
{
    public class FenJoueursChoix : FenOrtho
    {
        //************************************************************
        #region Variables

        /// <summary>
        ///Requis pour la conception
        /// </summary>
        private System.ComponentModel.IContainer components;
        private readonly Joueurs _joueurs;
        /// <summary>
        /// The player to highlight when the grid is filled; it may be null.
        /// </summary>
        private readonly Joueur _joueurSelection;
        private Ortho.PanneauOrtho panneauJoueurs;
        private Welteria.Tools.Table tabJoueurs;
        private Ortho.BoutonOrtho btnAnnuler;
        private Ortho.BoutonOrtho btnValider;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPrenom;
        private Ortho.BoutonOrtho btnRenommer;
        private Ortho.BoutonOrtho btnNouveau;
        private Ortho.BoutonOrtho btnSupprimer;

        #endregion

        //************************************************************
        #region Propriétés

        public Joueur Joueur { get; set; }
        /// <summary>
        /// These actions must be set before their buttons are clicked. OnCreer must also be set
        /// before display whenever the list can be empty.
        /// </summary>
        public Action OnCreer { get; set; }
        public Action OnModifier { get; set; }
        public Action OnSupprimer { get; set; }
        /// <summary>
        /// Maps directly to the grid's SelectedObject. A read gives null when no row is selected or
        /// the row is not a Joueur.
        /// </summary>
        public Joueur Selection
        {
            get { return tabJoueurs.SelectedObject as Joueur; }
            set { tabJoueurs.SelectedObject = value; }
        }

        #endregion

        //************************************************************
        #region Constructeurs

        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="joueurs"></param>
        /// <param name="joueurSelection">Joueur sélectionné</param>
        public FenJoueursChoix(Joueurs joueurs, Joueur joueurSelection)
        {
            InitializeComponent();

            // A double-click goes through the same Valider path as the Ok button.
            tabJoueurs.CellDoubleClick += (sender, e) => Valider();
            btnAnnuler.Click += (sender, e) => Annuler();
            btnValider.Click += (sender, e) => Valider();
            btnRenommer.Click += (sender, e) => OnModifier();
            btnNouveau.Click += (sender, e) => OnCreer();
            btnSupprimer.Click += (sender, e) => OnSupprimer();

            _joueurs = joueurs;
            _joueurSelection = joueurSelection;
            // Stays null unless Valider finds a selected player, so a null Joueur after closing
            // means the dialog was cancelled.
            Joueur = null;
        }

        #endregion

        //************************************************************
        #region Méthodes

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
            _joueurs.TrierParPrenom();
            // On accroche le gride avec les joueurs
            var joueursFichier = new Joueur(new Fichier(string.Empty));
            colPrenom.DataPropertyName = Reflexion.GetNom(() => joueursFichier.Prenom);
            tabJoueurs.DataSource = _joueurs;
            // Set after binding, this overrides the font from the designer's row style.
            tabJoueurs.RowsDefaultCellStyle.Font = ControleurPrincipal.Fonte16;

            // Joueur sélectionné ?
            if (_joueurSelection != null)
            {
                // Without a given player, the grid keeps whatever row it selects by default.
                Selection = _joueurSelection;
            }
        }

        protected override void ApresAffichage()
        {
            // S'il n'y a pas de joueur dans les profils, on prépose de créer un nouveau joueur
            if (_joueurs.Count < 1)
            {
                // With no players yet, creation opens at once so the user is not left with an
                // empty list.
                OnCreer();
            }
        }

        private void Annuler()
        {
            Fermer();
        }

        private void Valider()
        {
            // With no selection, Joueur becomes null and the dialog stays open.
            Joueur = tabJoueurs.SelectedObject as Joueur;
            if (Joueur == null)
            {
                return;
            }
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
            var dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            var dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            var dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            var dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            panneauJoueurs = new Ortho.PanneauOrtho();
            btnRenommer = new Ortho.BoutonOrtho();
            btnNouveau = new Ortho.BoutonOrtho();
            btnAnnuler = new Ortho.BoutonOrtho();
            btnValider = new Ortho.BoutonOrtho();
            tabJoueurs = new Welteria.Tools.Table();
            colPrenom = new System.Windows.Forms.DataGridViewTextBoxColumn();
            btnSupprimer = new Ortho.BoutonOrtho();
            panneauJoueurs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(tabJoueurs)).BeginInit();
            SuspendLayout();
            // 
            // panneauJoueurs
            // 
            panneauJoueurs.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            panneauJoueurs.Controls.Add(btnSupprimer);
            panneauJoueurs.Controls.Add(btnRenommer);
            panneauJoueurs.Controls.Add(btnNouveau);
            panneauJoueurs.Controls.Add(btnAnnuler);
            panneauJoueurs.Controls.Add(btnValider);
            panneauJoueurs.Controls.Add(tabJoueurs);
            panneauJoueurs.Dock = System.Windows.Forms.DockStyle.Fill;
            panneauJoueurs.Location = new System.Drawing.Point(0, 0);
            panneauJoueurs.Name = "panneauJoueurs";
            panneauJoueurs.Size = new System.Drawing.Size(747, 339);
            panneauJoueurs.TabIndex = 0;
            panneauJoueurs.Titre = "Choix d\'un joueur";
            // 
            // btnRenommer
            // 
            btnRenommer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            btnRenommer.Location = new System.Drawing.Point(162, 285);
            btnRenommer.Name = "btnRenommer";
            btnRenommer.Size = new System.Drawing.Size(150, 48);
            btnRenommer.Text = "Renommer...";
            // 
            // btnNouveau
            // 
            btnNouveau.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            btnNouveau.Location = new System.Drawing.Point(6, 285);
            btnNouveau.Name = "btnNouveau";
            btnNouveau.Size = new System.Drawing.Size(150, 48);
            btnNouveau.Text = "Nouveau...";
            // 
            // btnAnnuler
            // 
            btnAnnuler.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            btnAnnuler.Location = new System.Drawing.Point(631, 285);
            btnAnnuler.Name = "btnAnnuler";
            btnAnnuler.Size = new System.Drawing.Size(110, 48);
            btnAnnuler.Text = "Annuler";
            // 
            // btnValider
            // 
            btnValider.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            btnValider.Location = new System.Drawing.Point(515, 285);
            btnValider.Name = "btnValider";
            btnValider.Size = new System.Drawing.Size(110, 48);
            btnValider.Text = "Ok";
            // 
            // tabJoueurs
            // 
            tabJoueurs.AllowUserToAddRows = false;
            tabJoueurs.AllowUserToDeleteRows = false;
            tabJoueurs.AllowUserToResizeColumns = false;
            tabJoueurs.AllowUserToResizeRows = false;
            tabJoueurs.BackgroundColor = System.Drawing.Color.DarkGray;
            tabJoueurs.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            tabJoueurs.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            tabJoueurs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            tabJoueurs.ColumnHeadersVisible = false;
            tabJoueurs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            colPrenom});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle3.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            tabJoueurs.DefaultCellStyle = dataGridViewCellStyle3;
            tabJoueurs.Location = new System.Drawing.Point(6, 66);
            tabJoueurs.MultiSelect = false;
            tabJoueurs.Name = "tabJoueurs";
            tabJoueurs.ReadOnly = true;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle4.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            tabJoueurs.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            tabJoueurs.RowHeadersVisible = false;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.DarkGray;
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.DimGray;
            tabJoueurs.RowsDefaultCellStyle = dataGridViewCellStyle5;
            tabJoueurs.RowTemplate.Height = 30;
            tabJoueurs.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            tabJoueurs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            tabJoueurs.Size = new System.Drawing.Size(735, 213);
            tabJoueurs.TabIndex = 16;
            // 
            // colPrenom
            // 
            colPrenom.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            colPrenom.HeaderText = "Prénoms";
            colPrenom.Name = "colPrenom";
            colPrenom.ReadOnly = true;
            // 
            // btnSupprimer
            // 
            btnSupprimer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            btnSupprimer.Location = new System.Drawing.Point(318, 285);
            btnSupprimer.Name = "btnSupprimer";
            btnSupprimer.Size = new System.Drawing.Size(150, 48);
            btnSupprimer.Text = "Supprimer";
            // 
            // FenJoueursChoix
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(747, 339);
            Controls.Add(panneauJoueurs);
            Location = new System.Drawing.Point(0, 0);
            Name = "FenJoueursChoix";
            Text = "Ortho !";
            panneauJoueurs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(tabJoueurs)).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }
}
