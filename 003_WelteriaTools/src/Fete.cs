/*
 * Keeps a static list of holidays and works out their dates for any year. Fixed holidays keep only
 * a month and day. Easter Monday, Ascension, Pentecost and Pentecost Monday are all derived from
 * Easter, which Paques computes. Lister walks each year of a period, turns each registered holiday
 * into a dated instance, keeps those inside the period and sorts them by date. EstFete,
 * LibelleSiFete and FeteSiFete all query Lister for a single day, and holidays can be added with
 * custom labels or removed by type.
 */
using System;

///////////////////////////////////////////////////////////////////////////////////////////////////

namespace Welteria.Tools
{
    public class Fete
    {
        /// <summary>
        /// When null, Libelle falls back to a name taken from the type.
        /// </summary>
        private string _libelle;
        private FeteType _type;
        private DateTime _date;

        /// <summary>
        /// The registered holidays, shared process-wide and filled by the static constructor.
        /// </summary>
        private static Liste<Fete> _fetes = new Liste<Fete>();

        public FeteType Type
        {
            get { return _type; }
        }

        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }

        public string Libelle
        {
            get
            {
                // A label set through the setter wins over the type's name; Personnel holidays
                // rely on this.
                if (_libelle != null)
                    return _libelle;
                else
                    switch (Type)
                    {
                        case FeteType.NouvelAn: return "Nouvel An";
                        case FeteType.FeteDuTravail: return "Fête du Travail";
                        case FeteType.Armistice1945: return "Armistice 1945";
                        case FeteType.FeteNationale: return "Fête Nationale";
                        case FeteType.Assomption: return "Assomption";
                        case FeteType.Toussaint: return "Toussaint";
                        case FeteType.Armistice1918: return "Armistice 1918";
                        case FeteType.Noel: return "Noël";
                        case FeteType.Paques: return "Pâques";
                        case FeteType.LundiDePaques: return "Lundi de Pâques";
                        case FeteType.Ascension: return "Ascension";
                        case FeteType.Pentecote: return "Pentecôte";
                        case FeteType.LundiDePentecote: return "Lundi de Pentecôte";
                        default: return string.Empty;
                    }
            }
            set { _libelle = value; }
        }

        public Fete(DateTime date, FeteType type)
        {
            _type = type;
            _date = date;
        }

        /// <summary>
        /// Registers the default French holidays. Lister uses only the month and day of the fixed
        /// entries and computes the movable types for each year.
        /// </summary>
        static Fete()
        {
            _fetes.Add(new Fete(new DateTime(1, 1, 1), FeteType.NouvelAn));
            _fetes.Add(new Fete(new DateTime(1, 5, 1), FeteType.FeteDuTravail));
            _fetes.Add(new Fete(new DateTime(1, 5, 8), FeteType.Armistice1945));
            _fetes.Add(new Fete(new DateTime(1, 7, 14), FeteType.FeteNationale));
            _fetes.Add(new Fete(new DateTime(1, 8, 15), FeteType.Assomption));
            _fetes.Add(new Fete(new DateTime(1, 11, 1), FeteType.Toussaint));
            _fetes.Add(new Fete(new DateTime(1, 11, 11), FeteType.Armistice1918));
            _fetes.Add(new Fete(new DateTime(1, 12, 25), FeteType.Noel));
            _fetes.Add(new Fete(new DateTime(1, 1, 1), FeteType.Paques));
            _fetes.Add(new Fete(new DateTime(1, 1, 1), FeteType.LundiDePaques));
            _fetes.Add(new Fete(new DateTime(1, 1, 1), FeteType.Ascension));
            _fetes.Add(new Fete(new DateTime(1, 1, 1), FeteType.Pentecote));
            _fetes.Add(new Fete(new DateTime(1, 1, 1), FeteType.LundiDePentecote));
        }

        public static void Ajouter(Fete fete)
        {
            _fetes.Add(fete);
        }

        /// <summary>
        /// Lister ignores the year and takes only the month and day.
        /// </summary>
        public static void Ajouter(int mois, int jour, string libelle)
        {
            var fete = new Fete(new DateTime(1, mois, jour), FeteType.Personnel);
            fete.Libelle = libelle;
            _fetes.Add(fete);
        }

        public static void Supprimer(FeteType type)
        {
            // Removes every registered holiday of that type, so duplicates go too.
            foreach (var fete in _fetes.ToArray())
                if (fete.Type == type)
                    _fetes.Remove(fete);
        }

        public static void SupprimerTout()
        {
            _fetes.Clear();
        }

