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

		public DbMysql()
		{
			_connexion = new MySqlConnection();
			_connexionBuilder = new MySqlConnectionStringBuilder();
		}

		#region Gestion de la base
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
			_connexionBuilder.AllowZeroDateTime = true;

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

			_connexionOk = true;
		}

		public override void BaseDeconnecter()
		{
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
		#endregion
	}
}
