/*
 * Test databases of WelteriaToolsDb: the MariaDB and Firebird servers that .ci/bases.sh starts on
 * this machine. Settings default to localhost and may be overridden by environment variables.
 * The collection creates, once, one database per driver holding the tables the tests use.
 */
using System;
using System.IO;
using Welteria.Tools.Db.Driver.Firebird;
using Welteria.Tools.Db.Driver.Mysql;
using Welteria.Tools.Db.Generique;
using Xunit;

namespace Ortho.Tests.Db
{
	public static class Bases
	{
		static string Env(string nom, string defaut) => Environment.GetEnvironmentVariable(nom) ?? defaut;

		public static readonly string MysqlHote = Env("ORTHO_MYSQL_HOTE", "localhost");
		public static readonly string MysqlLogin = Env("ORTHO_MYSQL_LOGIN", "ortho");
		public static readonly string MysqlMdp = Env("ORTHO_MYSQL_MDP", "ortho");
		public static readonly string FbHote = Env("ORTHO_FB_HOTE", "localhost");
		public static readonly string FbLogin = Env("ORTHO_FB_LOGIN", "SYSDBA");
		public static readonly string FbMdp = Env("ORTHO_FB_MDP", "masterkey");
		/// <summary>Folder of the Firebird files, as the server sees it (this machine by default)</summary>
		public static readonly string FbRep = Env("ORTHO_FB_REP", Path.GetTempPath());
		public const string NomBase = "ortho_tests";

		public static bool EstMysql(string driver) => driver == "mysql";
		public static string Hote(string driver) => EstMysql(driver) ? MysqlHote : FbHote;
		public static string Base(string driver, string nom = NomBase) => EstMysql(driver) ? nom : Path.Combine(FbRep, nom + ".fdb");

		public static DbEnregistrable Nouveau(string driver) => EstMysql(driver) ? (DbEnregistrable)new DbMysql() : new DbFirebird();

		static string Login(string driver) => EstMysql(driver) ? MysqlLogin : FbLogin;
		static string Mdp(string driver) => EstMysql(driver) ? MysqlMdp : FbMdp;

		public static DbEnregistrable Creer(string driver, string nom, bool overwrite = true)
		{
			if (!EstMysql(driver)) DbFirebird.ViderPool();
			var db = Nouveau(driver);
			db.BaseCreer(Hote(driver), Base(driver, nom), Login(driver), Mdp(driver), overwrite);
			return db;
		}

		public static DbEnregistrable Ouvrir(string driver, string nom = NomBase)
		{
			var db = Nouveau(driver);
			db.BaseConnecter(Hote(driver), Base(driver, nom), Login(driver), Mdp(driver));
			return db;
		}

		/// <summary>Runs a DDL/SQL text written for both: {AUTO} is MySQL's AUTO_INCREMENT, {DH} the date-time type</summary>
		public static void Sql(DbEnregistrable db, string sql, params object[] parametres)
		{
			var mysql = db is DbMysql;
			sql = sql.Replace("{AUTO}", mysql ? " AUTO_INCREMENT" : "").Replace("{DH}", mysql ? "DATETIME" : "TIMESTAMP");
			db.Executer(db.RequeteSql(sql).AjouterParamObjectArray(parametres), true);
		}

		public static int Compter(DbEnregistrable db, string where, params object[] parametres)
		{
			var resultat = db.Executer(db.RequeteSelect("SELECT COUNT(*) FROM ESSAI WHERE " + where).AjouterParamObjectArray(parametres), false);
			return Convert.ToInt32(resultat.Enregistrements[0].valeurs[0]);
		}
	}

	public class BasesFixture
	{
		public BasesFixture()
		{
			foreach (var driver in new[] { "mysql", "firebird" })
			{
				Bases.Creer(driver, Bases.NomBase);
				var db = Bases.Ouvrir(driver);
				Bases.Sql(db, "CREATE TABLE MACHINE (ID INTEGER NOT NULL{AUTO} PRIMARY KEY, NUMSERIEDISQUE INTEGER, PROCESSEURS VARCHAR(100), CARTESGRAPHIQUES VARCHAR(100),"
					+ " VERSIONOS VARCHAR(100), VERSIONFRAMEWORK VARCHAR(100), VERSIONLOGICIEL VARCHAR(100), NBJOUEURS INTEGER, NBPARTIES INTEGER, DUREEACCES INTEGER,"
					+ " NBCONNEXIONS INTEGER, NBDECONNEXIONS INTEGER, DHACCES {DH}, DHCREATION {DH}, IPV4 INTEGER, IPNBIDENTIQUE INTEGER)");
				Bases.Sql(db, "CREATE TABLE COMMENTAIRE (ID INTEGER NOT NULL{AUTO} PRIMARY KEY, IDMACHINE INTEGER, EMAIL VARCHAR(100), TEXTE VARCHAR(1000), DHENVOI {DH})");
				Bases.Sql(db, "CREATE TABLE ESSAI (ESSID INTEGER NOT NULL{AUTO} PRIMARY KEY, NOMCH VARCHAR(50), NAISSANCEDT DATE, ACTIFBO BOOLEAN, MONTANTDC DECIMAL(10,2), PARENTID INTEGER)");
				Bases.Sql(db, "CREATE TABLE ESSAIL (ESSID BIGINT NOT NULL{AUTO} PRIMARY KEY, NOMCH VARCHAR(50), NOTEBB BLOB)");
				if (!Bases.EstMysql(driver))
				{
					// Firebird: ids from generators, as the library's INSERT does; raw INSERTs on ESSAI take theirs by trigger
					foreach (var generateur in new[] { "MACID", "COMID", "ESSID" })
						Bases.Sql(db, "CREATE GENERATOR " + generateur);
					Bases.Sql(db, "CREATE TRIGGER ESSAI_ID FOR ESSAI BEFORE INSERT AS BEGIN IF (NEW.ESSID IS NULL) THEN NEW.ESSID = GEN_ID(ESSID, 1); END");
				}
				db.BaseDeconnecter();
			}
		}
	}

	// Alone: one test there fixes the clock of DateHeure for a moment
	[CollectionDefinition("Bases", DisableParallelization = true)]
	public class BasesCollection : ICollectionFixture<BasesFixture> { }

	/// <summary>The DAO of the tests: BaseDao leaves its driver to the subclass</summary>
	public class DaoEssai : BaseDao
	{
		public DaoEssai(DbEnregistrable db) { _db = db; }
	}
}
