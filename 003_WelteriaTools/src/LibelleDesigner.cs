/*
 * Designer for the label control that offers one action list with tab-stop options turned off and
 * removes the tab-order and Bulle entries from the property grid.
 */
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
namespace Welteria.Tools
{
    public class LibelleDesigner : ControlDesigner
    {
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                DesignerActionListCollection res = new DesignerActionListCollection();
                res.Add(new ToolsDesignerActionList((Control as IToolsControle)) { AvecTabStop = false });
                return res;
            }
        }

        protected override void PostFilterProperties(System.Collections.IDictionary properties)
        {
            // Removal runs after the base filter so these entries are gone from the final property
            // set.
            base.PostFilterProperties(properties);

            properties.Remove("TabIndex");
            properties.Remove("TabStop");

            properties.Remove("Bulle");
        }
    }
}
