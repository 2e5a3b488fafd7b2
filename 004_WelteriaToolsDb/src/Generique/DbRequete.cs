using System;
using System.Collections.Generic;
using System.Linq;
using Welteria.Tools.Db.Collection;

namespace Welteria.Tools.Db.Generique
{
    /// <summary>
    /// Classe pour gérer une requête BDD de manière plus simple et plus sûre
    /// </summary>
    public class DbRequete
    {
        #region Attributs privés
        /// <summary>
        /// Type de la requête : DbRequeteType.X est un enum automatique
        /// </summary>
        protected DbRequeteType _type;

        /// <summary>
        /// Chaîne sql de la requête
        /// </summary>
        protected string _sql;

        /// <summary>
        /// Paramètres pour passer des valeurs à la requête
        /// </summary>
        internal DbParams _params;

        /// <summary>
        /// Chaîne SQL d'origine avec les paramètres (pour les traces)
        /// </summary>
        protected string _sqlAvecParametres;

        /// <summary>
        /// L'enregistrement à gérer (pour les colonnes systématiques)
        /// </summary>
        protected object _enreg;

        /// <summary>
        /// Nom de la table en cours
        /// </summary>
        protected string _nomTable;

        /// <summary>
        /// Préfixe de champ de la table en cours
        /// </summary>
        protected string _prefixeTable;

        /// <summary>
        /// Nom du champ ID de l'enregistrement en cours (pour les requêtes de type UPDATE)
        /// </summary>
        protected string _nomId;

        /// <summary>
        /// Nom du générateur unique correspondant pour la BDD lié
        /// </summary>
        protected string _nomGenerateur;

        /// <summary>
        /// Numéro d'identifiant unique de l'enregistrement en cours (pour les requêtes de type UPDATE)
        /// </summary>
        protected int _valeurId;

        /// <summary>
        /// Chaîne SQL avec la liste des noms de champ
        /// </summary>
        protected string _sqlInsertNoms;

        /// <summary>
        /// Chaîne SQL avec la liste des valeurs
        /// </summary>
        protected string _sqlInsertValeurs;

        /// <summary>
        /// Chaîne SQL avec la liste des couples "nom=valeur" pour les updates
        /// </summary>
        protected string _sqlUpdateValeurs;
        #endregion

        #region Propriétés publiques
        /// <summary>
        /// Pour récupérer le type de requête
        /// </summary>
        public DbRequeteType Type { get { return _type; } } 

        /// <summary>
        /// Entouré de guillemets <? = valeur> la requête contient un blob
        /// </summary>
        public bool AvecBlob { get; private set; }

        /// <summary>
        /// Chaîne Sql complète (avec simple marques d'interrogation en place de paramètre)
        /// </summary>
        public string Sql
        {
            get
            {
                return PreparerSql();
            }

            set
            {
                _sql = value;
            }
        }

        /// <summary>
        /// Chaîne SQL avec les valeurs des paramètres à la place des points d'interrogation. Pour le débogage surtout.
        /// </summary>
        public string SqlAvecParametres
        {
            get
            {
                string chaine;
                int pos = 0;
                string sql = Sql;
                int paramPos = 0;                                                               //ancien pmParamencours

                while (true)
                {
                    pos = sql.IndexOf("?", pos);
                    int nbCarAremplacer = 1;
                    if (pos < 0)
                        break;
                    
                    object param = _params[paramPos].Valeur;
                    if (param == null)
                    {
                        if (_type.Dans(DbRequeteType.INSERT, DbRequeteType.INSERT_AVEC_ID))
                        {
                            chaine = "NULL";
                        }
                        else
                        {
                            chaine = " IS NULL";
                            pos--;
                            nbCarAremplacer++;
                        }
                    }
                    else
                    {
                        Type ptype = param.GetType();
                        if (ptype == typeof(DateTime) || ptype == typeof(DateTime?) )
                            chaine = "'" + ((DateTime)param).VersBase(true, true) + "'";
                        else if (ptype == typeof(Date) || ptype == typeof(Date?))
                            chaine = "'" + ((Date)param).VersBase() + "'";
                        else if (ptype == typeof(byte[]))
                            chaine = "'(binaire)'";
                        else if (ptype == typeof(int) || ptype == typeof(byte) || ptype == typeof(short) || ptype == typeof(long) || ptype == typeof(decimal) || ptype == typeof(bool))
                            chaine = param.ToString();                        // pas d'apostrophe
                        else
                            chaine = "'" + param.ToString().Replace("'", "''") + "'";
                    }

                    sql = sql.ReplaceAtIndex(pos, nbCarAremplacer, chaine);

                    pos += chaine.Length;

                    paramPos++;
                }

                return sql;
            }
        }

