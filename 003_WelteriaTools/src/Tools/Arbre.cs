using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Welteria.Tools;

namespace Tools
{
    /// <summary>    Arbre.    </summary>
    public class Arbre : TreeView, IToolsControle
    {
        #region Interface IToolsControle

        /// <summary>
        /// Read and written only through the GetX and SetX helpers; hidden from the designer and
        /// never serialized.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int X { get { return this.GetX(); } set { this.SetX(value); } }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Y { get { return this.GetY(); } set { this.SetY(value); } }

        /// <summary>
        /// These initial values are plain stored values with no logic in this class. They are
        /// hidden and not serialized, so they exist only at runtime.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int XInitial { get; set; }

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

        /// <summary>
        /// Only a stored flag; nothing in this class sets it.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsMouseHover { get; set; }

        /// <summary>
        /// Because the default is empty, the designer writes the tip into generated code only when
        /// it is non-empty. The text is kept through the GetBulleTexte and SetBulleTexte helpers.
        /// </summary>
        [Category("Apparence")]
        [Description("Bulle d'aide à afficher")]
        [DefaultValue("")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public string BulleTexte { get { return this.GetBulleTexte<Arbre>(); } set { this.SetBulleTexte(value); } }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control ParentLocationAbsolue { get { return this.Parent; }
            // Re-parents the control while keeping its absolute position. Example: Location
            // (10,10) with absolute position (150,90). After the switch the absolute position
            // reads (60,40), so Location becomes (10+90, 10+50) = (100,60) and the absolute
            // position returns to (150,90).
            set
            {
                // Must be read before Parent changes, because LocationAbsolue depends on the
                // parent chain.
                Point locationAbsolueAncienParent = this.LocationAbsolue;
                this.Parent = value;
                Point locationAbsolueNouveauParent = this.LocationAbsolue;
                this.Location = new Point(this.Location.X + (locationAbsolueAncienParent.X - locationAbsolueNouveauParent.X), 
                                          this.Location.Y + (locationAbsolueAncienParent.Y - locationAbsolueNouveauParent.Y));
            }
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Point LocationAbsolue
        {
            get
            {
                Point locationAbsolue = this.Location;
                // Adds the Location of every ancestor up to the top-level control, so borders,
                // captions and scroll offsets are not counted. With no parent, the result equals
                // Location.
                for (Control parent = this.Parent; parent != null; parent = parent.Parent)
                    locationAbsolue = new Point(locationAbsolue.X + parent.Location.X, locationAbsolue.Y + parent.Location.Y);
                return locationAbsolue;
            }
            set
            {
                if (this.Parent == null)
                    this.Location = value;
                else
                {
                    // Only an IToolsControle parent can report its own LocationAbsolue. Any other
                    // parent shows an error and leaves Location unchanged.
                    if (this.Parent is IToolsControle)
                        this.Location = new Point(value.X - (this.Parent as IToolsControle).LocationAbsolue.X, value.Y - (this.Parent as IToolsControle).LocationAbsolue.Y);
                    else
                        Dialogue.Erreur("Le parent n'étant pas IToolsControle, la position absolue ne peut pas être modifiée.");
                }
            }
        }

        /// <summary>
        /// Explicit implementations route the interface members to the control's own ones; Location
        /// is read-only through the interface.
        /// </summary>
        int IToolsControle.Width { get { return this.Width; } set { this.Width = value; } }
        int IToolsControle.Height { get { return this.Height; } set { this.Height = value; } }
        bool IToolsControle.Visible { get { return this.Visible; } set { this.Visible = value; } }
        Point IToolsControle.Location { get { return this.Location; } }
        ControlCollection IToolsControle.Controls { get { return this.Controls; } }

        /// <summary>
        /// Handlers subscribed through the interface are attached to the control's own MouseEnter
        /// and MouseLeave events, and removed from them the same way.
        /// </summary>
        event EventHandler IToolsControle.MouseEnter
        {
            add { this.MouseEnter += value; }
            remove { this.MouseEnter -= value; }
        }

        event EventHandler IToolsControle.MouseLeave
        {
            add { this.MouseLeave += value; }
            remove { this.MouseLeave -= value; }
        }

        #endregion

        public Arbre()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
        }
    }
}
