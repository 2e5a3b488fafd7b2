/*
 * Counts over a set of word lists: CountActives counts the active lists, NbMotsActifs sums NbMots
 * over the active lists only, and NbMots sums it over all of them. Example: an active list of 10
 * phrases and an inactive one of 5 give 1, 10 and 15.
 */
using Welteria.Tools;

namespace Ortho.Metier
{
    public class ListesMots : Liste<ListeMots>
    {
        public int CountActives
        {
            get
            {
                int nb = 0;
                foreach (ListeMots liste in this)
                {
                    if (liste.Actif)
                    {
                        nb++;
                    }
                }
                return nb;
            }
        }

        public int NbMotsActifs
        {
            get
            {
                int nb = 0;
                foreach (ListeMots liste in this)
                {
                    if (liste.Actif)
                    {
                        nb += liste.NbMots;
                    }
                }
                return nb;
            }
        }

        public int NbMots
        {
            get
            {
                int nb = 0;
                foreach (ListeMots liste in this)
                {
                    nb += liste.NbMots;
                }
                return nb;
            }
        }

        //--/////--------------------------------------------- CONSTRUCTEURS

        public ListesMots()
        {
        }
    }
}
