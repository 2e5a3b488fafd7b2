using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Welteria.Tools
    {
    /// <summary>Champ de saisie numérique</summary>
    [Designer(typeof (SaisieDesigner))]
    public class SaisieNumerique : NumericUpDown, IToolsControle
        {
        #region Propriétés
        /// <summary>Position X du contrôle dans le parent.</summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int X
            {
            get { return ToolsControle.GetX(this); }
            set { ToolsControle.SetX(this, value); }
            }

        /// <summary>Position Y du contrôle dans le parent.</summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Y
            {
            get { return ToolsControle.GetY(this); }
            set { ToolsControle.SetY(this, value); }
            }

        /// <summary>Position X absolue initiale du contrôle sur la feuille.</summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int XInitial { get; set; }

        /// <summary>Position Y absolue initiale du contrôle sur la feuille.</summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int YInitial { get; set; }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int WidthInitial { get; set; }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int HeightInitial { get; set; }

        // Fait référence au contrôle que l'on est en train de survoler avec la souris.
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsMouseHover { get; set; }

        // Contient le texte de la bulle d'aide.
        /// <summary>Texte de la bulle d'aide.</summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Apparence")]
        [Description("Bulle d'aide à afficher")]
        [DefaultValue("")]
        public string BulleTexte
            {
            get { return ToolsControle.GetBulleTexte(this); }
            set { ToolsControle.SetBulleTexte(this, value); }
            }

        /// <summary>Parent visé par la propriété LocationAbsolue.</summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control ParentLocationAbsolue
            {
            get
                {
                return Parent;
                }
            set
                {
                // Conserver la valeur de LocationAbsolue avant de changer le parent pour pouvoir conserver la position absolue.
                var Position = LocationAbsolue;
                Parent = value;
                // Positionner le contrôle par rapport à la position conservée.
                var NouvellePosition = LocationAbsolue;
                Location = new Point(Location.X + (Position.X - NouvellePosition.X), Location.Y + (Position.Y - NouvellePosition.Y));
                }
            }

        /// <summary>Position en X,Y du contrôle, relativement à la feuille . Utilise les positions des parents pour déterminer la position.</summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Point LocationAbsolue
            {
            get
                {
                var Position = Location;                
                var Parnt = Parent;

                // Boucler tant qu'il y a un parent
                while (Parnt != null)
                    {
                    Position = new Point(Position.X + Parnt.Location.X, Position.Y + Parnt.Location.Y);

                    Parnt = Parnt.Parent;
                    }

                return Position;
                }
            set
                {
                if (Parent == null)
                    {
                    Location = value;
                    }
                //Pas dans le designer, on peut traiter le relatif
                else if (Parent is IToolsControle)
                    {
                    Location = new Point(value.X - ((Parent as IToolsControle).LocationAbsolue.X), value.Y - ((Parent as IToolsControle).LocationAbsolue.Y));
                    }
                else
                    {
                    Dialogue.Erreur("Le parent n'étant pas IToolsControle, la position absolue ne peut pas être modifiée.");
                    }
                }
            }

        /// <summary>Met en vue ou masque les boutons de changement de valeur.</summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(true)]
        public bool AvecBoutons
            {
            get { return Controls[0].Visible; }
            set { Controls[0].Visible = value; }
            }
        #endregion

        #region Evènements surchargés
        #endregion

        #region Méthodes privées spécifiques au contrôle
        /// <summary>Constructeur</summary>
        public SaisieNumerique()
            {
            // Sauvegarde et restauration de la hauteur interdite : permet d'augmenter la hauteur des contrôles texbox (pour le designer).
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.FixedHeight, false);
            InitializeComponent();

            Controls[0].Visible = false;
            // La zone de texte prend toute la place à droite.
            Controls[1].Width = Width;

            AvecBoutons = true;
            }

        /// <summary>Initialise le contrôle.</summary>
        private void InitializeComponent()
            {
            SuspendLayout();

            BackColor = Color.White;

            ResumeLayout();
            }
        #endregion

        #region Méthodes privées spécifiques à l'objet

        int IToolsControle.Width
            {
            get { return Width; }
            set { Width = value; }
            }

        int IToolsControle.Height
            {
            get { return Height; }
            set { Height = value; }
            }

        bool IToolsControle.Visible
            {
            get { return Visible; }
            set { Visible = value; }
            }

        Point IToolsControle.Location
            {
            get { return Location; }
            }

        Control.ControlCollection IToolsControle.Controls
            {
            get { return Controls; }
            }

        event EventHandler IToolsControle.MouseEnter
            {
            add { MouseEnter += value; }
            remove { MouseEnter -= value; }
            }

        event EventHandler IToolsControle.MouseLeave
            {
            add { MouseLeave += value; }
            remove { MouseLeave -= value; }
            }
        #endregion
        }
    }
