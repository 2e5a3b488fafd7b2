/*
 * A nine-patch button action list that adds nothing and passes the component to the button action
 * list.
 */
namespace Welteria.Tools
{
    public class BoutonNinePatchDesignerActionList : BoutonDesignerActionList
    {
        public BoutonNinePatchDesignerActionList(IToolsControle component)
            : base(component)
        {
        }
    }
}
