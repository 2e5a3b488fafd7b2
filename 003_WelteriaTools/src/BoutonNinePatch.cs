/*
 * A Bouton whose background is painted from a nine-patch image. Each read of BackgroundImage
 * builds a fresh bitmap at the current size, filled by RemplirAvecNinePatch with NbEtats and the
 * state from DeterminerEtat. ResizeRedraw and an invalidation on MouseEnter make the control
 * repaint when its size or hover changes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Welteria.Tools
{
    [Designer(typeof(BoutonNinePatchDesigner))]
    public class BoutonNinePatch
        : Bouton
        , INinePatchable
    {
        #region Propriétés

        [Browsable(true)]
        [DefaultValue(1)]
        public virtual int NbEtats {get;set;}
        [Browsable(true)]
        [DefaultValue((string)null)]
        public virtual Image NinePatchImage {get;set;}
        [Browsable(true)]
        [DefaultValue(0)]
        public virtual int NinePatchTopMargin {get;set;}
        [Browsable(true)]
        [DefaultValue(0)]
        public virtual int NinePatchBottomMargin { get; set; }
        [Browsable(true)]
        [DefaultValue(0)]
        public virtual int NinePatchLeftMargin { get; set; }
        [Browsable(true)]
        [DefaultValue(0)]
        public virtual int NinePatchRightMargin { get; set; }
        private bool _ninePatchCentre;
        [Browsable(true)]
        [DefaultValue(true)]
        public virtual bool NinePatchCentre
        {
            get { return _ninePatchCentre; }
            set { _ninePatchCentre = value; }
        }
        private Image _backgroundImage;
        [Browsable(false)]
        [DefaultValue((string)null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Image BackgroundImage 
        {
            // Each read disposes the bitmap handed out by the previous read and builds a new one,
            // so callers must not hold a returned image across reads. A value given to the setter
            // is disposed and replaced on the next read.
            get 
            {
                if (_backgroundImage != null)
                    _backgroundImage.Dispose();
                _backgroundImage = ConstruireBackgroundImage();
                return _backgroundImage;
            }
            set
            {
                _backgroundImage = value;
            }
        }
        #endregion
        public BoutonNinePatch() : base()
        {
            // Set here to match the DefaultValue attributes, since the backing field of
            // NinePatchCentre would otherwise start false.
            NbEtats = 1;
            NinePatchCentre = true;
            MouseEnter += (sender, e) => TraiterMouseEnter(sender, e);
            // ResizeRedraw repaints the whole control on every resize, since the built image is
            // sized to Width and Height.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();
        }
        private void InitializeComponent()
        {
            SuspendLayout();
            FlatAppearance.BorderSize = 0;
            UseVisualStyleBackColor = true;
            ResumeLayout(false);
        }

        protected virtual Image ConstruireBackgroundImage()
        {
            // A Width or Height of zero makes the Bitmap constructor throw. The Graphics is
            // disposed here, while the bitmap passes to the caller.
            var bmp=new Bitmap(Width, Height);
            using (var gr=Graphics.FromImage(bmp))
            {
                gr.RemplirAvecNinePatch(this, NbEtats, DeterminerEtat());
            }
		    return bmp;
	    }
        #region INinePatchable
        int INinePatchable.Width
        {
            get { return Width; }
            set { Width = value; }
        }
        int INinePatchable.Height
        {
            get { return Height; }
            set { Height = value; }
        }
        #endregion

        private void TraiterMouseEnter(object sender, EventArgs e) 
        {
            // A repaint on entry is only requested when NbEtats allows more than one state.
            if (NbEtats > 1)
                Invalidate();
        }
    }
}