        /// <summary>
        /// Récupération de la collection des paramètres
        /// </summary>
        public DbParams Params { get { return _params; } }

        /// <summary>
        /// Pour récupérer le nom de la table
        /// </summary>
        public string NomTable { get { return _nomTable; } }

        /// <summary>
        /// Pour récupérer le préfixe de la table
        /// </summary>
        public string PrefixeTable { get { return _prefixeTable; } }

        /// <summary>
        /// Pour récupérer le nom du champ Id
        /// </summary>
        public string NomId { get { return _nomId; } }

        /// <summary>
        /// Pour récupérer le nom du générateur unique associé
        /// </summary>
        public string NomGenerateur { get { return _nomGenerateur; } }

        /// <summary>
        /// Pour récupérer la valeur du champ Id
        /// </summary>
        public int ValeurId { get { return _valeurId; } }

        /// <summary>
        /// Pour récupérer la liste des noms de champ gérés dans la requête
        /// </summary>
        public string ListeNomsChamps { get { return _sqlInsertNoms; } }

        /// <summary>
        /// Pour récupérer la liste des valeurs des champs gérés dans la requête
        /// </summary>
        public string ListeValeursChamps { get { return _sqlInsertValeurs; } }

        /// <summary>
        /// Pour récupérer la liste des sets des champs gérés dans la requête
        /// </summary>
        public string ListeSetChamps { get { return _sqlUpdateValeurs; } }
        #endregion

        #region Constructeur
        /// <summary>
        /// Constructeur privé et "vide"
        /// </summary>
        private DbRequete()
        {
            _params = new DbParams();
        }

        /// <summary>
        /// Constructeur à partir du type de requête et de la chaîne sql
        /// </summary>
        /// <param name="type">Type de requête</param>
        /// <param name="sql">Chaîne Sql à exécuter</param>
        /// <param name="avecBlob">Entouré de guillemets <? = valeur> la requête contient un blob</param>
        internal DbRequete(DbRequeteType type, string sql, bool avecBlob) : this()
        {
            _type = type;
            _sql = sql;
            AvecBlob = avecBlob;
        }

        #endregion

        #region Méthodes
        /// <summary>
        /// Méthode privée pour retourner la chaîne sql prête à l'exécution
        /// </summary>
        /// <returns>Chaîne Sql complète (avec simple marques d'interrogation en place de paramètre)</returns>
        internal string PreparerSql()
        {
            int pos = 0;                                                                        // position (début)
            while (true)
            {
                pos = _sql.IndexOf("??", pos);                                                  // position (absolue)
                if (pos < 0)
                    break;

                if (_params.Count < 1)
                    throw new DbToolsException("Nombre de paramètres insuffisants dans la requête");

                _sql = _sql.Substring(0, pos) + _params[0].Valeur.ToString() + _sql.Substring(pos + 2);
                _params.RemoveAt(0);
            }

            return _sql;
        }

        /// <summary>
        /// Pour affecter l'Id obtenu de la base de données à un enregistrement
        /// </summary>
        /// <param name="id">Id à affecter</param>
        internal void InsererIdUnique(long id)
        {
            if (Type != DbRequeteType.INSERT)
            {
                return;
            }

            if (_enreg is Enregistrable)
            {
                (_enreg as Enregistrable).Id = (int)id;
            }
        }

