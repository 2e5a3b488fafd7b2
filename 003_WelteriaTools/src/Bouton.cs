/*
 * A Windows Forms button that joins the IToolsControle family, with auto-repeat, optional refusal
 * of focus and touch input. Absolute positioning and tooltip text work as in the other tools
 * controls, going through ToolsControle and the Parent chain. Once RepeteDelaiInitial is non-zero,
 * a press clicks at once, then again after the initial delay and then at each follow-up delay
 * until release. The repeat timer created on press is what OnClick checks to drop the extra click
 * of the release. Touch events are rewritten as left-button mouse events so they reach the same
 * repeat path. The file also holds the smart-tag designer and its name-based action list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Windows7.Multitouch;
using Windows7.Multitouch.WinForms;

namespace Welteria.Tools
{
    [Designer(typeof(BoutonDesigner))]
    public class Bouton
        : Button
        , IToolsControle
    {
        private bool _enfonce;
        private bool _focusable;
        private Keys _hotKey;
        /// <summary>
        /// Created lazily by the TouchHandler getter, so it stays null until touch support is first
        /// needed or assigned; TouchHandlerActif checks exactly that.
        /// </summary>
        private TouchHandler _touchHandler;
        private int _repeteDelaiSuivant;
        /// <summary>
        /// Exists only between a press and its release; OnClick reads it to tell repeat clicks
        /// apart from the release click.
        /// </summary>
        private Timer _repeteTimer;

        #region Propriétés

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int X
        {
            get { return ToolsControle.GetX(this); }
            set { ToolsControle.SetX(this, value); }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int Y
        {
            get { return ToolsControle.GetY(this); }
            set { ToolsControle.SetY(this, value); }
        }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int XInitial { get; set; }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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
        [DefaultValue("")]
        [Description("Bulle d'aide à afficher")]
        [Category("Apparence")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        public string BulleTexte
        {
            get { return ToolsControle.GetBulleTexte<Bouton>(this); }
            set { ToolsControle.SetBulleTexte<Bouton>(this, value); }
        }
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control ParentLocationAbsolue
        {
            get { return Parent; }
            // Keeps the absolute position across a parent change: the absolute location before and
            // after is compared, and the difference is folded into Location.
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
        public Point LocationAbsolue
        {
            // Sums Location up through every ancestor, top-level form included. A button at (4,6)
            // in a panel at (10,10) on a form at (50,80) reports (64,96).
            get
            {
                Control p = this;
                var loc = this.Location;
                while ((p = p.Parent) != null)
                    loc = new Point(loc.X + p.Location.X, loc.Y + p.Location.Y);
                return loc;
            }
            // Without a parent the value is stored as is. Under an IToolsControle parent, the
            // parent's absolute location is subtracted. Under any other parent, Dialogue.Erreur is
            // the only effect and the button does not move.
            set
            {
                if (Parent == null)
                {
                    Location = value;
                    return;
                }
                var tool = Parent as IToolsControle;
                if (tool != null)
                {
                    Location = new Point(value.X - tool.LocationAbsolue.X, value.Y - tool.LocationAbsolue.Y);
                    return;
                }
                Dialogue.Erreur("Le parent n'étant pas IToolsControle, la position absolue ne peut pas être modifiée.");
            }
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(false)]
        public Boolean Enfonce
        {
            get { return _enfonce; }
            // Invalidate so the next paint reflects the state that DeterminerEtat derives from the
            // new value.
            set { _enfonce = value; Invalidate(); }
        }
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(true)]
        public Boolean Focusable
        {
            get { return _focusable; }
            // Setting false subscribes TraiterGotFocus, so any focus received is handed back to
            // the previously focused control. Removing before adding keeps the handler attached at
            // most once when false is set again and again. Setting true just detaches it, which
            // does nothing if it was never attached.
            set 
            { 
                _focusable = value;
                if (value)
                {
                    GotFocus -= TraiterGotFocus;
                }
                else
                {
                    GotFocus -= TraiterGotFocus;
                    GotFocus += TraiterGotFocus;
                }
            }
        }
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(Keys.None)]
        public Keys HotKey
        {
            get { return _hotKey; }
            // Re-applies the current tooltip text through ToolsControle.SetBulleTexte, so that
            // call runs again with the new key in place.
            set { _hotKey = value; ToolsControle.SetBulleTexte(this, BulleTexte); }
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(0)]
        public int RepeteDelaiInitial
        {
            get { return _repeteDelaiInitial; }
            // Zero means no auto-repeat. Handlers are attached only on the change from zero to
            // non-zero and detached only on the change to zero. The early return on an unchanged
            // value keeps them from being attached twice, and a change between two non-zero values
            // only updates the delay.
            set
            {
                if (value == _repeteDelaiInitial) return;

                if (value == 0)
                {
                    MouseDown -= TraiterMouseDown;
                    MouseUp -= TraiterMouseUp;
                    // Guarded so that disabling does not create a touch handler through the lazy
                    // getter just to unsubscribe from it.
                    if (TouchHandlerActif)
                    {
                        TouchHandler.TouchDown -= TraiterTouchDown;
                        TouchHandler.TouchUp -= TraiterTouchUp;
                    }
                }
                else if (_repeteDelaiInitial == 0)
                {
                    MouseDown += TraiterMouseDown;
                    MouseUp += TraiterMouseUp;
                    TouchHandler.TouchDown += TraiterTouchDown;
                    TouchHandler.TouchUp += TraiterTouchUp;
                }
                _repeteDelaiInitial       = value;
                // With no follow-up delay set yet, it defaults to half the initial one through
                // integer division: 400 gives 200, and 1 gives 0.
                if (_repeteDelaiSuivant == 0) 
                    _repeteDelaiSuivant   = _repeteDelaiInitial / 2;
            }
        }
        /// <summary>
        /// This 300 differs from the 0 the constructor assigns, so that first assignment takes the
        /// disabling branch instead of returning early. Both delays are therefore zero after
        /// construction.
        /// </summary>
        private int _repeteDelaiInitial = 300;
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TouchHandler TouchHandler                     
        { 
            get 
            {
                if (_touchHandler == null)
                {
                    _touchHandler = Factory.CreateHandler<TouchHandler>(this);
            	}
                return _touchHandler;
            }
            set { _touchHandler = value; } 
        }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Boolean TouchHandlerActif
        {
            get { return _touchHandler != null; }
        }
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(0)]
        public int RepeteDelaiSuivant
        {
            get { return _repeteDelaiSuivant; }
            // No handlers change here. A non-zero value set before RepeteDelaiInitial is kept, not
            // replaced by the half-delay default.
            set { _repeteDelaiSuivant = value; }
        }

        #endregion
        
        #region Infos
        /// <summary>
        /// Checks in priority order. Disabled gives Grise, and hover gives Survole even when the
        /// button is pressed or focused. Otherwise Enfonce wins, then focus gives Selectionne, and
        /// anything else is Repos. Example: enabled, Enfonce true and the mouse away gives Enfonce;
        /// the same with the mouse over gives Survole.
        /// </summary>
        protected BoutonEtat DeterminerEtat()
        {
            return 
			    !Enabled                    ? BoutonEtat.Grise 	  :
			    !IsMouseHover               ? !Enfonce             ? !Focused ? BoutonEtat.Repos : BoutonEtat.Selectionne : BoutonEtat.Enfonce :
			    BoutonEtat.Survole;
        }
        /// <summary>
        /// Gives focus back to ToolsControle.PreviousControl, so a non-focusable button does not
        /// keep it.
        /// </summary>
        private void RejeterFocus() {
            var previousControl = ToolsControle.PreviousControl;
            // Stops when there is nothing to return to. It also stops when the previous control is
            // itself a non-focusable Bouton, which would pass focus straight back and bounce it
            // between the two.
            if (previousControl == null || previousControl is Bouton && !(previousControl as Bouton).Focusable)
                return;
            // Focus only moves within the same form, and not at all when this button is not on a
            // form.
            if (FindForm() != previousControl.FindForm() || FindForm() == null)
                return;
            previousControl.Focus();
        }
        private void TraiterGotFocus(object sender, EventArgs e)
        {
            RejeterFocus();
        }
        #endregion

        public Bouton()
            : base()
        {
            // Windows Forms rejects a transparent BackColor unless SupportsTransparentBackColor is
            // set. Double buffering cuts flicker on repaint.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            DoubleBuffered = true;
            InitializeComponent();
        }
        /// <summary>
        /// Defaults go through the property setters rather than the fields, so the event
        /// subscriptions those setters manage start in a known state.
        /// </summary>
        private void InitializeComponent()
        {
            RepeteDelaiInitial=0;
            RepeteDelaiSuivant=0;
            Focusable=true;
        }

        private void TraiterTouchDown(object sender, TouchEventArgs e)
        {
            // Touch becomes a left-button single press at the touch point, so touch and mouse
            // share the repeat logic; TraiterTouchUp does the same for release.
            TraiterMouseDown(sender, new MouseEventArgs(MouseButtons.Left, 1, e.Location.X, e.Location.Y, 0));
        }
        private void TraiterTouchUp(object sender, TouchEventArgs e)
        {
            TraiterMouseUp(sender, new MouseEventArgs(MouseButtons.Left, 1, e.Location.X, e.Location.Y, 0));
        }

        private void TraiterMouseDown(object sender, MouseEventArgs e)
        {
            // Stops and disposes any timer still left from an earlier press, so at most one repeat
            // timer runs.
            TraiterMouseUp(sender, e);
            _repeteTimer = new Timer();
            _repeteTimer.Tick += delegate(object senderTick, EventArgs eTick)
            {
                // The tick stops the timer before clicking, so OnClick sees it disabled and lets
                // the repeat through; then it restarts with the follow-up delay. With delays of
                // 300 and 150, clicks come at 0, 300, 450, 600 ms and so on until release.
                _repeteTimer.Stop();
                PerformClick();
                _repeteTimer.Interval = _repeteDelaiSuivant;
                _repeteTimer.Start();
            };
            // The first click fires at once, before Start, so OnClick still sees a stopped timer
            // and raises it.
            PerformClick();
            _repeteTimer.Interval = _repeteDelaiInitial;
            _repeteTimer.Start();
        }
        private void TraiterMouseUp(object sender, MouseEventArgs e)
        {
            // A release with no timer, for instance when auto-repeat is off, does nothing.
            if (_repeteTimer==null) return;
            _repeteTimer.Stop();
            _repeteTimer.Dispose();
            _repeteTimer = null;
        }
        protected override void OnClick(EventArgs e)
        {
            // Minuteur en marche : clic du relâchement, déjà donné par l'appui et ses répétitions
            if (_repeteTimer == null || !_repeteTimer.Enabled)
                base.OnClick(e);
        }

        #region IToolsControle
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
        Control.ControlCollection IToolsControle.Controls
        {
            get { return Controls; }
        }
        #endregion
    }
    /// <summary>
    /// Builds a fresh action list on every read and passes it the designed control as
    /// IToolsControle, which fills the smart-tag panel.
    /// </summary>
    public class BoutonDesigner : ControlDesigner
    {
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                var lists = new DesignerActionListCollection();
                lists.Add(new BoutonDesignerActionList((Control as IToolsControle)));
                return lists;
            }
        }
    }
    
    
	/// <summary>
	/// Smart-tag action list shared by the tools controls. Each property reads and writes the
	/// component by name through TypeDescriptor, and the Avec flags choose which properties
	/// GetSortedActionItems lists.
	/// </summary>
	public class ToolsDesignerActionList : DesignerActionList 
	{
		public ToolsDesignerActionList(IToolsControle component) : base((IComponent)component) {}

		/// <summary>
		/// An unknown name gives a null descriptor, so the call throws NullReferenceException.
		/// </summary>
		public object Get(String nom) 
		{
			var properties = TypeDescriptor.GetProperties(Component);
			var p = properties[nom];
			return p.GetValue(Component);
		}
		/// <summary>
		/// Setting through the PropertyDescriptor instead of the property directly is what lets the
		/// designer record the change for undo and serialization.
		/// </summary>
		public void Set(String nom, Object valeur) 
		{
			var properties = TypeDescriptor.GetProperties(Component);
			var p = properties[nom];
			p.SetValue(Component,valeur);
		}

		/// <summary>
		/// Public switches read by GetSortedActionItems: AvecHeight, AvecWidth and AvecVideSiZero
		/// start false, and the rest start true.
		/// </summary>
		public bool AvecAnchor  = true;
		public bool AvecBulle   = true;
		public bool AvecEnabled = true;
		public bool AvecHeight;
		public bool AvecLocation  = true;
		public bool AvecSize  = true;
		public bool AvecTabStop = true;
		public bool AvecText = true;
		public bool AvecVideSiZero;
		public bool AvecVisible  = true;
		public bool AvecWidth;

		public String Name 
		{
			get { return  (String) Get("Name"); }
			set { Set("Name",value); }
		}
		public String Text 
		{
			get { return  (String) Get("Text"); }
			set { Set("Text",value); }
		}
		/// <summary>
		/// Bulle maps to BulleTexte; the action item refers to this member's name, not to the
		/// control's property name.
		/// </summary>
		public String Bulle 
		{
			get { return  (String) Get("BulleTexte"); }
			set { Set("BulleTexte",value); }
		}
		public Point Location 
		{
			get { return  (Point) Get("Location"); }
			set { Set("Location",value); }
		}
		public Size Size 
		{
			get { return  (Size) Get("Size"); }
			set { Set("Size",value); }
		}
		public AnchorStyles Anchor 
		{
			get { return  (AnchorStyles) Get("Anchor"); }
			set { Set("Anchor",value); }
		}
		public bool Visible 
		{
			get { return  (bool) Get("Visible"); }
			set { Set("Visible",value); }
		}
		public bool Enabled 
		{
			get { return (bool) Get("Enabled"); }
			set { Set("Enabled",value); }
		}
		public bool TabStop 
		{
			get { return  (bool) Get("TabStop"); }
			set { Set("TabStop",value); }
		}
		public int Height 
		{
			get { return (int) Get("Height"); }
			set { Set("Height",value); }
		}
		public int Width 
		{
			get { return (int) Get("Width"); }
			set { Set("Width",value); }
		}
		/// <summary>
		/// Only listed when AvecVideSiZero is set, since Get and Set need the component to expose a
		/// VideSiZero property.
		/// </summary>
		public bool VideSiZero 
		{
			get { return (bool) Get("VideSiZero"); }
			set { Set("VideSiZero",value); }
		}
      
      
		/// <summary>
		/// A category header is added only when at least one of its flags is set, and each item
		/// names a property of this list. With the default flags the result is Nom (Name), Contenu
		/// (Text, Bulle), Position (Location, Size, Anchor) and Comportement (Visible, Enabled,
		/// TabStop).
		/// </summary>
		public override  DesignerActionItemCollection  GetSortedActionItems() 
		{
			var items = new  DesignerActionItemCollection();
			var categorie="Nom";
			items.Add(new DesignerActionHeaderItem("Nom", categorie));
			items.Add(new DesignerActionPropertyItem("Name", "Nom", categorie, "Nom (Name)"));
			if (AvecText || AvecBulle) 
			{
				categorie = "Contenu";
				items.Add(new DesignerActionHeaderItem("Contenu", categorie));
				if (AvecText) 
					items.Add(new DesignerActionPropertyItem("Text", "Texte", categorie, "Texte (Text)"));
				if (AvecBulle) 
					items.Add(new DesignerActionPropertyItem("Bulle", "Bulle", categorie, "Bulle (BulleTexte)"));
			}
			if (AvecLocation || AvecSize || AvecAnchor || AvecHeight || AvecWidth) 
			{
				categorie = "Position";
				items.Add(new DesignerActionHeaderItem("Position", categorie));
				if (AvecLocation)  items.Add(new DesignerActionPropertyItem("Location",  "Position", categorie, "Position (Location)"));
				if (AvecWidth)     items.Add(new DesignerActionPropertyItem("Width",     "Largeur", categorie, "Largeur (Width)"));
				if (AvecHeight)    items.Add(new DesignerActionPropertyItem("Height",    "Hauteur", categorie, "Hauteur (Height)"));
				if (AvecSize)      items.Add(new DesignerActionPropertyItem("Size",      "Taille", categorie, "Taille (Size)"));
				if (AvecAnchor)    items.Add(new DesignerActionPropertyItem("Anchor",    "Ancrage", categorie, "Ancrage (Anchor)"));
			}
			if (AvecVisible || AvecEnabled || AvecTabStop || AvecVideSiZero) 
			{
				categorie = "Comportement";
				items.Add(new DesignerActionHeaderItem("Comportement", categorie));
				if (AvecVisible) 		items.Add(new DesignerActionPropertyItem("Visible", "Visible", categorie, "Contrôle visible (Visible)"));
				if (AvecEnabled) 		items.Add(new DesignerActionPropertyItem("Enabled", "Actif", categorie, "Contrôle actif (Enabled)"));
				if (AvecTabStop) 		items.Add(new DesignerActionPropertyItem("TabStop", "TabStop", categorie, "TabStop (TabStop)"));
				if (AvecVideSiZero) 	items.Add(new DesignerActionPropertyItem("VideSiZero", "Vide si zéro", categorie, "Vide si zéro (VideSiZero)"));
			}
			return items;
		}
	}
    /// <summary>
    /// Classe pour afficher les actions dans le designer d'un bouton
    /// </summary>
    public class BoutonDesignerActionList 
        : ToolsDesignerActionList
    {
        public BoutonDesignerActionList(IToolsControle component) : base(component) { }
    }
}
