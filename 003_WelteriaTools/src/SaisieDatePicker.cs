/*
 * Combines a borderless date text box with a drop-down calendar picker in one control and keeps
 * the two in step. Typed dates reach the picker when the text box loses focus. Picker selections
 * and deletions flow back through Value, which stores the date, updates the picker and raises
 * ValueChanged. Focus entering the picker's inner part is treated as the drop-down closing and
 * raises CloseUp. Positioning for IToolsControle goes through shared extension helpers, and a
 * static flag shared by every instance decides whether clicking the text works the picker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Welteria.Tools
{
    /// <summary>
    /// Saisie d'une date avec une zone MaskedTextBox et un DatePicker lorsqu'on appuie sur la touche F4
    /// </summary>
    public class SaisieDatePicker : UserControl, IToolsControle
    {
        //---------------- variables internes
        protected SaisieDate SaisieDate;
        /// <summary>
        /// Backing panel placed at (1,1) over the docked picker. It hosts the text box and is
        /// repainted together with it by the BackColor setter.
        /// </summary>
        protected Control ControlFond;
        /// <summary>
        /// Calendar drop-down docked to fill the control. It is created in InitializeComponent, and
        /// the constructor subscribes to its events right after.
        /// </summary>
        protected CustomControls.DatePicker DatePickerInterne;
        /// <summary>
        /// Shared by every instance. It is read once at construction for ReadOnly and the text
        /// cursor, then on each click and mouse move.
        /// </summary>
        private static bool _pickerShownOnEnter;

        //---------------------------implementation de IToolsControle

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int X
        {
            // X and Y are stored and read only through the IToolsControle extension helpers, not
            // through fields of this class.
            get { return this.GetX(); }
            set { this.SetX(value); }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int Y
        {
            get { return this.GetY(); }
            set { this.SetY(value); }
        }

        /// <summary>
        /// Position X initiale avant tout redimensionnemnt
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int XInitial { get; set; }

        /// <summary>
        /// Position Y initiale avant tout redimmennnnnnnnnsionnement
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int YInitial { get; set; }

        /// <summary>
        /// Largeur initiale avant tout redimensionnement
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int WidthInitial { get; set; }

        /// <summary>
        /// Hauteur initiale avant tout redimensionnement
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int HeightInitial { get; set; }

        /// <summary>
        /// Indique si la souris passe sur le contrôle
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool IsMouseHover { get; set; }


        /// <summary>
        /// Bulle d'aide à afficher
        /// </summary>        
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Apparence")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue("")]
        [Description("Bulle d'aide à afficher")]
        public string BulleTexte
        {
            get { return this.GetBulleTexte<SaisieDatePicker>(); }
            set { this.SetBulleTexte<SaisieDatePicker>(value); }
        }

        /// <summary>
        /// Contrôle parent en position absolue, corrige la position lors de chaque nouveau set parent
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public Control ParentLocationAbsolue
        {
            get { return this.Parent; }
            set {
                // Reassigning Parent keeps Location relative to the new parent, so the absolute
                // point moves, and the difference is added back. Example: the absolute point is
                // (100,50) before; under a new parent chain at (20,10), Location (10,10) gives
                // (30,20). Location then becomes (80,40), and the absolute point is again
                // (100,50).
                Point actuel = this.LocationAbsolue;
                this.Parent = value; //Parent met à jour la position pour garder la même position relative
                Point apres = this.LocationAbsolue;
                Location = new System.Drawing.Point(this.Location.X + (actuel.X - apres.X), this.Location.Y + (actuel.Y - apres.Y));
            }
        }

        /// <summary>
        /// Position absolue du contrôle dans le parent
        /// </summary>
        [Browsable(true)]                                     
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public Point LocationAbsolue
        {
            get
            {
                // Adds the Location of each ancestor up to the topmost one, including that
                // top-level container's own Location. Example: (5,5) in a panel at (10,20) on a
                // form at (100,100) gives (115,125).
                Point returnPoint = this.Location;
                Control parent = this.Parent;
                while (parent != null)
                {
                    returnPoint = new System.Drawing.Point(returnPoint.X + parent.Location.X, returnPoint.Y + parent.Location.Y);
                    parent = parent.Parent;
                }
                return returnPoint;
            }
            set
            {
                // With no parent, the absolute point is Location itself. With an IToolsControle
                // parent, the parent's absolute point is subtracted. Any other parent leaves
                // Location unchanged and only shows an error dialog.
                if (this.Parent == null)
                    this.Location = value;
                else if (this.Parent is IToolsControle)
                    this.Location = new System.Drawing.Point(value.X - (this.Parent as IToolsControle).LocationAbsolue.X, value.Y - (this.Parent as IToolsControle).LocationAbsolue.Y);
                else Dialogue.Erreur("Le parent n'étant pas IToolsControle, la position absolue ne peut pas être modifiée.");
            }
        }

        /// <summary>
        /// Control DatePicker afficher dans la popup
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public CustomControls.DatePicker DatePicker
        {
            get { return DatePickerInterne; }
            set { DatePickerInterne = value; }
        }

        /// <summary>
        /// Evénement déclenché lors de la saisie d'une date valide ou d'une suppression de la date par le picker
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// Evénement déclenché lors de la validation de la date saisie ou de la sélection d'une date dans le picker
        /// </summary>
        public event EventHandler CloseUp;

        /// <summary>
        /// Indique si le Picker doit apparaitre lorsqu'on clique sur la zone texte. Valeur à True par défaut provoque une erreur d sur certains ordinateurs.
        /// </summary>
        public static bool PickerShownOnEnter
        {
            get
            {
                return _pickerShownOnEnter;
            }
            set
            {
                _pickerShownOnEnter = value;
            }
        }

        /// <summary>
        /// Contient la date saisie
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual DateTime? Value
        {
            get
            {
                return SaisieDate.Valeur;
            }
            set
            {
                // Comparing against the converted value makes a repeated set of the same date
                // return early, so ValueChanged fires only on a change.
                if (SaisieDate.Valeur == value.VersDateTimeNullableSansHeure()) return;
                if (!value.HasValue)
                {
                    // Clearing leaves the picker's own value as it was.
                    SaisieDate.Valeur = null;
                }
                else
                {

                    // The text box stores the converted value, while the picker below receives the
                    // value exactly as passed.
                    SaisieDate.Valeur = value.VersDateTimeNullableSansHeure();
                    try
                    {
                        DatePickerInterne.Value = value.Value;
                    }
                    catch
                    {
                        // If the picker throws on the date, it falls back to DateHeure.Maintenant
                        // while the text box keeps the requested date, so the two can differ.
                        DatePickerInterne.Value = DateHeure.Maintenant;
                    }
                }
                // Raised after both the clearing and the setting branch.
                OnValueChanged(new EventArgs());
            }
        }

        /// <summary>
        /// Premier jour possible pour les dates saisies
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual DateTime MinDate
        {
            // These bounds are stored on the picker, with default values assigned in
            // InitializeComponent.
            get { return DatePickerInterne.MinDate; }
            set { DatePickerInterne.MinDate = value; }
        }

        /// <summary>
        /// Dernier jour possible pour les dates saisies
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual DateTime MaxDate
        {
            get { return DatePickerInterne.MaxDate; }
            set { DatePickerInterne.MaxDate = value; }
        }

        /// <summary>
        /// Font du texte de saisie
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public new Font Font
        {
            // Hides Control.Font and reaches only the text box, so the picker keeps its own
            // 6-point font.
            get { return SaisieDate.Font; }
            set { SaisieDate.Font = value; }
        }

        /// <summary>
        /// Couleur de fond pour la zone texte du contrôle (pas le bord)
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public override Color BackColor
        {
            get
            {
                // Reads the text box colour, which InitializeComponent sets to Transparent. Until
                // this setter runs, the getter therefore returns Transparent although the control
                // itself is white.
                return SaisieDate.BackColor;
            }
            set
            {
                // All three layers get the colour so the text area, its backing panel and the
                // container match.
                SaisieDate.BackColor = value;
                ControlFond.BackColor = value;
                base.BackColor = value;
            }
        }

        /// <summary>
        /// Permet de retirer le contrôle de la navigation par tabulation
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [DefaultValue(true)]
        public new bool TabStop
        {
            get
            {
                // The getter reads the inner text box. The setter writes both so the container and
                // the text box keep the same tab state.
                return this.SaisieDate.TabStop;
            }
            set
            {
                base.TabStop = value;
                this.SaisieDate.TabStop = value;
            }
        }

        /// <summary>
        /// numéro de tabulation dans les contrôles possibles
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [DefaultValue(0)]
        public new int TabIndex
        {
            get
            {
                return this.SaisieDate.TabIndex;
            }
            set
            {
                // The container and the text box always receive the same index.
                base.TabIndex = value;
                this.SaisieDate.TabIndex = value;
            }
        }

        /// <summary>
        /// Détermine si lors de la perte du focus du contrôle, on vérifie si la date existe bien pour empêcher une saisie incorrect
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [DefaultValue(true)]
        public bool VerifierDate
        {
            get { return this.SaisieDate.VerifierDate; }
            set { this.SaisieDate.VerifierDate = value; }
        }

        /// <summary>
        /// Set to false when focus enters the picker's inner part and to true when the picker loses
        /// focus. Nothing else in this class changes it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool DroppedDown { get; private set; }

        /// <summary>
        /// Explicit IToolsControle members forward straight to the inherited Control members of the
        /// same name.
        /// </summary>
        int IToolsControle.Width { get { return this.Width; } set { this.Width = value; } }
        int IToolsControle.Height { get { return this.Height; } set { this.Height = value; } }
        bool IToolsControle.Visible { get { return this.Visible; } set { this.Visible = value; } }
        Point IToolsControle.Location { get { return this.Location; } }
        Control.ControlCollection IToolsControle.Controls { get { return this.Controls; } }
        /// <summary>
        /// Interface subscriptions attach to the container's own MouseEnter and MouseLeave, not to
        /// those of the inner text box.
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


        /// <summary>
        /// Constructeur
        /// </summary>
        public SaisieDatePicker()
        {
            // Must run first, because the child fields whose events are subscribed below are
            // created there.
            InitializeComponent();
            SaisieDate.VerifierDate = true;
            // ReadOnly and the text cursor are fixed from the static flag here. Changing
            // PickerShownOnEnter later leaves existing instances' ReadOnly as it was; only the
            // click and cursor handlers below follow the new value.
            SaisieDate.MontrerCurseurTexte = !_pickerShownOnEnter;
            // Clears the sample text set in InitializeComponent when not in design mode.
            if (!this.DesignMode) SaisieDate.Text = string.Empty;
            SaisieDate.ReadOnly = !_pickerShownOnEnter;
            SaisieDate.MouseMove += (object sender, MouseEventArgs e) =>
            {
                // Sets the container's cursor, not the text box's, on each mouse move over the
                // text.
                this.Cursor = _pickerShownOnEnter ? Cursors.Default : Cursors.IBeam;
            };
            SaisieDate.Click += (object sender, EventArgs e) =>
            {
                // When the flag is on, each click on the text calls SwitchPickerState on the
                // picker.
                if (_pickerShownOnEnter)
                    DatePickerInterne.SwitchPickerState();
            };
            SaisieDate.MouseEnter += (object sender, EventArgs e) =>
            {
                if (_pickerShownOnEnter)
                    SaisieDate.Cursor = Cursors.Default;
            };
            SaisieDate.Leave += (object sender, EventArgs e) =>
            {
                // On leaving the text box, a typed date is pushed to the picker, and ValueChanged
                // is raised only when it differs from the picker's value. A null Valeur changes
                // nothing here.
                if (SaisieDate.Valeur != null)
                {
                    if (DatePickerInterne.Value != SaisieDate.Valeur.Value)
                    {
                        DatePickerInterne.Value = SaisieDate.Valeur.Value;
                        OnValueChanged(new EventArgs());
                    }
                }
            };
            DatePickerInterne.Picker.Enter += (object sender, EventArgs e) =>
            {
                // Focus entering the picker's inner part is handled as the drop-down closing. The
                // picked date, or null when Suppression is set, goes through Value, which raises
                // ValueChanged only on a change. CloseUp is then raised with the inner part as
                // sender.
                this.DroppedDown = false;
                if (DatePickerInterne.Suppression)
                {
                    this.Value = null;
                }
                else
                {
                    this.Value = DatePickerInterne.Value;
                }
                if (CloseUp != null) CloseUp(sender, e);
            };
            DatePickerInterne.Leave += (object sender, EventArgs e) => { this.DroppedDown = true; };
            // Each picker change is routed through Value, so the text box follows the picker and
            // the early-return check there avoids duplicate events.
            DatePickerInterne.ValueChanged += (object sender, CustomControls.CheckDateEventArgs e) => { this.Value = (DatePickerInterne.Suppression) ? (DateTime?)null : e.Date; };
        }

        /// <summary>
        /// Evénement lors du changement de la date
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected virtual void OnValueChanged(EventArgs e)
        {
            // Always sends this control as sender, unlike CloseUp, which forwards the picker
            // part's sender.
            if (ValueChanged != null)
                ValueChanged(this, e);
        }

        /// <summary>
        /// Builds the three children: ControlFond at (1,1) holding the borderless text box, and the
        /// picker docked to fill the control. ControlFond is added first, so it sits in front of
        /// the picker in z-order. The calendar and bolded dates are loaded from this class's
        /// resources. The text and date values set here are only initial values; the constructor
        /// then clears the text.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaisieDatePicker));
            this.ControlFond = new System.Windows.Forms.Control();
            this.SaisieDate = new Welteria.Tools.SaisieDate();
            this.DatePickerInterne = new CustomControls.DatePicker();
            this.ControlFond.SuspendLayout();
            this.SuspendLayout();
            // 
            // ControlFond
            // 
            this.ControlFond.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ControlFond.BackColor = System.Drawing.Color.White;
            this.ControlFond.Controls.Add(this.SaisieDate);
            this.ControlFond.Location = new System.Drawing.Point(1, 1);
            this.ControlFond.Name = "ControlFond";
            this.ControlFond.Size = new System.Drawing.Size(64, 14);
            this.ControlFond.TabIndex = 0;
            // 
            // SaisieDate
            // 
            this.SaisieDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.SaisieDate.BackColor = System.Drawing.Color.Transparent;
            this.SaisieDate.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.SaisieDate.Format = null;
            this.SaisieDate.Location = new System.Drawing.Point(2, 1);
            this.SaisieDate.Name = "SaisieDate";
            this.SaisieDate.Size = new System.Drawing.Size(58, 13);
            this.SaisieDate.TabIndex = 0;
            this.SaisieDate.Text = "01/01/1980";
            this.SaisieDate.Valeur = new System.DateTime(1980, 1, 1, 0, 0, 0, 0);
            this.SaisieDate.VideSiZero = false;
            // 
            // DatePickerInterne
            // 
            this.DatePickerInterne.BackColor = System.Drawing.SystemColors.Window;
            this.DatePickerInterne.Culture = new System.Globalization.CultureInfo("fr-FR");
            this.DatePickerInterne.CultureCalendar = ((System.Globalization.Calendar)(resources.GetObject("DatePickerInterne.CultureCalendar")));
            this.DatePickerInterne.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DatePickerInterne.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DatePickerInterne.HeightForced = 22;
            this.DatePickerInterne.InvalidForeColor = System.Drawing.SystemColors.ControlText;
            this.DatePickerInterne.Location = new System.Drawing.Point(0, 0);
            this.DatePickerInterne.MaxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.DatePickerInterne.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.DatePickerInterne.Name = "DatePickerInterne";
            this.DatePickerInterne.PickerBoldedDates = ((List<System.DateTime>)(resources.GetObject("DatePickerInterne.PickerBoldedDates")));
            this.DatePickerInterne.PickerDayFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DatePickerInterne.PickerDayHeaderFont = new System.Drawing.Font("Segoe UI", 8F);
            this.DatePickerInterne.PickerFooterFont = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.DatePickerInterne.PickerHeaderFont = new System.Drawing.Font("Segoe UI", 9F);
            this.DatePickerInterne.Size = new System.Drawing.Size(85, 22);
            this.DatePickerInterne.TabIndex = 0;
            this.DatePickerInterne.TabStop = false;
            this.DatePickerInterne.Value = new System.DateTime(2013, 8, 1, 0, 0, 0, 0);
            // 
            // SaisieDatePicker
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.ControlFond);
            this.Controls.Add(this.DatePickerInterne);
            this.Name = "SaisieDatePicker";
            this.Size = new System.Drawing.Size(85, 18);
            this.ControlFond.ResumeLayout(false);
            this.ControlFond.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
