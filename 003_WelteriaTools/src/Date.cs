/*
 * Date without time of day: a value type that wraps a DateTime cut to midnight, kept apart from
 * DateTime so that databases and CSV files can tell a date column from a date-time one.
 */
using System;
using System.Globalization;

namespace Welteria.Tools
{

	#region Date

	[Serializable]
	public struct Date
	{
		#region Attributs

		private readonly DateTime _dateTime;

		#endregion

		#region Constructeur

		public Date(int annee, int mois, int jour)
		{
			_dateTime = new DateTime(annee, mois, jour);
		}

		#endregion

		#region Accesseurs

		public int Year { get { return _dateTime.Year; } }

		public int Month { get { return _dateTime.Month; } }

		public int Day { get { return _dateTime.Day; } }

		#endregion

		#region Conversions

		public static explicit operator Date(DateTime dateTime)
		{
			return new Date(dateTime.Year, dateTime.Month, dateTime.Day);
		}

		public static implicit operator DateTime(Date date)
		{
			return date._dateTime;
		}

		public static Date ParseExact(string chaine, string format)
		{
			return (Date)DateTime.ParseExact(chaine, format, CultureInfo.InvariantCulture);
		}

		public static bool TryParseExact(string chaine, string format, out Date date)
		{
			DateTime dateTime;
			var ok = DateTime.TryParseExact(chaine, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime);
			date = (Date)dateTime;
			return ok;
		}

		public string ToString(string format)
		{
			return _dateTime.ToString(format);
		}

		/// <summary>Renvoie la date dans le format yyyy-MM-dd</summary>
		public string VersBase()
		{
			return _dateTime.VersBase(true, false);
		}

		/// <summary>Renvoie la date dans le format yyyyMMdd</summary>
		public string VersDate8()
		{
			return _dateTime.VersDate8();
		}

		/// <summary>Renvoie la date dans le format ddd dd MMM yyyy</summary>
		public string VersChaine()
		{
			return _dateTime.ToString("ddd dd MMM yyyy");
		}

		#endregion
	}

	#endregion

}
