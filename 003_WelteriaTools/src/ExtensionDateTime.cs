using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;

namespace Welteria.Tools
{
  public static class ExtensionDateTime
  {
    #region proprietés booléennes calculées

    /// <summary>
    /// Permet d'indiquer si la date de cette instance se trouve entre une date de début et une date de fin.
    /// </summary>
    /// <param name="date"></param>
    /// <returns></returns>
    public static bool EstDansPeriode(this DateTime dateTime, DateTime periodeDebut, DateTime periodeFin)
    {
      return (dateTime >= periodeDebut) && (dateTime <= periodeFin);
    }

    #endregion proprietés booléennes calculées

    #region conversion en texte

    public static string JourEnLettres(this DateTime dateTime)
    {
      return new string[] { "dimanche", "lundi", "mardi", "mercredi", "jeudi", "vendredi", "samedi" }[(int)dateTime.DayOfWeek];
    }

    public static string MoisEnLettres(this DateTime dateTime)
    {
      return new string[] { "janvier", "février", "mars", "avril", "mai", "juin", "juillet", "août", "septembre", "octobre", "novembre", "décembre" }[dateTime.Month - 1];
    }

    /// <summary>
    /// Obtient la date/heure transformée en chaîne de caractères en choisissant les détails.
    /// </summary>
    /// <param name="avecDate"></param>
    /// <param name="avecHeure"></param>
    /// <param name="avecSecondes"></param>
    /// <param name="avecMillisecondes"></param>
    /// <returns></returns>
    public static string VersChaine(this DateTime dateTime, bool avecDate = true, bool avecHeure = true, bool avecSecondes = true, bool avecMillisecondes = false)
    {
      string result = (avecDate ? dateTime.ToShortDateString() : string.Empty).Plus(" ", avecHeure ? (avecSecondes ? dateTime.ToLongTimeString() : dateTime.ToShortTimeString()) : string.Empty);
      result = result.Plus(",", avecMillisecondes ? dateTime.Millisecond.ToString() : string.Empty);
      return result;
    }

    /// <summary>
    /// Permet d'obtenir la chaîne de la date dans une représentation courte dd/mm/yyyy.
    /// </summary>
    /// <returns></returns>
    public static string VersChaineDate(this DateTime dateTime)
    {
      return dateTime.ToString("dd/MM/yyyy");
    }

    /// <summary>
    /// Permet d'obtenir la chaîne de l'heure dans une représentation courte hh:mm ou longue hh:mm:ss
    /// </summary>
    /// <param name="avecSecondes"></param>
    /// <returns></returns>
    public static string VersChaineHeure(this DateTime dateTime, bool avecSecondes = false)
    {
      return dateTime.ToString((avecSecondes ? "HH:mm:ss" : "HH:mm"));
    }

    /// <summary>
    /// Permet d'obtenir la chaîne de la date (aaaa-mm-jj) et/ou de l'heure (hh:mm:ss) indiquée.
    /// </summary>
    /// <param name="avecDate"></param>
    /// <param name="avecHeure"></param>
    /// <returns></returns>
    public static string VersBase(this DateTime dateTime, bool avecDate = true, bool avecHeure = true)
    {
      return ((avecDate ? dateTime.Year.VersChaineAvecZero(4) + "-" + dateTime.Month.VersChaineAvecZero(2) + "-" + dateTime.Day.VersChaineAvecZero(2) : string.Empty)).Plus
        (" ", avecHeure ? dateTime.Hour.VersChaineAvecZero(2) + ":" + dateTime.Minute.VersChaineAvecZero(2) + ":" + dateTime.Second.VersChaineAvecZero(2) : string.Empty);
    }

    public static string VersNomFichier(this DateTime dateTime, bool avecHeure = true)
    {
      return dateTime.VersBase(true, avecHeure).Replace(':', '-').Replace(' ', '_');
    }

    /// <summary>
    /// Obtient la date/heure transformée en chaîne de caractères en utilisant le format long date.
    /// </summary>
    /// <returns></returns>
    public static string VersChaineAvecJour(this DateTime dateTime)
    {
      return dateTime.ToLongDateString();
    }

    public static string VersChaineEnLettres(this DateTime dateTime, bool jourEnLettres = true, bool moisEnLettres = true)
    {
      return (jourEnLettres ? dateTime.JourEnLettres() + " " : string.Empty) + 
             (moisEnLettres ? (dateTime.Day == 1 ? "1er" : dateTime.Day.ToString()) + " " + dateTime.MoisEnLettres() + " " + dateTime.Year.ToString() : dateTime.VersChaine(true, false));
    }

