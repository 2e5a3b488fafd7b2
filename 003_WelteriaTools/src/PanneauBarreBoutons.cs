/*
 * Lays out the Bouton children of a panel as a toolbar, with BarreBoutonsSeparateur children
 * adding gaps or splitting a left-anchored group from a right-anchored one. CreerBarreBoutons
 * rebuilds the _boutons wrapper list from Controls, keeping the collection's order. Positionner
 * then walks that list to size and place each button, moving non-displayable ones far out of view.
 * At runtime both run on Load, and later changes to a button's Visible, Enabled or Text re-run
 * Positionner; in the designer both run on every background paint.
 */
#region using

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Welteria.Tools
{
	public class PanneauBarreBoutons : Panneau
	{
		#region VoirInactifsDefaut

		/// <summary>
		/// The constructor copies these static defaults into each bar, so changing them affects
		/// only bars created afterwards.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false),
		 EditorBrowsable(EditorBrowsableState.Never)]
		public static bool VoirInactifsDefaut { get; set; }

		#endregion

		#region LargeurSeparateurDefaut

		public static int LargeurSeparateurDefaut { get; set; }

		#endregion

		#region LargeurIntervalleDefaut

		public static int LargeurIntervalleDefaut { get; set; }

		#endregion

		#region LargeurHorsTexteDefaut

		public static int LargeurHorsTexteDefaut { get; set; }

		#endregion

		private readonly Liste<BarreBouton> _boutons;

		#region VoirInactifs

		public bool VoirInactifs { get; set; }

		#endregion

		#region LargeurSeparateur

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false),
		 EditorBrowsable(EditorBrowsableState.Never)]
		public int LargeurSeparateur { get; set; }

		#endregion

		#region LargeurIntervalle

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false),
		 EditorBrowsable(EditorBrowsableState.Never)]
		public int LargeurIntervalle { get; set; }

		#endregion

		#region LargeurHorsTexte

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false),
		 EditorBrowsable(EditorBrowsableState.Never)]
		public int LargeurHorsTexte { get; set; }

		#endregion

		static PanneauBarreBoutons()
		{
			VoirInactifsDefaut = false;
			LargeurSeparateurDefaut = 6;
			// A negative interval makes neighbours overlap. With -1, a 60-pixel button at x = 0 is
			// followed by the next one at x = 59.
			LargeurIntervalleDefaut = -1;
			LargeurHorsTexteDefaut = 20;
		}

		#region Constructeurs

		public PanneauBarreBoutons()
		{
			_boutons = new Liste<BarreBouton>();

			VoirInactifs = VoirInactifsDefaut;
			LargeurSeparateur = LargeurSeparateurDefaut;
			LargeurIntervalle = LargeurIntervalleDefaut;
			LargeurHorsTexte = LargeurHorsTexteDefaut;

			Load += (sender, e) =>
			{
				CreerBarreBoutons(true);
				Positionner();
			};
			BackColor = Color.Transparent;
		}

		#endregion

		public override string ToString()
		{
			var l = new ListeString();
			foreach (var b in _boutons)
				l.Add(b.Name);
			return Formateur.Chaine("Barre de boutons contenant [{0}]", string.Join(", ", l));
		}

		#region CreerBarreBoutons

		/// <summary>
		/// Rebuilds from scratch. Handlers are added only when traiterEvents is true, and every
		/// such call adds another set, which is why only the Load handler passes true.
		/// </summary>
		private void CreerBarreBoutons(bool traiterEvents)
		{
			_boutons.Clear();

			// visibilité du premier séparateur, qui détermine le groupe de droite et de gauche
			var visibleGauche = true;
			foreach (Control bouton in Controls)
			{
				if (bouton is Bouton)
				{
					var b = bouton as Bouton;
					_boutons.Add(new BarreBouton(this, b));
					// Buttons before the first Droite separator anchor left and later ones anchor
					// right, so each group follows its own edge on resize.
					b.Anchor = visibleGauche ? (AnchorStyles.Top | AnchorStyles.Left) : (AnchorStyles.Top | AnchorStyles.Right);
					if (traiterEvents)
					{
						// ReSharper disable once AccessToForEachVariableInClosure
						b.VisibleChanged += (sender, e) => Positionner();
						// ReSharper disable once AccessToForEachVariableInClosure
						b.EnabledChanged += (sender, e) => Positionner();
						// ReSharper disable once AccessToForEachVariableInClosure
						b.TextChanged += (sender, e) => Positionner();
					}
				}
				else if (bouton is BarreBoutonsSeparateur)
				{
					_boutons.Add(new BarreBouton(this, bouton as BarreBoutonsSeparateur));
					if ((bouton as BarreBoutonsSeparateur).Type == BarreBoutonsSeparateurType.Droite)
						visibleGauche = false;
				}
			}
		}

		#endregion

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// In the designer the list is rebuilt without handlers on each paint, so the children
			// are laid out as they currently stand.
			if (DesignMode)
			{
				CreerBarreBoutons(false);
				Positionner();
			}
			base.OnPaintBackground(e);
		}

		private bool TesterPresence(Bouton bouton)
		{
			foreach (var b in _boutons)
				if (b.Bouton == bouton)
					return true;
			return false;
		}

		/// <summary>
		/// Only buttons wrapped in this bar are changed; etat applies to whichever of Visible or
		/// Enabled is selected. Positionner runs once at the end if any value changed.
		/// </summary>
		private void VisiblesOuActifs(bool visible, bool actif, bool etat, params Bouton[] boutons)
		{
			var modifs = false;
			foreach (var b in boutons)
				if (TesterPresence(b))
				{
					if ((visible) && (b.Visible != etat))
					{
						b.Visible = etat;
						modifs = true;
					}
					if ((actif) && (b.Enabled != etat))
					{
						b.Enabled = etat;
						modifs = true;
					}
				}
			if (modifs)
				Positionner();
		}

		public void ReglerVisibles(bool visibles, params Bouton[] boutons)
		{
			VisiblesOuActifs(true, false, visibles, boutons);
		}

		public void VisiblesActifs(params Bouton[] boutons)
		{
			VisiblesOuActifs(true, true, true, boutons);
		}

		public void Visibles(params Bouton[] boutons)
		{
			VisiblesOuActifs(true, false, true, boutons);
		}

		public void Invisibles(params Bouton[] boutons)
		{
			VisiblesOuActifs(true, false, false, boutons);
		}

		public void ReglerActifs(bool actifs, params Bouton[] boutons)
		{
			VisiblesOuActifs(false, true, actifs, boutons);
		}

		public void Actifs(params Bouton[] boutons)
		{
			VisiblesOuActifs(false, true, true, boutons);
		}

		public void Inactifs(params Bouton[] boutons)
		{
			VisiblesOuActifs(false, true, false, boutons);
		}

		/// <summary>
		/// Trimmed text width, truncated, plus LargeurHorsTexte. With 40.7 pixels of text and the
		/// default padding this gives 40 + 20 = 60.
		/// </summary>
		public virtual int TrouverLargeur(BarreBouton barreBouton)
		{
			using (var gg = barreBouton.Bouton.CreateGraphics())
				return (int) gg.MeasureString(barreBouton.Bouton.Text.Trim(), barreBouton.Bouton.Font).Width + LargeurHorsTexte;
		}

		public void Positionner()
		{
			if (_boutons.Count < 1)
				return;

			var x = 0;
			var sepPrecedent = false;
			var visibleQuelquechose = false;
			var allerSens = true;
			var i = 0;
			var total = 0;
			// Forward, items are placed from x = 0. A Droite separator sets i to Count, and the
			// backward step turns that into Count - 1, so the last item is placed from x = Width -
			// 1 leftwards until the separator is met again. There i becomes Count + 1 and the loop
			// ends; without a Droite separator the forward pass runs to the end.
			do
			{
				var b = _boutons[i];
				if (b.EstSeparateur)
				{
					switch (b.Separateur.Type)
					{
						case BarreBoutonsSeparateurType.Normal:
							b.Separateur.Location = new Point(allerSens ? x : x - b.Largeur, 0);
							b.Separateur.Width = LargeurSeparateur;
							b.Separateur.Height = Height;
							// A Normal separator advances x only after some visible button and not
							// directly after another separator, so leading or consecutive
							// separators take no room.
							if (!sepPrecedent)
								if (visibleQuelquechose)

									x += allerSens ? b.Largeur : -b.Largeur;
							sepPrecedent = true;
							break;
						case BarreBoutonsSeparateurType.Droite:
							if (allerSens)
							{
								b.Separateur.Location = new Point(x, 0);
								b.Separateur.Width = LargeurSeparateur;
								b.Separateur.Height = Height;
								allerSens = false;
								x = Width - 1;
								i = _boutons.Count;
							}
							else
							{
								allerSens = true;
								i = _boutons.Count;
							}
							break;
					}
				}
				else
				{
					b.Bouton.Width = TrouverLargeur(b);
					if (b.Affichable)
					{
						// Montrer avant de placer : il reconnaît un bouton masqué à sa position et lui rend sa touche
						b.Montrer();
						// Right to left, x first moves back by the width plus the interval. With
						// Width 400, x = 399, so a 60-pixel button at interval -1 lands at 340 and
						// spans 340..399.
						if (!allerSens)
							x += -b.Largeur - LargeurIntervalle;
						b.X = x;
						b.Y = 0;
						if (allerSens)
							x += b.Largeur + LargeurIntervalle;

						visibleQuelquechose = true;
						sepPrecedent = false;
						total = Math.Max(total, b.Hauteur);
					}
					else
						b.Masquer();
				}

				i = allerSens ? i + 1 : i - 1;
			} while (i < _boutons.Count);
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			BordVisible = false;
			Name = "PanneauBarreBoutons";
			ResumeLayout(false);
		}

		/// <summary>
		/// Wraps either a button or a separator. A null Bouton marks a separator, so X, Y and
		/// Hauteur apply only to buttons.
		/// </summary>
		public class BarreBouton
		{
			private readonly PanneauBarreBoutons _barre;
			private Keys _sauveHotKey;

			public string Name
			{
				get { return EstSeparateur ? "Séparateur" : Bouton.Name; }
			}

			public int X
			{
				get { return Bouton.X; }
				set { Bouton.X = value; }
			}

			public int Y
			{
				get { return Bouton.Y; }
				set { Bouton.Y = value; }
			}

			public int Hauteur
			{
				get { return Bouton.Height; }
			}

			public int Largeur
			{
				get { return EstSeparateur ? _barre.LargeurSeparateur : Bouton.Width; }
			}

			public bool Affichable
			{
				// Disabled buttons count as displayable only when the bar's VoirInactifs is set.
				get { return Bouton.VisibleTheoriquement() && (_barre.VoirInactifs || Bouton.Enabled); }
			}

			public bool EstSeparateur
			{
				get { return Bouton == null; }
			}

			public Bouton Bouton { get; private set; }
			public BarreBoutonsSeparateur Separateur { get; private set; }

			public BarreBouton(PanneauBarreBoutons barre, Bouton bouton)
			{
				_barre = barre;
				Bouton = bouton;

				Separateur = null;
			}

			public BarreBouton(PanneauBarreBoutons barre, BarreBoutonsSeparateur separateur)
			{
				_barre = barre;
				Bouton = null;

				Separateur = separateur;
			}

			/// <summary>
			/// Moves the button 20000 pixels up, then saves its HotKey and clears it, so a button
			/// at y 0 goes to -20000. The -10000 test makes a repeated call do nothing, so the
			/// saved key is not overwritten with None.
			/// </summary>
			public void Masquer()
			{
				if ((Bouton != null) && (Bouton.Y > -10000))
				{
					// ReSharper disable once AccessToStaticMemberViaDerivedType
					Bouton.Y -= 20000;
					_sauveHotKey = Bouton.HotKey;
					Bouton.HotKey = System.Windows.Forms.Keys.None;
				}
			}

			/// <summary>
			/// Acts only on a button moved far up: it moves it back down and restores the saved
			/// HotKey.
			/// </summary>
			public void Montrer()
			{
				if ((Bouton != null) && (Bouton.Y < -10000))
				{
					// ReSharper disable once AccessToStaticMemberViaDerivedType
					Bouton.Y += 20000;
					Bouton.HotKey = _sauveHotKey;
				}
			}
		}
	}
}
