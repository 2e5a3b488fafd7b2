/*
 * Shows the word lists and the words of the selected one. The lists fill a grid whose column "X"
 * ticks a list as used; the words of the selected list fill the box "Mots de la liste", one per
 * line. A tick or an edit of the words marks the list modified with the time of the change, since
 * only modified lists are written. Creating, renaming, deleting and going back to the menu (button
 * or Esc) call the actions that the hosting code assigns, which must all be set before use.
 */
using System;
using System.Windows.Forms;
using Welteria.Tools;
using Ortho.Metier;

namespace Ortho
{
    public class PanneauListeMots : PanneauOrtho
    {
        #region Attributs

        /// <summary>
        /// Backs ListesMots, which keeps the same object as the grid's data source.
        /// </summary>
        private ListesMots _listesMots;

        /// <summary>
        /// Set while the box is filled from the selected list, so that the filling is not taken
        /// for an edit.
        /// </summary>
        private bool _affichageEnCours;

        private System.ComponentModel.IContainer components;
        private BoutonOrtho btnRetournerMenu;
        private BoutonOrtho btnCreer;
        private BoutonOrtho btnModifier;
        private BoutonOrtho btnSupprimer;
        private TableOrtho tabListes;
        private DataGridViewCheckBoxColumn colActif;
        private DataGridViewTextBoxColumn colTitre;
        private LibelleOrtho libMots;
        private TextBox saiMots;
        private Libelle libUsage;

        #endregion

        #region Accesseurs

        public ListesMots ListesMots
        {
            get { return _listesMots; }
            // With AutoGenerateColumns off, only the two designer columns show, bound to the
            // properties Actif and Titre of each list.
            set
            {
                _listesMots = value;
                tabListes.DataSource = value;
            }
        }

        public ListeMots ListeMotsSelection
        {
            // Null when no row is selected or the bound item is not a ListeMots; the other
            // handlers test for this.
            get { return tabListes.SelectedObject as ListeMots; }
            set { tabListes.SelectedObject = value; }
        }

        public Action OnCreer { get; set; }
        public Action OnModifier { get; set; }
        public Action OnSupprimer { get; set; }
        public Action OnRetournerMenu { get; set; }

        #endregion

        #region Constructeur

        public PanneauListeMots()
        {
            InitializeComponent();
            libUsage.Text = Txt.ListeMotsUsage.Chaine();
            tabListes.RowsDefaultCellStyle.Font = ControleurPrincipal.Fonte16;

            btnRetournerMenu.Click += (sender, e) => OnRetournerMenu();
            btnCreer.Click += (sender, e) => OnCreer();
            btnModifier.Click += (sender, e) =>
                {
                    OnModifier();
                    // The grid is redrawn so that a new title set by OnModifier shows without
                    // rebinding.
                    tabListes.Invalidate();
                };
            btnSupprimer.Click += (sender, e) => OnSupprimer();
            // Each change of row refills the word box from the newly selected list.
            tabListes.SelectionChanged += (sender, e) => AfficherMots();
            tabListes.CellClick += (sender, e) =>
                {
                    // The grid is read-only, so its check boxes cannot toggle themselves; the
                    // click is handled here instead. A row index of -1 is a header click and is
                    // ignored.
                    if (e.RowIndex >= 0 && e.ColumnIndex == colActif.Index)
                        BasculerActif(tabListes.DataBoundItem<ListeMots>(e.RowIndex));
                };
            saiMots.TextChanged += (sender, e) => TraiterModifMots();
            // The grid keeps Esc to itself instead of passing it to the panel.
            tabListes.KeyDown += (sender, e) =>
                {
                    if (e.KeyCode == Keys.Escape)
                        OnRetournerMenu();
                };
        }

        #endregion

        #region Méthodes

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                OnRetournerMenu();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void AfficherMots()
        {
            var listeMots = ListeMotsSelection;
            // Assigning Text raises TextChanged at once, so the flag must be set before it and
            // cleared after. Otherwise TraiterModifMots would rewrite the list and mark it
            // modified just for being shown.
            _affichageEnCours = true;
            saiMots.Text = listeMots == null ? string.Empty : string.Join("\r\n", listeMots.Phrases);
            // With no selection the box is emptied and disabled, so no edit can arrive without a
            // list.
            saiMots.Enabled = listeMots != null;
            _affichageEnCours = false;
        }

        private void TraiterModifMots()
        {
            var listeMots = ListeMotsSelection;
            if (_affichageEnCours || listeMots == null)
                return;

            // The whole list is rebuilt on every keystroke from the box's lines, each trimmed,
            // with blank lines dropped. For example, the lines " chat ", "" and "chien" give the
            // two phrases "chat" and "chien".
            listeMots.Phrases.Clear();
            foreach (var ligne in saiMots.Lines)
                if (ligne.Trim() != string.Empty)
                    listeMots.Phrases.Add(ligne.Trim());
            Marquer(listeMots);
        }

        private void BasculerActif(ListeMots listeMots)
        {
            // The grid does not notice the property change by itself, hence the Invalidate after
            // toggling.
            listeMots.Actif = !listeMots.Actif;
            Marquer(listeMots);
            tabListes.Invalidate();
        }

