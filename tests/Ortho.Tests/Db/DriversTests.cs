/*
 * Both drivers against their servers: a database opened, created, tested and closed; SQL with ?
 * parameters; transactions; the server clock; LIMIT read the same way by both; INSERT and UPDATE
 * built from a DbEnreg or a DbEnregistrement; a query result to CSV and back.
 */
using System;
using System.Linq;
using System.Threading;
using Welteria.Tools;
using Welteria.Tools.Db.Generique;
using Xunit;

namespace Ortho.Tests.Db
{
	/// <summary>
	/// Joins the Bases collection, so the fixture has already created ortho_tests and its tables on
	/// both servers, and this class does not run in parallel with other collections.
	/// </summary>
	[Collection("Bases")]
	public class DriversTests
	{
		[Theory, InlineData("mysql"), InlineData("firebird")]
		public void Base_CreeeTesteeOuverteFermee(string driver)
		{
			// A base apart from the shared one, because this test drops it and creates it again.
			const string nom = "ortho_tests_b";
			var db = Bases.Creer(driver, nom);
			Assert.True(db.BaseTester(Bases.Hote(driver), Bases.Base(driver, nom)));
			// For a base that does not exist, BaseTester is expected to answer false rather than
			// throw.
			Assert.False(db.BaseTester(Bases.Hote(driver), Bases.Base(driver, "ortho_tests_absente")));
			db = Bases.Ouvrir(driver, nom);
			Assert.True(db.BaseEstConnectee());
			Bases.Sql(db, "CREATE TABLE T (A INTEGER)");
			db.BaseDeconnecter();
			Assert.False(db.BaseEstConnectee());

			// An existing base is kept unless overwritten; overwritten, it comes back empty
			Assert.ThrowsAny<Exception>(() => Bases.Creer(driver, nom, false));
			// Created again with overwrite on, so table T made above must be gone and the SELECT
			// below throws.
			Bases.Creer(driver, nom);
			db = Bases.Ouvrir(driver, nom);
			Assert.ThrowsAny<Exception>(() => db.Executer(db.RequeteSql("SELECT A FROM T"), false));
			db.BaseDeconnecter();
			// Connecting to a missing base raises the library's own DbToolsException.
			Assert.Throws<DbToolsException>(() => Bases.Ouvrir(driver, "ortho_tests_absente"));
		}

		[Theory, InlineData("mysql"), InlineData("firebird")]
		public void Sql_ParametresPointInterrogation(string driver)
		{
			var db = Bases.Ouvrir(driver);
			// Values are bound by position: a string holding a quote, a DateTime, a bool and a
			// decimal. Each must read back with the same .NET type and value.
			Bases.Sql(db, "INSERT INTO ESSAI (NOMCH, NAISSANCEDT, ACTIFBO, MONTANTDC) VALUES (?, ?, ?, ?)", "l'été", new DateTime(2010, 2, 3), true, 4.25m);
			var resultat = db.Executer(db.RequeteSelect("SELECT NOMCH, NAISSANCEDT, ACTIFBO, MONTANTDC FROM ESSAI WHERE NOMCH=? AND MONTANTDC=?")
				.AjouterParamString("l'été").AjouterParamDecimal(4.25m), false);
			Assert.Equal(1, resultat.NbEnregistrements);
			// NAISSANCEDT is a DATE column, and ACTIFBO must come back as a bool on both servers,
			// not as a number.
			Assert.Equal(new object[] { "l'été", new DateTime(2010, 2, 3), true, 4.25m }, resultat.Enregistrements[0].valeurs);
			// ?? puts its parameter's value in the SQL text itself
			resultat = db.Executer(db.RequeteSelect("SELECT NOMCH FROM ?? WHERE NOMCH=?").AjouterParamString("ESSAI").AjouterParamString("l'été"), false);
			Assert.Equal(1, resultat.NbEnregistrements);
			db.BaseDeconnecter();
		}

		[Fact]
		public void Mysql_DateZeroLueCommeDateMinimale()
		{
			var db = Bases.Ouvrir("mysql");
			Bases.Sql(db, "INSERT INTO ESSAI (NOMCH, NAISSANCEDT) VALUES (?, ?)", "date-zéro", "0000-00-00");
			var resultat = db.Executer(db.RequeteSelect("SELECT NAISSANCEDT FROM ESSAI WHERE NOMCH=?").AjouterParamString("date-zéro"), false);
			// The zero date, bound as a string, is expected to read back as DateTime.MinValue
			// rather than fail.
			Assert.Equal(DateTime.MinValue, resultat.Enregistrements[0].valeurs[0]);
			db.BaseDeconnecter();
		}