        /// <summary>
        /// Création d'un ordre SQL d'accord avec la requête en contruction à partir d'un enregistrement de type générique
        /// </summary>
        /// <param name="enreg">Enregistrement officiel</param>
        /// <param name="champs">Tableau des descripteurs de chaque champs</param>
        /// <param name="nomTable">Le nom de la table considérée</param>
        /// <param name="prefixeTable">Le préfixe spécifique de la table considérée</param>
        /// <param name="nomId">Le nom du champ Id (normalement toujours en première position)</param>
        /// <param name="valeurId">La valeur de l'Id pour les updates</param>
        /// <returns>La requête elle-même, avec la sqlInsertNoms, sqlInsertValeurs, sqlUpdateValeurs et sql correctement fournis</returns>
        internal DbRequete AjouterEnregistrement(DbEnregistrement enreg, DbChamp[] champs, string nomTable, string prefixeTable, string nomId, int valeurId = 0)
        {
            _enreg = enreg;
            _nomTable = nomTable;
            _prefixeTable = prefixeTable;
            _nomId = nomId;
            _nomGenerateur = string.Empty;
            _valeurId = valeurId;
            _sqlInsertNoms = string.Empty;
            _sqlInsertValeurs = string.Empty;
            _sqlUpdateValeurs = string.Empty;

            bool inserer = _type.Dans(DbRequeteType.INSERT, DbRequeteType.INSERT_AVEC_ID);
            bool insererAvecId = _type.Dans(DbRequeteType.INSERT_AVEC_ID, DbRequeteType.UPDATE_AVEC_ID);

            int i = 0;
            foreach (object valeur in enreg.valeurs)
            {
                if (valeur == null)
                {
                    if (inserer)
                        _sqlInsertValeurs += ",NULL";
                    else
                        _sqlUpdateValeurs += "," + champs[i].Nom + "=null";
                }
                else
                {
                    if (inserer)
                        _sqlInsertValeurs += ",?";
                    else
                        _sqlUpdateValeurs += "," + champs[i].Nom + "=?";

                    AjouterParamObject(valeur);
                }

                if (inserer)
                    _sqlInsertNoms += "," + champs[i].Nom;
                i++;
            }

            if (inserer)
            {
                if (_sqlInsertNoms == string.Empty)
                    return this;

                _sqlInsertNoms = _sqlInsertNoms.Partie(1);
                _sqlInsertValeurs = _sqlInsertValeurs.Partie(1);

                _sql = "INSERT INTO " + nomTable + " (" + _sqlInsertNoms + ") VALUES (" + _sqlInsertValeurs + ")";
            }
            else
            {
                if (_sqlUpdateValeurs == string.Empty)
                    return this;


                _sqlUpdateValeurs = _sqlUpdateValeurs.Partie(1);

                _sql = "UPDATE " + nomTable + " SET " + _sqlUpdateValeurs + " WHERE " + nomId + "=?";
                AjouterParamNameObject(nomId, valeurId, valeurId.ToString());
            }

            return this;
        }

