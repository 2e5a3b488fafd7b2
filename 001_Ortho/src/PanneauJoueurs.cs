using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ortho.Metier;
using Welteria.Tools;

namespace Ortho
{
    /// <summary>
    /// Ecran d'affichage de la liste des joueurs.
    /// </summary>
    public partial class PanneauJoueurs : PanneauOrtho
    {
        #region Propriétés et actions.

        /// <summary>
        /// Joueurs à utiliser.
        /// </summary>
        public Joueurs Joueurs { get; set; }

        /// <summary>
        /// Action à exécuter lorsque l'utilisateur souhaite retourner au menu.
        /// </summary>
        public Action OnRetournerMenu { get; set; }

        #endregion Propriétés et actions.


        #region Construction.

        /// <summary>
        /// Constructeur.
        /// </summary>
        public PanneauJoueurs()
        {
            this.InitializeComponent();
            this.Titre = Txt.JoueursTitre;

            this.btnRetournerMenu.Click += (sender, e) => this.OnRetournerMenu();
            this.tabJoueurs.SelectionChanged += (sender, e) => this.TraiterSelection();
            this.tabJoueurs.RowsDefaultCellStyle.Font = ControleurPrincipal.Fonte16;
            this.ongDetails.Font = ControleurPrincipal.Fonte16;
        }

        /// <summary>
        /// Traitement de la touche Escape pour provoquer le retour au menu principal.
        /// </summary>
        /// <param name="msg">Message.</param>
        /// <param name="keyData">Touche pressée.</param>
        /// <returns>True si la touche a bien été prise en compte.</returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                this.OnRetournerMenu();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Prépare l'affichage des composants avant l'affichage.
        /// </summary>
        protected override void AvantAffichage()
        {
            Joueur j = new Joueur();
            this.colPlace.DataPropertyName = Reflexion.GetNom<int>(() => j.Place_);
            this.colPrenom.DataPropertyName = Reflexion.GetNom<string>(() => j.Prenom);
            this.colScore.DataPropertyName = Reflexion.GetNom<int>(() => j.MeilleurScore_);
            this.tabJoueurs.DataSource = this.Joueurs;
        }

        #endregion Construction.


        #region Privé.
        /// <summary>
        /// Permet de traiter le changement de sélection dans le tableau des joueurs pour alimenter
        /// le tableau adapté aux parties du joueur sélectionnée et la liste des occurrences du joueur.
        /// </summary>
        private void TraiterSelection()
        {
            // Récupération du joueur.
            if (this.tabJoueurs.SelectedRow == null || this.tabJoueurs.SelectedRow.Index < 0)
            {
                this.libMotsJoues.Text = this.libMotsJustes.Text = this.libMotsErreurs.Text = this.libMotsPourcent.Text = String.Empty;
                this.tabParties.DataSource = null;
                this.tabMots.DataSource = null;
                return;
            }

            // Préparation du columnBinding.
            Partie p = new Partie();
            this.colPartieDate.DataPropertyName = Reflexion.GetNom<string>(() => p.DateTimeAffichable_);
            this.colPartieScore.DataPropertyName = Reflexion.GetNom<int>(() => p.Score_);
            this.colPartieDifficulte.DataPropertyName = Reflexion.GetNom<int>(() => p.Difficulte_);
            this.colPartieDuree.DataPropertyName = Reflexion.GetNom<int>(() => p.DureeMinutes_);
            this.colPartieAffichage.DataPropertyName = Reflexion.GetNom<int>(() => p.Affichage);
            this.colPartieNbMotsJoues.DataPropertyName = Reflexion.GetNom<int>(() => p.NbMotsJoues);
            this.colPartieNbMotsErreurs.DataPropertyName = Reflexion.GetNom<int>(() => p.NbMotsErreurs);
            Occurrence o = new Occurrence();
            this.colMotsMot.DataPropertyName = Reflexion.GetNom<string>(() => o.Mot);
            this.colMotsNbJoues.DataPropertyName = Reflexion.GetNom<int>(() => o.NbJoues);
            this.colMotsNbErreurs.DataPropertyName = Reflexion.GetNom<int>(() => o.NbErreurs);
            this.colMotsNbOks.DataPropertyName = Reflexion.GetNom<int>(() => o.NbOks_);
            this.colMotsPourcent.DataPropertyName = Reflexion.GetNom<decimal>(() => o.Pourcent_);
            Joueur j;
            j = this.tabJoueurs.SelectedRow.DataBoundItem as Joueur;
            j.Occurrences_.TrierParOrdreAlphabetique();

            this.tabParties.DataSource = j.Parties_;
            this.tabMots.DataSource = j.Occurrences_;
            int nbJoues = 0;
            int nbErreurs = 0;
            foreach(Partie part in j.Parties_)
            {
                nbJoues += part.NbMotsJoues;
                nbErreurs += part.NbMotsErreurs;
            }
            this.libMotsJoues.Text = nbJoues.ToString("### ### ##0");
            this.libMotsJustes.Text = (nbJoues - nbErreurs).ToString("### ### ##0");
            this.libMotsErreurs.Text = nbErreurs.ToString("### ### ##0");
            this.libMotsPourcent.Text = nbJoues < 1 ? "100 %" : ((decimal)(nbJoues - nbErreurs) / (decimal)nbJoues).ToString("##0 %");
        }
        #endregion Privé.
    }
}
