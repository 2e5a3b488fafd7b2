/*
 * Designer for the text input, offering the toolkit's action list with the empty-if-zero switch.
 */
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace Welteria.Tools
{
	public class SaisieDesigner : ControlDesigner
	{
		public override DesignerActionListCollection ActionLists
		{
			get
			{
				var res = new DesignerActionListCollection();
				res.Add(new ToolsDesignerActionList(Control as IToolsControle) { AvecVideSiZero = true });
				return res;
			}
		}
	}
}
