/*
 * Holds a game's word occurrences and picks the next one to ask. Choisir ranks every occurrence by
 * a computed Place and returns the lowest. The other methods search by word or sort
 * alphabetically, and each sort reorders the list in place.
 */
namespace Ortho.Metier
{
	using System;
	using Welteria.Tools;

	public class Occurrences : Welteria.Tools.Liste<Occurrence>
	{
		public Occurrence ChercherOccurrence(string mot)
		{
			foreach (var occurrence in this)
			{
				if (occurrence.Mot == mot)
				{
					return occurrence;
				}
			}
			return null;
		}

		public Occurrence Choisir(Occurrence occurrencePrecedente)
		{
			foreach (var occurrence in this)
			{
				// Example with Count 10, Numero 3, 4 plays and 1 error: 3 + (4 - 2) * 10 = 23,
				// plus the random term. Each error cancels two plays and moves the word earlier.
				occurrence.Place = occurrence.Numero + (occurrence.NbJoues - occurrence.NbErreurs * 2) * Count + Hasard.Entier(Count);
			}
			Sort((x, y) => x.Place.CompareTo(y.Place));
			// Skips the word just asked unless it is the only one.
			if (this[0] == occurrencePrecedente && Count > 1)
			{
				return this[1];
			}
			return this[0];
		}

		public void TrierParOrdreAlphabetique()
		{
			Sort((x, y) => x.Mot.CompareTo(y.Mot));
		}
	}

	public enum EtatJeu
	{
		Initial,
		Perdu,
		EnCours,
	}

	public enum EtatSmiley
	{
		TresContent,
		Content,
		MeContent,
		TresMeContent,
		EnColere,
		SmileyMoyenNonOuvreDeux,
		SmileyMoyenEtOuvre,
	}

}