		[Theory, InlineData("mysql"), InlineData("firebird")]
		public void Transactions_ValideesEtAnnulees(string driver)
		{
			var db = Bases.Ouvrir(driver);
			// With false, the statement is not committed, so the row is visible on this connection
			// only until a rollback.
			Action<string> inserer = nom => db.Executer(db.RequeteSql("INSERT INTO ESSAI (NOMCH) VALUES (?)").AjouterParamString(nom), false);
			inserer("tr-annulee");
			Assert.Equal(1, Bases.Compter(db, "NOMCH=?", "tr-annulee"));
			db.TransactionRollback();
			// The rollback undoes the uncommitted insert, so the count falls from 1 to 0.
			Assert.Equal(0, Bases.Compter(db, "NOMCH=?", "tr-annulee"));

			inserer("tr-validee");
			db.TransactionCommit();
			// A failed statement with commit undoes what was left open before it
			inserer("tr-echec");
			Assert.ThrowsAny<Exception>(() => db.Executer(db.RequeteSql("INSERT INTO ABSENTE (A) VALUES (1)"), true));
			db.BaseDeconnecter();

			// A fresh connection sees only committed rows: tr-validee once and tr-echec not at
			// all.
			var autre = Bases.Ouvrir(driver);
			Assert.Equal(1, Bases.Compter(autre, "NOMCH=?", "tr-validee"));
			Assert.Equal(0, Bases.Compter(autre, "NOMCH=?", "tr-echec"));
			autre.BaseDeconnecter();
		}

		[Theory, InlineData("mysql"), InlineData("firebird")]
		public void Heure_SynchroniseeSurLeServeur(string driver)
		{
			var db = Bases.Ouvrir(driver);
			try
			{
				// After SynchroniserHeure, the test expects DateHeure to stand still, giving the
				// same MaintenantPrecisement value 20 ms later.
				db.SynchroniserHeure();
				var heure = DateHeure.MaintenantPrecisement;
				Thread.Sleep(20);
				Assert.Equal(heure, DateHeure.MaintenantPrecisement);
				// The server and local clocks must agree within a minute either way; by default
				// both servers run on this machine.
				Assert.InRange((heure - DateTime.Now).TotalMinutes, -1, 1);
			}
			finally
			{
				// Puts DateHeure back on local time in finally, so a failed assertion does not
				// leave a frozen clock for the following tests.
				DateHeure.FixerDateHeure(DateTime.Now, false, false);
				db.BaseDeconnecter();
			}
		}

		[Theory, InlineData("mysql"), InlineData("firebird")]
		public void Limit_MemesLignesSurLesDeuxBases(string driver)
		{
			var db = Bases.Ouvrir(driver);
			foreach (var nom in new[] { "lim1", "lim2", "lim3", "lim4" })
				Bases.Sql(db, "INSERT INTO ESSAI (NOMCH) VALUES (?)", nom);
			// LIMIT is written the MySQL way on both drivers, so the Firebird driver has to read
			// "n" and "offset,n" the same way.
			Func<string, string> lire = limit => string.Join(",", db.Executer(db.RequeteSelect("SELECT NOMCH FROM ESSAI WHERE NOMCH LIKE ? ORDER BY NOMCH LIMIT " + limit)
				.AjouterParamString("lim%"), false).Enregistrements.Select(e => (string)e.valeurs[0]));
			Assert.Equal("lim1,lim2", lire("2"));
			Assert.Equal("lim1,lim2", lire("0,2"));
			// LIMIT 2 and LIMIT 0,2 give the first two names. LIMIT 2,2 skips two and takes two,
			// so the offset comes first.
			Assert.Equal("lim3,lim4", lire("2,2"));
			db.BaseDeconnecter();
		}

		[Theory, InlineData("mysql"), InlineData("firebird")]
		public void DbEnregistrement_RecopieParInsert(string driver)
		{
			var db = Bases.Ouvrir(driver);
			Bases.Sql(db, "INSERT INTO ESSAI (NOMCH, MONTANTDC) VALUES (?, ?)", "source", 3.5m);
			var lu = db.Executer(db.RequeteSelect("SELECT NOMCH, PARENTID, MONTANTDC FROM ESSAI WHERE NOMCH=?").AjouterParamString("source"), false);
			// Only the name is changed in the row read back. The SELECT's field list, which has no
			// ESSID, drives the INSERT columns.
			lu.Enregistrements[0].valeurs[0] = "copie";
			// With no ESSID in the fields, the key is generated by the base and comes back as
			// InsertId, used to read the copy.
			var id = (int)db.Executer(db.RequeteInsert(lu.Enregistrements[0], lu.Champs, "ESSAI", "", "ESSID"), true).InsertId;
			var copie = db.Executer(db.RequeteSelectParId("ESSAI", "ESSID", id), false).DbEnreg(0);
			// The source's NULL PARENTID stays NULL in the copy and reads back as DBNull.Value.
			Assert.Equal(new object[] { "copie", DBNull.Value, 3.5m }, new[] { "NOMCH", "PARENTID", "MONTANTDC" }.Select(c => copie[c]));
			db.BaseDeconnecter();
		}

