/*
 * Declares the contract of a database backend. It covers connecting to or creating a base,
 * committing or rolling back transactions and synchronising time. It also covers building
 * DbRequete objects from SQL or from DbEnreg field maps and executing them into DbResultat. A
 * second contract adds typed insert, update, delete and select operations for Enregistrable
 * objects and Enregistrables<T> collections. Its avecCommit, avecBlob and lanceException flags all
 * default to true.
 */
using Welteria.Tools.Db.Collection;

namespace Welteria.Tools.Db.Generique
{
    public interface IDbGenerique
    {
        // CONNEXION BASE

        void BaseCreer(string dataSource, string dataBase, string login, string password,
                                bool overwrite, string clientLibrary = null);
        /// <summary>
        /// charset defaults to an empty string and clientLibrary to null, so only the source, base
        /// and credentials are required.
        /// </summary>
        void BaseConnecter(string dataSource, string dataBase, string login, string password,
                                    string charset = "", string clientLibrary = null);
        void BaseDeconnecter();
        bool BaseEstConnectee();

        // TRANSACTIONS

        void TransactionCommit();
        void TransactionRollback();

        // TEMPS

        void SynchroniserHeure();

        // METHODES REQUETES

        DbResultat Executer(DbRequete requete, bool avecCommit);
        /// <summary>
        /// Takes several requests in one call and returns an array of results, with a single
        /// avecCommit flag for the whole list.
        /// </summary>
        DbResultat[] ExecuterListe(DbRequete[] requete, bool avecCommit);

        // METHODES DE CONSTRUCTION DE REQUETES

        DbRequete RequeteSql(string sql, bool avecBlob = true);
        /// <summary>
        /// sql defaults to an empty string, so a request can be built from its DbRequeteType alone.
        /// </summary>
        DbRequete RequeteNonSelect(DbRequeteType type, string sql = "");
        DbRequete RequeteSelect(string sql, bool avecBlob = true);
        /// <summary>
        /// Targets one row through a single integer key column, nomId, compared with valeurId.
        /// </summary>
        DbRequete RequeteSelectParId(string nomTable, string nomId, int valeurId, bool avecBlob = true);
        /// <summary>
        /// Update and insert builders take column values as a DbEnreg, the same map type
        /// DbResultat.DbEnreg produces, together with the table name, a table prefix and the id
        /// column name.
        /// </summary>
        DbRequete RequeteUpdate(DbEnreg enreg, string nomTable, string prefixeTable, string nomId, int valeurId);
        DbRequete RequeteUpdateAvecId(DbEnreg enreg, string nomTable, string prefixeTable, string nomId, int valeurId);
        DbRequete RequeteInsert(DbEnreg enreg, string nomTable, string prefixeTable, string nomId);
        DbRequete RequeteInsertAvecId(DbEnreg enreg, string nomTable, string prefixeTable, string nomId);
        DbRequete RequeteDelete(string nomTable, string nomId, int valeurId);
    }
    /// <summary>
    /// Extends IDbGenerique, so every implementation also provides all the request builders and
    /// executors listed above.
    /// </summary>
    public interface IDbEnregistrable : IDbGenerique
    {
        DbResultat InsertEnregistrable(Enregistrable enregistrable, bool avecCommit = true);
        DbResultat UpdateEnregistrable(Enregistrable enregistrable, bool avecCommit = true);
        void DeleteEnregistrable(Enregistrable enregistrable, bool avecCommit = true);
        /// <summary>
        /// Deletes by id without an instance; the new() constraint lets an implementation create a
        /// T when it needs one.
        /// </summary>
        void DeleteEnregistrable<T>(int id, bool avecCommit = true) where T : Enregistrable, new();

        /// <summary>
        /// Select overloads identify the object by an existing instance, by id, by a ready-made
        /// DbRequete, or by an instance together with a request.
        /// </summary>
        T SelectEnregistrable<T>(T enregistrable, bool avecBlob = true, bool lanceException = true) where T : Enregistrable, new();
        T SelectEnregistrable<T>(int id, bool avecBlob = true, bool lanceException = true) where T : Enregistrable, new();
        T SelectEnregistrable<T>(DbRequete requete, bool lanceException = true) where T : Enregistrable, new();
        T SelectEnregistrable<T>(T enregistrable, DbRequete requete, bool lanceException = true) where T : Enregistrable, new();

        /// <summary>
        /// The new() constraint on U lets this parameterless overload create its own collection to
        /// return.
        /// </summary>
        U SelectEnregistrables<U, T>(bool avecBlob = true, bool lanceException = true) where U : Enregistrables<T>, new() where T : Enregistrable, new();
        U SelectEnregistrables<U, T>(U enregistrables, bool avecBlob= true, bool lanceException = true) where U : Enregistrables<T>, new() where T : Enregistrable, new();
        /// <summary>
        /// These variants take the collection as an argument and return the query's DbResultat
        /// rather than the collection.
        /// </summary>
        DbResultat SelectEnregistrablesWhereOrderBy<T>(Enregistrables<T> enregistrables, string where, string orderBy, bool avecBlob = true, bool lanceException = true) where T : Enregistrable, new();
        DbResultat SelectEnregistrablesWhere<T>(Enregistrables<T> enregistrables, string where, bool avecBlob = true, bool lanceException = true) where T : Enregistrable, new();
        DbResultat SelectEnregistrablesOrderBy<T>(Enregistrables<T> enregistrables, string orderBy, bool avecBlob = true, bool lanceException = true) where T : Enregistrable, new();
        DbResultat SelectEnregistrablesSql<T>(Enregistrables<T> enregistrables, string sql, bool avecBlob = true, bool lanceException = true) where T : Enregistrable, new();
        DbResultat SelectEnregistrables<T>(Enregistrables<T> enregistrables, DbRequete requete, bool lanceException = true) where T : Enregistrable, new();
    }
}
