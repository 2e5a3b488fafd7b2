namespace Ortho
{
    partial class PanneauJoueurs
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Dispose & InitializeComponent

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnRetournerMenu = new Ortho.BoutonOrtho();
            this.tabJoueurs = new Ortho.TableOrtho();
            this.colPlace = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPrenom = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colScore = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabParties = new Ortho.TableOrtho();
            this.libListes = new Ortho.LibelleOrtho();
            this.ongDetails = new Ortho.Affichage.Modeles.OngletOrtho();
            this.voletParties = new System.Windows.Forms.TabPage();
            this.voletMots = new System.Windows.Forms.TabPage();
            this.libMotsTotaux = new Ortho.LibelleOrtho();
            this.libMotsPourcent = new Ortho.LibelleOrtho();
            this.libMotsErreurs = new Ortho.LibelleOrtho();
            this.libMotsJustes = new Ortho.LibelleOrtho();
            this.libMotsJoues = new Ortho.LibelleOrtho();
            this.tabMots = new Ortho.TableOrtho();
            this.colPartieDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPartieScore = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPartieDifficulte = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPartieDuree = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPartieAffichage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPartieNbMotsJoues = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPartieNbMotsErreurs = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMotsMot = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMotsNbJoues = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMotsNbOks = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMotsNbErreurs = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMotsPourcent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.tabJoueurs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabParties)).BeginInit();
            this.ongDetails.SuspendLayout();
            this.voletParties.SuspendLayout();
            this.voletMots.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabMots)).BeginInit();
            this.SuspendLayout();
            // 
            // btnRetournerMenu
            // 
            this.btnRetournerMenu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRetournerMenu.Location = new System.Drawing.Point(702, 6);
            this.btnRetournerMenu.Name = "btnRetournerMenu";
            this.btnRetournerMenu.Size = new System.Drawing.Size(230, 48);
            this.btnRetournerMenu.Text = "Retourner au menu";
            // 
            // tabJoueurs
            // 
            this.tabJoueurs.AllowUserToAddRows = false;
            this.tabJoueurs.AllowUserToDeleteRows = false;
            this.tabJoueurs.AllowUserToResizeColumns = false;
            this.tabJoueurs.AllowUserToResizeRows = false;
            this.tabJoueurs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tabJoueurs.BackgroundColor = System.Drawing.Color.DarkGray;
            this.tabJoueurs.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.tabJoueurs.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.tabJoueurs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tabJoueurs.ColumnHeadersVisible = false;
            this.tabJoueurs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colPlace,
            this.colPrenom,
            this.colScore});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.tabJoueurs.DefaultCellStyle = dataGridViewCellStyle2;
            this.tabJoueurs.Location = new System.Drawing.Point(6, 104);
            this.tabJoueurs.MultiSelect = false;
            this.tabJoueurs.Name = "tabJoueurs";
            this.tabJoueurs.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.tabJoueurs.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.tabJoueurs.RowHeadersVisible = false;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.DarkGray;
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.DimGray;
            this.tabJoueurs.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.tabJoueurs.RowTemplate.Height = 30;
            this.tabJoueurs.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tabJoueurs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.tabJoueurs.Size = new System.Drawing.Size(357, 285);
            this.tabJoueurs.TabIndex = 14;
            // 
            // colPlace
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colPlace.DefaultCellStyle = dataGridViewCellStyle5;
            this.colPlace.HeaderText = "Place";
            this.colPlace.Name = "colPlace";
            this.colPlace.ReadOnly = true;
            this.colPlace.Width = 40;
            // 
            // colPrenom
            // 
            this.colPrenom.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colPrenom.HeaderText = "Prénoms";
            this.colPrenom.Name = "colPrenom";
            this.colPrenom.ReadOnly = true;
            // 
            // colScore
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colScore.DefaultCellStyle = dataGridViewCellStyle6;
            this.colScore.HeaderText = "Score";
            this.colScore.Name = "colScore";
            this.colScore.ReadOnly = true;
            // 
            // tabParties
            // 
            this.tabParties.AllowUserToAddRows = false;
            this.tabParties.AllowUserToDeleteRows = false;
            this.tabParties.AllowUserToResizeColumns = false;
            this.tabParties.AllowUserToResizeRows = false;
            this.tabParties.BackgroundColor = System.Drawing.Color.DarkGray;
            this.tabParties.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.tabParties.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tabParties.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colPartieDate,
            this.colPartieScore,
            this.colPartieDifficulte,
            this.colPartieDuree,
            this.colPartieAffichage,
            this.colPartieNbMotsJoues,
            this.colPartieNbMotsErreurs});
            this.tabParties.Location = new System.Drawing.Point(0, 0);
            this.tabParties.MultiSelect = false;
            this.tabParties.Name = "tabParties";
            this.tabParties.ReadOnly = true;
            this.tabParties.RowHeadersVisible = false;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.DarkGray;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.DimGray;
            this.tabParties.RowsDefaultCellStyle = dataGridViewCellStyle7;
            this.tabParties.RowTemplate.Height = 30;
            this.tabParties.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tabParties.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.tabParties.Size = new System.Drawing.Size(556, 291);
            this.tabParties.TabIndex = 16;
            // 
            // libListes
            // 
            this.libListes.AutoSize = true;
            this.libListes.BackColor = System.Drawing.Color.Transparent;
            this.libListes.Location = new System.Drawing.Point(6, 72);
            this.libListes.Name = "libListes";
            this.libListes.Size = new System.Drawing.Size(90, 24);
            this.libListes.Text = "Joueurs";
            // 
            // ongDetails
            // 
            this.ongDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ongDetails.Controls.Add(this.voletParties);
            this.ongDetails.Controls.Add(this.voletMots);
            this.ongDetails.Location = new System.Drawing.Point(368, 73);
            this.ongDetails.Margin = new System.Windows.Forms.Padding(0);
            this.ongDetails.Name = "ongDetails";
            this.ongDetails.Padding = new System.Drawing.Point(0, 0);
            this.ongDetails.SelectedIndex = 0;
            this.ongDetails.Size = new System.Drawing.Size(564, 317);
            this.ongDetails.TabIndex = 18;
            // 
            // voletParties
            // 
            this.voletParties.Controls.Add(this.tabParties);
            this.voletParties.Location = new System.Drawing.Point(4, 22);
            this.voletParties.Name = "voletParties";
            this.voletParties.Size = new System.Drawing.Size(556, 291);
            this.voletParties.TabIndex = 0;
            this.voletParties.Text = " Parties du joueur ";
            this.voletParties.UseVisualStyleBackColor = true;
            // 
            // voletMots
            // 
            this.voletMots.Controls.Add(this.libMotsTotaux);
            this.voletMots.Controls.Add(this.libMotsPourcent);
            this.voletMots.Controls.Add(this.libMotsErreurs);
            this.voletMots.Controls.Add(this.libMotsJustes);
            this.voletMots.Controls.Add(this.libMotsJoues);
            this.voletMots.Controls.Add(this.tabMots);
            this.voletMots.Location = new System.Drawing.Point(4, 22);
            this.voletMots.Name = "voletMots";
            this.voletMots.Padding = new System.Windows.Forms.Padding(3);
            this.voletMots.Size = new System.Drawing.Size(556, 291);
            this.voletMots.TabIndex = 1;
            this.voletMots.Text = " Mots du joueur ";
            this.voletMots.UseVisualStyleBackColor = true;
            // 
            // libMotsTotaux
            // 
            this.libMotsTotaux.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.libMotsTotaux.AutoSize = true;
            this.libMotsTotaux.BackColor = System.Drawing.Color.Transparent;
            this.libMotsTotaux.Location = new System.Drawing.Point(88, 265);
            this.libMotsTotaux.Name = "libMotsTotaux";
            this.libMotsTotaux.Size = new System.Drawing.Size(97, 24);
            this.libMotsTotaux.Text = "Totaux :";
            this.libMotsTotaux.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // libMotsPourcent
            // 
            this.libMotsPourcent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.libMotsPourcent.BackColor = System.Drawing.Color.DarkGray;
            this.libMotsPourcent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.libMotsPourcent.ForeColor = System.Drawing.Color.White;
            this.libMotsPourcent.Location = new System.Drawing.Point(460, 263);
            this.libMotsPourcent.Name = "libMotsPourcent";
            this.libMotsPourcent.Size = new System.Drawing.Size(75, 28);
            this.libMotsPourcent.Text = "0";
            this.libMotsPourcent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // libMotsErreurs
            // 
            this.libMotsErreurs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.libMotsErreurs.BackColor = System.Drawing.Color.DarkGray;
            this.libMotsErreurs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.libMotsErreurs.ForeColor = System.Drawing.Color.White;
            this.libMotsErreurs.Location = new System.Drawing.Point(369, 263);
            this.libMotsErreurs.Name = "libMotsErreurs";
            this.libMotsErreurs.Size = new System.Drawing.Size(90, 28);
            this.libMotsErreurs.Text = "0";
            this.libMotsErreurs.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // libMotsJustes
            // 
            this.libMotsJustes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.libMotsJustes.BackColor = System.Drawing.Color.DarkGray;
            this.libMotsJustes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.libMotsJustes.ForeColor = System.Drawing.Color.White;
            this.libMotsJustes.Location = new System.Drawing.Point(278, 263);
            this.libMotsJustes.Name = "libMotsJustes";
            this.libMotsJustes.Size = new System.Drawing.Size(90, 28);
            this.libMotsJustes.Text = "0";
            this.libMotsJustes.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // libMotsJoues
            // 
            this.libMotsJoues.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.libMotsJoues.BackColor = System.Drawing.Color.DarkGray;
            this.libMotsJoues.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.libMotsJoues.ForeColor = System.Drawing.Color.White;
            this.libMotsJoues.Location = new System.Drawing.Point(187, 263);
            this.libMotsJoues.Name = "libMotsJoues";
            this.libMotsJoues.Size = new System.Drawing.Size(90, 28);
            this.libMotsJoues.Text = "0";
            this.libMotsJoues.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tabMots
            // 
            this.tabMots.AllowUserToAddRows = false;
            this.tabMots.AllowUserToDeleteRows = false;
            this.tabMots.AllowUserToResizeColumns = false;
            this.tabMots.AllowUserToResizeRows = false;
            this.tabMots.BackgroundColor = System.Drawing.Color.DarkGray;
            this.tabMots.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.tabMots.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tabMots.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colMotsMot,
            this.colMotsNbJoues,
            this.colMotsNbOks,
            this.colMotsNbErreurs,
            this.colMotsPourcent});
            this.tabMots.Location = new System.Drawing.Point(3, 3);
            this.tabMots.MultiSelect = false;
            this.tabMots.Name = "tabMots";
            this.tabMots.ReadOnly = true;
            this.tabMots.RowHeadersVisible = false;
            dataGridViewCellStyle8.BackColor = System.Drawing.Color.DarkGray;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.Color.DimGray;
            this.tabMots.RowsDefaultCellStyle = dataGridViewCellStyle8;
            this.tabMots.RowTemplate.Height = 30;
            this.tabMots.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tabMots.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.tabMots.Size = new System.Drawing.Size(550, 259);
            this.tabMots.TabIndex = 17;
            // 
            // colPartieDate
            // 
            this.colPartieDate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colPartieDate.DefaultCellStyle = dataGridViewCellStyle9;
            this.colPartieDate.HeaderText = "Date";
            this.colPartieDate.Name = "colPartieDate";
            this.colPartieDate.ReadOnly = true;
            // 
            // colPartieScore
            // 
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colPartieScore.DefaultCellStyle = dataGridViewCellStyle10;
            this.colPartieScore.HeaderText = "Score";
            this.colPartieScore.Name = "colPartieScore";
            this.colPartieScore.ReadOnly = true;
            this.colPartieScore.Width = 75;
            // 
            // colPartieDifficulte
            // 
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colPartieDifficulte.DefaultCellStyle = dataGridViewCellStyle11;
            this.colPartieDifficulte.HeaderText = "Difficul.";
            this.colPartieDifficulte.Name = "colPartieDifficulte";
            this.colPartieDifficulte.ReadOnly = true;
            this.colPartieDifficulte.Width = 85;
            // 
            // colPartieDuree
            // 
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colPartieDuree.DefaultCellStyle = dataGridViewCellStyle12;
            this.colPartieDuree.HeaderText = "Min.";
            this.colPartieDuree.Name = "colPartieDuree";
            this.colPartieDuree.ReadOnly = true;
            this.colPartieDuree.Width = 60;
            // 
            // colPartieAffichage
            // 
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colPartieAffichage.DefaultCellStyle = dataGridViewCellStyle13;
            this.colPartieAffichage.HeaderText = "Affic.";
            this.colPartieAffichage.Name = "colPartieAffichage";
            this.colPartieAffichage.ReadOnly = true;
            this.colPartieAffichage.Width = 60;
            // 
            // colPartieNbMotsJoues
            // 
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colPartieNbMotsJoues.DefaultCellStyle = dataGridViewCellStyle14;
            this.colPartieNbMotsJoues.HeaderText = "Mots";
            this.colPartieNbMotsJoues.Name = "colPartieNbMotsJoues";
            this.colPartieNbMotsJoues.ReadOnly = true;
            this.colPartieNbMotsJoues.Width = 65;
            // 
            // colPartieNbMotsErreurs
            // 
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colPartieNbMotsErreurs.DefaultCellStyle = dataGridViewCellStyle15;
            this.colPartieNbMotsErreurs.HeaderText = "Err.";
            this.colPartieNbMotsErreurs.Name = "colPartieNbMotsErreurs";
            this.colPartieNbMotsErreurs.ReadOnly = true;
            this.colPartieNbMotsErreurs.Width = 60;
            // 
            // colMotsMot
            // 
            this.colMotsMot.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colMotsMot.HeaderText = "Mot";
            this.colMotsMot.Name = "colMotsMot";
            this.colMotsMot.ReadOnly = true;
            // 
            // colMotsNbJoues
            // 
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colMotsNbJoues.DefaultCellStyle = dataGridViewCellStyle16;
            this.colMotsNbJoues.HeaderText = "Joué";
            this.colMotsNbJoues.Name = "colMotsNbJoues";
            this.colMotsNbJoues.ReadOnly = true;
            this.colMotsNbJoues.Width = 90;
            // 
            // colMotsNbOks
            // 
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colMotsNbOks.DefaultCellStyle = dataGridViewCellStyle17;
            this.colMotsNbOks.HeaderText = "Juste";
            this.colMotsNbOks.Name = "colMotsNbOks";
            this.colMotsNbOks.ReadOnly = true;
            this.colMotsNbOks.Width = 90;
            // 
            // colMotsNbErreurs
            // 
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colMotsNbErreurs.DefaultCellStyle = dataGridViewCellStyle18;
            this.colMotsNbErreurs.HeaderText = "Faux";
            this.colMotsNbErreurs.Name = "colMotsNbErreurs";
            this.colMotsNbErreurs.ReadOnly = true;
            this.colMotsNbErreurs.Width = 90;
            // 
            // colMotsPourcent
            // 
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle19.Format = "##0 %";
            dataGridViewCellStyle19.NullValue = null;
            this.colMotsPourcent.DefaultCellStyle = dataGridViewCellStyle19;
            this.colMotsPourcent.HeaderText = "%";
            this.colMotsPourcent.Name = "colMotsPourcent";
            this.colMotsPourcent.ReadOnly = true;
            this.colMotsPourcent.Width = 75;
            // 
            // PanneauJoueurs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.ongDetails);
            this.Controls.Add(this.libListes);
            this.Controls.Add(this.tabJoueurs);
            this.Controls.Add(this.btnRetournerMenu);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "PanneauJoueurs";
            this.Size = new System.Drawing.Size(938, 395);
            this.Controls.SetChildIndex(this.btnRetournerMenu, 0);
            this.Controls.SetChildIndex(this.tabJoueurs, 0);
            this.Controls.SetChildIndex(this.libListes, 0);
            this.Controls.SetChildIndex(this.ongDetails, 0);
            ((System.ComponentModel.ISupportInitialize)(this.tabJoueurs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabParties)).EndInit();
            this.ongDetails.ResumeLayout(false);
            this.voletParties.ResumeLayout(false);
            this.voletMots.ResumeLayout(false);
            this.voletMots.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabMots)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private BoutonOrtho btnRetournerMenu;
        private TableOrtho tabJoueurs;
        private LibelleOrtho libListes;
        private TableOrtho tabParties;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPlace;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPrenom;
        private System.Windows.Forms.DataGridViewTextBoxColumn colScore;
        private Ortho.Affichage.Modeles.OngletOrtho ongDetails;
        private System.Windows.Forms.TabPage voletParties;
        private System.Windows.Forms.TabPage voletMots;
        private TableOrtho tabMots;
        private LibelleOrtho libMotsPourcent;
        private LibelleOrtho libMotsErreurs;
        private LibelleOrtho libMotsJustes;
        private LibelleOrtho libMotsJoues;
        private LibelleOrtho libMotsTotaux;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPartieDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPartieScore;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPartieDifficulte;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPartieDuree;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPartieAffichage;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPartieNbMotsJoues;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPartieNbMotsErreurs;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMotsMot;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMotsNbJoues;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMotsNbOks;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMotsNbErreurs;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMotsPourcent;
    }
}
