/*
 * Gives the Windows Forms designer a smart-tag action list for nine-patch buttons, built on the
 * button designer; a control that is not IToolsControle reaches the list as null.
 */
using System.ComponentModel.Design;

namespace Welteria.Tools
{
    public class BoutonNinePatchDesigner : BoutonDesigner
    {
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                DesignerActionListCollection Actions = new DesignerActionListCollection();
                Actions.Add(new BoutonNinePatchDesignerActionList(Control as IToolsControle));
                return Actions;
            }
        }
    }
}
