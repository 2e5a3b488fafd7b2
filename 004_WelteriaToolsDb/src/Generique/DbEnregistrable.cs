/*
 * Record-level insert, update, delete and select built on DbGenerique. Table and id column names
 * come from DbProprietesStd metadata for the record type. Requests are created with
 * RequeteNonSelect, RequeteSelect or RequeteSql, filled with the record or with parameters, and
 * run through Executer. Select results are copied into records or collections through
 * DepuisDbEnregistrement(s), passing lanceException along. Selects always run with avecCommit
 * false, while writes commit by default. Overloads that return a new U collection create it and
 * delegate to the overload that fills a given collection.
 */
using System;
using Welteria.Tools.Db.Collection;

namespace Welteria.Tools.Db.Generique
{
	public abstract class DbEnregistrable : DbGenerique
	{
		#region Insert

		/// <summary>
		/// The request is typed INSERT, so after execution Executer passes resultat.InsertId to
		/// InsererIdUnique on that request.
		/// </summary>
		public virtual DbResultat InsertEnregistrable (Enregistrable enregistrable, bool avecCommit = true)
		{
			return Executer (RequeteNonSelect (DbRequeteType.INSERT).AjouterEnregistrable (enregistrable), avecCommit);
		}

		/// <summary>
		/// AjouterEnregistrable gets false here, and the type is INSERT_AVEC_ID, so Executer does
		/// not call InsererIdUnique afterwards.
		/// </summary>
		public virtual DbResultat InsertEnregistrableAvecId (Enregistrable enregistrable, bool avecCommit = true)
		{
			return Executer (RequeteNonSelect (DbRequeteType.INSERT_AVEC_ID).AjouterEnregistrable (enregistrable, false), avecCommit);
		}

		#endregion

		#region Update

		public virtual DbResultat UpdateEnregistrable (Enregistrable enregistrable, bool avecCommit = true)
		{
			return Executer (RequeteNonSelect (DbRequeteType.UPDATE).AjouterEnregistrable (enregistrable), avecCommit);
		}

		#endregion

		#region Delete

		/// <summary>
		/// Deletes by the record's Id, using the primary-key property's column name. A type whose
		/// metadata has no DbIdUnique fails with a null reference before any SQL runs. Id is bound
		/// to the single "?" placeholder.
		/// </summary>
		public virtual DbResultat DeleteEnregistrable (Enregistrable enregistrable, bool avecCommit = true)
		{
			var prop		= DbProprietesStd.GetProprietes (enregistrable.GetType ());
			var sql			= string.Format ("DELETE FROM {0} WHERE {1}=?", prop.DbTable, prop.DbIdUnique.DbName);
			return Executer (RequeteNonSelect (DbRequeteType.DELETE, sql).AjouterParamInt32 (enregistrable.Id), avecCommit);
		}

		public virtual DbResultat DeleteEnregistrable<T> (int id, bool avecCommit = true) where T : Enregistrable, new()
		{
			var prop		= DbProprietesStd.GetProprietes (typeof (T));
			var sql			= string.Format ("DELETE FROM {0} WHERE {1}=?", prop.DbTable, prop.DbIdUnique.DbName);
			return Executer (RequeteNonSelect (DbRequeteType.DELETE, sql).AjouterParamInt32 (id), avecCommit);
		}

		#endregion

		#region Select

		/// <summary>
		/// Loads by Id into the given instance and returns that same instance. Zero rows or several
		/// rows both throw, so the id column must select at most one row.
		/// </summary>
		public virtual T SelectEnregistrable<T> (T enregistrable, bool avecBlob = true, bool lanceException = true) where T : Enregistrable, new()
		{
			var prop		= DbProprietesStd.GetProprietes (enregistrable.GetType ());
			var resultat	= Executer (RequeteSelectParId (prop.DbTable, prop.DbIdUnique.DbName, enregistrable.Id, avecBlob), false);
			if (resultat.NbEnregistrements != 1)
				throw new Exception (string.Format ("L'enregistrement [{0}] n'a pas été trouvé.", enregistrable.Id));
			enregistrable.DepuisDbEnregistrement (resultat.Champs, resultat.Enregistrements [0], lanceException);
			return enregistrable;
		}

		/// <summary>
		/// Creates a new T carrying only the id and lets the instance overload fill it.
		/// </summary>
		public virtual T SelectEnregistrable<T> (int id, bool avecBlob = true, bool lanceException = true) where T : Enregistrable, new()
		{
			var enregistrable = new T { Id = id };
			return SelectEnregistrable (enregistrable, avecBlob, lanceException);
		}

		/// <summary>
		/// The request comes from the caller, but the rule is the same: anything other than exactly
		/// one row throws before the record is touched.
		/// </summary>
		public virtual T SelectEnregistrable<T> (T enregistrable, DbRequete requete, bool lanceException = true) where T : Enregistrable, new()
		{
			var resultat	= Executer (requete, false);
			if (resultat.NbEnregistrements != 1)
				throw new Exception ("L'enregistrement n'a pas été trouvé.");
			enregistrable.DepuisDbEnregistrement (resultat.Champs, resultat.Enregistrements [0], lanceException);
			return enregistrable;
		}

