/*
 * A plain Windows Forms control that can be positioned by its absolute position rather than only
 * relative to its parent. That position is computed by walking up the parent chain, and is used
 * both to keep the control still on screen when it changes parent and to turn an absolute target
 * back into a local Location. The control also exposes its size, visibility, child controls and
 * mouse enter/leave events through IToolsControle, so toolkit code can handle it like any other
 * toolkit control.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Welteria.Tools
{
    public class Forme : Control,IToolsControle
    {
        #region Propriétés
    
        /// <summary>
        /// Hidden from the designer and never serialized; reading and writing both go through
        /// ToolsControle.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new int X
        {
            get { return ToolsControle.GetX(this); }
            set { ToolsControle.SetX(this, value); }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new int Y
        {
            get { return ToolsControle.GetY(this); }
            set { ToolsControle.SetY(this, value); }
        }

        /// <summary>
        /// Plain stored value, hidden from the designer; nothing in this class assigns it, so it
        /// stays 0 until a caller sets it.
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

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsMouseHover { get; set; }

        /// <summary>
        /// Shown in the property grid under Apparence, with an empty string as the designer
        /// default; storage is handled by ToolsControle.
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue("")]
        [Description("Bulle d'aide à afficher")]
        [Category("Apparence")]
        public string BulleTexte
        {
            get { return ToolsControle.GetBulleTexte<Forme>(this); }
            set {ToolsControle.SetBulleTexte<Forme>(this,value) ; }
        }


        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control ParentLocationAbsolue
        {
            get { return Parent; }
            // Records the absolute position before the parent changes, then moves Location by the
            // difference, so the absolute position stays the same. Example: absolute (100,50)
            // before and (130,70) under the new parent shifts Location by (-30,-20).
            set {
                Point pLocationAbsolueAvantParent = this.LocationAbsolue;
                Parent = value;
                Point pLocationAbsolueApresParent = this.LocationAbsolue;
                Location = new Point( Location.X + (pLocationAbsolueAvantParent.X - pLocationAbsolueApresParent.X),Location.Y + (pLocationAbsolueAvantParent.Y - pLocationAbsolueApresParent.Y));
            }
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Point LocationAbsolue
        {
            get
            {
                // Adds the Location of every ancestor, up to and including the top-level one, to
                // this control's Location. Example: Location (10,5), parent at (20,30) and form at
                // (100,100) give (130,135).
                Point lPosition = Location;
                Control pControleContenant = Parent;
                while (pControleContenant != null)
                {
                    lPosition = new Point(lPosition.X + pControleContenant.Location.X, lPosition.Y + pControleContenant.Location.Y);
                    pControleContenant = pControleContenant.Parent;
                }
                return lPosition;
            }
            set
            {
                // With no parent, the absolute and local positions are the same.
                if (this.Parent == null)
                {
                    Location = value;
                }
                else if (this.Parent is IToolsControle)
                {
                    // Subtracts the parent's own absolute position to get a Location relative to
                    // that parent.
                    Location = new Point(value.X - (this.Parent as IToolsControle).LocationAbsolue.X, value.Y - (this.Parent as IToolsControle).LocationAbsolue.Y);
                }
                else
                {
                    // Any other parent has no LocationAbsolue to subtract, so only an error is
                    // shown and Location is left unchanged.
                    Dialogue.Erreur("Le parent n'étant pas IToolsControle, la position absolue ne peut pas être modifiée.");
                }
            }
        }

        #endregion

        #region Constructeurs
    
        public Forme()
        {
            InitializeComponent();
       }

        private void InitializeComponent()
        {
        }

        #endregion

        /// <summary>
        /// These explicit members forward to the inherited Control members; Location is read-only
        /// through the interface.
        /// </summary>
        int IToolsControle.Width {get {return Width;} set{Width= value;}}
        int IToolsControle.Height {get{return Height;} set{Height=value;}}
        bool IToolsControle.Visible {get{return Visible;} set{Visible=value;}}
        Point IToolsControle.Location  {get{return Location;}}
        System.Windows.Forms.Control.ControlCollection IToolsControle.Controls {get{return Controls;}}
    
        /// <summary>
        /// Handlers added through the interface are attached to the control's own MouseEnter event,
        /// so they also fire for direct subscribers' events and can be removed either way.
        /// </summary>
        event EventHandler IToolsControle.MouseEnter
        {
            add{
                MouseEnter += value;
            }
            remove{
                MouseEnter -= value;
            }
        }
        event EventHandler IToolsControle.MouseLeave
        {
            add
            {
                MouseLeave += value;
            }
            remove
            {
                MouseLeave -= value;
            }
        }
   }
}
