using Welteria.Tools.Db.Collection;
using Welteria.Tools.Db.Generique;

namespace Welteria.Tools.Db.Generique
{
    /// <summary>
    /// Couche d'accès aux données de base contenant les méthodes "basiques" pour créer, 
    /// modifier, supprimer, lire les données
    /// </summary>
    public abstract class BaseDao
    {
        protected DbEnregistrable _db;

        /// <summary>Effectuer un commit de transaction. Appelée après un execute</summary>
        public void TransactionCommit()
        {
            _db.TransactionCommit();
        }
        /// <summary>Effectuer un rollback de transaction. Appelée après un execute</summary>
        public void TransactionRollback()
        {
            _db.TransactionRollback();
        }

        /// <summary>Executer une requête SQL</summary>
        /// <param name="sql">La chaine d'execution de la requête</param>
        /// <param name="parametres">Une liste de paramètres accompagnant la requête</param>
        /// <param name="avecCommit">Effectuer un commit de transaction immédiatement après l'exécution</param>
        /// <returns>Un résultat de base de données agrégeant soit des résultats, soit une erreur, soit un message</returns>
        public DbResultat ExecuterSql(string sql, object[] parametres, bool avecCommit)
        {         
            return _db.Executer(new DbRequete(DbRequeteType.AUTRE, sql, false).AjouterParamObjectArray(parametres), avecCommit);
        }
        /// <summary>Créer un enregistrement dans la base en utilisant une requête SQL prédéfinie</summary>
        /// <param name="enregistrable">L'enregistrement à créer</param>
        /// <param name="avecCommit">Effectuer un commit de transaction immédiatement après l'exécution</param>
        /// <returns>Un résultat de base de données agrégeant soit des résultats, soit une erreur, soit un message</returns>
        public DbResultat InsererEnregistrable(Enregistrable enregistrable, bool avecCommit)
        {
            return _db.InsertEnregistrable(enregistrable, avecCommit);
        }

        /// <summary>Créer un enregistrement dans la base avec son id en utilisant une requête SQL prédéfinie</summary>
        /// <param name="enregistrable">L'enregistrement à créer</param>
        /// <param name="avecCommit">Effectuer un commit de transaction immédiatement après l'exécution</param>
        /// <returns>Un résultat de base de données agrégeant soit des résultats, soit une erreur, soit un message</returns>
        public DbResultat InsererEnregistrableAvecId(Enregistrable enregistrable, bool avecCommit)
        {
            return _db.InsertEnregistrableAvecId(enregistrable, avecCommit);
        }

        /// <summary>Supprimer un enregistrement dans la base en utilisant une requête SQL prédéfinie</summary>
        /// <param name="enregistrable">L'enregistrement à supprimer</param>
        /// <param name="avecCommit">Effectuer un commit de transaction immédiatement après l'exécution</param>
        /// <returns>Un résultat de base de données agrégeant soit des résultats, soit une erreur, soit un message</returns>
        public DbResultat SupprimerEnregistrable(Enregistrable enregistrable, bool avecCommit)
        {
            return _db.DeleteEnregistrable(enregistrable, avecCommit);
        }

        /// <summary>Supprimer un enregistrement dans la base correspondant au type T par son id</summary>
        /// <typeparam name="T">Le type de classe correspondant à l'enregistrement</typeparam>
        /// <param name="id">L'id de l'enregistrement à supprimer</param>
        /// <param name="avecCommit">Effectuer un commit de transaction immédiatement après l'exécution</param>
        /// <returns>Un résultat de base de données agrégeant soit des résultats, soit une erreur, soit un message</returns>
        public DbResultat SupprimerEnregistrable<T>(int id, bool avecCommit) where T : Enregistrable, new()
        {
            return _db.DeleteEnregistrable<T>(id, avecCommit);
        }

