/*
 * Defines a large flat menu button with two size presets, chosen through Taille. Setting Taille
 * writes Width and Height and then repaints the button. The constructor applies the flat look
 * first and then the Moyen preset, so every new button starts at 248 by 120. The font getter
 * always returns the shared Fonte20. A nested designer removes from the property grid the
 * properties this class fixes itself, including Size, and supplies an action list built on the
 * control.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using Welteria.Tools;

namespace Ortho
{
    [Designer(typeof(BoutonMenuOrtho.BoutonMenuOrthoDesigner))]
    public class BoutonMenuOrtho : Bouton
    {
        /// <summary>
        /// Holds only the preset name; the actual size lives in Width and Height.
        /// </summary>
        private BoutonMenuOrthoTaille _taille;

        /// <summary>
        /// Only the getter is overridden, so reads always give ControleurPrincipal.Fonte20,
        /// whatever was assigned.
        /// </summary>
        public override Font Font
        {
            get { return ControleurPrincipal.Fonte20; }
        }
        
		/// <summary>
		/// Size is hidden by the designer, so these attributes keep Taille shown and serialized as
		/// the way to size the button at design time.
		/// </summary>
		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public BoutonMenuOrthoTaille Taille
        {
            get { return _taille; }
            set
            {
                _taille = value;
                // Moyen gives 248 by 120 and Grand gives 248 by 248. Any other value is stored but
                // leaves the current size unchanged.
                switch (_taille)
                {
                    case BoutonMenuOrthoTaille.Moyen:
                        Width = 248;
                        Height = 120;
                        break;

                    case BoutonMenuOrthoTaille.Grand:
                        Width = Height = 248;
                        break;
                }
                Invalidate();
            }
        }

        public BoutonMenuOrtho()
        {
            InitializeComponent();
            // Set after InitializeComponent so that the Moyen size is the default for every
            // instance.
            Taille = BoutonMenuOrthoTaille.Moyen;
        }

        private void InitializeComponent()
        {
            FlatAppearance.BorderSize = 0;
            FlatStyle = FlatStyle.Flat;
            ImageAlign = ContentAlignment.BottomRight;
            Padding = new Padding(6);
            TextAlign = ContentAlignment.TopLeft;
            UseVisualStyleBackColor = false;
            TabIndex = 0;
            TabStop = false;
        }

        public class BoutonMenuOrthoDesigner : BoutonDesigner
        {
            public override DesignerActionListCollection ActionLists
            {
                get
                {
                    var actionLists = new DesignerActionListCollection();
                    actionLists.Add(new BoutonDesignerActionList(Control as IToolsControle));
                    return actionLists;
                }
            }

            protected override void PostFilterProperties(IDictionary properties)
            {
                base.PostFilterProperties(properties);
                // Size, the flat style, the font and the alignments are fixed in code, so they are
                // removed from the Properties window.
                properties.Remove("Size");
                properties.Remove("FlatStyle");
                properties.Remove("FlatAppearance");
                properties.Remove("Font");
                properties.Remove("TabIndex");
                properties.Remove("TabStop");
                properties.Remove("UseVisualStyleBackColor");
                properties.Remove("TextAlign");
                properties.Remove("ImageAlign");
            }
        }

        public class BoutonDesignerActionList : ToolsDesignerActionList
        {
            public BoutonDesignerActionList(IToolsControle component) : base(component)
            {
            }
        }
    }
}
