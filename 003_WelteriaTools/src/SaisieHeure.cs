using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Welteria.Tools
    {
    /// <summary>
    /// Saisie d'une heure en mode HH:MM.<br/>
    /// Une fois le contrôle pris dans le designer, toutes les propriétés ont des valeurs par défaut destinées à un usage immédiat.
    /// </summary>
    public class SaisieHeure : Saisie
        {
        #region Constantes
        private const string TexteVide = "__:__";
        #endregion

        #region Propriétés
        /// <summary>Obtient ou défini la valeur de l'heure en DateTime.</summary>
        public DateTime? ValueDateTime
            {
            get
                {
                if (Text == string.Empty || Text == TexteVide)
                    return null;

                DateTime Heure;

                if (!DateTime.TryParseExact(Text, "HH:mm", DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.None, out Heure))
                    return null;

                return Heure;
                }
            set { Text = !value.HasValue ? string.Empty : value.Value.VersChaineHeure(); }
            }

        /// <summary>Obtient ou défini la valeur de l'heure en Timespan.</summary>
        public TimeSpan? Value
            {
            get
                {
                if (Text == string.Empty || Text == TexteVide)
                    return null;

                TimeSpan Heure;
                if (!TimeSpan.TryParseExact(Text, "c", null, out Heure))
                    return null;

                return Heure;
                }
            set { Text = value == null ? string.Empty : value.Value.VersChaine(false); }
            }
        #endregion

        #region Evènements surchargés
        #endregion

        #region Images
        #endregion

        #region ToolTip
        #endregion

        #region Méthodes privées spécifiques au contrôle
        /// <summary>Constructeur.</summary>
        public SaisieHeure()
            {
            // Sauvegarde et restauration de la hauteur interdite : permet d'augmenter la hauteur des contrôles texbox (pour le designer).
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.FixedHeight, false);
            InitializeComponent();

            Enter += (sender, e) => TraiterEntreeChamp();
            Leave += (sender, e) => TraiterSortieChamp();

            KeyPress += (sender, e) => TraiterKeyPress(e);
            KeyDown += (sender, e) => TraiterKeyDown(e);

            Validating += (sender, e) => TraiterValidationChamp(e);

            MouseUp += (sender, e) => TraiterMouseUp();
            }

        /// <summary>Initialise le contrôle.</summary>
        private void InitializeComponent()
            {
            SuspendLayout();

            BackColor = Color.White;

            ResumeLayout();
            }

        /// <summary>Gère l'entrée dans le contrôle, positionne le curseur en début de texte et selectionne les deux premiers caractères.</summary>
        private void TraiterEntreeChamp()
            {
            if (Text == string.Empty)
                Text = TexteVide;
            SelectionStart = 0;
            SelectionLength = 2;
            _entreeRecente = true;
            }

        // Supprime la sélection si la souris est utilisée juste après l'entrée dans le champ.
        private void TraiterMouseUp()
            {
            if (_entreeRecente && Text == TexteVide)
                {
                SelectionStart = 0;
                SelectionLength = 0;
                _entreeRecente = false;
                }
            }

        /// <summary>Gère la validation du champ, vérifie la validité de l'heure et nettoie l'affichage.</summary>
        /// <param name="e">Paramètres de l'évènement Validating.</param>
        private void TraiterValidationChamp(System.ComponentModel.CancelEventArgs e)
            {
            if (Text.Dans(TexteVide, string.Empty))
                return;

            CorrigerText();
            // Convertir en heure valide.
            string[] Morceaux = Text.SepareePar(':');
            if (Morceaux.Length == 2)
                { 
                int Heures = Morceaux[0].Replace("_", string.Empty).ToInteger();
                int Minutes = Morceaux[1].Replace("_", string.Empty).ToInteger();
                Text = string.Format("{0}:{1}", Heures.VersChaineAvecZero(2), Minutes.VersChaineAvecZero(2));
                }

            // Vérifier la validité.
            if (!ValueDateTime.HasValue)
                {
                var ToolTip = new ToolTip { ToolTipTitle = "Heure erronée", ToolTipIcon = ToolTipIcon.Error };
                ToolTip.Show("L'heure spécifiée n'est pas valide", this, 1500);
                e.Cancel = true;
                }
            }

        /// <summary>Gère la sortie du champ, si celui-ci est vide, mettre dans une chaîne vide.</summary>
        private void TraiterSortieChamp()
            {
            if (Text == TexteVide)
                Text = string.Empty;
            }

        /// <summary>Gère les suppressions de caractères dans le champ (key down).</summary>
        private void TraiterKeyDown(System.Windows.Forms.KeyEventArgs e)
            {
            // Détecte les touches de suppression.
            if (e.KeyData != Keys.Delete && e.KeyData != Keys.Back)
                return;

            GererSuppression(e.KeyData);
            e.SuppressKeyPress = true;
            }

        /// <summary>Gère les saisies dans le champ (keypress).</summary>
        private void TraiterKeyPress(System.Windows.Forms.KeyPressEventArgs e)
            {
            CorrigerText();
            _entreeRecente = false;
            e.Handled = true;

            var Position = SelectionStart;
            if (Position >= Text.Length)
                return;

            if (e.KeyChar >= '0' && e.KeyChar <= '9' || e.KeyChar == ' ')
                {
                if (SelectionLength > 0)
                    // Une zone du champ est préselectionnée, la vider dans un premier temps.
                    GererSuppression(Keys.Delete);

                // Entrer le caractère dans le "masque"
                if (Text[Position] == ':')
                    Position++;

                var Chiffre = e.KeyChar == ' ' ? '_' : e.KeyChar;
                Text = Text.ReplaceAtIndex(Position, 1, Chiffre.ToString(CultureInfo.InvariantCulture));

                // Décaler le curseur d'une position.
                Position++;
                if (Position >= Text.Length)
                    {
                    // Envoyer la touche TAB pour passer au contrôle suivant.
                    SendKeys.Send("{tab}");
                    return;
                    }

                if (Text[Position] == ':')
                    {
                    ++Position;
                    SelectionLength = 2;
                    }
                SelectionStart = Position;
                }
            }

        /// <summary>Gère la suppression des caractères de l'heure.</summary>
        /// <param name="key">Touche a supprimer.</param>
        private void GererSuppression(Keys key)
            {
            CorrigerText();
            var Position = SelectionStart;
            if (SelectionLength < 1)
                {
                // Pas de sélection, on supprime un seul caractère.
                if (key == Keys.Back)
                    --Position;
                if (Position < 0 || Position >= Text.Length)
                    return;
                if (Text[Position] != ':')
                    Text = Text.ReplaceAtIndex(Position, 1, "_");
                }
            else
                {
                // Suppression de la sélection.
                for (int i = Position, Fin = Position + SelectionLength; i < Fin; ++i)
                    if (Text[i] != ':')
                        Text = Text.ReplaceAtIndex(i, 1, "_");
                }
            SelectionStart = Position;
            SelectionLength = 0;
            }

        /// <summary>Corrige le contenu du champ : il doit être au format "00:00".<br/>
        /// Utile lorsque le texte est défini par code, sans que toutes les touches aient été pressées.</summary>
        private void CorrigerText()
            {
            Text = Text.Gauche(2) + ":" + Text.Partie(3);
            }
        #endregion

        #region Méthodes privées spécifiques à l'objet
        // Variables privées
        private bool _entreeRecente;
        #endregion
        }
    }
