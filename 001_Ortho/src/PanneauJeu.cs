/*
 * Shows the game screen and passes the player's input to actions that the hosting code assigns.
 * Start, menu, Enter, Escape, Tab, clicks on the face and typed characters each call an action.
 * The hosting code pushes game state back through properties and methods. Score, Temps,
 * TempsMaximum, AfficherEtat and the correction methods route their updates through Invoker.
 * NbMotsJoues and NbMotsErreurs set their displays directly. Every action must be assigned before
 * the panel takes input.
 */
using System;
using System.Windows.Forms;
using Welteria.Tools;
using Ortho.Affichage.Modeles;
using Ortho.Metier;

namespace Ortho
{
    /// <summary>
    /// Ecran du jeu avec une boîte de saisie et un compteur.
    /// </summary>
    public partial class PanneauJeu : PanneauOrtho
    {
        #region Attributs

        /// <summary>
        /// Holds the face state that was last assigned, so the getter returns it even if no image
        /// matched that state.
        /// </summary>
        private EtatSmiley _etatSmiley;

        #endregion

        #region Evenements

        /// <summary>
        /// Déclenché sur un clic du bouton pour débuter le jeu
        /// </summary>
        public Action OnDemarrer { get; set; }

        /// <summary>
        /// Démarré quand l'idée est d'afficher le menu principal
        /// </summary>
        public Action OnRetournerMenu { get; set; }

        /// <summary>
        /// Déclenché quand l'idée est d'entendre prononcer le mot courant.
        /// </summary>
        public Action OnPrononcer { get; set; }

        /// <summary>
        /// Déclenché sur appui de la touche entrée clavier
        /// </summary>
        public Action OnValider { get; set; }

        /// <summary>
        /// Déclenché à chaque caractère clavier saisi depuis la dernière fois
        /// </summary>
        public Action OnCaractere { get; set; }

        #endregion

        #region Encapsulation

        /// <summary>
        /// Le nouveau score à afficher
        /// </summary>
        public int Score
        {
            get { return afficheurScore.Value; }
            set { this.Invoker(() => afficheurScore.Value = value); }
        }

        /// <summary>
        /// Le nouveau temps restant à afficher
        /// </summary>
        public int Temps
        {
            // Rebuilds milliseconds from the whole-second counter, not from the gauge. After
            // setting 4600, the counter shows 5 and this returns 5000.
            get { return afficheurTemps.Value * 1000; }
            set
            {
                this.Invoker(() =>
                {
                    // The gauge takes raw milliseconds, while the counter shows seconds rounded by
                    // Math.Round, which rounds ties to even. So 2500 shows 2 and 3500 shows 4.
                    jaugeTemps.Value = value;
                    afficheurTemps.Value = (int)Math.Round(value / 1000f);
                });
            }
        }

        /// <summary>
        /// Le temps maximum de jeu
        /// </summary>
        public int TempsMaximum
        {
            get { return jaugeTemps.Maximum; }
            set
            {
                this.Invoker(() =>
                {
                    // The maximum is set before Temps, so the refill to full uses the new limit.
                    // Setting TempsMaximum therefore also resets the remaining time to the full
                    // amount.
                    jaugeTemps.Maximum = value;
                    Temps = value;
                });
            }
        }

        /// <summary>
        /// Le nouveau nombre de mots à afficher
        /// </summary>
        public int NbMotsJoues
        {
            get { return afficheurMots.Value; }
            // Unlike Score and Temps, this setter does not go through Invoker.
            set { afficheurMots.Value = value; }
        }

        /// <summary>
        /// Le nouveau nombre de mots en erreur à afficher
        /// </summary>
        public int NbMotsErreurs
        {
            get { return afficheurErreurs.Value; }
            set { afficheurErreurs.Value = value;  }
        }

        /// <summary>
        /// Le texte saisi
        /// </summary>
        public string MotSaisi
        {
            get
            {
                // Reading the property trims the box in place, so the surrounding spaces also
                // disappear from the screen. For example, " CHAT " becomes "CHAT" both in the
                // result and in the box.
                saiMot.Text = saiMot.Text.Trim();
                return saiMot.Text;
            }
            set { saiMot.Text = value; }
        }

