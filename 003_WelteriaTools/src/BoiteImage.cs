/*
 * A transparent picture box that joins the IToolsControle family. X, Y and the tooltip text are
 * delegated to the static ToolsControle helpers, and the explicit interface members forward to the
 * inherited Width, Height, Visible, Location, Controls and mouse events. Positions can also be
 * read and written in absolute terms by summing the Location of every ancestor.
 * ParentLocationAbsolue reparents the control without moving it on that absolute scale. While
 * IgnorerClics is set, the message NativeMethods.WM_NCHITTEST_ is answered with -1 instead of
 * reaching the base handler.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Welteria.Tools
{
    public class BoiteImage
        : PictureBox
        , IToolsControle
    {
        #region Propriétés

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int X {
	        get { return ToolsControle.GetX(this); }
	        set { ToolsControle.SetX(this, value); }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int Y {
	        get { return ToolsControle.GetY(this); }
	        set { ToolsControle.SetY(this, value); }
        }
        /// <summary>
        /// These hold no logic here. They are hidden from the designer and never serialized, so
        /// they only carry what code sets at run time.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int XInitial { get; set; }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int YInitial { get; set; }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int WidthInitial { get; set; }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int HeightInitial { get; set; }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsMouseHover { get; set; }
        /// <summary>
        /// Storage and display of the tooltip are left to ToolsControle, which gets the concrete
        /// control type as its type argument.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue("")]
        [Description("Bulle d'aide à afficher")]
        [Category("Apparence")]
        [Browsable(true)]
        public string BulleTexte {
	        get { return ToolsControle.GetBulleTexte<BoiteImage>(this); }
	        set { ToolsControle.SetBulleTexte<BoiteImage>(this, value); }
        }
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control ParentLocationAbsolue 
        {
		    get { return Parent; }
		    // Reparents while keeping the absolute position: the absolute location is taken before
		    // and after the change, and the difference is added to Location. Example: before the
		    // change the absolute location is (130,235) and Location is (10,5). Under a new parent
		    // chain summing to (50,40), the location after is (60,45). Location then becomes
		    // (10+70, 5+190) = (80,195), which sums back to (130,235).
		    set 
            {
			    Point avant = LocationAbsolue;
			    Parent = value;
			    var apres = LocationAbsolue;
			    Location = new Point(Location.X + (avant.X - apres.X), Location.Y + (avant.Y - apres.Y));
		    }
	    }
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Point LocationAbsolue {
		    // Walks up the Parent chain adding each ancestor's Location, top-level form included.
		    // A control at (10,5) in a panel at (20,30) on a form at (100,200) reports (130,235);
		    // with no parent the result is just Location.
		    get {
                Control p = this;
			    var loc = this.Location;
			    while ((p = p.Parent) != null)
				    loc = new Point(loc.X + p.Location.X, loc.Y + p.Location.Y);
			    return loc;
		    }
		    set {
			    if (Parent==null) {
				    Location=value;
				    return;
			    }
			    // Only an IToolsControle parent exposes LocationAbsolue, so the target is turned
			    // into parent-relative coordinates. Example: target (130,235) under a parent at
			    // absolute (120,230) gives Location (10,5).
			    var tool=Parent as IToolsControle;
			    if (tool!=null) {
				    Location=new Point(value.X-tool.LocationAbsolue.X, value.Y-tool.LocationAbsolue.Y);
				    return;
			    }
			    // Under any other parent Location stays unchanged, and the only effect is the
			    // message through Dialogue.Erreur.
			    Dialogue.Erreur("Le parent n'étant pas IToolsControle, la position absolue ne peut pas être modifiée.");
		    }
	    }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(false)]
        public Boolean IgnorerClics { get; set; }
        #endregion

        public BoiteImage()
            : base()
        {
            InitializeComponent();
            IgnorerClics = false;
        }
        private void InitializeComponent() {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            SuspendLayout();
            // 
            // BoiteImage
            // 
            BackColor = Color.Transparent;
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            ResumeLayout(false);
        }
        protected override void WndProc(ref Message m)
        {
            // Only this one message is intercepted, and only while IgnorerClics is true. Every
            // other message, and this one when the flag is false, goes to the base handler.
            if (IgnorerClics && m.Msg == NativeMethods.WM_NCHITTEST_)
            {
                // Answering -1 without calling the base keeps PictureBox from processing the
                // message. For the Win32 hit-test message, -1 is the code for a transparent spot,
                // so mouse input goes to the window underneath.
                m.Result = new IntPtr(-1);
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        #region IToolsControle
        int IToolsControle.Width 
        {
            get { return Width; } 
            set { Width=value; }
        }
        int IToolsControle.Height 
        {
            get { return Height; } 
            set { Height=value; }
        }
        bool IToolsControle.Visible 
        {
            get { return Visible; } 
            set { Visible=value; }
        }
        Point IToolsControle.Location 
        {
            get { return Location; }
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
        System.Windows.Forms.Control.ControlCollection IToolsControle.Controls 
        {
            get { return Controls; } 
        }
        #endregion
    }

}
