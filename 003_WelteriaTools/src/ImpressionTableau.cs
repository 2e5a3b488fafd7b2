/*
 * Draws a grid-lined table of text rows onto an Impression surface. Columns are registered first
 * with AjouterColonne, which also sums their widths. Imprimer then stores the origin, fonts,
 * colour and data, prints an optional header row, prints each data row and draws the borders.
 * Every row goes through ImprimerDetail, which moves the shared _y cursor down. Imprimer finally
 * writes that cursor back to the Impression, so later output continues below the table.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;


namespace Welteria.Tools
{
	public class ImpressionTableau
	{
		public Boolean SeparateursHorizontaux { get; set; }
		public Single HauteurLigne { get; set; }
		public Single HauteurEntete { get; set; }
		public Boolean AvecEntetes { get; set; }

		/// <summary>
		/// Columns are laid out left to right in the order they were added.
		/// </summary>
		private readonly Liste<ImpressionColonne> _colonnes;

		private Single _xDebut;
		private Single _yDebut;
		private Single _yDebutDetail;
		private Single _x;
		private Single _y;
		private Single _largeur;
		private Impression _impression;
		private Font _policeEntete;
		private Font _policeDetail;
		private ImpressionDetails _donnees;
		private Color _couleurEntete;
		private Boolean _enteteEnCours;

		public ImpressionTableau()
		{
			HauteurLigne = 0;
			HauteurEntete = 0;
			SeparateursHorizontaux = false;
			AvecEntetes = true;

			_colonnes = new Liste<ImpressionColonne>();
			_largeur = 0;
		}

		public ImpressionTableau AjouterColonne(ImpressionColonne colonne)
		{
			_colonnes.Add(colonne);
			// Running total used for the horizontal rules, e.g. widths 30 and 50 give 80.
			_largeur += colonne.Largeur;

			return this;
		}

		/// <summary>
		/// The default new Color() is Color.Empty, so the header cells get no fill unless a colour
		/// is given.
		/// </summary>
		public void Imprimer(Impression impression, Single x, Single y, ImpressionDetails donnees, Font policeEntete, Font policeDetail, Color couleurEntete = new Color())
		{
			_impression = impression;

			_xDebut = _x = x;
			_yDebut = _y = y;
			_policeEntete = policeEntete;
			_policeDetail = policeDetail;
			_donnees = donnees;
			_couleurEntete = couleurEntete;

			ImprimerEntete();

			// The header may have switched to the header font, so the detail font is set again
			// before the rows.
			_impression.FixerFonte(_policeDetail);

			foreach (var ligne in _donnees)
				ImprimerDetail(ligne);

			Quadriller();

			impression.Y = _y;
		}

		private void Quadriller()
		{
			// Rules are drawn at the table's top and at the final cursor, across the summed column
			// width.
			_impression.LigneHorizontale(_x, _yDebut, _largeur);
			_impression.LigneHorizontale(_x, _y, _largeur);

			// Each column's left edge gets a vertical line, so n columns need n+1 lines.
			var xCourant = _xDebut;

			foreach (ImpressionColonne colonne in _colonnes)
			{
				_impression.LigneVerticale(xCourant, _yDebut, _y - _yDebut);
				xCourant += colonne.Largeur;
			}

			// Closing right-hand border.
			_impression.LigneVerticale(xCourant, _yDebut, _y - _yDebut);
		}

		private void ImprimerEntete()
		{
			if (AvecEntetes)
			{
				_impression.FixerFonte(_policeEntete);

				// Construire le tableau des titres de colonnes.
				var entetes = new String[_colonnes.Count];

				for (var i = 0; i < _colonnes.Count; i++)
					entetes[i] = _colonnes[i].Titre;

				// The header reuses row drawing. It forces a separator and the header height, then
				// restores both values; the flag makes the row use the header colour.
				_enteteEnCours = true;

				var separateurs = SeparateursHorizontaux;
				SeparateursHorizontaux = true;
				var hauteurLigne = HauteurLigne;
				HauteurLigne = HauteurEntete;

				ImprimerDetail(entetes);

				SeparateursHorizontaux = separateurs;
				HauteurLigne = hauteurLigne;

				_enteteEnCours = false;
			}

			// With no header this equals the starting y.
			_yDebutDetail = _y;
		}

		private void ImprimerDetail(String[] details)
		{
			var i = 0;
			var xCourant = _xDebut;
			
			// One-unit gap above the row. The fill below starts at _y - 1 and is two units taller
			// than the row, so it also covers this gap.
			_y++;

			foreach (ImpressionColonne colonne in _colonnes)
			{
				// Columns beyond the supplied values stay blank, and values beyond the column
				// count are ignored.
				if (i >= details.Length)
					break;

				Single x;

				var couleur = _enteteEnCours ? _couleurEntete : colonne.Couleur;

				if (!couleur.IsEmpty)
				{
					_impression.Brush = new SolidBrush(couleur);
					_impression.RectanglePleinLR(xCourant, _y - 1, colonne.Largeur, (HauteurLigne == 0 ? _impression.HauteurPolice : HauteurLigne) + 2);
				}

				// For a column at x=100 of width 40: left gives 101, centre 120, right 139.
				switch (colonne.Alignement)
				{
					case ImpressionAlignement.AlignGauche:
						x = xCourant + 1;
						break;

					case ImpressionAlignement.AlignCentre:
						x = xCourant + (colonne.Largeur / 2);
						break;

					case ImpressionAlignement.AlignDroite:
						x = xCourant + colonne.Largeur - 1;
						break;

                    case ImpressionAlignement.AlignVertical:
                        x = xCourant;
                        break;

					default:
						throw new Exception("Alignement non géré");
				}

                Single y;

                if (colonne.Alignement == ImpressionAlignement.AlignVertical)
                {
                    y = _y + HauteurLigne;
                }
                else
                {
                    // Centres the font within the row, e.g. font 12 and row 20 give _y + 4.
                    y = HauteurLigne == 0 ? _y : (_y - ((_impression.HauteurPolice - HauteurLigne) / 2));
                }

				_impression.TexteXY(x, y, details[i], colonne.Alignement);

				xCourant += colonne.Largeur;
				i++;
			}

			_y += HauteurLigne == 0 ? _impression.HauteurPolice : HauteurLigne;

			if (SeparateursHorizontaux)
			{
				// Adds a quarter-row gap before the rule, e.g. 5 for a row height of 20.
				var interligne = HauteurLigne == 0 ? _impression.HauteurPolice / 4 : HauteurLigne / 4;
				_y += interligne;
				_impression.LigneHorizontale(_xDebut, _y, _largeur);
			}
		}
	}
}
