/*
 * Text input of the toolkit: a TextBox with the toolkit's casing modes (initial capital, capital of
 * each word, digits only besides upper and lower case), an optional numeric display format applied
 * when the input loses the focus, an empty display for zero, and a choice of the mouse pointer over
 * the text. Its position, size and tooltip go through ToolsControle like every toolkit control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Welteria.Tools
{
	[Designer(typeof(SaisieDesigner))]
	public class Saisie : TextBox, IToolsControle
	{
		#region Attributs

		private CharacterCasing _characterCasing = CharacterCasing.Normal;
		private bool _montrerCurseurTexte = true;

		#endregion

		#region Propriétés

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int X
		{
			get { return this.GetX(); }
			set { this.SetX(value); }
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Y
		{
			get { return this.GetY(); }
			set { this.SetY(value); }
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int XInitial { get; set; }

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int YInitial { get; set; }

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int WidthInitial { get; set; }

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int HeightInitial { get; set; }

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsMouseHover { get; set; }

		[Browsable(true), DefaultValue(""), Description("Bulle d'aide à afficher"), Category("Apparence")]
		public string BulleTexte
		{
			get { return this.GetBulleTexte(); }
			set { this.SetBulleTexte(value); }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Point LocationAbsolue
		{
			get
			{
				var location = Location;
				for (var parent = Parent; parent != null; parent = parent.Parent)
					location.Offset(parent.Location);
				return location;
			}
			set
			{
				var parent = Parent as IToolsControle;
				Location = parent == null ? value : new Point(value.X - parent.LocationAbsolue.X, value.Y - parent.LocationAbsolue.Y);
			}
		}

		/// <summary>Casse appliquée à la saisie</summary>
		[Browsable(true), DefaultValue(CharacterCasing.Normal), Category("Comportement")]
		public new CharacterCasing CharacterCasing
		{
			get { return _characterCasing; }
			set
			{
				_characterCasing = value;
				base.CharacterCasing = value == CharacterCasing.Upper ? System.Windows.Forms.CharacterCasing.Upper
				                     : value == CharacterCasing.Lower ? System.Windows.Forms.CharacterCasing.Lower
				                     : System.Windows.Forms.CharacterCasing.Normal;
			}
		}

		/// <summary>Format numérique appliqué à la sortie du champ (null : aucun)</summary>
		[Browsable(true), DefaultValue(null), Category("Comportement")]
		public string Format { get; set; }

		/// <summary>Une valeur nulle s'affiche vide à la sortie du champ</summary>
		[Browsable(true), DefaultValue(false), Category("Comportement")]
		public bool VideSiZero { get; set; }

		/// <summary>Curseur texte de la souris au-dessus de la saisie</summary>
		[Browsable(true), DefaultValue(true), Category("Apparence")]
		public bool MontrerCurseurTexte
		{
			get { return _montrerCurseurTexte; }
			set
			{
				_montrerCurseurTexte = value;
				Cursor = value ? Cursors.IBeam : Cursors.Default;
			}
		}

		#endregion

		#region Constructeur

		public Saisie()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}

		#endregion

		#region Evènements surchargés

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (_characterCasing == CharacterCasing.Numbers && !char.IsControl(e.KeyChar) &&
			    Formateur.NOMBRES.IndexOf(e.KeyChar) < 0)
				e.Handled = true;
			base.OnKeyPress(e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			if (_characterCasing.Dans(CharacterCasing.UpperFirstLetter, CharacterCasing.UpperFirstLetterEachWord))
			{
				var texte = Text.MajusculeInitiale(_characterCasing == CharacterCasing.UpperFirstLetter);
				if (texte != Text)
				{
					var position = SelectionStart;
					Text = texte;
					SelectionStart = position;
					return;
				}
			}
			base.OnTextChanged(e);
		}

		protected override void OnLeave(EventArgs e)
		{
			decimal valeur;
			if ((Format != null || VideSiZero) && decimal.TryParse(Text, out valeur))
				Text = VideSiZero && valeur == 0 ? string.Empty : Format == null ? Text : valeur.ToString(Format);
			base.OnLeave(e);
		}

		#endregion
	}

}
