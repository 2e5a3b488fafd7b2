/*
 * Holds a list of players and ranks them: Classer orders by best score, highest first, with a tie
 * going to the earlier best game, then numbers Place_ from 1 in that order. Example: best scores
 * of 80 on one date, 80 on a later date and 50 give places 1, 2 and 3.
 */
using Welteria.Tools;

namespace Ortho.Metier
{
    public class Joueurs : Liste<Joueur>
    {
        //--/////--------------------------------------------- 

        public void TrierParPrenom()
        {
            Sort((x, y) => x.Prenom.CompareTo(y.Prenom));
        }

        private void TrierParRecord()
        {
            Sort((x, y) =>
            {
                Partie lx = x.MeilleurePartie_;
                Partie ly = y.MeilleurePartie_;

                if (lx.Score_ == ly.Score_)
                {
                    return lx.DateTime.CompareTo(ly.DateTime);
                }

                return ly.Score_.CompareTo(lx.Score_);
            }
            );
        }

        public void Classer()
        {
            TrierParRecord();

            int i = 1;
            foreach (Joueur joueur in this)
            {
                joueur.Place_ = i;
                i++;
            }
        }

        //--/////--------------------------------------------- CONSTRUCTEURS

        public Joueurs()
        {
        }
    }
}
