using System;

namespace Welteria.Tools {
    #region Classe utilitaire des dates et heures

    /// <summary>
    /// Classe utilitaire des dates et heures.
    /// </summary>
    public static class DateHeure {
        /// <summary>
        /// Date et heure fixes.
        /// </summary>
        private static DateTime _dhFixe = DateTime.Now;

        /// <summary>
        /// Date et heure du jour.
        /// </summary>
        public static DateTime Maintenant {
            get {
                DateTime dt = MaintenantPrecisement;
                return new DateTime( dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second );
            }
        }
        /// <summary>
        /// Date et heure précise du jour.
        /// </summary>
        public static DateTime MaintenantPrecisement {
            get {
                if( _dhFixeType == DateHeureFixeType.Aucun ) {
                    return DateTime.Now;    // Pas de date ou heure fixe.
                }
                DateTime dtMaintenant = DateTime.Now;
                switch( _dhFixeType ) {
                    case DateHeureFixeType.Date:
                        return new DateTime( _dhFixe.Year, _dhFixe.Month, _dhFixe.Day, dtMaintenant.Hour, dtMaintenant.Minute, dtMaintenant.Second );
                    case DateHeureFixeType.Heure:
                        return new DateTime( dtMaintenant.Year, dtMaintenant.Month, dtMaintenant.Day, _dhFixe.Hour, _dhFixe.Minute, _dhFixe.Second );
                    default:
                        return _dhFixe;
                }
            }
        }

        public static DateTime DepuisDateEtHeure( Date date, TimeSpan timeSpan ) {
            return new DateTime( date.Year, date.Month, date.Day, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds, timeSpan.Milliseconds );
        }
        /// <summary>
        /// Fixe la date et l'heure en cours pour pouvoir propager la même date et heure partout sans arrêt en fonction des paramètres.
        /// </summary>
        /// <param name="dateTime">La date et/ou l'heure à fixer.</param>
        /// <param name="fixerDate">Booléen pour fixer la date.</param>
        /// <param name="fixerHeure">Booléen pour fixer l'heure.</param>
        public static void FixerDateHeure( DateTime dateTime, bool fixerDate, bool fixerHeure ) {
            _dhFixe = dateTime;
            _dhFixeType = fixerDate ? fixerHeure ? DateHeureFixeType.DateHeure : DateHeureFixeType.Date : fixerHeure ? DateHeureFixeType.Heure : DateHeureFixeType.Aucun;
        }

        /// <summary>
        /// Type de la date et heure fixe.
        /// </summary>
        private static DateHeureFixeType _dhFixeType = DateHeureFixeType.Aucun;

        /// <summary>
        /// Type de la date et heure fixe.
        /// </summary>
        private enum DateHeureFixeType : byte {
            Aucun = 0,
            DateHeure = 1,
            Date = 2,
            Heure = 3
        }
    }
    #endregion

}