        /// <summary>
        /// Création d'un ordre SQL d'accord avec la requête en contruction à partir d'un enregistrable
        /// </summary>
        /// <param name="enregistrable">Enregistrable officiel</param>
        /// <param name="ignorerId">Ne pas enregistrer le champ Id de l'enregistrable (laisser la BDD se démerder pour le fixer)</param>
        /// <returns>Une instance de la requête elle-même pour éventuellement chaîner les appels; elle est en réalité entièrement prête à l'emploi</returns>
        internal DbRequete AjouterEnregistrable(Enregistrable enregistrable, bool ignorerId = true)
        {
            DbProprietesStd proprietes = DbProprietesStd.GetProprietes(enregistrable.GetType());

            _enreg = enregistrable;
            _prefixeTable = string.Empty;
            _nomTable = proprietes.DbTable;
            _nomId = proprietes.DbIdUnique.DbName;
            _nomGenerateur = enregistrable.BddNomGenerateur_;
            _sqlInsertNoms = string.Empty;
            _sqlInsertValeurs = string.Empty;
            _sqlUpdateValeurs = string.Empty;

            bool inserer = _type.Dans(DbRequeteType.INSERT, DbRequeteType.INSERT_AVEC_ID);
            bool insererAvecId = _type.Dans(DbRequeteType.INSERT_AVEC_ID, DbRequeteType.UPDATE_AVEC_ID);

            int idVal = 0;
            foreach (DbPropriete dbPropriete in proprietes.ParName.Values)
            {
                try
                {
                    object[] attributes = dbPropriete.PropertyInfo.GetCustomAttributes(typeof(System.Data.Linq.Mapping.ColumnAttribute), false);
                    if (attributes.Length > 0)
                    {
                        System.Data.Linq.Mapping.ColumnAttribute column = (System.Data.Linq.Mapping.ColumnAttribute)attributes[0];
                        if (column.Storage == "DISK")
                        {
                            // champ chaine longue resté sur le disque pour allèger l'espace mémoire
                            continue;
                        }
                    }
                    
                    if (ignorerId && dbPropriete.EstDbIdUnique)
                    {
                        idVal = (int)dbPropriete.GetValue(enregistrable);
                        continue;
                    }

                    object valeur;
                    valeur = dbPropriete.GetValue(enregistrable);
                    if (valeur != null)
                    {
                        if (dbPropriete.DbName.Droite(2) == "ID")
                        {
                            if ((int)valeur == 0)
                            {
                                valeur = null;
                            }
                        }
                    }
                    if (valeur == null)
                    {
                        if (inserer)
                            _sqlInsertValeurs += ",NULL";
                        else
                            _sqlUpdateValeurs += "," + dbPropriete.DbName + "=null";
                    }
                    else
                    {
                        if (inserer)
                            _sqlInsertValeurs += ",?";
                        else
                            _sqlUpdateValeurs += "," + dbPropriete.DbName + "=?";

                        AjouterParamObject(valeur);
                    }

                    if (inserer)
                        _sqlInsertNoms += "," + dbPropriete.DbName;
                }
                catch 
                {
                    throw;
                }
            }

            if (inserer)
            {
                if (_sqlInsertNoms == string.Empty)
                    return this;

                _sqlInsertNoms = _sqlInsertNoms.Partie(1);
                _sqlInsertValeurs = _sqlInsertValeurs.Partie(1);

                _sql = "INSERT INTO " + proprietes.DbTable + " (" + _sqlInsertNoms + ") VALUES (" + _sqlInsertValeurs + ")";
            }
            else
            {
                if (_sqlUpdateValeurs == string.Empty)
                {
                    return this;
                }

                _sqlUpdateValeurs = _sqlUpdateValeurs.Partie(1);

                _sql = "UPDATE " + proprietes.DbTable + " SET " + _sqlUpdateValeurs + " WHERE " + proprietes.DbIdUnique.DbName + "=?";
                AjouterParamNameObject(proprietes.DbIdUnique.DbName, idVal, idVal.ToString());
            }

            return this;
        }

