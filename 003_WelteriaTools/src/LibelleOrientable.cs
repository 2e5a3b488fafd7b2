using System.Windows.Forms;
using System.ComponentModel;

namespace Welteria.Tools
{
	/// <summary>
	/// Libellé orientable
	/// </summary>
	[Designer(typeof(LibelleDesigner))]
	public class LibelleOrientable : Libelle
	{
		/// <summary>
		/// Constructeur
		/// </summary>
		public LibelleOrientable()
		{
		}
	}
}
