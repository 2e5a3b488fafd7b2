/*
 * Hides a fixed list of properties from the Windows Forms property grid of the control this
 * designer serves.
 */
using System.Collections;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Welteria.Tools.ClavierVirtuel
{
    public class BoutonClavierDesigner : ControlDesigner
    {
        protected override void PostFilterProperties(IDictionary properties)
        {
            // The base filtering runs first, so the removals apply to the final property set.
            base.PostFilterProperties(properties);

            properties.Remove("TabStop");
            properties.Remove("TabIndex");            
            properties.Remove("Font");
            properties.Remove("FlatStyle");            
            properties.Remove("FlatAppearance");
            properties.Remove("UseVisualStyleBackColor");
            properties.Remove("Focusable");
            properties.Remove("RepeteDelaiInitial");
            properties.Remove("RepeteDelaiSuivant");
        }
    }
}
