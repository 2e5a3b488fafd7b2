/*
 * Designer for the panel: a container designer, so that controls can be dropped into a panel.
 */
using System.Windows.Forms.Design;

namespace Welteria.Tools
{
	public class PanneauDesigner : ParentControlDesigner
	{
	}
}