		public virtual T SelectEnregistrable<T> (DbRequete requete, bool lanceException = true) where T : Enregistrable, new()
		{
			return SelectEnregistrable (new T (), requete, lanceException);
		}

		#endregion

		#region Delete

		/// <summary>
		/// The where text is placed verbatim after WHERE and its placeholders are bound through
		/// AjouterParamObjectArray. For example, where "NOM=?" gives "DELETE FROM &lt;table&gt;
		/// WHERE NOM=?".
		/// </summary>
		public virtual DbResultat DeleteEnregistrablesWhere<T> (string where, object [] parametres = null, bool avecCommit = true) where T : Enregistrable, new()
		{
			var sql	= Formateur.Chaine ("DELETE FROM {0} WHERE {1}", DbProprietesStd.GetProprietes (typeof (T)).DbTable, where);
			return Executer (RequeteNonSelect (DbRequeteType.DELETE, sql).AjouterParamObjectArray (parametres), avecCommit);
		}

		/// <summary>
		/// Removes every row of T's table, with no condition.
		/// </summary>
		public virtual DbResultat DeleteEnregistrables<T> (bool avecCommit = true) where T : Enregistrable, new()
		{
			var sql	= Formateur.Chaine ("DELETE FROM {0}", DbProprietesStd.GetProprietes (typeof (T)).DbTable);
			return Executer (RequeteNonSelect (DbRequeteType.DELETE, sql), avecCommit);
		}

		#endregion

		#region Select

		public virtual U SelectEnregistrables<U, T> (bool avecBlob = true, bool lanceException = true) where U : Enregistrables<T>, new() where T : Enregistrable, new()
		{
			var enregistrables	= new U ();
			SelectEnregistrables (enregistrables, avecBlob, lanceException);
			return enregistrables;
		}

		/// <summary>
		/// Reads every row of T's table and also returns the raw result, so callers can use its
		/// counts and timings.
		/// </summary>
		public virtual DbResultat SelectEnregistrables<T> (Enregistrables<T> enregistrables, bool avecBlob = true, bool lanceException = true) where T : Enregistrable, new()
		{
			var prop		= DbProprietesStd.GetProprietes (typeof (T));
			var sql			= string.Format ("SELECT * FROM {0}", prop.DbTable);
			var resultat	= Executer (RequeteSelect (sql, avecBlob), false);
			enregistrables.DepuisDbEnregistrements (resultat.Champs, resultat.Enregistrements, lanceException);
			return resultat;
		}

		/// <summary>
		/// Each clause is added only when its trimmed text is not empty. For example, where " A=? "
		/// with orderBy "" gives "SELECT * FROM &lt;table&gt; WHERE A=?", and two empty strings
		/// give "SELECT * FROM &lt;table&gt;". A null where or orderBy throws at Trim.
		/// </summary>
		public virtual DbResultat SelectEnregistrablesWhereOrderBy<T> (Enregistrables<T> enregistrables, string where, string orderBy, object[] parametres = null, bool avecBlob = true, bool lanceException = true) where T : Enregistrable, new()
		{
			var prop	= DbProprietesStd.GetProprietes (typeof (T));
			where		= where.Trim ();
			if (where.Trim () != string.Empty) where = " WHERE " + where;
			orderBy		= orderBy.Trim ();
			if (orderBy.Trim () != string.Empty) orderBy = " ORDER BY " + orderBy;
			var sql		= string.Format ("SELECT * FROM {0}{1}{2}", prop.DbTable, where, orderBy);
			var resultat= Executer (RequeteSelect (sql, avecBlob).AjouterParamObjectArray (parametres), false);
			enregistrables.DepuisDbEnregistrements (resultat.Champs, resultat.Enregistrements, lanceException);
			return resultat;
		}

		public virtual U SelectEnregistrablesWhereOrderBy<U, T> (string where, string orderBy, object[] parametres = null, bool avecBlob = true, bool lanceException = true) where U : Enregistrables <T>, new() where T : Enregistrable, new()
		{
			var enregistrables	= new U ();
			SelectEnregistrablesWhereOrderBy (enregistrables, where, orderBy, parametres, avecBlob, lanceException);
			return enregistrables;
		}

		public virtual DbResultat SelectEnregistrablesWhere<T> (Enregistrables<T> enregistrables, string where, object[] parametres = null, bool avecBlob = true, bool lanceException = true) where T : Enregistrable, new()
		{
			return SelectEnregistrablesWhereOrderBy (enregistrables, where, string.Empty, parametres, avecBlob, lanceException);
		}