        public static Fete Paques(int annee, bool lundi = false)
        {
            // Years up to and including 1583 throw.
            if (annee <= 1583)
                throw new Exception("La date de Pâques ne peut pas être calculée pour l'année " + annee + ".");

            // Works from the year's remainders. For example, 2024 gives 10, 0 and 1; then
            // joursPleineLune = 214 % 30 = 4 and joursDimanche = 33 % 7 = 5, so jour = 9.
            var cycleLunaire = annee % 19;
            var cycleBissextile = annee % 4;
            var cycleSemaine = annee % 7;
            var joursPleineLune = (19 * cycleLunaire + 24) % 30;
            var joursDimanche = (2 * cycleBissextile + 4 * cycleSemaine + 6 * joursPleineLune + 5) % 7;
            var jour = joursPleineLune + joursDimanche;
            int mois;

            // A sum above 9 gives an April date: for 2025, 23 + 6 = 29, so April 20. Otherwise the
            // date is in March: for 2024, 9 + 22 = 31, so March 31.
            if (jour > 9)
            {
                jour -= 9;
                // April 26 becomes April 19, and April 25 becomes April 18 when joursPleineLune is
                // 28 and joursDimanche is 6.
                if (jour > 25 || (jour == 25 && joursPleineLune == 28 && joursDimanche == 6))
                    jour -= 7;
                mois = 4;
            }
            else
            {
                jour += 22;
                mois = 3;
            }

            var date = new DateTime(annee, mois, jour);

            // With lundi set, the date moves one day and the type becomes LundiDePaques.
            return new Fete(date.AddDays(lundi ? 1 : 0), lundi ? FeteType.LundiDePaques : FeteType.Paques);
        }

        public static Fete Pentecote(int annee, bool lundi = false)
        {
            // Passing lundi gets Easter Monday, so adding 49 lands on Pentecost Monday, 50 days
            // after Easter; without it the result is the Sunday 49 days after Easter.
            var paques = Paques(annee, lundi);
            return new Fete(paques._date.AddDays(49), lundi ? FeteType.LundiDePentecote : FeteType.Pentecote);
        }

        public static Fete Ascension(int annee)
        {
            var paques = Paques(annee);
            // Ascension is 39 days after Easter Sunday, which is a Thursday.
            return new Fete(paques._date.AddDays(39), FeteType.Ascension);
        }

        public static Fete[] Lister(DateTime periodeDebut, DateTime periodeFin)
        {
            var reponse = new Liste<Fete>();
            Fete fete;

            // Every year touched by the period is scanned, so a period from December to January
            // covers both years.
            for (var annee = periodeDebut.Year; annee <= periodeFin.Year; annee++)
            {
                foreach (var f in _fetes)
                {
                    switch (f.Type)
                    {
                        case FeteType.Paques: fete = Paques(annee); break;
                        case FeteType.LundiDePaques: fete = Paques(annee, true); break;
                        case FeteType.Ascension: fete = Ascension(annee); break;
                        case FeteType.Pentecote: fete = Pentecote(annee); break;
                        case FeteType.LundiDePentecote: fete = Pentecote(annee, true); break;
                        // A fixed holiday takes the year being scanned with its stored month and
                        // day.
                        default: fete = new Fete(new DateTime(annee, f._date.Month, f._date.Day), f.Type); break;
                    }

                    if (fete._date.EstDansPeriode(periodeDebut, periodeFin))
                    {
                        // The instance gets the registered label, so custom names carry over to
                        // the result.
                        fete.Libelle = f.Libelle;
                        reponse.Add(fete);
                    }
                }
            }

            // Sorting by date puts the earliest holiday first; LibelleSiFete and FeteSiFete rely
            // on this when a day has more than one holiday.
            reponse.Sort(Comparateur);

            return reponse.ToArray();
        }

        private static int Comparateur(Fete fete1, Fete fete2)
        {
            return fete1._date.CompareTo(fete2._date);
        }

        public static bool EstFete(DateTime date)
        {
            // Uses a one-day period: the date counts as a holiday when Lister returns at least one
            // entry.
            var fetes = Fete.Lister(date, date);
            return fetes.Length > 0;
        }

        public static string LibelleSiFete(DateTime date)
        {
            var fetes = Fete.Lister(date, date);

            // Gives an empty string when the day is not a holiday.
            return fetes.Length < 1 ? string.Empty : fetes[0].Libelle;
        }

        public static Fete FeteSiFete(DateTime date)
        {
            var fetes = Fete.Lister(date, date);

            return fetes.Length < 1 ? null : fetes[0];
        }
    }
}
