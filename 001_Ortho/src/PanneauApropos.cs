/*
 * The about screen: the program's version, and a comment to send with the sender's e-mail address.
 * Under the comment box, a counter tells how many characters remain. The send button hands the
 * address and the text to OnEnvoyerCommentaire, and once the hosting code marks the comment sent
 * the button says so and stays disabled. Going back to the menu (button or Esc) calls
 * OnRetournerMenu; both actions must be set before use.
 */
using System;
using System.Windows.Forms;
using Welteria.Tools;
using Ortho.Generique;

namespace Ortho
{
    public class PanneauApropos : PanneauOrtho
    {
        #region Attributs

        /// <summary>
        /// The same limit caps the comment box through MaxLength and is the base of the counter
        /// below it. For example, 250 characters typed leave 1000 - 250 = 750 shown as remaining.
        /// </summary>
        private const int COMMENTAIRE_LONGUEUR_MAX = 1000;

        private System.ComponentModel.IContainer components;
        private BoutonOrtho btnRetournerMenu;
        private LibelleOrtho libVersion;
        private LibelleOrtho libEmail;
        private TextBox saiEmail;
        private LibelleOrtho libCommentaire;
        private TextBox saiCommentaire;
        private Libelle libCaracteresRestants;
        private BoutonOrtho btnEnvoyer;

        #endregion

        #region Accesseurs

        public EnvoyerCommentaireDelegate OnEnvoyerCommentaire { get; set; }
        public Action OnRetournerMenu { get; set; }

        /// <summary>
        /// No field holds this state: it is read back from the send button, so a disabled button
        /// means the comment was sent. Setting it also switches the button's label.
        /// </summary>
        public bool CommentaireEnvoye
        {
            get { return !btnEnvoyer.Enabled; }
            set
            {
                btnEnvoyer.Enabled = !value;
                btnEnvoyer.Text = value ? Txt.AproposCommentaireOk : Txt.AproposCommentaireEnvoyer;
            }
        }

        #endregion

        #region Constructeur

        public PanneauApropos()
        {
            InitializeComponent();
            libVersion.Text = Txt.AproposVersion.Chaine(Projet.Version);
            // Setting it to false at start enables the button and gives it its label, since the
            // designer code leaves its Text empty.
            CommentaireEnvoye = false;
            // TextChanged fires only on edits, so the counter is filled once here to show the full
            // count on an empty box.
            TraiterModifCommentaire();

            btnRetournerMenu.Click += (sender, e) => OnRetournerMenu();
            // The raw texts are handed over as typed; no check or trimming happens here.
            btnEnvoyer.Click += (sender, e) => OnEnvoyerCommentaire(saiEmail.Text, saiCommentaire.Text);
            saiCommentaire.TextChanged += (sender, e) => TraiterModifCommentaire();
        }

        #endregion

        #region Méthodes

        /// <summary>
        /// Esc is caught before the focused child control sees it, and returning true stops any
        /// further handling of the key.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                OnRetournerMenu();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void TraiterModifCommentaire()
        {
            libCaracteresRestants.Text = Txt.AproposCaracteresRestants.Plurialiser(COMMENTAIRE_LONGUEUR_MAX - saiCommentaire.TextLength);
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
            libVersion = new LibelleOrtho();
            libEmail = new LibelleOrtho();
            saiEmail = new TextBox();
            libCommentaire = new LibelleOrtho();
            saiCommentaire = new TextBox();
            libCaracteresRestants = new Libelle();
            btnEnvoyer = new BoutonOrtho();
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
            // libVersion
            // 
            libVersion.BackColor = System.Drawing.Color.Transparent;
            libVersion.Location = new System.Drawing.Point(28, 76);
            libVersion.Name = "libVersion";
            libVersion.Size = new System.Drawing.Size(570, 30);
            // 
            // libEmail
            // 
            libEmail.BackColor = System.Drawing.Color.Transparent;
            libEmail.Location = new System.Drawing.Point(28, 120);
            libEmail.Name = "libEmail";
            libEmail.Size = new System.Drawing.Size(570, 30);
            libEmail.Text = "Votre adresse email";
            // 
            // saiEmail
            // 
            saiEmail.BackColor = System.Drawing.Color.White;
            saiEmail.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            saiEmail.Location = new System.Drawing.Point(28, 154);
            saiEmail.Name = "saiEmail";
            saiEmail.Size = new System.Drawing.Size(570, 30);
            saiEmail.TabIndex = 1;
            // 
            // libCommentaire
            // 
            libCommentaire.BackColor = System.Drawing.Color.Transparent;
            libCommentaire.Location = new System.Drawing.Point(28, 198);
            libCommentaire.Name = "libCommentaire";
            libCommentaire.Size = new System.Drawing.Size(570, 30);
            libCommentaire.Text = "Votre commentaire";
            // 
            // saiCommentaire
            // 
            saiCommentaire.AcceptsReturn = true;
            saiCommentaire.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            saiCommentaire.BackColor = System.Drawing.Color.White;
            saiCommentaire.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            saiCommentaire.Location = new System.Drawing.Point(28, 232);
            saiCommentaire.MaxLength = COMMENTAIRE_LONGUEUR_MAX;
            saiCommentaire.Multiline = true;
            saiCommentaire.Name = "saiCommentaire";
            saiCommentaire.ScrollBars = ScrollBars.Vertical;
            saiCommentaire.Size = new System.Drawing.Size(874, 190);
            saiCommentaire.TabIndex = 2;
            // 
            // libCaracteresRestants
            // 
            libCaracteresRestants.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            libCaracteresRestants.BackColor = System.Drawing.Color.Transparent;
            libCaracteresRestants.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            libCaracteresRestants.Location = new System.Drawing.Point(28, 432);
            libCaracteresRestants.Name = "libCaracteresRestants";
            libCaracteresRestants.Size = new System.Drawing.Size(400, 25);
            // 
            // btnEnvoyer
            // 
            btnEnvoyer.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnEnvoyer.Location = new System.Drawing.Point(612, 432);
            btnEnvoyer.Name = "btnEnvoyer";
            btnEnvoyer.Size = new System.Drawing.Size(290, 60);
            // 
            // PanneauApropos
            // 
            Controls.Add(btnEnvoyer);
            Controls.Add(libCaracteresRestants);
            Controls.Add(saiCommentaire);
            Controls.Add(libCommentaire);
            Controls.Add(saiEmail);
            Controls.Add(libEmail);
            Controls.Add(libVersion);
            Controls.Add(btnRetournerMenu);
            Name = "PanneauApropos";
            Size = new System.Drawing.Size(930, 500);
            Titre = "À propos";
            Controls.SetChildIndex(btnRetournerMenu, 0);
            Controls.SetChildIndex(libVersion, 0);
            Controls.SetChildIndex(libEmail, 0);
            Controls.SetChildIndex(saiEmail, 0);
            Controls.SetChildIndex(libCommentaire, 0);
            Controls.SetChildIndex(saiCommentaire, 0);
            Controls.SetChildIndex(libCaracteresRestants, 0);
            Controls.SetChildIndex(btnEnvoyer, 0);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
