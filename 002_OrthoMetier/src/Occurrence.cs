/*
 * Holds statistics for one phrase, namely how often it was played and missed, with Mot and Exemple
 * derived from the parentheses in Phrase.
 */
using Welteria.Tools;

namespace Ortho.Metier
{
    public class Occurrence
    {
        //--/////--------------------------------------------- 

        public string Phrase { get; set; }

        /// <summary>
        /// Exemple is the phrase with its parentheses removed when it has any, otherwise empty; Mot
        /// is the text Entre returns for "(" and ")", or the whole phrase when that text is empty.
        /// </summary>
        public string Exemple { get { return Phrase.Contains("(") ? Phrase.Replace("(", string.Empty).Replace(")", string.Empty) : string.Empty; } }

        public string Mot { get { string entre = Phrase.Entre("(", ")"); return entre != string.Empty ? entre : Phrase; } }

        public int Numero { get; set; }

        public int Place { get; set; }

        public int NbJoues { get; set; }

        public int NbErreurs { get; set; }

        public int NbOks_ { get { return NbJoues - NbErreurs; } }

        /// <summary>
        /// Success rate rounded to two decimals: 3 plays with 1 error give 2/3, rounded to 0.67,
        /// and a phrase never played counts as 1.00.
        /// </summary>
        public decimal Pourcent_ { get { return NbJoues != 0 ? decimal.Round((decimal)(NbJoues - NbErreurs) / NbJoues, 2) : 1.00M; } }

        //--/////--------------------------------------------- CONSTRUCTEURS

        public Occurrence()
        {
            Phrase = string.Empty;
            NbJoues = NbErreurs = Numero = 0;
        }

        /// <summary>
        /// Copies only the two counters, leaving Phrase, Numero and Place unchanged, and returns
        /// this.
        /// </summary>
        public Occurrence CopierStatistiques(Occurrence occurrence)
        {
            NbJoues = occurrence.NbJoues;
            NbErreurs = occurrence.NbErreurs;

            return this;
        }

        public override string ToString()
        {
            return "{0} - {1} ({2}/{3})".FormatI(Mot, Place.ToStringI(), NbErreurs, NbJoues);
        }
    }

}
