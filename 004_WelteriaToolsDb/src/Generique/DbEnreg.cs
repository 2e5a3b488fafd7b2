using System;
using System.Collections.Generic;
using System.Linq;

namespace Welteria.Tools.Db.Generique
{
    /// <summary>
    /// Classe pour gérer un enregistrement stocké dans un dictionnaire de couples "<Nom du champ, valeur de ce champ>"
    /// </summary>
    public class DbEnreg : Dictionary<string, object>, ICsv
    {
        /// <summary>
        /// Pour accéder en lecture/écriture à la valeur d'un champ de l'enregistrement, par clé.
        /// Une exception est levée en lecture si la clé est absente de l'enregistrement.
        /// </summary>
        /// <param name="cle">Le nom du champ</param>
        /// <returns>La valeur du champ</returns>
        public object this[string cle]
        {
            get
            {
                try
                {
                    return base[cle];
                }
                catch
                {
                    throw new Exception(Formateur.Chaine("La clé [{0}] est absente de l'enregistrement.", cle));
                }
            }

            set { base[cle] = value; }
        }

        /// <summary>
        /// Pour récupérer la valeur d'un champ de type short
        /// </summary>
        /// <param name="cle">La clé correspondant au champ</param>
        /// <returns>La valeur associée</returns>
        public short GetShort(string cle)
        {
            if (!ContainsKey(cle) || this[cle] == null || this[cle].GetType() != typeof(short))
                return 0;

            return (short)this[cle];
        }

        /// <summary>
        /// Pour récupérer la valeur d'un champ de type int
        /// </summary>
        /// <param name="cle">La clé correspondant au champ</param>
        /// <returns>La valeur associée</returns>
        public int GetInt(string cle)
        {
            if (!ContainsKey(cle) || this[cle] == null || this[cle].GetType() != typeof(int))
                return 0;

            return (int)this[cle];
        }

        /// <summary>
        /// Pour récupérer la valeur d'un champ de type string
        /// </summary>
        /// <param name="cle">La clé correspondant au champ</param>
        /// <returns>La valeur associée</returns>
        public string GetString(string cle)
        {
            if (!ContainsKey(cle) || this[cle] == null || this[cle].GetType() != typeof(string))
                return string.Empty;

            return (string)this[cle];
        }
        
        /// <summary>
        /// Pour récupérer la valeur d'un champ de type bool
        /// </summary>
        /// <param name="cle">La clé correspondant au champ</param>
        /// <returns>La valeur associée</returns>
        public bool GetBool(string cle)
        {
            if (ContainsKey(cle) && this[cle] != null)
            {
                switch ((ChampTypeProvider.GetChampType(this[cle].GetType())))
                {
                    case ChampType.Boolean:
                        return (bool)this[cle];
                    case ChampType.Int16:
                        return (short)this[cle] == 1;
                    case ChampType.Int32:
                        return (int)this[cle] == 1;
                }
            }

            return false;
        }

        /// <summary>
        /// Pour récupérer la valeur d'un champ de type tableau de bytes (forme pratique de type blob dans pratiquement toutes les bases de données)
        /// </summary>
        /// <param name="cle">La clé correspondant au champ</param>
        /// <returns>La valeur associée</returns>
        public byte[] GetBytes(string cle)
        {
            if (!ContainsKey(cle) || this[cle] == null || this[cle].GetType() != typeof(byte[]))
                return new byte[0];

            return (byte[])this[cle];
        }

