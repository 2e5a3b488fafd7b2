/*
 * Records one game's statistics and works out its score and difficulty from them on each read,
 * without storing either. Difficulty combines the display setting, the number of available words
 * and their average length. The score weights correct answers, is scaled down for games longer
 * than five minutes, and is then multiplied by difficulty as a percentage.
 */
namespace Ortho.Metier
{
	using System;
    using Welteria.Tools;
	using Welteria.Tools.Db;
	using Welteria.Tools.Db.Collection;

	public class Partie : Enregistrable
	{
		#region Accesseurs

        public override int Id { get; set; }
		public DateTime DateTime { get; set; }
		public int Affichage { get; set; }
		public int Duree { get; set; }
		public int NbMotsJoues { get; set; }
		public int NbLettresJouees { get; set; }
		public int NbAccentsJoues { get; set; }
		public int NbMotsErreurs { get; set; }
		public int NbLettresErreurs { get; set; }
		public int NbAccentsErreurs { get; set; }
		public int NbMotsDisponibles { get; set; }
		public int NbLettresDisponibles { get; set; }
		public int NbAccentsDisponibles { get; set; }
		public string HashMots { get; set; }

		public int Score_ { get { return CalculerScore(); } }
		/// <summary>
		/// Integer division, so 359 seconds counts as 5 minutes.
		/// </summary>
		public int DureeMinutes_ { get { return Duree / 60; } }
        public string DateTimeAffichable_ { get { return DateTime.VersChaine(true, true, false, false); } }
		public int Difficulte_ { get { return CalculerDifficulte(); } }

		#endregion

		#region Constructeurs

		public Partie()
		{
			DateTime = DateHeure.Maintenant;
			NbMotsJoues = NbMotsErreurs = Duree = Affichage = 0;
		}

		#endregion

		private int CalculerScore()
		{
			// Example: 20 words with 5 wrong, 10 accents with 2 wrong, and 100 letters with 10
			// wrong give 15*2 + 5 + 8 + 90 = 133.
			int score = (NbMotsJoues - NbMotsErreurs) * 2 + NbMotsErreurs + (NbAccentsJoues - NbAccentsErreurs) + (NbLettresJouees - NbLettresErreurs);
			// With 1200 s and difficulty 424: 133 / (20/5) = 33.25, then 33.25 * 424 / 100 =
			// 140.98, which rounds to 141.
			return (int)Math.Round((DureeMinutes_ > 5 ? score / (DureeMinutes_ / 5f) : score) * CalculerDifficulte() / 100f);
		}

		private int CalculerDifficulte()
		{
			float difficulte = 100;
			// Affichage 10 adds (50-10)^3 / 1000 = 64.
			difficulte += Affichage == 0 ? 200 : (float)Math.Pow(50 - Affichage, 3) / 1000;
			difficulte += Math.Min(250, NbMotsDisponibles);
			if (NbLettresDisponibles > 0 && NbMotsDisponibles > 0)
			{
				var nbLettresParmots = (float)NbLettresDisponibles / (float)NbMotsDisponibles;
				// Math.Max makes this add at least 10 whenever both counts are positive. For
				// example, 1800 letters over 300 words is 6, and Math.Max(1, 1) * 10 = 10; with a
				// word bonus capped at 250, the total is 424.
				difficulte += Math.Max(1, nbLettresParmots - 5) * 10;
			}
			return (int)Math.Round(difficulte);
		}

		public static int CalculerDifficulte(Partie partie)
		{
			return partie.CalculerDifficulte();
		}
	}
}
