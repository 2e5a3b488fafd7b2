/*
 * Provides a check box switch whose checked state can be set from code without raising
 * CheckedChanged, plus a subclass drawn as a push button. X, Y and the tooltip text are read and
 * written through ToolsControle helpers, while size, visibility, location, child controls and
 * mouse events are exposed to IToolsControle by forwarding to the control's own members.
 * LocationAbsolue sums Location up the parent chain, and ParentLocationAbsolue uses it to keep the
 * control at the same absolute spot when it changes parent. Cocher and Decocher raise the
 * PauseOnCheckedChanged flag around the Checked assignment, and OnCheckedChanged reads it.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;

namespace Welteria.Tools
{
    [Designer(typeof(InterrupteurDesigner))]
    public class Interrupteur : CheckBox, IToolsControle
    {
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new int X
        {
            get { return ToolsControle.GetX(this); }
            set { ToolsControle.SetX(this, value); }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new int Y
        {
            get { return ToolsControle.GetY(this); }
            set { ToolsControle.SetY(this, value); }
        }

        /// <summary>
        /// Plain stored values that this class never reads or writes; like the other hidden
        /// members, they are kept out of the designer and out of serialized code.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int XInitial { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int YInitial { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int WidthInitial { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int HeightInitial { get; set; }

        /// <summary>
        /// Only stored here; nothing in this class updates it on mouse movement.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsMouseHover { get; set; }

        /// <summary>
        /// DefaultValue("") lets the designer skip writing the property while the text is empty.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Apparence")]
        [DefaultValue("")]
        [Description("Bulle d'aide à afficher")]
        [Browsable(true),
        EditorBrowsable(EditorBrowsableState.Always)]
        public string BulleTexte
        {
            get { return ToolsControle.GetBulleTexte(this); }
            set { ToolsControle.SetBulleTexte(this, value); }
        }

        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(true)]
        public new Control ParentLocationAbsolue
        {
            get { return Parent;  }
            set { 
                // Takes the absolute position before and after the parent change and shifts
                // Location by the difference, so the control stays put on screen. Example:
                // absolute (100,50) before and (130,70) after gives a shift of (-30,-20).
                Point avant = LocationAbsolue;
                Parent = value;
                Point après = LocationAbsolue;

                Location = new Point(Location.X + (avant.X - après.X), Location.Y + (avant.Y - après.Y));
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(true),
        EditorBrowsable(EditorBrowsableState.Always)]
        public new Point LocationAbsolue
        { 
            get { 
                Point position = Location;
                // Adds the Location of every ancestor, including the top-level window. Example:
                // Location (10,5) in a panel at (20,30) on a form at (100,100) gives (130,135).
                for (Control parent = Parent; parent != null; parent = parent.Parent)
                    position = new Point(position.X + parent.Location.X, position.Y + parent.Location.Y);
                return position;
            }
            set
            {
                // With no parent, absolute and relative positions are the same. With an
                // IToolsControle parent, the parent's absolute position is subtracted. Any other
                // parent only shows an error and leaves Location unchanged.
                if (Parent == null)
                    Location = value;
                else 
                    if (Parent is IToolsControle)
                        Location = new Point(value.X - (Parent as IToolsControle).LocationAbsolue.X, value.Y - (Parent as IToolsControle).LocationAbsolue.Y);
                    else
                        Dialogue.Erreur("Le parent n'étant pas IToolsControle, la position absolue ne peut pas être modifiée.");
            }
        }

        /// <summary>
        /// While true, OnCheckedChanged skips the base call, so CheckedChanged handlers are not
        /// run.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool PauseOnCheckedChanged { get; set; }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool? ValueThreeState
        {
            get
            {
                // Any state other than Checked or Unchecked maps to null.
                switch (CheckState)
                {
                    default: case CheckState.Indeterminate: return null;
                    case CheckState.Checked: return true;
                    case CheckState.Unchecked: return false;
                }
            }
            set
            {
                // Null sets Indeterminate, true sets Checked and false sets Unchecked. The pause
                // flag is not raised here, so a resulting Checked change still fires
                // CheckedChanged.
                bool etat = value ?? false;
                if (value != null)
                {
                    if (etat == false)
                        CheckState = CheckState.Unchecked;
                    else
                        if (etat == true)
                        CheckState = CheckState.Checked;
                } else
                    CheckState = CheckState.Indeterminate;
            }
        }

        public Interrupteur()
        {
            InitializeComponent();
            PauseOnCheckedChanged = false;
            CheckAlign = ContentAlignment.TopLeft;
        }

        void InitializeComponent()
        {
        }

        /// <summary>
        /// Only CheckedChanged is held back; CheckStateChanged is raised through its own,
        /// non-overridden method.
        /// </summary>
        protected override void OnCheckedChanged(EventArgs e)
        {
            if (!PauseOnCheckedChanged)
                base.OnCheckedChanged(e);
        }

        /// <summary>
        /// Assigning Checked inside the paused window changes the state without notifying handlers.
        /// The flag is cleared afterwards, so later user clicks raise events again.
        /// </summary>
        public void Cocher(bool actif = true)
        {
            PauseOnCheckedChanged = true;
            Checked = actif;
            PauseOnCheckedChanged = false;
        }

        /// <summary>
        /// Inverts its argument: Decocher() unchecks, and Decocher(false) checks.
        /// </summary>
        public void Decocher(bool inactif = true)
        {
            PauseOnCheckedChanged = true;
            Checked = !inactif;
            PauseOnCheckedChanged = false;
        }

        /// <summary>
        /// These explicit members forward to the control's own properties. Through the interface,
        /// Location can only be read.
        /// </summary>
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
    }

    public class InterrupteurBouton : Interrupteur
    {
        /// <summary>
        /// The base constructor runs first. This class's private InitializeComponent then switches
        /// the appearance to a button, so the base settings such as CheckAlign stay in place.
        /// </summary>
        public InterrupteurBouton()
        {
            InitializeComponent();
        }

        void InitializeComponent()
        {
            Appearance = Appearance.Button;
        }
    }
}