        /// <summary>
        /// Both the flag and the time are set together, whether the change is a tick or an edit of
        /// the words.
        /// </summary>
        private static void Marquer(ListeMots listeMots)
        {
            listeMots.Modif = true;
            listeMots.DateTimeModif = DateHeure.Maintenant;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            btnRetournerMenu = new BoutonOrtho();
            btnCreer = new BoutonOrtho();
            btnModifier = new BoutonOrtho();
            btnSupprimer = new BoutonOrtho();
            tabListes = new TableOrtho();
            colActif = new DataGridViewCheckBoxColumn();
            colTitre = new DataGridViewTextBoxColumn();
            libMots = new LibelleOrtho();
            saiMots = new TextBox();
            libUsage = new Libelle();
            ((System.ComponentModel.ISupportInitialize)tabListes).BeginInit();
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
            // tabListes
            // 
            tabListes.AllowUserToAddRows = false;
            tabListes.AllowUserToDeleteRows = false;
            tabListes.AllowUserToResizeColumns = false;
            tabListes.AllowUserToResizeRows = false;
            tabListes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            tabListes.AutoGenerateColumns = false;
            tabListes.BackgroundColor = System.Drawing.Color.DarkGray;
            tabListes.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            tabListes.Columns.AddRange(new DataGridViewColumn[] { colActif, colTitre });
            tabListes.Location = new System.Drawing.Point(6, 66);
            tabListes.MultiSelect = false;
            tabListes.Name = "tabListes";
            tabListes.ReadOnly = true;
            tabListes.RowHeadersVisible = false;
            tabListes.RowsDefaultCellStyle.BackColor = System.Drawing.Color.DarkGray;
            tabListes.RowsDefaultCellStyle.ForeColor = System.Drawing.Color.White;
            tabListes.RowsDefaultCellStyle.SelectionBackColor = System.Drawing.Color.DimGray;
            tabListes.RowTemplate.Height = 30;
            tabListes.ScrollBars = ScrollBars.Vertical;
            tabListes.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tabListes.Size = new System.Drawing.Size(430, 370);
            tabListes.TabIndex = 1;
            // 
            // colActif
            // 
            colActif.DataPropertyName = "Actif";
            colActif.HeaderText = "X";
            colActif.Name = "colActif";
            colActif.Width = 40;
            // 
            // colTitre
            // 
            colTitre.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colTitre.DataPropertyName = "Titre";
            colTitre.HeaderText = "Listes";
            colTitre.Name = "colTitre";
            // 
            // btnCreer
            // 
            btnCreer.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnCreer.Location = new System.Drawing.Point(6, 442);
            btnCreer.Name = "btnCreer";
            btnCreer.Size = new System.Drawing.Size(138, 48);
            btnCreer.Text = "Nouvelle...";
            // 
            // btnModifier
            // 
            btnModifier.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnModifier.Location = new System.Drawing.Point(152, 442);
            btnModifier.Name = "btnModifier";
            btnModifier.Size = new System.Drawing.Size(138, 48);
            btnModifier.Text = "Renommer...";
            // 
            // btnSupprimer
            // 
            btnSupprimer.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnSupprimer.Location = new System.Drawing.Point(298, 442);
            btnSupprimer.Name = "btnSupprimer";
            btnSupprimer.Size = new System.Drawing.Size(138, 48);
            btnSupprimer.Text = "Supprimer";
            // 
            // libMots
            // 
            libMots.BackColor = System.Drawing.Color.Transparent;
            libMots.Location = new System.Drawing.Point(446, 66);
            libMots.Name = "libMots";
            libMots.Size = new System.Drawing.Size(250, 30);
            libMots.Text = "Mots de la liste";
            // 
            // saiMots
            // 
            saiMots.AcceptsReturn = true;
            saiMots.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            saiMots.BackColor = System.Drawing.Color.White;
            saiMots.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            saiMots.Location = new System.Drawing.Point(446, 100);
            saiMots.Multiline = true;
            saiMots.Name = "saiMots";
            saiMots.ScrollBars = ScrollBars.Vertical;
            saiMots.Size = new System.Drawing.Size(250, 390);
            saiMots.TabIndex = 2;
            // 
            // libUsage
            // 
            libUsage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            libUsage.BackColor = System.Drawing.Color.Transparent;
            libUsage.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            libUsage.Location = new System.Drawing.Point(706, 66);
            libUsage.Name = "libUsage";
            libUsage.Size = new System.Drawing.Size(218, 424);
            // 
            // PanneauListeMots
            // 
            Controls.Add(libUsage);
            Controls.Add(saiMots);
            Controls.Add(libMots);
            Controls.Add(btnSupprimer);
            Controls.Add(btnModifier);
            Controls.Add(btnCreer);
            Controls.Add(tabListes);
            Controls.Add(btnRetournerMenu);
            Name = "PanneauListeMots";
            Size = new System.Drawing.Size(930, 500);
            Titre = "Listes de mots";
            Controls.SetChildIndex(btnRetournerMenu, 0);
            Controls.SetChildIndex(tabListes, 0);
            Controls.SetChildIndex(btnCreer, 0);
            Controls.SetChildIndex(btnModifier, 0);
            Controls.SetChildIndex(btnSupprimer, 0);
            Controls.SetChildIndex(libMots, 0);
            Controls.SetChildIndex(saiMots, 0);
            Controls.SetChildIndex(libUsage, 0);
            ((System.ComponentModel.ISupportInitialize)tabListes).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
