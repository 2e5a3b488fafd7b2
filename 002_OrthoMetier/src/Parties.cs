/*
 * Collects games and sorts them by score, highest first; equal scores put the older game first.
 * Score_ is recomputed on every comparison.
 */
namespace Ortho.Metier
{
	using System;
	using Welteria.Tools;

	public class Parties : Welteria.Tools.Liste<Partie>
	{
		public void Ajouter(Partie partie)
		{
			Add(partie);
		}

		public void TrierParScore()
		{
			Sort((x, y) =>
				{
					int scoreX = x.Score_;
					int scoreY = y.Score_;
					if (scoreX == scoreY)
					{
						return x.DateTime.CompareTo(y.DateTime);
					}
					return scoreY.CompareTo(scoreX);
				});
		}
	}
}
