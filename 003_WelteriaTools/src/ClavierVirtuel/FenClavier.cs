/*
 * The virtual keyboard's window: a French AZERTY keyboard that never takes the activation and types
 * into the control the controller associates with it. The keys draw nothing themselves: the panel
 * that holds them draws them all and hands each press, move and release to the key under the mouse. The letter keys switch
 * to digits and accented letters with the 123 key; Maj gives capitals for one key, or for all keys
 * when pressed twice quickly. Positionner shows the window at the bottom of the associated
 * control's screen, or hides it below.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Welteria.Tools.ClavierVirtuel
{
    public class FenClavier : Form
    {
        #region Constantes

        /// <summary>
        /// Each key takes a square of 64 pixels on a grid of 12 columns and 4 rows, so the unscaled
        /// window is 12 × 64 + 2 × 4 = 776 pixels wide and 4 × 64 + 8 = 264 high.
        /// </summary>
        private const int TAILLE_TOUCHE = 64;
        private const int MARGE = 4;

        /// <summary>Touches des lettres, ligne par ligne, et leur valeur en mode 123</summary>
        private static readonly string[][] LETTRES =
        {
            new[] { "a", "z", "e", "r", "t", "y", "u", "i", "o", "p" },
            new[] { "q", "s", "d", "f", "g", "h", "j", "k", "l", "m" },
            new[] { "w", "x", "c", "v", "b", "n", ",", ".", "-", "'" }
        };
        /// <summary>
        /// Must keep the same three rows of ten as LETTRES, since MettreAJourTouches reads both
        /// tables with the same row and column indexes.
        /// </summary>
        private static readonly string[][] CHIFFRES =
        {
            new[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "0" },
            new[] { "é", "è", "à", "ç", "ù", "ê", "â", "ô", "î", "û" },
            new[] { "@", "#", "€", "%", "&", "(", ")", "?", "!", ":" }
        };

        #endregion

        #region Attributs

        /// <summary>
        /// The keys are added to this panel hidden, so its Paint handler draws them and its mouse
        /// handlers find the key under the pointer.
        /// </summary>
        private readonly PanneauClavier _panneau;
        /// <summary>
        /// The thirty keys whose value and label change with 123 and Maj, indexed by row and then
        /// column.
        /// </summary>
        private readonly BoutonClavier[][] _touchesLettres;
        private BoutonClavier _toucheMaj;
        private BoutonClavier _touche123;
        /// <summary>
        /// Unscaled width that Positionner divides by to shrink the keys on a narrow screen.
        /// </summary>
        private readonly int _largeurInitiale;
        /// <summary>
        /// Key hit at the press; moves and the release go to this key even after the pointer leaves
        /// it, because the handlers do not test the position again.
        /// </summary>
        private BoutonClavier _toucheAppuyee;

        #endregion

        #region Propriétés

        /// <summary>Les touches des lettres portent les chiffres et les lettres accentuées</summary>
        public bool Touche123Actif
        {
            get { return _touche123.Enfonce; }
            set
            {
                _touche123.Enfonce = value;
                // The letter keys are given their values again at once, otherwise they would keep
                // sending the other table's characters.
                MettreAJourTouches();
            }
        }

        /// <summary>Majuscules actives, pour une touche ou verrouillées</summary>
        public bool Majuscules { get { return _toucheMaj.Enfonce || _toucheMaj.Verrouillee; } }

        /// <summary>
        /// Together with WS_EX_NOACTIVATE, clicking a key leaves the focus in the control being
        /// typed into.
        /// </summary>
        protected override bool ShowWithoutActivation { get { return true; } }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x08000000; // WS_EX_NOACTIVATE
                return cp;
            }
        }

        #endregion

        #region Constructeur

        public FenClavier()
        {
            // These handlers are static, so every key of every keyboard window reports to the
            // window built last.
            BoutonClavier.TraiterToucheNormale = TraiterToucheNormale;
            BoutonClavier.TraiterToucheSpeciale = TraiterToucheSpeciale;

            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            // The place is set only by Positionner.
            StartPosition = FormStartPosition.Manual;
            BackColor = Color.FromArgb(255, 20, 20, 24);
            Text = "Clavier";

            _panneau = new PanneauClavier { Dock = DockStyle.Fill };
            // The keys are never visible, so each one is drawn here on the panel's graphics.
            _panneau.Paint += (sender, e) => { foreach (Control c in _panneau.Controls) if (c is BoutonClavier) (c as BoutonClavier).Dessiner(e.Graphics); };
            // A press in a margin or an empty cell finds no key and leaves null, so the move and
            // the release that follow do nothing.
            _panneau.MouseDown += (sender, e) => { _toucheAppuyee = ToucheEn(e.Location); if (_toucheAppuyee != null) _toucheAppuyee.Enfoncer(); };
            _panneau.MouseMove += (sender, e) => { if (_toucheAppuyee != null) _toucheAppuyee.Repeter(); };
            // Cleared after the release so that later moves without a press reach no key.
            _panneau.MouseUp += (sender, e) => { if (_toucheAppuyee != null) _toucheAppuyee.Relacher(); _toucheAppuyee = null; };
            Controls.Add(_panneau);

            // Ligne 1 : tabulation, lettres, retour arrière
            Ajouter(0, 0, 1, null, "{TAB}", Properties.Resources.imgClavierTab, BoutonClavier.BoutonCouleurFond.Moyen);
            // Three rows of ten letter keys fill columns 1 to 10, between Tab in column 0 and
            // Backspace or Enter or Up in column 11.
            _touchesLettres = new BoutonClavier[3][];
            for (int ligne = 0; ligne < 3; ligne++)
            {
                _touchesLettres[ligne] = new BoutonClavier[10];
                for (int colonne = 0; colonne < 10; colonne++)
                {
                    // Created blank; MettreAJourTouches at the end of the constructor gives them
                    // their letters.
                    BoutonClavier touche = Ajouter(1 + colonne, ligne, 1, string.Empty, string.Empty, null, BoutonClavier.BoutonCouleurFond.Clair);
                    _touchesLettres[ligne][colonne] = touche;
                }
            }
            Ajouter(11, 0, 1, null, "{BACKSPACE}", Properties.Resources.imgClavierBackSpace, BoutonClavier.BoutonCouleurFond.Moyen).Repetable = true;
            // Ligne 2 : entrée
            Ajouter(11, 1, 1, "Entrée", "{ENTER}", null, BoutonClavier.BoutonCouleurFond.Moyen).Fonte = BoutonClavier.BoutonFonte.Petite;
            // Ligne 3 : majuscules à gauche, flèche haut à droite
            _toucheMaj = Ajouter(0, 2, 1, null, string.Empty, Properties.Resources.imgClavierMaj, BoutonClavier.BoutonCouleurFond.Moyen);
            // Majuscules reads both states of this key: pressed for one key, or locked.
            _toucheMaj.Enfoncable = true;
            _toucheMaj.Verrouillable = true;
            Ajouter(11, 2, 1, null, "{UP}", Properties.Resources.imgClavierFlecheHaut, BoutonClavier.BoutonCouleurFond.Fonce).Repetable = true;
            // Ligne 4 : 123, espace, flèches, fermeture
            _touche123 = Ajouter(0, 3, 1, "123", string.Empty, null, BoutonClavier.BoutonCouleurFond.Moyen);
            _touche123.Enfoncable = true;
            _touche123.Fonte = BoutonClavier.BoutonFonte.Petite;
            // The space bar spans columns 1 to 7, 448 pixels, so the arrows start at column 8.
            Ajouter(1, 3, 7, string.Empty, " ", null, BoutonClavier.BoutonCouleurFond.Clair);
            Ajouter(8, 3, 1, null, "{LEFT}", Properties.Resources.imgClavierFlecheGauche, BoutonClavier.BoutonCouleurFond.Fonce).Repetable = true;
            Ajouter(9, 3, 1, null, "{DOWN}", Properties.Resources.imgClavierFlecheBas, BoutonClavier.BoutonCouleurFond.Fonce).Repetable = true;
            Ajouter(10, 3, 1, null, "{RIGHT}", Properties.Resources.imgClavierFlecheDroite, BoutonClavier.BoutonCouleurFond.Fonce).Repetable = true;
            // TraiterToucheSpeciale releases this key before hiding the window.
            BoutonClavier fermer = Ajouter(11, 3, 1, null, string.Empty, Properties.Resources.imgFermeture, BoutonClavier.BoutonCouleurFond.Moyen);
            fermer.Enfoncable = true;

            _largeurInitiale = 12 * TAILLE_TOUCHE + 2 * MARGE;
            ClientSize = new Size(_largeurInitiale, 4 * TAILLE_TOUCHE + 2 * MARGE);
            // Fills the letter keys, which were added with empty values.
            MettreAJourTouches();
        }

        #endregion

        #region Touches

        /// <summary>
        /// A key at column 11, row 2 lands at (4 + 704, 4 + 128) = (708, 132); the same value is
        /// stored for both cases, and MettreAJourTouches later overwrites both on the letter keys.
        /// </summary>
        private BoutonClavier Ajouter(int colonne, int ligne, int largeur, string texte, string valeur, Image image, BoutonClavier.BoutonCouleurFond couleurFond)
        {
            BoutonClavier touche = new BoutonClavier
            {
                Location = new Point(MARGE + colonne * TAILLE_TOUCHE, MARGE + ligne * TAILLE_TOUCHE),
                Size = new Size(largeur * TAILLE_TOUCHE, TAILLE_TOUCHE),
                Text = texte ?? string.Empty,
                ValeurEnvoyee = valeur,
                ValeurEnvoyeeMaj = valeur,
                Image = image,
                CouleurFond = couleurFond,
                Visible = false
            };
            // The unscaled place and width are kept so that each resizing in Positionner starts
            // from them rather than from an earlier shrunk size.
            touche.XInitial = touche.Left;
            touche.WidthInitial = touche.Width;
            _panneau.Controls.Add(touche);
            return touche;
        }

        /// <summary>
        /// Returns the first key whose bounds hold the point, or null between keys.
        /// </summary>
        private BoutonClavier ToucheEn(Point point)
        {
            foreach (Control c in _panneau.Controls)
                if (c is BoutonClavier && c.Bounds.Contains(point))
                    return c as BoutonClavier;
            return null;
        }

        /// <summary>Place sur les touches des lettres les lettres ou les chiffres, en majuscules ou non</summary>
        private void MettreAJourTouches()
        {
            // The 123 key alone chooses the table; Maj only changes the case.
            string[][] valeurs = _touche123.Enfonce ? CHIFFRES : LETTRES;
            for (int ligne = 0; ligne < 3; ligne++)
                for (int colonne = 0; colonne < 10; colonne++)
                {
                    BoutonClavier touche = _touchesLettres[ligne][colonne];
                    touche.ValeurEnvoyee = valeurs[ligne][colonne];
                    // ToUpper changes only the letters, so "é" gives "É" while digits and symbols
                    // stay the same.
                    touche.ValeurEnvoyeeMaj = valeurs[ligne][colonne].ToUpper();
                    // The label always shows what a press would send.
                    touche.Text = Majuscules ? touche.ValeurEnvoyeeMaj : touche.ValeurEnvoyee;
                }
            Rafraichir();
        }

        private void TraiterToucheNormale(BoutonClavier touche)
        {
            Envoyer(Majuscules ? touche.ValeurEnvoyeeMaj : touche.ValeurEnvoyee);
            // Les majuscules non verrouillées ne valent que pour une touche
            if (_toucheMaj.Enfonce && !_toucheMaj.Verrouillee && touche.ValeurEnvoyee.Length == 1)
            {
                // A one-shot Maj is released after a key of one character, and the labels return
                // to lower case.
                _toucheMaj.Enfonce = false;
                MettreAJourTouches();
            }
        }

        /// <summary>
        /// Maj and 123 keep their own pressed state, so only the labels need updating; any other
        /// key that reaches here is handled as the close key.
        /// </summary>
        private void TraiterToucheSpeciale(BoutonClavier touche)
        {
            if (touche == _toucheMaj || touche == _touche123)
            {
                MettreAJourTouches();
                return;
            }
            // Fermeture
            touche.Enfonce = false;
            FenClavierControleur.Cacher();
        }

        /// <summary>Envoie une valeur au contrôle associé : un texte est inséré à la place de la sélection, un code entre accolades agit comme la touche</summary>
        private static void Envoyer(string valeur)
        {
            // The controller decides which control receives the keys; with none, or with an empty
            // value such as Maj's, nothing happens.
            Control controle = FenClavierControleur.ClavierControleAssocie;
            if (controle == null || string.IsNullOrEmpty(valeur))
                return;
            TextBoxBase saisie = controle as TextBoxBase;
            // Non-text controls, and brace codes other than the four edited directly (for example
            // {ENTER}, {UP}, {DOWN}), are focused and sent as real keystrokes.
            if (saisie == null || (valeur.StartsWith("{") && !valeur.Dans("{BACKSPACE}", "{LEFT}", "{RIGHT}", "{TAB}")))
            {
                controle.Focus();
                SendKeys.Send(valeur);
                return;
            }
            // A read-only box takes no text and ignores the four direct codes, Tab included.
            if (saisie.ReadOnly)
                return;
            int debut = saisie.SelectionStart;
            switch (valeur)
            {
                case "{BACKSPACE}":
                    // With no selection, the character before the caret is selected and then
                    // removed; at position 0 nothing is removed.
                    if (saisie.SelectionLength == 0 && debut > 0)
                        saisie.Select(debut - 1, 1);
                    saisie.SelectedText = string.Empty;
                    break;
                case "{LEFT}":
                    // Collapses any selection to one place before its start, never below 0.
                    saisie.Select(Math.Max(0, debut - 1), 0);
                    break;
                case "{RIGHT}":
                    // Moves to one past the selection's end, capped at the text's length: with
                    // "abc", start 1 and length 1, the caret goes to 3.
                    saisie.Select(Math.Min(saisie.TextLength, debut + saisie.SelectionLength + 1), 0);
                    break;
                case "{TAB}":
                    // Moves to the next tab stop of the form, wrapping after the last one.
                    Form form = saisie.FindForm();
                    if (form != null)
                        form.SelectNextControl(saisie, true, true, true, true);
                    break;
                default:
                    // A value that would pass MaxLength is dropped whole: with MaxLength 5, a full
                    // text and no selection, 5 − 0 + 1 = 6 is refused, but with one character
                    // selected 5 − 1 + 1 = 5 is accepted.
                    if (saisie.MaxLength > 0 && saisie.TextLength - saisie.SelectionLength + valeur.Length > saisie.MaxLength)
                        return;
                    saisie.SelectedText = valeur;
                    break;
            }
        }

        #endregion

        #region Affichage

        /// <summary>Redessine les touches</summary>
        public void Rafraichir()
        {
            // Redraws the panel, whose Paint handler draws every key.
            _panneau.Invalidate(true);
        }

        /// <summary>Montre le clavier en bas de l'écran du contrôle associé, ou le cache en dessous</summary>
        /// <param name="animer">Faire glisser la fenêtre jusqu'à sa place</param>
        /// <param name="cacher">Cacher le clavier au lieu de le montrer</param>
        public void Positionner(bool animer, bool cacher)
        {
            // An empty rectangle means no screen is known, and the primary screen is used.
            Rectangle ecran = FenClavierControleur.ClavierEcranBounds;
            if (ecran.IsEmpty)
                ecran = Screen.PrimaryScreen.Bounds;

            // Les touches se resserrent sur un écran plus étroit que le clavier
            int largeur = Math.Min(_largeurInitiale, ecran.Width);
            // On a 640-pixel screen the ratio is 640 / 776 ≈ 0.825, so the key at x 708 and 64
            // wide moves to x 584 and is 52 wide; the height stays.
            float rapport = largeur / (float)_largeurInitiale;
            foreach (Control c in _panneau.Controls)
            {
                BoutonClavier touche = c as BoutonClavier;
                if (touche == null) continue;
                touche.Left = (int)(touche.XInitial * rapport);
                touche.Width = (int)(touche.WidthInitial * rapport);
            }
            Width = largeur;

            // Centred horizontally; shown, the keyboard touches the screen's bottom, and hidden,
            // it sits just below it.
            int x = ecran.Left + (ecran.Width - Width) / 2;
            int yMontre = ecran.Bottom - Height;
            int yCache = ecran.Bottom;
            if (!cacher && !Visible)
            {
                // When it is animated, a first showing starts below the screen so that it slides
                // up.
                Location = new Point(x, animer ? yCache : yMontre);
                Show();
            }
            if (animer)
            {
                int depart = Top;
                int arrivee = cacher ? yCache : yMontre;
                for (int etape = 1; etape <= 10; etape++)
                {
                    // Ten steps of 15 ms each; the events handled between steps let the window
                    // repaint as it moves.
                    Location = new Point(x, depart + (arrivee - depart) * etape / 10);
                    Projet.TraiterEvenements();
                    Thread.Sleep(15);
                }
            }
            // Ends exactly in place, since the integer steps only approach it.
            Location = new Point(x, cacher ? yCache : yMontre);
            // Hidden only after sliding down, so the movement stays visible.
            if (cacher)
                Hide();
            Rafraichir();
        }

        #endregion
    }
}