        /// <summary>Modifier un enregistrement dans la base en utilisant une requête SQL prédéfinie</summary>
        /// <param name="enregistrable">L'enregistrement à modifier</param>
        /// <param name="avecCommit">Effectuer un commit de transaction immédiatement après l'exécution</param>
        /// <returns>Un résultat de base de données agrégeant soit des résultats, soit une erreur, soit un message</returns>
        public DbResultat ModifierEnregistrable(Enregistrable enregistrable, bool avecCommit)
        {
            return _db.UpdateEnregistrable(enregistrable, avecCommit);
        }

        /// <summary>Lire un enregistrement par son ID dans la base correspondant au type T en utilisant une requête SQL prédéfinie</summary>
        /// <typeparam name="T">Le type de classe correspondant à l'enregistrement</typeparam>
        /// <param name="enregistrable">L'enregistrement à lire</param>
        /// <param name="avecBlob">Lire ou non les blobs en base</param>
        /// <param name="lanceException">Si vrai, lance une exception ToolsException si une erreur survient</param>
        /// <returns>Un enregistrable</returns>
        public T LireEnregistrable<T>(T enregistrable, bool avecBlob = true, bool lanceException = true) where T : Enregistrable, new()
        {
            return _db.SelectEnregistrable(enregistrable, avecBlob, lanceException);
        }

        /// <summary>Lire un enregistrement par son ID dans la base correspondant au type T en utilisant une requête SQL prédéfinie</summary>
        /// <typeparam name="T">Le type de classe correspondant à l'enregistrement</typeparam>
        /// <param name="id">L'id de l'enregistrement à lire</param>
        /// <param name="avecBlob">Lire ou non les blobs en base</param>
        /// <param name="lanceException">Si vrai, lance une exception ToolsException si une erreur survient</param>
        /// <returns>Un enregistrable</returns>
        public virtual T LireEnregistrable<T>(int id, bool avecBlob = true, bool lanceException = true) where T : Enregistrable, new()
        {            
            return _db.SelectEnregistrable<T>(id, avecBlob, lanceException);
        }

        /// <summary>Supprimer des enregistrements dans la base selon une clause WHERE</summary>
        /// <typeparam name="T">Le type des enregistrements à supprimer. Définit la table de la requête SQL.</typeparam>
        /// <param name="where">Une condition SQL de type WHERE issue de la clause Where de la propriété SQLWHERE de la classe T</param>
        /// <param name="parametres">Une liste de paramètres pour la condition SQL</param>
        /// <param name="avecCommit">Effectuer ou non un commit sur la base</param>
        /// <returns>Un résultat de base de données agrégeant soit des résultats, soit une erreur, soit un message</returns>
        public virtual DbResultat SupprimerEnregistrablesWhere<T>(string where, object[] parametres = null, bool avecCommit = true) where T : Enregistrable, new()
        {
            return _db.DeleteEnregistrablesWhere<T>(where, parametres, avecCommit);
        }

        /// <summary>Supprimer tous les enregistrements d'une table en fonction de T</summary>
        /// <typeparam name="T">Le type des enregistrements à supprimer. Définit la table de la requête SQL.</typeparam>
        /// <param name="avecCommit">Effectuer ou non un commit sur la base</param>
        /// <returns>Un résultat de base de données agrégeant soit des résultats, soit une erreur, soit un message</returns>
        public virtual DbResultat SupprimerTousEnregistrables<T>(bool avecCommit = true) where T : Enregistrable, new()
        {
            return _db.DeleteEnregistrables<T>(avecCommit);
        }

        /// <summary>Lire la totalité des enregistrements en base correspondant aux enregistrables T en renvoyant une collection U</summary>
        /// <typeparam name="U">Le type des enregistrables à renvoyer</typeparam>
        /// <typeparam name="T">Le type des enregistrables de base à lire en base et à convertir en U</typeparam>
        /// <param name="avecBlob">Lire ou non les blobs en base. False ne remonte que les champs spécifiés par SQLSELECT</param>
        /// <param name="avecException">Si vrai, lance une exception ToolsException si une erreur survient. Sinon l'erreur est mentionnée dans l'objet DbResult retourné</param>
        /// <returns>Une collection des enregistrements lus en base</returns>
        public U LireEnregistrables<U, T>(bool avecBlob = true, bool avecException = true)
            where U : Enregistrables<T>, new()
            where T : Enregistrable, new()
        {
            return _db.SelectEnregistrables<U, T>(avecBlob, avecException);
        }

