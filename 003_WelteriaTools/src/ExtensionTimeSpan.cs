using System;

namespace Welteria.Tools
{
	public static class ExtensionTimeSpan
	{
		/// <summary>11h33m45s Renvoi l'heure dans le format hhmmss</summary>
		public static string VersHeure6(this TimeSpan timeSpan)
		{
			return timeSpan.Hours.VersChaineAvecZero(2) +
				   timeSpan.Minutes.VersChaineAvecZero(2) +
				   timeSpan.Seconds.VersChaineAvecZero(2);
		}

		/// <summary>11h33m45s Renvoi l'heure dans le format hh:mm:ss</summary>
		public static string VersBase(this TimeSpan timeSpan)
		{
			return timeSpan.Hours.VersChaineAvecZero(2) + ":" +
				   timeSpan.Minutes.VersChaineAvecZero(2) + ":" +
				   timeSpan.Seconds.VersChaineAvecZero(2);
		}

		/// <summary>11h33m45s Renvoi l'heure dans le format hh:mm:ss ou hh:mm si avecSecondes=false</summary>
		public static string VersChaine(this TimeSpan timeSpan, bool avecSecondes = true)
		{
			return (avecSecondes ? timeSpan.VersBase() : timeSpan.VersBase().Gauche(5));
		}
	}
}