        /// <summary>
        /// Le smiley à afficher
        /// </summary>
        public EtatSmiley EtatSmiley { 
            get { return _etatSmiley; }
            set
            {
                // changement image
                _etatSmiley = value;
                // A state with no case here changes the stored value but leaves the previous image
                // on screen.
                switch (_etatSmiley)
                {
                    case EtatSmiley.Content: imgSmiley.Image = Properties.Resources.smileyContent; break;
                    case EtatSmiley.TresContent: imgSmiley.Image = Properties.Resources.smileyTresContent; break;
                    case EtatSmiley.MeContent: imgSmiley.Image = Properties.Resources.smileyMecontent; break;
                    case EtatSmiley.TresMeContent: imgSmiley.Image = Properties.Resources.smileyTresMecontent; break;
                    case EtatSmiley.EnColere: imgSmiley.Image = Properties.Resources.smileyColere; break;
                }
                // Forces an immediate repaint, so the new face appears before any later work on
                // the same thread.
                imgSmiley.Refresh();
            }
        }

        /// <summary>
        /// Indique si les touches doivent être ignorées par le panneau
        /// </summary>
        public bool IgnorerTouches { get; set; }

        #endregion

        #region Constructeur

        /// <summary>
        /// Constructeur
        /// </summary>
        public PanneauJeu()
        {
            InitializeComponent();
            // boutons
            btnDemarrer.Click += (object sender, EventArgs e) => OnDemarrer();
            btnRetournerMenu.Click += (object sender, EventArgs e) => OnRetournerMenu();
            // Clicking the face replays the word, the same as pressing Tab.
            imgSmiley.Click += (object sender, EventArgs e) => Prononcer();
            // evenements clavier
            saiMot.KeyPress += (object sender, KeyPressEventArgs e) => OnCaractere();
			saiCorrection.BackColor = System.Drawing.Color.LightGray;
        }

        /// <summary>
        /// Catches Tab, Enter and Escape at the panel before the focused box handles them.
        /// Returning true marks a key as handled.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // While IgnorerTouches is set, every key reaching this method is reported as handled,
            // and none of the shortcuts below fire.
            if (IgnorerTouches) return true;
            switch (keyData)
            {
                // Tab would normally move focus away from the input. Here it replays the word
                // instead.
                case Keys.Tab:
                    Prononcer();
                    return true;
                case Keys.Enter:
                    OnValider();
                    return true;
                case Keys.Escape:
                    OnRetournerMenu();
                    return true;
                // All other keys follow the normal Windows Forms processing.
                default:
                    return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        #endregion

        #region Méthodes

        // prononcer le mot
        private void Prononcer()
        {
            OnPrononcer();
            // Focus goes back to the input box, so the player can type right after clicking the
            // face.
            saiMot.Focus();
        }

        /// <summary>
        /// Affiche le texte du bouton de départ en fonction de l'état du jeu
        /// </summary>
        public void AfficherEtat(EtatJeu etat)
        {
            // The start button stays visible in all three states, and only its text changes.
            // States not listed here leave the controls as they are.
            this.Invoker(() =>
            {
                switch (etat)
                {
                    case EtatJeu.Initial:
                        btnDemarrer.Text = Txt.JeuJouer;
                        btnDemarrer.Visible = true;
                        saiMot.Enabled = false;
                        // Only the initial state clears the typed text. A lost game keeps the last
                        // answer on screen.
                        saiMot.Text = string.Empty;
                        break;
                    case EtatJeu.Perdu:
                        // Speech is stopped through ControleurVoix when the game is lost, so a
                        // word is not read out after play ends.
                        ControleurVoix.Instance.Interrompre();
                        btnDemarrer.Text = Txt.JeuReprendre;
                        btnDemarrer.Visible = true;
                        saiMot.Enabled = false;
                        break;
                    case EtatJeu.EnCours:
                        btnDemarrer.Text = Txt.JeuPause;
                        btnDemarrer.Visible = true;
                        saiMot.Enabled = true;
                        saiMot.Focus();
                        break;
                }
            });
        }

        /// <summary>
        /// Définit le mot proposé
        /// </summary>
        /// <param name="mot">Le mot</param>
        public void AfficherCorrection(string mot)
        {
            this.Invoker(() =>
            {
                // The refresh shows the correction at once.
                saiCorrection.Text = mot;
                saiCorrection.Refresh();
            });
        }

        /// <summary>
        /// Masque le mot proposé
        /// </summary>
        public void MasquerCorrection()
        {
            this.Invoker(() =>
            {
                // Clears the correction without disabling or hiding the box, so the area stays in
                // place, empty.
                saiCorrection.Text = string.Empty;
                saiCorrection.Refresh();
            });
        }

        #endregion
    }
}