        /// <summary>Lire tous les enregistrements selon une clause WHERE des enregistrables T</summary>
        /// <typeparam name="T">Le type des enregistrables à lire</typeparam>
        /// <param name="enregistrables">Une collection des enregistrements lus en base correspondant au type T</param>
        /// <param name="where">Une condition SQL de type WHERE issue de la clause Where de la propriété SQLWHERE de la classe T renseignée</param>
        /// <param name="parametres">Une liste de paramètres pour la condition SQL</param>
        /// <param name="avecBlob">Lire ou non les blobs en base. False ne remonte que les champs spécifiés par SQLSELECT</param>
        /// <param name="lanceException">Si vrai, lance une exception ToolsException si une erreur survient. Sinon l'erreur est mentionnée dans l'objet DbResult retourné</param>
        /// <returns>Un résultat de base de données agrégeant soit des résultats, soit une erreur, soit un message</returns>
        public DbResultat LireEnregistrablesWhere<T>(Enregistrables<T> enregistrables, string where, object[] parametres = null, bool avecBlob = true, bool lanceException = true)
            where T : Enregistrable, new()
        {
            return _db.SelectEnregistrablesWhere(enregistrables, where, parametres, avecBlob, lanceException);
        }

        /// <summary>Lire tous les enregistrements selon une clause WHERE des enregistrables T en renvoyant une collection U</summary>
        /// <typeparam name="U">Le type des enregistrables à renvoyer</typeparam>
        /// <typeparam name="T">Le type des enregistrables de base à lire en base et à convertir en U</typeparam>
        /// <param name="where">Une condition SQL de type WHERE issue de la clause Where de la propriété SQLWHERE de la classe T renseignée</param>
        /// <param name="parametres">Une liste de paramètres pour la condition SQL</param>
        /// <param name="avecBlob">Lire ou non les blobs en base. False ne remonte que les champs spécifiés par SQLSELECT</param>
        /// <param name="lanceException">Si vrai, lance une exception ToolsException si une erreur survient. Sinon l'erreur est mentionnée dans l'objet DbResult retourné</param>
        /// <returns>Une collection des enregistrements lus en base</returns>
        public U LireEnregistrablesWhere<U, T>(string where, object[] parametres = null, bool avecBlob = true, bool lanceException = true)
            where U : Enregistrables<T>, new()
            where T : Enregistrable, new()
        {
            return _db.SelectEnregistrablesWhere<U, T>(where, parametres, avecBlob, lanceException);
        }

        /// <summary>Lire tous les enregistrements selon une clause SQL des enregistrables T en renvoyant une collection U</summary>
        /// <typeparam name="U">Le type des enregistrables à renvoyer</typeparam>
        /// <typeparam name="T">Le type des enregistrables de base à lire en base et à convertir en U</typeparam>
        /// <param name="sql">Une condition SQL non paramétrée à appliquer dans la table T</param>
        /// <param name="parametres">Une liste de paramètres pour la condition SQL</param>
        /// <param name="avecBlob">Lire ou non les blobs en base. False ne remonte que les champs spécifiés par SQLSELECT</param>
        /// <param name="lanceException">Si vrai, lance une exception ToolsException si une erreur survient. Sinon l'erreur est mentionnée dans l'objet DbResult retourné</param>
        /// <returns>Une collection des enregistrements lus en base</returns>
        public U LireEnregistrablesSql<U, T>(string sql, object[] parametres = null, bool avecBlob = true, bool lanceException = true)
            where U : Enregistrables<T>, new()
            where T : Enregistrable, new()
        {
            return _db.SelectEnregistrablesSql<U, T>(sql, parametres, avecBlob, lanceException);
        }

