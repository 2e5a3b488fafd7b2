/*
 * Keeps a list of Collectionnable items of one type and adds id-based lookup, CSV import and
 * export, and loading from database records. DepuisDbEnregistrements clears the list, then builds
 * one new T per record and appends it through the virtual Ajouter, so an override of Ajouter sees
 * every loaded item. Searches by Id scan in list order and stop at the first match.
 */
using System;
using System.ComponentModel;
using Welteria.Tools.Db.Generique;

namespace Welteria.Tools.Db.Collection
{
    public class Collectionnables<T> : Liste<T>, ICollectionnables, ICsv where T : Collectionnable, new()
    {
        /// <summary>
        /// Static in a generic class, so one value is shared by all lists with the same T.
        /// </summary>
        public static string msgErreur;

        #region Ajouter, Supprimer, Lire
        public virtual void Ajouter(T element)
        {
            Add(element);
        }

        public virtual void SignalerChangement(ListChangedType listChangedType, int index)
        {
            OnListChanged(new ListChangedEventArgs(listChangedType, index));
        }

        #endregion

        #region Import Export CSV, DB

        #region Csv

        public virtual ICsv DepuisCsv(string csv)
        {
            return CsvParseur.CollectionnablesDepuisCsv<T>(this, csv, true);
        }

        public virtual string VersCsv(string[] champsInclus = null, string[] champsExclus = null)
        {
            return CsvParseur.CollectionnablesVersCsv(this, champsInclus, champsExclus);
        }
        #endregion

        /// <summary>
        /// Replaces the whole contents: existing items are removed first, and each new item draws a
        /// provisional Id before its fields are filled. Returns this list.
        /// </summary>
        public virtual object DepuisDbEnregistrements(DbChamp[] champs, DbEnregistrement[] enregistrements, bool lanceException = true)
        {
            Clear();
            for (int i = 0; i < enregistrements.Length; i++)
            {
                T objCourant = new T();
                objCourant.DepuisDbEnregistrement(champs, enregistrements[i], lanceException);
                Ajouter(objCourant);
            }
            return this;
        }
        #endregion

        public string ObtenirMsgErreur()
        {
            return msgErreur;
        }

        public bool Supprimer(T elementSupprimer)
        {
            return Remove(elementSupprimer);
        }

        /// <summary>
        /// Returns false instead of throwing when sorting fails.
        /// </summary>
        public bool Trier(Comparison<T> comparateur)
        {
            try
            {
                Sort(comparateur);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool TrouverParId(out T elementTrouve, int id)
        {
            // Returns true only when Find yields a non-null item; elementTrouve then holds that
            // first match.
            elementTrouve = Find((T collectionnableCourant) => { return collectionnableCourant.Id == id; });
            return (elementTrouve != null);
        }

        /// <summary>
        /// Returns the zero-based position of the first item with that Id, or -1 when none has it.
        /// </summary>
        public int TrouverIndice(int id)
        {
            int i = 0;
            foreach (var element in this)
            {
                if (element.Id == id)
                    return i;
                i++;
            }
            return -1;
        }

        public bool EstPresent(int id)
        {
            foreach (var element in this)
            {
                if (element.Id == id)
                    return true;
            }
            return false;
        }

        public bool Trouver(out T elementTrouve, Predicate<T> predicat)
        {
            elementTrouve = Find(predicat);
            return (elementTrouve != null);
        }

        public void Vider()
        {
            Clear();
        }
    }
}