        /// <summary>
        /// Création d'un ordre SQL d'accord avec la requête en contruction à partir d'un enregistrement standard DbEnreg
        /// </summary>
        /// <param name="enreg">Objet DbEnreg décrivant l'enregistrement à prendre en compte</param>
        /// <param name="nomTable">Nom de la table concernée (pour les insertions/modifications)</param>
        /// <param name="prefixeTable">Préfixe de la table concernée (après il y a la désignation du nom du champ)</param>
        /// <param name="nomId">Nom du champ Id correspondant</param>
        /// <param name="valeurId">Valeur de l'Id de l'enregistrement (pour les updates seulement: l'Id ne doit pas être dans l'enregistrement)</param>
        /// <returns>L'avancée de la requête en construction pour chaîner les instructions</returns>
        internal DbRequete AjouterEnreg(DbEnreg enreg, string nomTable, string prefixeTable, string nomId, int valeurId = 0)
        {
            _enreg = enreg;
            _nomTable = nomTable;
            _prefixeTable = prefixeTable;
            _nomGenerateur = string.Empty;
            _nomId = nomId;
            _valeurId = valeurId;
            _sqlInsertNoms = string.Empty;
            _sqlInsertValeurs = string.Empty;
            _sqlUpdateValeurs = string.Empty;

            bool inserer = _type.Dans(DbRequeteType.INSERT, DbRequeteType.INSERT_AVEC_ID);
            bool insererAvecId = _type.Dans(DbRequeteType.INSERT_AVEC_ID, DbRequeteType.UPDATE_AVEC_ID);

            bool estNull;
            bool existePrefixe = prefixeTable != string.Empty;
            int prefLen;
            if (prefixeTable.Length == 0)
                prefLen = 0;
            else
                prefLen = prefixeTable.Length;

            foreach (KeyValuePair<string,object> kvp in enreg)
            {
                try
                {
                    string nom = kvp.Key;
                    object enregVal = kvp.Value;
                    string suffixe = nom.Droite(2);
                    estNull = false;
                    if (nom == nomId && !insererAvecId)     // pour les updates, l'Id n'est pas mis à jour (sinon boom)
                    {
                        continue;
                    }
                    if (existePrefixe && nom.Substring(0, prefLen) != prefixeTable)
                    {
                        continue;
                    }
                    if (suffixe == "XX")
                    {
                        continue;
                    }

                    // Récupérer la valeur telle que "c'est le bon type"
                    string valeurChaine = string.Empty;
                    object valeur;
                    switch (suffixe)
                    {
                        case "CH":
                            valeur = (string)enregVal;
                            valeurChaine = (string)valeur;
                            break;

                        case "DT":
                            if ((string)enregVal == "CURRENT_DATE")
                            {
                                valeur = (string)enregVal;
                                estNull = true;
                            }
                            else
                                if ((string)enregVal == null || (string)enregVal == string.Empty || (string)enregVal == "0000-00-00" || (string)enregVal == "\0")
                                {
                                    valeur = null;
                                }
                                else
                                {
                                    valeur = Convert.ToDateTime((string)enregVal);
                                    valeurChaine = (string)enregVal;
                                }
                            break;

                        case "DH":
                            if ((string)enregVal == "CURRENT_TIMESTAMP")
                            {
                                valeur = (string)enregVal;
                                estNull = true;
                            }
                            else
                                if ((string)enregVal == null || (string)enregVal == string.Empty || (string)enregVal == "0000-00-00 00:00:00")
                                {
                                    valeur = null;
                                }
                                else
                                {
                                    valeur = Convert.ToDateTime((string)enregVal);
                                    valeurChaine = (string)enregVal;
                                }
                            break;

                        case "HR":
                            if ((string)enregVal == "CURRENT_TIME")
                            {
                                valeur = (string)enregVal;
                                estNull = true;
                            }
                            else
                                if ((string)enregVal == null || (string)enregVal == string.Empty || (string)enregVal == "00:00:00")
                                {
                                    valeur = null;
                                }
                                else
                                {
                                    valeur = Convert.ToDateTime((string)enregVal);
                                    valeurChaine = (string)enregVal;
                                }
                            break;
                        case "EN":                                                                  //enum: converti comme un int
                            if (enregVal == null)
                            {
                                valeur = null;
                                valeurChaine = string.Empty;
                                break;
                            }
                            Type tp = enregVal.GetType();
                            if (tp == typeof(short))
                            {
                                valeur = (short)enregVal;
                                valeurChaine = enregVal.ToString();
                            }
                            else
                            {
                                valeur = (int)enregVal;
                                valeurChaine = enregVal.ToString();
                            }
                            break;
                        case "ID":
                            valeur = ((int?)enregVal == 0 || ((int?)enregVal).HasValue == false) ? (int?)null : (int?)enregVal;
                            if (valeur != null)
                            {
                                valeurChaine = valeur.ToString();
                            }
                            break;
                        case "BB":
                            valeur = (byte[])enregVal;
                            if (valeur != null)
                            {
                                valeurChaine = ((byte[])enregVal).ToBinaryString();
                            }
                            break;
                        case "BO":
                            Type typeBo = enregVal.GetType();
                            if (typeBo == typeof(short))
                            {
                                valeur = (short)enregVal;
                                valeurChaine = (short)enregVal != 0 ? "1" : "0";
                            }
                            else
                                if (typeBo == typeof(bool))
                                {
                                    valeur = (bool)enregVal;
                                    valeurChaine = (bool)enregVal == true ? "1" : "0";
                                }
                                else
                                {
                                    valeur = (int)enregVal;
                                    valeurChaine = (int)enregVal != 0 ? "1" : "0";
                                }
                            break;
                        case "DC":                                                                  // décimal: pas de pb
                            valeur = enregVal;                                                      // on ne change quasiement rien
                            valeurChaine = enregVal.ToString().Replace(",", ".");
                            break;
                        default:
                            valeur = enregVal;
                            valeurChaine = enregVal.ToString();
                            break;
                    }
                    if (inserer)
                    {
                        _sqlInsertNoms += "," + nom;
                        if (valeur == null)
                        {
                            estNull = true;
                            _sqlInsertValeurs += ",NULL";
                        }
                        else
                        {
                            if (estNull)
                                _sqlInsertValeurs += "," + valeur;
                            else
                                _sqlInsertValeurs += ",?";
                        }
                    }
                    else
                    {
                        if (valeur == null)
                        {
                            estNull = true;
                            _sqlUpdateValeurs += "," + nom + "=null";
                        }
                        else
                        {
                            _sqlUpdateValeurs += "," + nom + ((estNull == true)? "=" + valeur : "=?");
                        }
                    }

                    if (!estNull)
                    AjouterParamNameObject(kvp.Key, valeur, valeurChaine);
                }
                catch (Exception e)
                {
                    throw new Exception("Erreur de conversion lors de l'ajout de l'enregistrement à la requête", e);
                }
            }

            if (inserer)
            {
                if (_sqlInsertNoms == string.Empty)
                {
                    return this;
                }

                _sqlInsertNoms = _sqlInsertNoms.Substring(1);
                _sqlInsertValeurs = _sqlInsertValeurs.Substring(1);

                _sql = "INSERT INTO " + nomTable + " (" + _sqlInsertNoms + ") VALUES (" + _sqlInsertValeurs + ")";
            }
            else
            {
                if (_sqlUpdateValeurs == string.Empty)
                    return this;


                _sqlUpdateValeurs = _sqlUpdateValeurs.Substring(1);

                _sql = "UPDATE " + nomTable + " SET " + _sqlUpdateValeurs + " WHERE " + nomId + "=?";
                AjouterParamNameObject(nomId, valeurId, valeurId.ToString());
            }

            return this;
        }

