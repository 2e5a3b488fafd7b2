/*
 * Date input in the dd/MM/yyyy form: Valeur reads and writes the date, and with VerifierDate a
 * text that is not a date is refused when the input loses the focus.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Welteria.Tools
{
	public class SaisieDate : Saisie
	{
		#region Propriétés

		/// <summary>Vérifier la date à la sortie du champ</summary>
		[Browsable(true), DefaultValue(false), Category("Comportement")]
		public bool VerifierDate { get; set; }

		/// <summary>Date saisie, null si le texte n'est pas une date</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTime? Valeur
		{
			get
			{
				DateTime date;
				return DateTime.TryParseExact(Text, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date : (DateTime?)null;
			}
			set { Text = value.HasValue ? value.Value.VersChaineDate() : string.Empty; }
		}

		#endregion

		#region Evènements surchargés

		protected override void OnValidating(CancelEventArgs e)
		{
			if (VerifierDate && Text.Trim() != string.Empty && !Valeur.HasValue)
			{
				this.ErreurEtFocus("La date saisie n'est pas valide.");
				e.Cancel = true;
			}
			base.OnValidating(e);
		}

		#endregion
	}
}