		[Fact]
		public void DbResultat_VersCsvPuisDepuisCsv()
		{
			// Firebird only. The connection is closed before the CSV round trip, which works on
			// the result held in memory.
			var db = Bases.Ouvrir("firebird");
			Bases.Sql(db, "INSERT INTO ESSAI (NOMCH, NAISSANCEDT, MONTANTDC) VALUES (?, ?, ?)", "x, \"y\"", new DateTime(2015, 6, 1), 1.5m);
			var resultat = db.Executer(db.RequeteSelect("SELECT ESSID, NOMCH, NAISSANCEDT, MONTANTDC FROM ESSAI WHERE NOMCH=?").AjouterParamString("x, \"y\""), false);
			db.BaseDeconnecter();
			var relu = new DbResultat();
			relu.DepuisCsv(resultat.VersCsv());
			Assert.Equal(resultat.Champs.Select(c => c.Nom), relu.Champs.Select(c => c.Nom));
			// Names and values must survive the round trip, including the quoted text with a comma
			// and the DATE and DECIMAL values.
			Assert.Equal(resultat.Enregistrements[0].valeurs, relu.Enregistrements[0].valeurs);
		}

		[Theory, InlineData("mysql"), InlineData("firebird")]
		public void DbEnreg_InsertPuisUpdate(string driver)
		{
			var db = Bases.Ouvrir(driver);
			// NAISSANCEDT is given as a string and PARENTID as 0. NOTEXX, which ESSAI lacks, is
			// expected to be left out of the INSERT rather than make it fail.
			var enreg = new DbEnreg { ["NOMCH"] = "enreg", ["NAISSANCEDT"] = "2015-06-01", ["ACTIFBO"] = true, ["MONTANTDC"] = 12.5m, ["PARENTID"] = 0, ["NOTEXX"] = "ignorée" };
			var resultat = db.Executer(db.RequeteInsert(enreg, "ESSAI", "", "ESSID"), true);
			var id = (int)resultat.InsertId;
			Assert.True(id > 0);
			// An id of 64 bits comes back as well; a row read without its blobs still gives its DbEnreg
			Assert.True(db.Executer(db.RequeteInsert(new DbEnreg { ["NOMCH"] = "long" }, "ESSAIL", "", "ESSID"), true).InsertId > 0);
			Assert.Equal("long", db.Executer(db.RequeteSelect("SELECT NOMCH, NOTEBB FROM ESSAIL", false), false).DbEnreg(0)["NOMCH"]);
			Func<DbEnreg> lire = () => db.Executer(db.RequeteSelectParId("ESSAI", "ESSID", id), false).DbEnreg(0);
			var lu = lire();
			// The PARENTID of 0 reads back as DBNull.Value, so a 0 id is written as NULL.
			Assert.Equal(new object[] { id, "enreg", new DateTime(2015, 6, 1), true, 12.5m, DBNull.Value },
				new[] { "ESSID", "NOMCH", "NAISSANCEDT", "ACTIFBO", "MONTANTDC", "PARENTID" }.Select(c => lu[c]));
			// A name met again takes the next free number
			Assert.Equal(new[] { "NOMCH", "NOMCH1", "NOMCH2" }, db.Executer(db.RequeteSelect("SELECT NOMCH, NOMCH, NOMCH FROM ESSAI"), false).DbEnreg(0).Keys);

			// UPDATE: the id is the WHERE, never a column set; the others are set (0 id = NULL)
			var modif = new DbEnreg { ["ESSID"] = 999, ["NOMCH"] = "modifié", ["PARENTID"] = 7, ["ACTIFBO"] = false };
			// NbEnregistrements gives the number of rows changed, here 1. MONTANTDC is absent from
			// modif and must keep its 12.5.
			Assert.Equal(1, db.Executer(db.RequeteUpdate(modif, "ESSAI", "", "ESSID", id), true).NbEnregistrements);
			lu = lire();
			Assert.Equal(new object[] { id, "modifié", 7, false, 12.5m }, new[] { "ESSID", "NOMCH", "PARENTID", "ACTIFBO", "MONTANTDC" }.Select(c => lu[c]));
			db.BaseDeconnecter();
		}
	}
}