        /// <summary>
        /// Pour déterminer le type de requête à partir du début seulement de l'expression sql (fonction puissante pour ne pas avoir à trimmer ou vérifier la casse [majuscule/minuscule])
        /// </summary>
        /// <param name="sql">Expression sql à passer dans la requête</param>
        /// <returns>Le type de requête, enum calculé automatiquement</returns>
        public static DbRequeteType TrouverType(string sql)
        {
            switch (sql.Gauche(6).Majuscule())
            {
                case "INSERT":
                    return DbRequeteType.INSERT;
                case "DELETE":
                    return DbRequeteType.DELETE;
                case "UPDATE":
                    return DbRequeteType.UPDATE;
                case "SELECT":
                    return DbRequeteType.SELECT;
                case "COMMIT":
                    return DbRequeteType.COMMIT;
                case "ROLLBA":
                    return DbRequeteType.ROLLBACK;
                default:
                    return DbRequeteType.AUTRE;
            }
        }
        #endregion

        #region Gestion des paramètres

        /// <summary>
        /// Pour ajouter un paramètre spécifique avec un nom particulier
        /// </summary>
        /// <param name="name">Nom du paramètre</param>
        /// <param name="valeur">Valeur du paramètre (de type objet)</param>
        /// <param name="valeurChaine">Valeur chaîne du paramètre correspondant</param>
        /// <returns>L'objet DbRequete lui-même après l'ajout</returns>
        internal DbRequete AjouterParamNameObject(string name, object valeur, string valeurChaine)
        {
            _params.Add(new DbParam(name, valeur, valeurChaine));
            return this;
        }

        /// <summary>
        /// Pour ajouter un tableau d'objets en entier
        /// </summary>
        /// <param name="valeurs">Le tableau à ajouter</param>
        /// <returns>L'objet DbRequete lui-même après l'ajout</returns>
        public DbRequete AjouterParamObjectArray(object[] valeurs)
        {
            if (valeurs == null)
                return this;

            foreach (object valeur in valeurs)
            {
                AjouterParamObject(valeur);
            }

            return this;
        }

        /// <summary>
        /// Méthode principale pour ajouter un paramètre, sous forme d'objet
        /// </summary>
        /// <param name="valeur">La valeur de l'objet à ajouter</param>
        /// <returns>L'objet DbRequete lui-même après l'ajout</returns>
        public DbRequete AjouterParamObject(object valeur)
        {
            _params.Add(new DbParam(valeur, ""));
            return this;
        }