        /// <summary>
        /// Pour récupérer la valeur d'un champ date transformée en chaîne 14 (bien appliquer ExtensionDateTime.VersDateHeure14)
        /// </summary>
        /// <param name="cle">La clé correspondant au champ</param>
        /// <returns>La valeur associée</returns>
        public string GetChaine14DepuisDateBase(string cle)
        {
            if (ContainsKey(cle) && this[cle] != null)
            {
                bool ok;
                DateTime valeur = ((string)this[cle]).VersDateTime(out ok);
                if (ok)
                {
                    return valeur.VersDateHeure14();
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Tri générique de l'enregistrement à partir d'une comparaison entre couples clé/valeur
        /// </summary>
        /// <param name="comparison">La comparaison entre deux couples KeyValuePair&lt;string, object&gt;</param>
        /// <returns>Le résultat du tri, l'original ne bouge pas</returns>
        public DbEnreg Trier(Comparison<KeyValuePair<string, object>> comparison)
        {
            List<KeyValuePair<string, object>> liste = new List<KeyValuePair<string, object>>(this);
            liste.Sort(comparison);

            DbEnreg enregTrie = new DbEnreg();
            foreach (KeyValuePair<string, object> kvp in liste)
            {
                enregTrie[kvp.Key] = kvp.Value;
            }

            return enregTrie;
        }

        /// <summary>
        /// Trie l'enregistrement en fonction des clés (les résultats ne sont pas forcément prédictibles lorsque les clés sont de types différents dans la même collection)
        /// </summary>
        /// <returns>Un nouveau DbEnreg trié</returns>
        public DbEnreg TrierParCle()
        {
            DbEnreg enregTrie = new DbEnreg();
            foreach (KeyValuePair<string, object> kvp in this.OrderBy(x => x.Key))
                enregTrie[kvp.Key] = kvp.Value;
            return enregTrie;
        }

        /// <summary>
        /// Trie l'enregistrement en fonction de la valeur (les résultats ne sont pas forcément prédictibles lorsque les valeurs sont de types différents dans la même collection)
        /// </summary>
        /// <returns>Un nouveau DbEnreg trié</returns>
        public DbEnreg TrierParValeur()
        {
            DbEnreg enregTrie = new DbEnreg();
            foreach (KeyValuePair<string, object> kvp in this.OrderBy(x => x.Value))
                enregTrie[kvp.Key] = kvp.Value;
            return enregTrie;
        }

        /// <summary>
        /// Pour le clonage
        /// </summary>
        /// <param name="enreg">Enregistrement à dupliquer</param>
        /// <returns>L'enregistrement en cours, identique à l'enregistrement à dupliquer</returns>
        public DbEnreg Copier(DbEnreg enreg)
        {
            Clear();
            foreach (KeyValuePair<string, object> element in enreg)
            {
                this[element.Key] = element.Value;
            }
            return this;
        }

        /// <summary>
        /// Pour trouver les différences entre 2 enregistrements
        /// (les champs de l'enreg absents de l'enregPrec sont considérés comme différents,
        /// ceux de l'enregPrec qui ne sont pas dans l'enreg sont ignorés)
        /// </summary>
        /// <param name="enregPrec">Enregistrement de référence à comparer</param>
        /// <param name="ignoreChamps">Liste de champs à ignorer systématiquement (null par défaut)</param>
        /// <returns>Un DbEnreg ayant les champs différents et les valeurs associées</returns>
        public DbEnreg VersDelta(DbEnreg enregPrec, string[] ignoreChamps = null)
        {
            DbEnreg enreg = new DbEnreg();
            foreach (string cle in Keys)
            {
                if (ignoreChamps == null || !cle.Dans(ignoreChamps))
                {
                    if (!enregPrec.ContainsKey(cle) || !object.Equals(this[cle], enregPrec[cle]))
                    {
                        enreg[cle] = this[cle];
                    }
                }
            }
            return enreg;
        }


        #region ICsv Membres
        /// <summary>
        /// Recupére une ligne de texte csv et l'intègre dans l'instance
        /// </summary>
        /// <param name="csv">La ligne de texte csv à convertir en chaîne de caractères</param>
        /// <returns>L'instance remplie</returns>
        public ICsv DepuisCsv(string csv)
        {
            return CsvParseur.DbEnregDepuisCsv(this, csv);
        }

        /// <summary>
        /// Transforme le contenu de l'instance en une ligne de texte csv
        /// </summary>
        /// <param name="champsInclus">ignoré ici</param>
        /// <param name="champsExclus">ignoré ici</param>
        /// <returns>La ligne de texte csv correspondant au contenu de l'instance</returns>
        public string VersCsv(string[] champsInclus = null, string[] champsExclus = null)
        {
            return CsvParseur.DbEnregVersCsv(this);
        }
        #endregion
    }
}
