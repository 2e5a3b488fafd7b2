/*
 * Implements one key of an on-screen keyboard as a Windows Forms control that reacts to touch or
 * mouse input. It tracks held, toggled and locked states and reports key activity through two
 * static callbacks. Press, release and move events drive Enfoncer, Relacher and Repeter, which
 * update the state flags, play a tone through Notes when SonActif is on, and call
 * TraiterToucheSpeciale or TraiterToucheNormale. Every state setter calls Rafraichir, which asks
 * the containing FenClavier to redraw. At runtime the key paints nothing itself; Dessiner renders
 * it in its parent's coordinates, with colours derived from its state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Windows7.Multitouch;
using Windows7.Multitouch.WinForms;
using System.Windows.Forms.Design;
using System.Runtime.Serialization.Formatters.Binary;
using System.Media;

namespace Welteria.Tools.ClavierVirtuel
{
    public class BoutonClavier : Control
    {
        /// <summary>
        /// Milliseconds allowed between two presses of a lockable key for the second press to lock
        /// it.
        /// </summary>
        private const int VERROUILLABLE_DELAI = 500;
        /// <summary>
        /// A repeatable key sends its first repeat only once it has been held more than this many
        /// milliseconds.
        /// </summary>
        private const int REPETABLE_DELAI_INITIAL = 300;
        /// <summary>
        /// After the first repeat, each further repeat needs more than this many milliseconds since
        /// the previous send.
        /// </summary>
        private const int REPETABLE_DELAI_SUIVANT = 50;

        public delegate void TraiterToucheNormaleDelegate(BoutonClavier boutonClavier);
        /// <summary>
        /// Shared by every key and called for plain and repeatable keys; it must be assigned before
        /// the first send, or invoking the null delegate throws NullReferenceException.
        /// </summary>
        public static TraiterToucheNormaleDelegate TraiterToucheNormale;

        public delegate void TraiterToucheSpecialeDelegate(BoutonClavier boutonClavier);
        /// <summary>
        /// Called on press for keys that are Enfoncable or Verrouillable; it must also be assigned
        /// before use.
        /// </summary>
        public static TraiterToucheSpecialeDelegate TraiterToucheSpeciale;

        /// <summary>
        /// Time of the last press that found the key not toggled; it is reset to DateTime.MinValue
        /// once the key locks, so the next press can never fall inside the lock window.
        /// </summary>
        private DateTime _verrouillableTime;
        private bool _verrouillee = false;

        private bool _enfonce = false;

        /// <summary>
        /// Tells Repeter whether the initial delay or the shorter follow-up delay applies;
        /// _repetableDernierEnvoi holds the time of the last send.
        /// </summary>
        private bool _repetableDejaEnvoi = false;
        private DateTime _repetableDernierEnvoi;

        /// <summary>
        /// True only between press and release; drives the highlight colours.
        /// </summary>
        private bool _appuyee = false;

        public enum BoutonCouleurFond
        {
            Clair,
            Moyen,
            Fonce,
        }

        /// <summary>
        /// Three background shades chosen by CouleurFond when the key is in no special state.
        /// </summary>
        private static Color _couleurFondClair = Color.FromArgb(255, 48, 47, 55);
        private static Color _couleurFondMoyen = Color.FromArgb(255, 39, 38, 44);
        private static Color _couleurFondFonce = Color.FromArgb(255, 29, 28, 33);                  

        private static Color _couleurFondEnfonce = Color.FromArgb(255, 31, 174, 255);
        private static Color _couleurFondVerrouille = Color.FromArgb(255, 31, 174, 255);        

        /// <summary>
        /// State takes precedence over CouleurFond in this order: locked, toggled, held, then the
        /// configured shade. The setter discards values, so neither the designer nor callers can
        /// override the colour.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                if (Verrouillee)
                    return Color.White;
                if (Enfonce)
                    return _couleurFondEnfonce;
                if (Appuyee)
                    return Color.White;
                switch(CouleurFond)
                {
                    case BoutonCouleurFond.Clair:
                        return _couleurFondClair;
                    case BoutonCouleurFond.Moyen:
                        return _couleurFondMoyen;
                    case BoutonCouleurFond.Fonce:
                        return _couleurFondFonce;                    
                }
                // Reached only for a CouleurFond value outside the three enum members.
                return Color.Red;
            }
            set
            {
            }
        }

        /// <summary>
        /// Paired with BackColor: a locked key is blue on white, a toggled key white on blue, a
        /// held key black on white, and otherwise the text is white.
        /// </summary>
        public override Color ForeColor
        {
            get
            {
                if (Verrouillee)
                    return _couleurFondEnfonce;
                if (Enfonce)
                    return Color.White;
                if (Appuyee)
                    return Color.Black;
                return Color.White;
            }
            set
            {
            }
        }

        public enum BoutonFonte
        {
            Normale,
            Petite
        }

        /// <summary>
        /// Static fonts shared by all keys; Fonte picks between them, and the inherited Font is not
        /// used in drawing.
        /// </summary>
        private static Font _fonteNormale = new Font("Arial", 24, FontStyle.Regular);
        private static Font _fontePetite = new Font("Arial", 18, FontStyle.Regular);

        /// <summary>
        /// Static switch for every key's tones; while false, JouerSon returns without playing.
        /// </summary>
        public static bool SonActif { get; set; }

        [Category("Apparence")]
        [Description("Couleur de fond du bouton")]
        [DefaultValue(BoutonCouleurFond.Clair)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public BoutonCouleurFond CouleurFond { get; set; }

        [Category("Apparence")]
        [Description("Fonte du texte du bouton")]
        [DefaultValue(BoutonFonte.Normale)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public BoutonFonte Fonte { get; set; }

        /// <summary>
        /// Locking also needs Enfoncable, because only the toggle in Enfoncer sets Enfonce before
        /// the second press, and TesterVerrouillage locks only when Enfonce is already true.
        /// </summary>
        [DefaultValue(false)]
        public bool Verrouillable { get; set; }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Verrouillee
        {
            get { return _verrouillee; }
            // Each state setter triggers a redraw through Rafraichir, even when the value does not
            // change.
            set { _verrouillee = value; Rafraichir(); }
        }

        [DefaultValue(false)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public bool Enfoncable { get; set; }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Enfonce
        {
            get { return _enfonce; }
            set { _enfonce = value; Rafraichir(); }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(false)]
        public bool Repetable { get; set; }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Appuyee
        {
            get { return _appuyee; }
            set { _appuyee = value; Rafraichir(); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        public string ValeurEnvoyee { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        public string ValeurEnvoyeeMaj { get; set; }

        [Category("Apparence")]
        [Description("Image du bouton (dans ce cas, le texte est ignoré)")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        public Image Image { get; set; }        

        public int XInitial { get; set; }
        public int WidthInitial { get; set; }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TouchHandler TouchHandler
        {
            // Created on first access through the multitouch library factory and bound to this
            // control.
            get
            {
                if (_touchHandler == null)
                    _touchHandler = Factory.CreateHandler<TouchHandler>(this);
                return _touchHandler;
            }
            set { _touchHandler = value; }
        }
        private TouchHandler _touchHandler;

        public BoutonClavier()
        {
            // With these styles, all painting goes through OnPaint and OnPaintBackground, and both
            // draw only in design mode.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            
            // _stringFormat is static, so each new key replaces the shared instance with an
            // equivalent one that centres text both ways.
            _stringFormat = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };

            CouleurFond = BoutonCouleurFond.Clair;
            Image = null;
            Fonte = BoutonFonte.Normale;
            Verrouillable = false;
            Enfoncable = false;

            // Touch and mouse input are exclusive: when touch input is present, mouse events are
            // never wired, and when it is absent, touch events are never wired.
            if (TouchHandler.HasTouchInput())
            {
                TouchHandler.TouchDown += (sender, e) => Enfoncer();
                TouchHandler.TouchUp += (sender, e) => Relacher();
                // Repetition is driven by move events rather than a timer, so a held key repeats
                // only while the finger or pointer keeps moving.
                TouchHandler.TouchMove += (sender, e) => Repeter();
            }
            else
            {
                MouseDown += (sender, e) => Enfoncer();
                MouseUp += (sender, e) => Relacher();
                MouseMove += (sender, e) => Repeter();
            }
        }

        /// <summary>
        /// Runs before Enfoncer toggles the key. With Enfoncable set: a press at t=0 finds Enfonce
        /// false, stores the time and unlocks, and Enfoncer then sets Enfonce. A press at t=300
        /// finds Enfonce true and 300 &lt; 500, so it locks and keeps Enfonce. The next press
        /// measures from MinValue, far above 500, so it unlocks and Enfoncer clears Enfonce. A
        /// second press after 600 ms instead only unlocks and toggles the key off.
        /// </summary>
        public void TesterVerrouillage()
        {
            if (Enfonce)
            {
                if (DateHeure.Maintenant.VersMillisecondes() - _verrouillableTime.VersMillisecondes() < VERROUILLABLE_DELAI)
                {
                    // MinValue makes the following press count as slow, so that press unlocks the
                    // key.
                    _verrouillableTime = DateTime.MinValue;
                    Enfonce = true;
                    Verrouillee = true;
                    return;
                }
            }
            else
            {
                _verrouillableTime = DateHeure.Maintenant;
            }
            Verrouillee = false;
        }

        public void Enfoncer()
        {
            if (Verrouillable)
                TesterVerrouillage();
            // A locked key skips the toggle, so it stays pressed.
            if (!Verrouillee && Enfoncable)
                Enfonce = !Enfonce;
            Appuyee = true;
            Rafraichir();
            // Toggle and lock keys report on press with the special tone. Repeatable keys send
            // their first value on press and start the repeat timing. Plain keys do nothing here
            // and send on release.
            if (Enfoncable || Verrouillable)
            {
                JouerSon(true);
                TraiterToucheSpeciale(this);
            }
            else
            {
                if (Repetable)
                {
                    JouerSon(true);
                    TraiterToucheNormale(this);
                    _repetableDejaEnvoi = false;
                    _repetableDernierEnvoi = DateHeure.Maintenant;
                }
            }
        }

        public void Relacher()
        {
            Appuyee = false;
            Rafraichir();
            // Only plain keys send on release, using the other tone. Releasing a repeatable key
            // stops repetition, because Repeter requires Appuyee.
            if (!Enfoncable && !Verrouillable && !Repetable)
            {
                JouerSon(false);
                TraiterToucheNormale(this);
                _repetableDejaEnvoi = false;
                _repetableDernierEnvoi = DateHeure.Maintenant;
            }
        }

        /// <summary>
        /// Passes volume 45, frequency 220 for the special tone, or volume 65, frequency 110 for
        /// the plain one, each with duration 1, to Notes.Jouer. Repeats use the special tone.
        /// </summary>
        private void JouerSon(bool toucheSpeciale)
        {
            if (!SonActif)
                return;
            if (toucheSpeciale)
                Notes.Jouer(45, 220, 1);
            else
                Notes.Jouer(65, 110, 1);
        }

        public void Repeter()
        {
            if (!Repetable || !Appuyee)
                return;
            DateTime maintenant = DateHeure.Maintenant;
            long millisecondesDepuisDernierEnvoi = maintenant.VersMillisecondes() -
                                                   _repetableDernierEnvoi.VersMillisecondes();
            // Example: a key pressed at t=0 sends nothing on a move at 200 ms. A move at 310 ms
            // sends and switches to the 50 ms delay. A move at 340 ms sends nothing, and one at
            // 365 ms sends again.
            if ((!_repetableDejaEnvoi && millisecondesDepuisDernierEnvoi > REPETABLE_DELAI_INITIAL) ||
                (_repetableDejaEnvoi && millisecondesDepuisDernierEnvoi > REPETABLE_DELAI_SUIVANT))
            {
                _repetableDejaEnvoi = true;
                JouerSon(true);
                TraiterToucheNormale(this);
                _repetableDernierEnvoi = maintenant;
            }
        }

        private static StringFormat _stringFormat;

        /// <summary>
        /// At runtime nothing is painted here. The design-time view draws the key on black with a
        /// red outline so its bounds are visible.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            if (DesignMode)
            {
                pevent.Graphics.FillRectangle(Brushes.Black, ClientRectangle);
                Dessiner(pevent.Graphics);
                pevent.Graphics.DrawRectangle(Pens.Red, 0, 0, Width - 1, Height - 1);
            }
        }

        /// <summary>
        /// The base background is painted only in the designer; at runtime the control leaves its
        /// own background unpainted.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            if (DesignMode)
            {
                base.OnPaintBackground(pevent);
            }
        }

        /// <summary>
        /// Per-key cache of recoloured images, keyed by the hash codes of the source image and both
        /// colours, so each state combination is built once.
        /// </summary>
        Dictionnaire<string, Bitmap> _bitmapCouleurs = new Dictionnaire<string, Bitmap>();
        /// <summary>
        /// Treats the image as a mask. The result starts filled with backColor, and only pixels
        /// exactly equal to opaque black become color; every other pixel, transparent ones
        /// included, stays backColor. Example: a black arrow on a locked key comes out blue on
        /// white.
        /// </summary>
        public Bitmap Coloriser(Bitmap bitmap, Color color, Color backColor)
        {
            string cle = bitmap.GetHashCode() + "," + color.GetHashCode() + "," + backColor.GetHashCode();
            
            if (_bitmapCouleurs.ContainsKey(cle))
                return _bitmapCouleurs[cle];

            var resultat = new Bitmap(bitmap.Width, bitmap.Height);
            using (Brush brush = new SolidBrush(backColor))
                Graphics.FromImage(resultat).FillRectangle(brush, 0, 0, bitmap.Width, bitmap.Height);
            for (int i = 0; i < bitmap.Width; i++)
                for (int j = 0; j < bitmap.Height; j++)
                {
                    Color pixel = bitmap.GetPixel(i, j);
                    // The comparison is on the full ARGB value, so grey or partly transparent edge
                    // pixels are not recoloured.
                    if (pixel.ToArgb() == Color.Black.ToArgb())
                        resultat.SetPixel(i, j, color);
                }
            _bitmapCouleurs[cle] = resultat;
            return resultat;
        }

        public void Dessiner(Graphics graphics)
        {
            // At runtime the rectangle is offset by Location so the key is drawn in its parent's
            // coordinates. Both branches inset 5 pixels on each side. Example: a key at (100,40)
            // sized 80x60 gets the rectangle (105,45,70,50).
            Rectangle rectangle = !DesignMode ? new Rectangle(Location.X + 5, Location.Y + 5, Size.Width - 10, Size.Height - 10) : new Rectangle(5, 5, Size.Width - 10, Size.Height - 10); 
            if (graphics == null)
                return;

            using (Brush brush = new SolidBrush(BackColor))
                graphics.FillRectangle(brush, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);

            if (Image == null)
            {
                using (Brush brush2 = new SolidBrush(ForeColor))
                    graphics.DrawString(Text, Fonte == BoutonFonte.Normale ? _fonteNormale : _fontePetite, brush2, rectangle, _stringFormat);
            }
            else
            {
                var image = Coloriser((Bitmap)Image, ForeColor, BackColor);
                // Centres the image in the inset rectangle. With the example above, a 32x32 image
                // is drawn at (124,54); an image larger than the rectangle gets a negative offset
                // and spills over its edges.
                graphics.DrawImage(image, rectangle.X + (rectangle.Width - image.Width) / 2, rectangle.Y + (rectangle.Height - image.Height) / 2);    
            }
        }

        /// <summary>
        /// Does nothing when the key is on no form, or on a form other than FenClavier.
        /// </summary>
        public void Rafraichir()
        {
            var form = FindForm();
            if (form == null) 
                return;
            if (form is FenClavier) 
                (form as FenClavier).Rafraichir();
        }
    }
}
