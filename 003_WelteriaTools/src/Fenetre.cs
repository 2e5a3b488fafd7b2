#region [Catégorie] Includes

using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
#endregion

namespace Welteria.Tools
{
    /// <summary>Fenêtre avec plus de fonctionnalités de base</summary>
    [DesignTimeVisible(true)]
    [Designer(typeof(FenetreDesigner), typeof(IRootDesigner))]
    public class Fenetre : Form, IToolsControle
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public int X
        {
            get { return ToolsControle.GetX(this); }
            set { ToolsControle.SetX(this, value); }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public int Y
        {
            get { return ToolsControle.GetY(this); }
            set { ToolsControle.SetY(this, value); }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public int XInitial { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public int YInitial { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public int WidthInitial { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public int HeightInitial { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool IsMouseHover { get; set; }
        [Browsable(true), Category("Apparence"), Description("Bulle d'aide à afficher"), DefaultValue(""), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string BulleTexte { get { return ToolsControle.GetBulleTexte(this); } set { ToolsControle.SetBulleTexte(this, value); } }
        /// <summary>A besoin que les deux Parent (Ancien et nouveau) soient IToolsControle (sinon affiche une erreur)</summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Always)]
        public Control ParentLocationAbsolue { get { return Parent; } set { Point pOld = LocationAbsolue; Parent = value; Point pNew = LocationAbsolue; Location = new Point(Location.X + (pOld.X - pNew.X), Location.Y + (pOld.Y - pNew.Y)); } }
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Always)]
        public Point LocationAbsolue { get { Point p = Location; for (Control c = Parent; c != null; c = c.Parent) { p = new Point(p.X + c.Location.X, p.Y + c.Location.Y); } return p; } set { if (Parent == null) { Location = value; } else if (Parent is IToolsControle) { Location = new Point(value.X - (Parent as IToolsControle).LocationAbsolue.X, value.Y - (Parent as IToolsControle).LocationAbsolue.Y); } else { Dialogue.Erreur("Le parent n'étant pas IToolsControle, la position absolue ne peut pas être modifiée."); } } }

        /// <summary>Obtient ou définit comment la taille et la position de la fenêtre seront restaurées à la prochaine ouverture</summary>
        [Browsable(true), DefaultValue(RestaurerPositionMode.Aucun)]
        public virtual RestaurerPositionMode RestaurerPosition { get; set; }
        /// <summary>Obtient ou définit si la fenêtre permet de changer sa taille avec la souris comme une fenêtre windows normale</summary>
        [Browsable(true), DefaultValue(false)]
        public virtual bool Redimensionnable { get { return _redimensionnable; } set { _redimensionnable = value; FormBorderStyle = _redimensionnable == false ? System.Windows.Forms.FormBorderStyle.FixedSingle : System.Windows.Forms.FormBorderStyle.Sizable; } }
        private bool _redimensionnable = true;
        /// <summary>Est à True dans le handler de FormClosing si la fermeture vient du bouton système</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool FermetureParBoutonSysteme { get; set; }
        /// <summary>Nom du dernier bouton utilisé pour fermer la fenêtre (uniquement en cas de ShowDialog)</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public string DernierBouton { get; set; }
        /// <summary>Comportement à l'ouverture</summary>
        [DefaultValue(FormStartPosition.CenterParent)]
        protected new FormStartPosition StartPosition { get { return base.StartPosition; } set { base.StartPosition = value; } }
        /// <summary>Obtient ou définit si la fenêtre doit rester disponible même quand une fenêtre modale est ouverte par-dessus</summary>
        [Browsable(true), Description("Obtient ou définit si la fenêtre doit rester disponible même quand une fenêtre modale est ouverte par-dessus"), DefaultValue(false)]
        public bool ToujoursDisponible { get; set; }

        /// <summary>Vrai si la fenetre est dans AllForms et qu'elle n'est pas en cours de fermeture</summary>
        public bool EstOuverte { get { foreach (Form t in System.Windows.Forms.Application.OpenForms) if (t == this) return true; return false; } }
        /// <summary>Vrai si une fenêtre est en cours de chargement</summary>
        public static bool OuvertureEnCours { get; private set; }

        #region [GB] Coller aux bords d'un écran
        /// <summary>Active ou non globalement la fonction de collage aux bords de l'écran</summary>
        public static bool CollerAuxBords { get; set; }
        /// <summary>Définit la distance avant collage</summary>
        public static int CollerAuxBordsDistance { get; set; }
        #endregion
        #region [GB] Utilitaires
        /// <summary>Obtient la hauteur de la barre de titre, éventuellement vide</summary>
        public int HauteurBarreTitre { get { return RectangleToScreen(ClientRectangle).Top - Top; } }
        /// <summary>Obtient la largeur du bord de la fenêtre</summary>
        public int LargeurBord { get { return (Width - ClientSize.Width) / 2; } }
        #endregion
        #region [GB] Constructeur
        private static readonly string RegistreCheminRacine = string.Format(@"Software\Lorvevex\{0}\Fenetres\", Projet.Produit);
        /// <summary>Constructeur statique</summary>
        static Fenetre()
        {
            CollerAuxBords = true;
            CollerAuxBordsDistance = 30;
        }
        /// <summary>Constructeur</summary>
        public Fenetre()
        {
            InitializeComponent();
            OuvertureEnCours = true;

            Redimensionnable = false;
            RestaurerPosition = RestaurerPositionMode.Aucun;
            StartPosition = FormStartPosition.CenterParent;
            DernierBouton = string.Empty;
            Load += (sender, e) => TraiterFinChargement();
            Shown += (sender, e) => { OuvertureEnCours = false; if (!DesignMode) ApresAffichage(); };
            FormClosing += (sender, e) => { if (!DesignMode) SauverTailleEtPosition(); };
            ControlAdded += (sender, e) => { if (!DesignMode && e.Control is IToolsControle) ToolsControle.InitInitial(this, e.Control as IToolsControle); };
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();        // 
            // Fenetre
            // 
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Name = "Fenetre";
            this.ResumeLayout(false);
            KeyPreview = true;/* Indispensable pour ProcessCmdKey */
            ShowInTaskbar = false;
            KeyPreview = true;
            this.TabStop = false;
        }
        #endregion
        #region [GB] ToString
        /// <summary>Affiche le nom, la position et l'affichage type Windows</summary>
        /// <returns>Chaîne</returns>
        public override string ToString() { return Name + " (" + X + "," + Y + ") " + base.ToString(); }
        #endregion

        #region [GB] Correctif AntiFlicker pour WinXP
        /// <summary>
        /// Pour des fenêtres avec uniquement les boutons OK et Annuler (type File\Propriété) 
        /// donne un aspect très bizarre au changement des couleurs des onglets du TabControl 
        /// contenus dans le panel. Problème lié au changement d'apparence du multitouch...
        /// http://support.microsoft.com/kb/q183084
        /// </summary>
        /// <param name="actif">Actif</param>
        protected void ReglerAntiFlicker(bool actif)
        {
            // Solution selectionnée : ForceRepaint WS_EX_COMPOSITED    
            antiFlickerActif = actif;
            bool saveMaximiseBox = MaximizeBox;
            MaximizeBox = true;
            MaximizeBox = saveMaximiseBox;

            // Provoque un changement de style pour Windows
        }
        private int antiFlickerSauveExStyle = -1;
        private bool antiFlickerActif;
        protected override CreateParams CreateParams
        {
            get
            {
                if (antiFlickerSauveExStyle == -1)
                    antiFlickerSauveExStyle = base.CreateParams.ExStyle;
                CreateParams cp = base.CreateParams;
                if (antiFlickerActif && Environment.OSVersion.Version.Major > 5)
                    cp.ExStyle |= 0x02000000;// turn on WS_EX_COMPOSITED
                return cp;
            }
        }
        #endregion
        #region [GB] Evènements / Fréquents
        /// <summary>Traite la fin du chargement, force la taille minimale si non défini : signifie généralement que Tools n'a pas été utilisée pour la création de la fenêtre</summary>
        protected virtual void TraiterFinChargement()
        {
            if (DesignMode) return;
            if (MinimumSize.Height == 0 && MinimumSize.Width == 0)
                MinimumSize = Size;
            RestaurerTailleEtPosition();
            AvantAffichage();
            ReglerAntiFlicker(true);
        }
        /// <summary>Méthode appellée juste avant l'affichage de la fenêtre, on peut y traiter des controles avec certitude qu'ils seront correctement affichés au premier Paint</summary>
        protected virtual void AvantAffichage()
        {
        }
        /// <summary>Méthode appellée aprés l'affichage de la fenêtre</summary>
        protected virtual void ApresAffichage()
        {
        }
        #endregion
        #region [GB] Traitement
        /// <summary>Invocation retournant directement</summary>
        public virtual void InvokerAsync(Action action) { BeginInvoke(action); }
        /// <summary>Invocation et attente du résultat</summary>
        public virtual void Invoker(Action action) { Invoke(action); }
        /// <summary>Traitement des messages systèmes</summary>
        protected override void WndProc(ref Message msg)
        {
            if (!DesignMode)
                switch (msg.Msg)
                {
                    // WM_WINDOWPOSCHANGING
                    case 0x46: if (CollerAuxBords) CollerAuxBordsMaintenant(msg); break;
                    // WM_ENABLE
                    case 0x0A: if (ToujoursDisponible) { NativeMethods.EnableWindow(Handle, true); return; } break;
                    // WM_SYSCOMMAND avec SC_CLOSE
                    case NativeMethods.WM_SYSCOMMAND_: if (msg.WParam.ToInt32() == 0xF060) FermetureParBoutonSysteme = true; break;
                }
            base.WndProc(ref msg);// Important lorsque !DesignMode
        }
        /// <summary>Coller la fenêtre aux bords de l'écran</summary>
        private void CollerAuxBordsMaintenant(Message msg)
        {
            WINDOWPOS wp = (WINDOWPOS)Marshal.PtrToStructure(msg.LParam, typeof(WINDOWPOS));
            Rectangle workingArea = TopMost ? Screen.FromPoint(Location).Bounds : Screen.FromPoint(Location).WorkingArea;
            if (Math.Abs(wp.x - workingArea.Left) < CollerAuxBordsDistance) wp.x = workingArea.Left;
            else if (Math.Abs((wp.x + wp.cx) - workingArea.Right) < CollerAuxBordsDistance) wp.x = workingArea.Right - wp.cx;
            if (Math.Abs(wp.y - workingArea.Top) < CollerAuxBordsDistance) wp.y = workingArea.Top;
            else if (Math.Abs((wp.y + wp.cy) - workingArea.Bottom) < CollerAuxBordsDistance) wp.y = workingArea.Bottom - wp.cy;
            Marshal.StructureToPtr(wp, msg.LParam, true);
        }
        /// <summary>Traitement des touches</summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // WM_KEYDOWN, WM_SYSKEYDOWN
            if (!DesignMode && msg.Msg.Dans(0x100, 0x104) &&
                !(ActiveControlFinal() is Saisie && keyData.Dans(Keys.Delete, Keys.Back, Keys.Insert, Keys.Home, Keys.End)))
            {
                Keys key = keyData;
                // Modificateurs touches pas gérés dans Keys
                if ((Control.ModifierKeys & Keys.Control) > 0) key = key | Keys.Control;
                if ((Control.ModifierKeys & Keys.Shift) > 0) key = key | Keys.Shift;
                if ((Control.ModifierKeys & Keys.Alt) > 0) key = key | Keys.Alt;
                if (TraiterTouche(Controls, key)) return true;
                if (TraiterHotKey(key)) return true;
            }
            return base.ProcessCmdKey(ref msg, keyData); // Prendre la base est indispensable
        }
        /// <summary>Retourne le ControlActif en prenant en compte les ControlActifs des sous-panels</summary>
        public Control ActiveControlFinal()
        {
            for (Control c = ActiveControl; ; c = (c as ContainerControl).ActiveControl)
            {
                if (c == null) return null;
                if (!(c is ContainerControl)) return c;
            }
        }
        /// <summary>Vérifie si un bouton a le PerformKeyOnClick correspondant au code</summary>
        private bool TraiterTouche(Control.ControlCollection controls, Keys key)
        {
            switch (key)
            {
                case Keys.Shift:
                case Keys.Control:
                case Keys.Control | Keys.Shift: return false;
            }
            foreach (Control c in controls)
            {
                if (c.Enabled && c.Visible)
                    if (c is Bouton)
                    {
                        if (key == (c as Bouton).HotKey)
                        {
                            (c as Bouton).PerformClick(); return true;
                        }
                    }
                    else if (c.Controls.Count > 0)
                        if (TraiterTouche(c.Controls, key)) return true;
                        else if (c is Panneau && (c as Panneau).TraiterHotKey(key)) return true; // Traiter les contrôles spécifiques qui accepteraient eux aussi des touches
            }
            return TraiterHotKey(key); // Si on a pas encore trouvé, on regarde s'il y a un onglet correspondant
        }
        /// <summary>Traiter les contrôles spécifiques qui accepteraient eux aussi des touches</summary>
        public virtual bool TraiterHotKey(Keys key) { return false; }
        #endregion
        #region [GB] Gestion des fenêtres
        /// <summary>Ouverture modale</summary>
        public virtual DialogResult OuvrirModale(Fenetre fenMere = null) { return ShowDialog(fenMere); }
        /// <summary>Ouverture "filles"</summary>
        public virtual Fenetre OuvrirFille(Fenetre fenMere = null)
        {
            if (EstOuverte) { Focus(); return this; } // Pas de fenêtre multiple
            bool resetCenterParent = false;
            // Ouverture centrée correcte sur Form ou MDI
            if (fenMere == null)
            {
                if (StartPosition == FormStartPosition.CenterParent) StartPosition = FormStartPosition.CenterScreen;
                Show();
                Projet.TraiterEvenements();
                return this;
            }
            else if (StartPosition == FormStartPosition.CenterParent)
            {
                CentrerSurFenetre(fenMere);
                StartPosition = FormStartPosition.Manual;
                resetCenterParent = true;
            }
            Show(fenMere);
            if (resetCenterParent) StartPosition = FormStartPosition.CenterParent;
            return this;
        }
        /// <summary>Ouverture sans modale est manière "soeur"</summary>
        public virtual Fenetre OuvrirSoeur(Fenetre fenCentrage = null)
        {
            if (EstOuverte) { Focus(); return this; } // Pas de fenêtre multiple
            if (fenCentrage != null)
                CentrerSurFenetre(fenCentrage);
            Show();
            return this;
        }
        /// <summary>Cacher / montrer les fenêtres flottantes</summary>
        public void RendreVisible(bool visible) { SetVisibleCore(visible); }
        /// <summary>Fermer une fenêtre</summary>
        /// <returns>Toujours false, la fermeture étant décidée par l'événement FormClosing</returns>
        public virtual bool Fermer() { if (!IsDisposed) Close(); return false; }
        /// <summary>Centrer une fenêtre sur une autre (fourni pour éviter le Location + Size/2)</summary>
        public void CentrerSurFenetre(Fenetre fenCentrage) { Location = new Point(fenCentrage.Location.X + (fenCentrage.Width - Width) / 2, fenCentrage.Location.Y + (fenCentrage.Height - Height) / 2); }
        /// <summary>Fonction utilisée pour la sauvegarde / restauration des positions des fenêtres en registre</summary>
        string RegistreChemin() { return Formateur.Chaine(@"{0}{1}\", RegistreCheminRacine, Name); }
        /// <summary>Sauvegarde la taille et la position de la fenêtre en registre</summary>
        private void SauverTailleEtPosition()
        {
            if (RestaurerPosition == RestaurerPositionMode.Aucun) return;
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistreChemin()))
                {
                    if (key == null) return;
                    bool maximized = WindowState == FormWindowState.Maximized;
                    key.SetValue("Left", maximized == true ? RestoreBounds.X : Left);
                    key.SetValue("Top", maximized == true ? RestoreBounds.Y : Top);
                    key.SetValue("Width", maximized == true ? RestoreBounds.Width : Width);
                    key.SetValue("Height", maximized == true ? RestoreBounds.Height : Height);
                    key.SetValue("Maximized", WindowState == FormWindowState.Maximized ? 1 : 0);
                    key.Flush();
                }
            }
            catch { }
        }
        /// <summary>Retourne la TailleEtPosition enregistrée le cas échéant</summary>
        public static TailleEtPosition ObtenirTailleEtPosition(Fenetre fenetre)
        {
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(fenetre.RegistreChemin());
                if (key == null) return null;
                TailleEtPosition r = new TailleEtPosition();
                r.Location = new Point((int)key.GetValue("Left", fenetre.Left), (int)key.GetValue("Top", fenetre.Top));
                if (fenetre.Redimensionnable)
                {
                    r.Size = new Size((int)key.GetValue("Width", fenetre.Width), (int)key.GetValue("Height", fenetre.Height));
                    r.WindowState = (int)key.GetValue("Maximized", fenetre.WindowState == FormWindowState.Maximized ? 1 : 0) == 1 ? FormWindowState.Maximized : FormWindowState.Normal;
                }
                return r;
            }
            catch { return null; }
        }
        /// <summary>Retourne la TailleEtPosition enregistrée le cas échéant</summary>
        public TailleEtPosition ObtenirTailleEtPosition()
        {
            return ObtenirTailleEtPosition(this);
        }
        /// <summary>Classe utilisée pour stocker les informations de positionnement pour ObtenirTailleEtPosition() / RestaurerTailleEtPosition()</summary>
        public class TailleEtPosition
        {
            public Point Location { get; set; }
            public Size Size { get; set; }
            public FormWindowState WindowState { get; set; }
        }
        /// <summary>Restaure la localisation d'après le registre et conditionnement. Traitement lancé uniquement après Load</summary>
        private void RestaurerTailleEtPosition()
        {
            // Avec CenterParent, la méthode .Set... est trop tardive, il faut la laisser finir sa cuisine
            // Le passage à Sizable coupait le Set... de Width/Height sur un Location, faire patte blanche après 
            if (RestaurerPosition == RestaurerPositionMode.Aucun) return;
            try
            {
                TailleEtPosition tep = ObtenirTailleEtPosition();
                if (tep == null) return;

                SuspendLayout();
                if (RestaurerPosition.Dans(RestaurerPositionMode.TailleEtPosition, RestaurerPositionMode.PositionSeule))
                    Location = tep.Location;
                if (RestaurerPosition.Dans(RestaurerPositionMode.TailleEtPosition, RestaurerPositionMode.TailleSeule) && Redimensionnable)
                {
                    Size previousSize = Size;
                    Size = tep.Size;
                    WindowState = tep.WindowState;
                    // La taille de la fenêtre, le Load et ShowDialog() modifient la position (de manière stupide!)
                    // Donc lorsqu'on précise TailleSeule, on doit corriger la position, comme si la position avait été positionnée une 2è fois
                    if (RestaurerPosition == RestaurerPositionMode.TailleSeule)
                        Location = new Point(Location.X - (Size.Width - previousSize.Width) / 2, Location.Y - (Size.Height - previousSize.Height) / 2);
                }

                RepositionnerSiHorsEcran();
                ResumeLayout();
            }
            catch { }
        }
        /// <summary>Repositionne une fenêtre sur l'écran si aucun morceau visible d'une taille minimale (par défaut 50x50)</summary>
        /// <param name="largeurMini">Largeur minimum de la bande visible</param>
        /// <param name="hauteurMini">Hauteur minimum de la bande visible</param>
        public bool RepositionnerSiHorsEcran(int largeurMini = 50, int hauteurMini = 50)
        {
            Rectangle us = new Rectangle(Location, Size);
            foreach (Screen s in Ecran.Lister())
            {
                Rectangle r = new Rectangle(s.Bounds.Location, s.Bounds.Size); // Rectangle(s.Bounds) donne une erreur
                r.Intersect(us);
                if (r.Width > largeurMini && r.Height > hauteurMini) return false;
            }
            CenterToScreen();
            return true;
        }
        #endregion
        #region [GB] Capture de la fenêtre
        /// <summary>Capture la fenêtre (uniquement la partie visible dans l'écran)</summary>
        public void Capturer(string fichier) // Version runtime
        {
            Rectangle r = Bounds;
            using (Bitmap bmp = new Bitmap(r.Width, Bounds.Height))
            {
                using (Graphics memoryGraphics = Graphics.FromImage(bmp))
                {
                    memoryGraphics.CopyFromScreen(new Point(Bounds.Left, Bounds.Top), Point.Empty, Bounds.Size);
                }
                bmp.Sauver(fichier, ImageFormat.Png);
            }
        }
        #endregion

        #region [MP] IToolsControle
        int IToolsControle.Width { get { return Width; } set { Width = value; } }
        int IToolsControle.Height { get { return Height; } set { Height = value; } }
        bool IToolsControle.Visible { get { return Visible; } set { Visible = value; } }
        Point IToolsControle.Location { get { return Location; } }
        event EventHandler IToolsControle.MouseEnter { add { MouseEnter += value; } remove { MouseEnter -= value; } }
        event EventHandler IToolsControle.MouseLeave { add { MouseLeave += value; } remove { MouseLeave -= value; } }
        Control.ControlCollection IToolsControle.Controls { get { return Controls; } }
        #endregion
    }
}
