/*
 * Defines the standard action button and its design-time support. The button's font getter always
 * returns the shared Fonte16. The designer hides the fixed appearance properties and Height from
 * the property grid, and offers an action list built on the control.
 */
using System.Collections;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using Welteria.Tools;

namespace Ortho
{
    public class BoutonOrtho : Bouton
    {
        public override Font Font
        {
            // Only the getter is overridden, so reads return Fonte16 whatever value was assigned.
            get { return ControleurPrincipal.Fonte16; }
        }

        public BoutonOrtho()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            ResumeLayout(false);
        }
    }

    public class BoutonOrthoDesigner : BoutonDesigner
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
            // Height is removed but Size is not, so the designer can still resize the button
            // through Size.
            base.PostFilterProperties(properties);
            properties.Remove("FlatStyle");
            properties.Remove("FlatAppearance");
            properties.Remove("Font");
            properties.Remove("TabIndex");
            properties.Remove("TabStop");
            properties.Remove("UseVisualStyleBackColor");
            properties.Remove("TextAlign");
            properties.Remove("Height");
        }
    }

    public class BoutonDesignerActionList : ToolsDesignerActionList
    {
        /// <summary>
        /// Adds nothing to the base list and only passes the control through.
        /// </summary>
        public BoutonDesignerActionList(IToolsControle component) : base(component)
        {
        }
    }
}
