using System;
using System.Windows.Forms;
using System.Drawing;

namespace Welteria.Tools
{
	/// <summary>
	/// Outils de contrôle pour gérer les fonctionalités "Bulle de texte" et "controles propriété"
	/// </summary>
	public static class ToolsControle
	{
		#region Champs

		#region Bulle

		/// <summary>
		/// Délai avant ouverture d'une bulle
		/// </summary>
		public static int BulleDureeAvantOuverture { get; set; }

		/// <summary>
		/// Durée d'affichage d'une bulle
		/// </summary>
		public static int BulleDureeAffichage { get; set; }

		/// <summary>
		/// Durée avant réaffichage d'une bulle
		/// </summary>
		public static int BulleDureeAvantReaffichage { get; set; }

		/// <summary>
		/// Détermine si on affiche une bulle ou pas
		/// </summary>
		public static bool BulleActive { get; set; }
		#endregion

		#region	FocusColor

		/// <summary>
		/// Détermine si on affiche une couleur focus ou pas
		/// </summary>
		public static bool CouleurFocusActif { get; set; }

		public static Color CouleurFocusEntre { get; set; }

		public static Color CouleurFocusQuitte { get; set; }

		#endregion
		#endregion

		#region Constructeur static
		static ToolsControle()
		{
			ToolTip tooltip = new ToolTip();

			//bulle
			BulleDureeAffichage = tooltip.AutoPopDelay;
			BulleDureeAvantOuverture = tooltip.InitialDelay;
			BulleDureeAvantReaffichage = tooltip.ReshowDelay;
			BulleActive = true;
		}
		#endregion

		#region Propriétés

		#region	FocusColor

		public static Control PreviousControl { get; internal set; }

		public static Control CurrentControl { get; internal set; }
		#endregion
		#endregion

		#region Méthodes

		/// <summary>
		/// Création des variables X, Y, Width, Height initiales et mise en place des fonctions MouseEnter, MouseLeave
		/// </summary>
		/// <param name="control">Le controle dont on veut sauvegarder la position et la taille initiales?</param>
		/// <param name="fenetre">Le formulaire dans lequel est inclu le controle</param>
		public static void InitInitial<T>(Fenetre fenetre, T control) where T : IToolsControle
		{
			//coordonnées initiales
			control.XInitial = control.Location.X;
			control.YInitial = control.Location.Y;
			control.WidthInitial = control.Width;
			control.HeightInitial = control.Height;

			if (control is Bouton)
			{
				(control as IToolsControle).MouseEnter += (sender, e) => { control.IsMouseHover = true; };
				(control as IToolsControle).MouseLeave += (sender, e) => { control.IsMouseHover = false; };
			}

			//on ne le fait pas pour la fenetre...
			if (control is Control)
			{
				Control c = control as Control;

				if (c != null)
				{
					if (CouleurFocusActif == true)
					{
						if (c is Saisie || c is Interrupteur || c is Selecteur || c is Combo || c is SaisieDate || c is SaisieHeure)
						{
							c.Enter += (sender, e) => {c.BackColor = CouleurFocusEntre; };
							c.Leave += (sender, e) => { if (c is Interrupteur || c is Selecteur) { c.BackColor = Color.Transparent; } else { c.BackColor = CouleurFocusQuitte; } };
						}
					}

					if (!(c is Panneau))
					{
						c.Enter += (sender, e) =>
						{
							PreviousControl = CurrentControl;
							CurrentControl = c;
						};
					}

					if (fenetre != null)
					{
						if (c is Bouton) { c.Click += (sender, e) => { fenetre.DernierBouton = c.Name; }; }
					}
				}

				c.ControlAdded += (sender, e) => { if (e.Control is IToolsControle) { InitInitial<IToolsControle>(fenetre, e.Control as IToolsControle); } };
			}

			foreach (Control c in control.Controls) if (c is IToolsControle) { InitInitial<IToolsControle>(fenetre, c as IToolsControle); }
		}

		public static int GetX(this Control control)
		{
			return control != null ? control.Location.X : 0;
		}

		public static void SetX(this Control control, int value)
		{
			if (control != null)
			{
				control.Location = new Point(value, GetY(control));
			}
		}

		public static int GetY(this Control control)
		{
			return control != null ? control.Location.Y : 0;
		}

		public static void SetY(this Control control, int value)
		{
			if (control != null)
			{
				control.Location = new Point(GetX(control), value);
			}
		}

		public static string GetBulleTexte<T>(this T control) where T : Control, IToolsControle
		{
			return Bulle.GetBulleTexte(control);
		}

		public static void SetBulleTexte<T>(this T control, string texte) where T : Control, IToolsControle
		{
			string[] s = texte.SepareeParEspace(false);
			texte = string.Empty;
			int total = 0;

			foreach (string st in s)
			{
				if (st.Contains("\r\n")) { total = 0; }
				if (total > 50) { texte += "\r\n" + st; total = st.Length; }
				else
				{
					texte += " " + st; total += st.Length;
				}
			}

			Bulle.SetBulleText(control, texte.Partie(1));
		}
		#endregion
	}
}
