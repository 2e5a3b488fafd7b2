/*
 * Panel host that shows one page at a time. Affecter creates the page when the reference is still
 * null, fills the host with it and puts it in place of the previous one, which is taken out but not
 * disposed, so that its owner can show it again as it was left; Valeur is the page on show.
 */
using System.Windows.Forms;

namespace Welteria.Tools
{
	public class PanneauInterne : Panneau, IToolsControleAvecValeur
	{
		#region Propriétés

		/// <summary>Page affichée</summary>
		public object Valeur { get; set; }

		#endregion

		#region Méthodes

		public void Affecter<T>(ref T nouveauPanneau) where T : IToolsControle, new()
		{
			if (nouveauPanneau == null)
				nouveauPanneau = new T();
			var controle = nouveauPanneau as Control;
			if (controle == null)
				return;

			SuspendLayout();
			controle.Dock = DockStyle.Fill;
			Controls.Clear();
			Controls.Add(controle);
			Valeur = controle;
			ResumeLayout(true);
			controle.Focus();
		}

		#endregion
	}
}