    #endregion conversion en texte

    /// <summary>
    /// Retourne le jour de la semaine de la propriété Date (lundi = 0, dimanche = 6)
    /// </summary>
    public static int JourSemaine(this DateTime dateTime)
    {
      int jour = (int)dateTime.DayOfWeek;
      return jour == 0 ? 6 : jour - 1;
    }

    /// <summary>
    /// Retourne le numero de la semaine de la propriété Date. Permet de trier les semaines selon un ordre chronologique.
    /// </summary>
    public static int NumeroSemaine(this DateTime dateTime)
    {
      // voir http://msdn.microsoft.com/fr-fr/library/system.datetime.dayofweek.aspx
      // a partir du moment ou la norme ISO 8601 est utilisé, les semaines fonctionnent ainsi:
      // La semaine commence le lundi. Si le premier de l'année est après jeudi alors le premier de l'année est rajouté en fin d'année.
      // Un lundi, mardi ou mercredi a le numéro de semaine de son jeudi, qui peut être dans l'année suivante
      if (dateTime.DayOfWeek >= DayOfWeek.Monday && dateTime.DayOfWeek <= DayOfWeek.Wednesday) dateTime = dateTime.AddDays(3);
      return CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(dateTime, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
    }

    /// <summary>
    /// Retourne une date à partir de la date actuelle dont le jour du mois est remplacé par celui indiqué.
    /// </summary>
    /// <param name="jour"></param>
    /// <returns></returns>
    public static DateTime Jour(this DateTime dateTime, int jour)
    {
      return new DateTime(dateTime.Year, dateTime.Month, jour, dateTime.Hour, dateTime.Minute, dateTime.Second, dateTime.Millisecond);
    }

    /// <summary>
    /// Retourne la date du premier jour du mois en cours.
    /// </summary>
    public static DateTime JourDebutDuMois(this DateTime dateTime)
    {
      var value = dateTime.Jour(1);
      return new DateTime(value.Year, value.Month, value.Day, 0, 0, 0);
    }

    /// <summary>
    /// Retourne la fin du jour du dernier jour du mois en cours.
    /// </summary>
    public static DateTime JourFinDuMois(this DateTime dateTime)
    {
      var value = dateTime.Jour(dateTime.JoursDuMois());
      return new DateTime(value.Year, value.Month, value.Day, 23, 59, 59);
    }

    /// <summary>
    /// Retourne le nombre de jours dans le mois de la date.
    /// </summary>
    public static int JoursDuMois(this DateTime dateTime)
    {
      return DateTime.DaysInMonth(dateTime.Year, dateTime.Month);
    }

    /// <summary>
    /// Retourne le trimestre de la date.
    /// </summary>
    public static int Trimestre(this DateTime dateTime)
    {
      return (dateTime.Month) < 4 ? 1 : ((dateTime.Month) < 7 ? 2 : ((dateTime.Month) < 10 ? 3 : 4));
    }

    /// <summary>
    /// Retourne le premier jour du trimestre de cette date.
    /// </summary>
    /// <param name="date"></param>
    /// <returns></returns>
    public static DateTime TrimestreDebut(this DateTime date)
    {
      return new DateTime(date.Year, date.Trimestre() * 3 - 2, 1);
    }

    /// <summary>
    /// Retourne le dernier jour du trimestre de cette date.
    /// </summary>
    /// <param name="date"></param>
    /// <returns></returns>
    public static DateTime TrimestreFin(this DateTime dateTime)
    {
      var value = new DateTime(dateTime.Year, dateTime.Trimestre() * 3, 1);
      return value.Jour(value.JoursDuMois());
    }

    public static DateTime AnneeDebut(this DateTime dateTime)
    {
      return new DateTime(dateTime.Year, 1, 1);
    }

    public static DateTime AnneeFin(this DateTime dateTime)
    {
      return new DateTime(dateTime.Year, 12, 31);
    }

    #region conversion en heure

    /// <summary>
    /// Permet d'obtenir dans un TimeSpan l'heure de la date éventuellement sans les secondes et les millisecondes.
    /// </summary>
    public static TimeSpan VersHeure(this DateTime dateTime, bool secondes = true, bool millisecondes = true)
    {
      if (secondes && !millisecondes) return new TimeSpan(dateTime.Hour, dateTime.Minute, dateTime.Second);
      if (secondes) return new TimeSpan(0, dateTime.Hour, dateTime.Minute, dateTime.Second, dateTime.Millisecond);
      return new TimeSpan(dateTime.Hour, dateTime.Minute, 0);
    }

    #endregion conversion en heure

    #region conversion selon des formats spéciaux

    /// <summary>
    /// Permet d'obtenir la chaîne de la date sous forme de 8 caractères de format AAAAMMJJ
    /// </summary>
    /// <returns></returns>
    public static string VersDate8(this DateTime dateTime)
    {
      var result = dateTime.Year.VersChaineAvecZero(4) + 
                   dateTime.Month.VersChaineAvecZero(2) +
                   dateTime.Day.VersChaineAvecZero(2);
      return (result).Dans( "00000000", "00010101") ? string.Empty : result;
    }

    /// <summary>
    /// Permet d'obtenir la chaîne de l'heure sous forme de 6 caractères de format HHMMSS
    /// </summary>
    /// <returns></returns>
    public static string VersHeure6(this DateTime dateTime)
    {
      var result = dateTime.Hour.VersChaineAvecZero(2) +
             dateTime.Minute.VersChaineAvecZero(2) +
             dateTime.Second.VersChaineAvecZero(2);
      return (result).Dans("000000", "024805") ? string.Empty : result;
    }

    public static string VersDateHeure14(this DateTime dateTime)
    {
      return dateTime.VersDate8() + dateTime.VersHeure6();
    }

    /// <summary>
    /// Permet d'obtenir le nombre de secondes depuis le 01/01/0001 00:00:00
    /// </summary>
    /// <returns></returns>
    public static long VersSecondes(this DateTime dateTime)
    {
      return dateTime.Ticks / TimeSpan.TicksPerSecond;
    }

    /// <summary>
    /// Permet d'obtenir le nombre de millisecondes depuis le 01/01/0001 00:00:00
    /// </summary>
    /// <returns></returns>
    public static long VersMillisecondes(this DateTime dateTime)
    {
      return dateTime.Ticks / TimeSpan.TicksPerMillisecond;
    }

    /// <summary>
    /// Permet d'obtenir le nombre de jours depuis le 01/01/0001 00:00:00
    /// </summary>
    /// <returns></returns>
    public static int VersJours(this DateTime dateTime)
    {
      return (int)(dateTime.Ticks / TimeSpan.TicksPerDay);
    }

    /// <summary>
    /// Permet d'obtenir le nombre de jours entre la date de cette instance et la date reçue en paramètre.
    /// </summary>
    public static int JoursDepuis(this DateTime dateTime, DateTime dateDebut)
    {
      return dateTime.VersJours() - dateDebut.VersJours();
    }

    #endregion conversion selon des formats spéciaux

    public static DateTime? VersDateTimeNullableSansHeure(this DateTime? dateTimeNullable)
    {
      return dateTimeNullable == null ? null : (DateTime?)new DateTime(dateTimeNullable.Value.Year, dateTimeNullable.Value.Month, dateTimeNullable.Value.Day);
    }

    public static DateTime VersDateTimeSansHeure(this DateTime dateTime)
    {
      return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day);
    }