		public virtual U SelectEnregistrablesWhere<U, T> (string where, object[] parametres = null, bool avecBlob = true, bool lanceException = true) where U : Enregistrables <T>, new() where T : Enregistrable, new()
		{
			var enregistrables	= new U ();
			SelectEnregistrablesWhereOrderBy (enregistrables, where, string.Empty, parametres, avecBlob, lanceException);
			return enregistrables;
		}

		public virtual DbResultat SelectEnregistrablesOrderBy<T> (Enregistrables<T> enregistrables, string orderBy, bool avecBlob = true, bool lanceException = true) where T : Enregistrable, new()
		{
			return SelectEnregistrablesWhereOrderBy (enregistrables, string.Empty, orderBy, null, avecBlob, lanceException);
		}

		public virtual U SelectEnregistrablesOrderBy<U, T> (string orderBy, bool avecBlob = true, bool lanceException = true) where U : Enregistrables<T>, new() where T : Enregistrable, new()
		{
			var enregistrables	= new U ();
			SelectEnregistrablesOrderBy (enregistrables, orderBy, avecBlob, lanceException);
			return enregistrables;
		}

		/// <summary>
		/// Feeds the same result rows to both collections, so the query's columns must suit both
		/// record types.
		/// </summary>
		public virtual DbResultat SelectEnregistrablesSql<T, U> (Enregistrables<T> enregistrables1, Enregistrables<U> enregistrables2, string sql, object[] parametres = null, bool avecBlob = true, bool lanceException = true) where T : Enregistrable, new() where U : Enregistrable, new()
		{
			var resultat	= Executer (RequeteSql (sql, avecBlob).AjouterParamObjectArray (parametres), false);
			enregistrables1.DepuisDbEnregistrements (resultat.Champs, resultat.Enregistrements, lanceException);
			enregistrables2.DepuisDbEnregistrements (resultat.Champs, resultat.Enregistrements, lanceException);
			return resultat;
		}

		/// <summary>
		/// RequeteSql decides from the SQL text whether this runs as a SELECT or as an AUTRE
		/// request.
		/// </summary>
		public virtual DbResultat SelectEnregistrablesSql<T> (Enregistrables<T> enregistrables, string sql, object[] parametres = null, bool avecBlob = true, bool lanceException = true) where T : Enregistrable, new()
		{
			var resultat	= Executer (RequeteSql (sql, avecBlob).AjouterParamObjectArray (parametres), false);
			enregistrables.DepuisDbEnregistrements (resultat.Champs, resultat.Enregistrements, lanceException);
			return resultat;
		}

		public virtual U SelectEnregistrablesSql<U, T> (string sql, object[] parametres = null, bool avecBlob = true, bool lanceException = true) where U : Enregistrables<T>, new() where T : Enregistrable, new()
		{
			var enregistrables	= new U ();
			SelectEnregistrablesSql (enregistrables, sql, parametres, avecBlob, lanceException);
			return enregistrables;
		}

		#region Requete

		/// <summary>
		/// Unlike the other selects this overload is not virtual, and it takes a ready-made
		/// request.
		/// </summary>
		public DbResultat SelectEnregistrables<T> (Enregistrables<T> enregistrables, DbRequete requete, bool lanceException = true) where T : Enregistrable, new()
		{
			var resultat	= Executer (requete, false);
			enregistrables.DepuisDbEnregistrements (resultat.Champs, resultat.Enregistrements, lanceException);
			return resultat;
		}

		public U SelectEnregistrables<U, T> (DbRequete requete, bool lanceException = true) where U : Enregistrables<T>, new() where T : Enregistrable, new()
		{
			var enregistrables	= new U ();
			SelectEnregistrables<T> (enregistrables, requete, lanceException);
			return enregistrables;
		}

		#endregion

		#endregion

		#region Insert

		/// <summary>
		/// The Requete* methods below only build requests without running them, for example to pass
		/// several at once to ExecuterListe.
		/// </summary>
		public virtual DbRequete RequeteInsert (Enregistrable enregistrable)
		{
			return RequeteNonSelect (DbRequeteType.INSERT).AjouterEnregistrable (enregistrable);
		}

		#endregion

		#region Insert avec id

		public virtual DbRequete RequeteInsertAvecId (Enregistrable enregistrable)
		{
			return RequeteNonSelect (DbRequeteType.INSERT_AVEC_ID).AjouterEnregistrable (enregistrable, false);
		}

		#endregion

		#region Update

		public virtual DbRequete RequeteUpdate (Enregistrable enregistrable)
		{
			return RequeteNonSelect (DbRequeteType.UPDATE).AjouterEnregistrable (enregistrable);
		}

		#endregion

		#region Update avec id

		/// <summary>
		/// Same pattern as RequeteInsertAvecId: UPDATE_AVEC_ID type, with false passed to
		/// AjouterEnregistrable.
		/// </summary>
		public virtual DbRequete RequeteUpdateAvecId (Enregistrable enregistrable)
		{
			return RequeteNonSelect (DbRequeteType.UPDATE_AVEC_ID).AjouterEnregistrable (enregistrable, false);
		}

		#endregion

	}
}
