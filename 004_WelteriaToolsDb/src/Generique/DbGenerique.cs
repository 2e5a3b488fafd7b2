/*
 * Abstract database access layer: subclasses supply connection handling, ExecuterSpecifique,
 * commit, rollback and clock sync. Executer wraps every request: it calls the callback, runs the
 * request, rolls back on failure, optionally commits with rollback if the commit fails, hands the
 * insert id back to INSERT requests and calls the callback again. The factory methods build
 * DbRequete objects with a type, SQL text and parameters.
 */
using System;

namespace Welteria.Tools.Db.Generique
{
	public abstract class DbGenerique : IDbGenerique
	{
		/// <summary>
		/// Set by subclasses and returned as-is by BaseEstConnectee.
		/// </summary>
		protected bool _connexionOk;
		public delegate void CallbackDelegate (bool avantExecution, DbRequete requete, bool avecCommit);
		/// <summary>
		/// Static, so one hook serves every instance. Executer calls it with true before a request
		/// and false after it. The second call is skipped whenever execution or commit throws.
		/// </summary>
		public static CallbackDelegate Callback { get; set; }

		public abstract bool	BaseTester					(string dataSource, string dataBase);
		public abstract void	BaseCreer					(string dataSource, string dataBase, string login, string password, bool overwrite, string clientLibrary = null);
		public abstract void	BaseConnecter				(string dataSource, string dataBase, string login, string password, string charset = "", string clientLibrary = null);
		public virtual    bool	BaseEstConnectee            ()
		{
			return _connexionOk;
		}
		public abstract void	BaseDeconnecter				();
		public abstract DbResultat ExecuterSpecifique (DbRequete requete, bool avecCommit);
		private void ExecuterCommitAvecRollbackPossible ()
		{
			// A failed commit is rolled back and the original exception is rethrown.
			try				{ TransactionCommit (); }
			catch			{ TransactionRollback (); throw; }
		}
		public virtual DbResultat Executer (DbRequete requete, bool avecCommit)
		{
			if (Callback != null) Callback (true, requete, avecCommit);
			DbResultat resultat;
			// Empty SQL never reaches the database: the result is zeroed and Sql is replaced by a
			// message, which the after-callback then sees. The commit still runs if avecCommit is
			// true.
			if (requete.Sql == string.Empty)
			{
				resultat = new DbResultat {	NbEnregistrements = 0, TicksAvecFetch = 0, TicksSansFetch = 0 };
				requete.Sql = Formateur.Chaine ("{0}: Aucun code SQL pour cette requête", requete.Type);
			}
			else
			{
				// Any execution error rolls back the whole open transaction before rethrowing.
				try			{ resultat = ExecuterSpecifique (requete, avecCommit); }
				catch		{ TransactionRollback (); throw; }
			}
			resultat.DbRequete = requete;
			if (avecCommit)
				ExecuterCommitAvecRollbackPossible ();
			// Only INSERT, not INSERT_AVEC_ID, receives the generated id.
			if (requete.Type == DbRequeteType.INSERT)
				requete.InsererIdUnique (resultat.InsertId);
			if (Callback != null) Callback (false, requete, avecCommit);
			return resultat;
		}
		/// <summary>
		/// All requests run uncommitted, followed by one commit at the end. If one request throws,
		/// Executer has already rolled back and the remaining requests are not run.
		/// </summary>
		public virtual DbResultat[] ExecuterListe (DbRequete [] requetes, bool avecCommit)
		{
			var resultats = new DbResultat [requetes.Length];
			int i		= 0;
			foreach (var requete in requetes)
			{
				resultats [i] = Executer (requete, false);
				i++;
			}
			if (avecCommit)
				ExecuterCommitAvecRollbackPossible ();
			return resultats;
		}
		public abstract void TransactionCommit ();
		public abstract void TransactionRollback ();
		public abstract void SynchroniserHeure ();
		public virtual DbRequete RequeteSql (string sql, bool avecBlob = true)
		{
			// Case-insensitive test on the trimmed start. For example, " Select 1" becomes a
			// SELECT request, while text starting with "WITH" becomes AUTRE.
			if (sql.Trim ().ToLower ().StartsWith ("select"))
				return RequeteSelect (sql, avecBlob);
			return RequeteNonSelect (DbRequeteType.AUTRE, sql);
		}
		public virtual DbRequete RequeteNonSelect (DbRequeteType type, string sql = "")
		{
			return new DbRequete (type, sql, false);
		}
		public virtual DbRequete RequeteSelect (string sql, bool avecBlob = true)
		{
			return new DbRequete (DbRequeteType.SELECT, sql, avecBlob);
		}
		public virtual DbRequete RequeteSelectParId (string nomTable, string nomId, int valeurId, bool avecBlob = true)
		{
			var sql = string.Format ("SELECT * FROM {0} WHERE {1}=?", nomTable, nomId);
			return new DbRequete (DbRequeteType.SELECT, sql, avecBlob).AjouterParamInt32 (valeurId);
		}
		public virtual DbRequete RequeteUpdate (DbEnreg enreg, string nomTable, string prefixeTable, string nomId, int valeurId)
		{
			return RequeteNonSelect (DbRequeteType.UPDATE).AjouterEnreg (enreg, nomTable, prefixeTable, nomId, valeurId);
		}
		public virtual DbRequete RequeteUpdateAvecId (DbEnreg enreg, string nomTable, string prefixeTable, string nomId, int valeurId)
		{
			return RequeteNonSelect (DbRequeteType.UPDATE_AVEC_ID).AjouterEnreg (enreg, nomTable, prefixeTable, nomId, valeurId);
		}
		/// <summary>
		/// The id value is 0 because an insert has no existing row.
		/// </summary>
		public virtual DbRequete RequeteInsert (DbEnreg enreg, string nomTable, string prefixeTable, string nomId)
		{
			return RequeteNonSelect (DbRequeteType.INSERT).AjouterEnreg (enreg, nomTable, prefixeTable, nomId, 0);
		}
		public virtual DbRequete RequeteInsertAvecId (DbEnreg enreg, string nomTable, string prefixeTable, string nomId)
		{
			return RequeteNonSelect (DbRequeteType.INSERT_AVEC_ID).AjouterEnreg (enreg, nomTable, prefixeTable, nomId, 0);
		}
		public virtual DbRequete RequeteDelete (string nomTable, string nomId, int valeurId)
		{
			var sql = string.Format ("DELETE FROM {0} WHERE {1}=?", nomTable, nomId);
			return RequeteNonSelect (DbRequeteType.DELETE, sql).AjouterParamInt32 (valeurId);
		}
		#region Types génériques
		public virtual DbRequete RequeteInsert (DbEnregistrement enreg, DbChamp [] champs, string nomTable, string prefixeTable, string nomId)
		{
			return RequeteNonSelect (DbRequeteType.INSERT).AjouterEnregistrement (enreg, champs, nomTable, prefixeTable, nomId, 0);
		}
		#endregion
	}
}