        /// <summary>
        /// Méthode pour ajouter un paramètre de type string (chaîne de caractères)
        /// </summary>
        /// <param name="valeur">Chaîne à ajouter en tant que paramètre</param>
        /// <returns>L'objet DbRequete lui-même après l'ajout</returns>
        public DbRequete AjouterParamString(string valeur)
        {
            _params.Add(new DbParam(valeur));
            return this;
        }

        /// <summary>
        /// Méthode pour ajouter un paramètre de type Int16 (short)
        /// </summary>
        /// <param name="valeur">Paramètre de type short à ajouter en tant que paramètre</param>
        /// <returns>L'objet DbRequete lui-même après l'ajout</returns>
        public DbRequete AjouterParamInt16(short valeur)
        {
            _params.Add(new DbParam(valeur));
            return this;
        }

        /// <summary>
        /// Méthode pour ajouter un paramètre de type Int32 (int)
        /// </summary>
        /// <param name="valeur">Paramètre de type int à ajouter en tant que paramètre</param>
        /// <returns>L'objet DbRequete lui-même après l'ajout</returns>
        public DbRequete AjouterParamInt32(int valeur)
        {
            _params.Add(new DbParam(valeur));
            return this;
        }

        /// <summary>
        /// Méthode pour ajouter un paramètre de type Int64 (long)
        /// </summary>
        /// <param name="valeur">Paramètre de type long à ajouter en tant que paramètre</param>
        /// <returns>L'objet DbRequete lui-même après l'ajout</returns>
        public DbRequete AjouterParamInt64(long valeur)
        {
            _params.Add(new DbParam(valeur));
            return this;
        }

        /// <summary>
        /// Méthode pour ajouter un paramètre de type Byte
        /// </summary>
        /// <param name="valeur">Paramètre de type byte à ajouter en tant que paramètre</param>
        /// <returns>L'objet DbRequete lui-même après l'ajout</returns>
        public DbRequete AjouterParamByte(byte valeur)
        {
            _params.Add(new DbParam(valeur));
            return this;
        }

        /// <summary>
        /// Méthode pour ajouter un paramètre de type DateTime
        /// </summary>
        /// <param name="valeur">Paramètre de type DateTime à ajouter en tant que paramètre</param>
        /// <param name="valeurChaine">Paramètre de type string correspondant pour l'écriture de l'instruction sql en cours</param>
        /// <returns>L'objet DbRequete lui-même après l'ajout</returns>
        public DbRequete AjouterParamDateTime(DateTime valeur, string valeurChaine)
        {
            _params.Add(new DbParam(valeur, valeurChaine));
            return this;
        }

        /// <summary>
        /// Méthode pour ajouter un paramètre de type DateTime
        /// </summary>
        /// <param name="valeur">Paramètre de type Date à ajouter en tant que paramètre</param>
        /// <param name="valeurChaine">Paramètre de type string correspondant pour l'écriture de l'instruction sql en cours</param>
        /// <returns>L'objet DbRequete lui-même après l'ajout</returns>
        public DbRequete AjouterParamDate(Date valeur, string valeurChaine)
        {
            _params.Add(new DbParam((DateTime)valeur, valeurChaine));
            return this;
        }

        /// <summary>
        /// Méthode pour ajouter un paramètre de type byte[] aussi appelé blob
        /// </summary>
        /// <param name="valeur">Paramètre de type tableau de bytes à ajouter en tant que paramètre</param>
        /// <returns>L'objet DbRequete lui-même après l'ajout</returns>
        public DbRequete AjouterParamByteArray(byte[] valeur)
        {
            _params.Add(new DbParam(valeur));
            return this;
        }

        /// <summary>
        /// Méthode pour ajouter un paramètre de type decimal
        /// </summary>
        /// <param name="valeur">Paramètre de type decimal à ajouter en tant que paramètre</param>
        /// <returns>L'objet DbRequete lui-même après l'ajout</returns>
        public DbRequete AjouterParamDecimal(decimal valeur)
        {
            _params.Add(new DbParam(valeur));
            return this;
        }

        #endregion
    }
}
