/*
 * MySQL driver with the same contract as the Firebird one: connect, execute through
 * DbMysqlExecution, then commit or roll back. Connection settings are kept in one builder that
 * BaseCreer and BaseConnecter fill in and BaseTester reuses, so the credentials used by BaseTester
 * are whatever was stored last. A transaction is begun when connecting, and after each commit or
 * rollback a new one is started straight away. The port is fixed at 3306.
 */
using System;
using System.Data;
using System.Data.Common;
using Welteria.Tools.Db.Generique;
using MySql.Data.MySqlClient;

namespace Welteria.Tools.Db.Driver.Mysql
{
	public class DbMysql : DbEnregistrable
	{
		MySqlConnection _connexion;
		MySqlConnectionStringBuilder _connexionBuilder;
		MySqlTransaction _transaction;

		public DbMysql()
		{
			_connexion = new MySqlConnection();
			_connexionBuilder = new MySqlConnectionStringBuilder();
		}

		#region Gestion de la base
		public override bool BaseTester(string dataSource, string dataBase)
		{
			// This copies the stored credentials but clears Database, so the check connects to the
			// server rather than to the database being looked for; the answer is true when
			// information_schema has a matching row.
			var serveurBuilder = new MySqlConnectionStringBuilder(_connexionBuilder.ToString()) { Port = 3306, Server = dataSource, Database = string.Empty };
			using (var connexion = new MySqlConnection(serveurBuilder.ToString()))
			using (var commande = new MySqlCommand("SELECT SCHEMA_NAME FROM information_schema.SCHEMATA WHERE SCHEMA_NAME=@base", connexion))
			{
				commande.Parameters.AddWithValue("@base", dataBase);
				connexion.Open();
				return commande.ExecuteScalar() != null;
			}
		}

		public override void BaseCreer(string dataSource, string dataBase, string login, string password, bool overwrite, string clientLibrary = null)
		{
			// The credentials are stored in the shared builder so that a later BaseTester can
			// reach the server.
			_connexionBuilder.UserID = login;
			_connexionBuilder.Password = password;
			var serveurBuilder = new MySqlConnectionStringBuilder { Port = 3306, Server = dataSource, UserID = login, Password = password };
			// Backticks in the name are doubled before quoting, so a`b becomes `a``b`.
			var nomBase = "`" + dataBase.Replace("`", "``") + "`";
			using (var connexion = new MySqlConnection(serveurBuilder.ToString()))
			{
				connexion.Open();
				if (overwrite)
					new MySqlCommand("DROP DATABASE IF EXISTS " + nomBase, connexion).ExecuteNonQuery();
				new MySqlCommand("CREATE DATABASE " + nomBase, connexion).ExecuteNonQuery();
			}
		}

		public override void BaseConnecter(string dataSource, string dataBase, string login, string password, string charset = "latin1", string clientLibrary = null)
		{
			if (_connexion.State != ConnectionState.Closed)
				throw new DbToolsException("La connexion est déjà ouverte.");

			_connexionBuilder.Port = 3306;
			_connexionBuilder.Server = dataSource;
			_connexionBuilder.Database = dataBase;
			_connexionBuilder.UserID = login;
			_connexionBuilder.Password = password;
			_connexionBuilder.CharacterSet = charset;
			// Zero dates from MySQL are returned as DateTime.MinValue rather than causing read
			// errors.
			_connexionBuilder.ConvertZeroDateTime = true;

			_connexion.ConnectionString = _connexionBuilder.ToString();
			try
			{
				_connexion.Open();
			}
			catch (Exception ex)
			{
				if (ex.GetType() == typeof(InvalidOperationException)) throw new DbToolsException("La connexion est déjà ouverte.", ex);
				if (ex.GetType() == typeof(ArgumentException)) throw new DbToolsException("La chaîne de connexion n'est pas valide.", ex);
				throw new DbToolsException("Une erreur est survenue durant la connexion.", ex);
			}

			try
			{
				_transaction = _connexion.BeginTransaction();
			}
			catch (Exception ex)
			{
				throw new DbToolsException("Une erreur est survenue lors du début de la transaction.", ex);
			}

			_connexionOk = true;
		}

		public override void BaseDeconnecter()
		{
			// Unlike the Firebird driver, no explicit rollback is done before closing.
			if (_connexion.State == ConnectionState.Open)
				_connexion.Close();
			_connexionOk = false;
		}
		#endregion

		#region Execution des requêtes
		public override DbResultat ExecuterSpecifique(DbRequete requete, bool avecCommit)
		{
			if (!BaseEstConnectee()) throw new DbToolsException("Aucune connexion à la base de donnée n'est active");
			try
			{
				DbResultat resultat = new DbMysqlExecution(_connexion, requete).Executer();
				if (avecCommit)
					this.TransactionCommit();
				return resultat;
			}
			catch
			{
				if (avecCommit)
					this.TransactionRollback();
				throw;
			}
		}

		public override void TransactionCommit()
		{
			if (!BaseEstConnectee())
				throw new DbToolsException("Aucune connexion à la base de donnée n'est active");
			_transaction.Commit();
			// A new transaction is begun straight after the commit, so one is always open while
			// connected.
			_transaction = _connexion.BeginTransaction();
		}

		public override void TransactionRollback()
		{
			// A rollback without a connection returns silently, whereas a commit throws.
			if (!BaseEstConnectee())
				return;
			_transaction.Rollback();
			_transaction = _connexion.BeginTransaction();
		}
		#endregion

		#region Temps
		public override void SynchroniserHeure()
		{
			// NOW() returns one row with the server time; false keeps the call out of the commit
			// path.
			var resultat = Executer(RequeteSelect("SELECT NOW()"), false);
			DateHeure.FixerDateHeure((DateTime)resultat.Enregistrements[0].valeurs[0], true, true);
		}
		#endregion
	}
}