    public static void VersAge(this DateTime dateTimeDebut, out int annees, out int mois, out int jours, DateTime? dateTimeFin = null)
    {
      var dateTimeConsidéréeCommeFinale = dateTimeFin == null ? DateHeure.Maintenant : dateTimeFin.GetValueOrDefault();
      annees = dateTimeConsidéréeCommeFinale.Year - dateTimeDebut.Year;
      mois = dateTimeConsidéréeCommeFinale.Month - dateTimeDebut.Month;
      jours = dateTimeConsidéréeCommeFinale.Day - dateTimeDebut.Day;
      if (jours < 0)
      {
        mois -= 1;
        jours = (dateTimeConsidéréeCommeFinale.Day + dateTimeDebut.JoursDuMois()) - dateTimeDebut.Day;
      }
      if (mois < 0)
      {
        annees -= 1;
        mois += 12;
      }
    }

    public static string VersChaineAge(this DateTime dateTimeDebut, DateTime? dateTimeFin = null, bool avecAnnee = true, bool avecMois = false, bool avecJours = false)
    {
      int annees, mois, jours;
      dateTimeDebut.VersAge(out annees, out mois, out jours, dateTimeFin);
      if ((annees < 0) || (mois < 0) || (jours < 0)) return string.Empty;
      var result = ((avecAnnee) && (annees != 0) ? "[%|un] an[s]".Plurialiser(annees) : string.Empty);
      if ((avecMois) && (mois != 0)) result = result.Plus(", ", "[%|un] mois".Plurialiser(mois));
      if ((avecJours) && (jours != 0)) result = result.Plus(", ", "[%|un] jour[s]".Plurialiser(jours));
      return result;
    }
  }
}