        /// <summary>Lire tous les enregistrements selon une clause SQL des enregistrables T et U </summary>
        /// <typeparam name="T">Le premier type des enregistrables à lire</typeparam>
        /// <typeparam name="U">Le deuxième type des enregistrables à lire</typeparam>
        /// <param name="enregistrables1">Une collection des enregistrements lus en base correspondant au type T</param>
        /// <param name="enregistrables2">Une collection des enregistrements lus en base correspondant au type U</param>
        /// <param name="sql">Une condition SQL non paramétrée à appliquer dans les table T et U</param>
        /// <param name="parametres">Une liste de paramètres pour la condition SQL</param>
        /// <param name="avecBlob">Lire ou non les blobs en base. False ne remonte que les champs spécifiés par SQLSELECT</param>
        /// <param name="lanceException">Si vrai, lance une exception ToolsException si une erreur survient. Sinon l'erreur est mentionnée dans l'objet DbResult retourné</param>
        /// <returns>Un résultat de base de données agrégeant soit des résultats, soit une erreur, soit un message</returns>
        public DbResultat LireEnregistrablesSql<T, U>(Enregistrables<T> enregistrables1, Enregistrables<U> enregistrables2, string sql, object[] parametres = null, bool avecBlob = true, bool lanceException = true)
            where T : Enregistrable, new()
            where U : Enregistrable, new()
        {
            return _db.SelectEnregistrablesSql(enregistrables1, enregistrables2, sql, parametres, avecBlob, lanceException);
        }

        /// <summary>Lire tous les enregistrements selon une clause ORDER BY des enregistrables T</summary>
        /// <typeparam name="T">Le type des enregistrables à lire</typeparam>
        /// <param name="enregistrables">Une collection des enregistrements lus en base correspondant au type T</param>
        /// <param name="orderBy">Le champ et le type de tri en SQL: ex: orderBy = "stHeureAppel Desc, ID Asc"</param>
        /// <param name="avecBlob">Lire ou non les blobs en base. False ne remonte que les champs spécifiés par SQLSELECT</param>
        /// <param name="lanceException">Si vrai, lance une exception ToolsException si une erreur survient. Sinon l'erreur est mentionnée dans l'objet DbResult retourné</param>
        /// <returns>Un résultat de base de données agrégeant soit des résultats, soit une erreur, soit un message</returns>
        public DbResultat LireEnregistrablesOrderBy<T>(Enregistrables<T> enregistrables, string orderBy, bool avecBlob = true, bool lanceException = true)
            where T : Enregistrable, new()
        {
            return _db.SelectEnregistrablesOrderBy(enregistrables, orderBy, avecBlob, lanceException);
        }

        /// <summary>Lire tous les enregistrements selon une clause ORDER BY des enregistrables T en convertissant en U</summary>
        /// <typeparam name="U">Le type des enregistrables de retour à lire à convertir en U</typeparam>
        /// <typeparam name="T">Le type des enregistrables de base à lire en base</typeparam>
        /// <param name="orderBy">Le champ et le type de tri en SQL: ex: orderBy = "stHeureAppel Desc, ID Asc"</param>
        /// <param name="avecBlob">Lire ou non les blobs en base. False ne remonte que les champs spécifiés par SQLSELECT</param>
        /// <param name="lanceException">Si vrai, lance une exception ToolsException si une erreur survient. Sinon l'erreur est mentionnée dans l'objet DbResult retourné</param>
        /// <returns>Une collection des enregistrements lus en base</returns>
        public U LireEnregistrablesOrderBy<U, T>(string orderBy, bool avecBlob = true, bool lanceException = true)
            where U : Enregistrables<T>, new()
            where T : Enregistrable, new()
        {
            return _db.SelectEnregistrablesOrderBy<U, T>(orderBy, avecBlob, lanceException);
        }
    }
}
