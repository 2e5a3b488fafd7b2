/*
 * Describes a column by title, width, alignment and colour, all set only through the constructors.
 * The overloads default alignment to AlignGauche and colour to an empty Color. ImpressionDetails
 * is a Liste of string arrays.
 */
using System.Drawing;
using Welteria.Tools;

namespace Welteria.Tools
{
	public class ImpressionColonne
	{
		public string Titre {get; private set;}
		public Color Couleur {get; private set;}
		public ImpressionAlignement Alignement {get; private set;}
		public float Largeur {get; private set;}

		public ImpressionColonne(string titre, float largeur, ImpressionAlignement alignement, Color couleur)
		{
			Titre = titre;
			Largeur = largeur;
			Alignement = alignement;
			Couleur = couleur;
		}		
		/// <summary>
		/// A two-argument call resolves to this overload, because it matches exactly without
		/// optional parameters.
		/// </summary>
		public ImpressionColonne(string titre, float largeur) :
			this(titre,largeur,ImpressionAlignement.AlignGauche,new Color())
		{}
		public ImpressionColonne(string titre, float largeur, ImpressionAlignement alignement = ImpressionAlignement.AlignGauche) :
			this(titre,largeur,alignement,new Color())
		{}
		public ImpressionColonne(string titre, float largeur, Color couleur = new Color()) :
			this(titre,largeur,ImpressionAlignement.AlignGauche,couleur)
		{}
	}	

	public class ImpressionDetails : Liste<string[]> {}
}
