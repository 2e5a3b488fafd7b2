/*
 * Metier's Machine and Commentaire, mapped with [Table]/[Column], kept in both databases through
 * DbEnregistrable and through a BaseDao; Firebird's SQL rewrites and its schema export.
 */
using System;
using System.Linq;
using Ortho.Metier;
using Welteria.Tools.Db.Collection;
using Welteria.Tools.Db.Driver.Firebird;
using Xunit;

namespace Ortho.Tests.Db
{
	/// <summary>
	/// Shares the Bases fixture, so MACHINE and COMMENTAIRE exist, along with their generators on
	/// Firebird.
	/// </summary>
	[Collection("Bases")]
	public class EnregistrablesTests
	{
		/// <summary>
		/// Every column is filled, so each equality check after a read covers all of them, both
		/// date-times included.
		/// </summary>
		static Machine NouvelleMachine(int numSerie) => new Machine
		{
			NumSerieDisque = numSerie, Processeurs = "x86, 4 à 3 GHz", CartesGraphiques = "VGA", VersionOs = "Debian 12", VersionFramework = "4.8",
			VersionLogiciel = "2.1", NbJoueurs = 3, NbParties = 12, DureeAcces = 60, NbConnexions = 5, NbDeconnexion = 4,
			DhAcces = new DateTime(2024, 5, 6, 7, 8, 9), DhCreation = new DateTime(2023, 1, 2, 3, 4, 5), IpV4 = 2130706433, IpNbIdentique = 1
		};

		[Theory, InlineData("mysql"), InlineData("firebird")]
		public void Machine_InsereeLueModifieeSupprimee(string driver)
		{
			var db = Bases.Ouvrir(driver);
			var machine = NouvelleMachine(1234);
			db.InsertEnregistrable(machine);
			// After the insert, the machine carries the id given by the base, not a provisional
			// one.
			Assert.False(machine.AvecIdProvisoire());
			Assert.Equal(machine, db.SelectEnregistrable<Machine>(machine.Id));

			machine.NbParties = 13;
			machine.VersionOs = "Debian 13";
			db.UpdateEnregistrable(machine);
			var autre = NouvelleMachine(1234);
			db.InsertEnregistrable(autre);
			// Both rows share NUMSERIEDISQUE 1234. Ordering by ID is expected to return them in
			// insertion order, and the first must show NbParties 13 and Debian 13 from the update.
			var machines = db.SelectEnregistrablesWhereOrderBy<Machines, Machine>("NUMSERIEDISQUE=?", "ID", new object[] { 1234 });
			Assert.Equal(new[] { machine, autre }, machines);

			db.DeleteEnregistrable(machine);
			db.DeleteEnregistrable<Machine>(autre.Id);
			Assert.Empty(db.SelectEnregistrablesWhere<Machines, Machine>("NUMSERIEDISQUE=?", new object[] { 1234 }));
			// Reading a deleted id throws rather than returning null.
			Assert.ThrowsAny<Exception>(() => db.SelectEnregistrable<Machine>(machine.Id));
			db.BaseDeconnecter();
		}

		[Theory, InlineData("mysql"), InlineData("firebird")]
		public void Commentaire_AvecSonIdEtIdMachineNulle(string driver)
		{
			var db = Bases.Ouvrir(driver);
			var commentaire = new Commentaire { Id = 500, IdMachine = null, Email = "a@b.fr", Texte = "Très bien !", DhEnvoi = new DateTime(2024, 1, 2, 3, 4, 5) };
			// The given id 500 is kept rather than drawn from a generator or from AUTO_INCREMENT.
			db.InsertEnregistrableAvecId(commentaire);
			Assert.Equal(500, commentaire.Id);
			var lu = db.SelectEnregistrable<Commentaire>(500);
			Assert.Equal(commentaire, lu);
			Assert.Null(lu.IdMachine);

			commentaire.IdMachine = 42;
			db.UpdateEnregistrable(commentaire);
			Assert.Equal(42, db.SelectEnregistrable<Commentaire>(500).IdMachine);
			commentaire.IdMachine = null;
			// Setting IdMachine back to null must write NULL, not leave 42 in place.
			db.UpdateEnregistrable(commentaire);
			Assert.Null(db.SelectEnregistrable<Commentaire>(500).IdMachine);
			db.DeleteEnregistrablesWhere<Commentaire>("ID=?", new object[] { 500 });
			Assert.ThrowsAny<Exception>(() => db.SelectEnregistrable<Commentaire>(500));
			db.BaseDeconnecter();
		}

		[Theory, InlineData("mysql"), InlineData("firebird")]
		public void BaseDao_SousClasse(string driver)
		{
			var db = Bases.Ouvrir(driver);
			var dao = new DaoEssai(db);
			var commentaire = new Commentaire { Email = "dao@b.fr", Texte = "par le DAO", DhEnvoi = new DateTime(2024, 3, 4, 5, 6, 7) };
			dao.InsererEnregistrable(commentaire, true);
			Assert.Equal("par le DAO", dao.LireEnregistrable<Commentaire>(commentaire.Id).Texte);

			// Run without a commit, so the rollback right after brings the first text back.
			dao.ExecuterSql("UPDATE COMMENTAIRE SET TEXTE=? WHERE ID=?", new object[] { "annulé", commentaire.Id }, false);
			dao.TransactionRollback();
			Assert.Equal("par le DAO", dao.LireEnregistrable<Commentaire>(commentaire.Id).Texte);

			dao.ExecuterSql("INSERT INTO COMMENTAIRE (ID, EMAIL, TEXTE) VALUES (?, ?, ?)", new object[] { 900, "dao@b.fr", "brut" }, true);
			var lus = dao.LireEnregistrablesWhere<Enregistrables<Commentaire>, Commentaire>("EMAIL=?", new object[] { "dao@b.fr" });
			// Sorting on Id == 900 puts false first, so the DAO-made comment comes before the raw
			// one whatever ids they got.
			Assert.Equal(new[] { "par le DAO", "brut" }, lus.OrderBy(c => c.Id == 900).Select(c => c.Texte));

			dao.SupprimerEnregistrable(commentaire, true);
			dao.SupprimerEnregistrable<Commentaire>(900, true);
			// Reading with raw SQL and SELECT * confirms that both rows are gone.
			Assert.Empty(dao.LireEnregistrablesSql<Enregistrables<Commentaire>, Commentaire>("SELECT * FROM COMMENTAIRE WHERE EMAIL=?", new object[] { "dao@b.fr" }));
			db.BaseDeconnecter();
		}

		[Fact]
		public void Firebird_ReecrituresSql()
		{
			// No connection is opened: ConvertirSql only rewrites the request's text.
			var db = new DbFirebird();
			var select = db.RequeteSelect("SELECT * FROM MACHINE ORDER BY ID LIMIT 10,5");
			DbFirebird.ConvertirSql(select);
			// LIMIT 10,5, offset then count, becomes FIRST 5 SKIP 10, placed right after SELECT.
			Assert.Equal("SELECT FIRST 5 SKIP 10 * FROM MACHINE ORDER BY ID", select.Sql);

			var insert = db.RequeteInsert(new Commentaire { Email = "e", Texte = "t" });
			DbFirebird.ConvertirSql(insert);
			// The id column takes GEN_ID(COMID,1), the unset IdMachine becomes a literal NULL, and
			// RETURNING ID brings the new key back.
			Assert.Equal("INSERT INTO COMMENTAIRE (ID,IDMACHINE,EMAIL,TEXTE,DHENVOI) VALUES (GEN_ID(COMID,1),NULL,?,?,?) RETURNING ID", insert.Sql);

			// Left as given: an INSERT with its id, and SQL that the library did not build
			var avecId = db.RequeteInsertAvecId(new Commentaire { Id = 7, Email = "e", Texte = "t" });
			var sqlAvecId = avecId.Sql;
			DbFirebird.ConvertirSql(avecId);
			Assert.Equal(sqlAvecId, avecId.Sql);
			var brut = db.RequeteSql("INSERT INTO ESSAI (NOMCH) VALUES (?)");
			DbFirebird.ConvertirSql(brut);
			Assert.Equal("INSERT INTO ESSAI (NOMCH) VALUES (?)", brut.Sql);
		}

		[Fact]
		public void Firebird_ExportDuSchema()
		{
			// Cast to DbFirebird, since BaseObtenirSchema and the schema type belong to that
			// driver.
			var db = (DbFirebird)Bases.Ouvrir("firebird");
			var schema = db.BaseObtenirSchema();
			db.BaseDeconnecter();
			// The schema is keyed by collection name; the rows of Tables carry TABLE_NAME.
			Assert.Contains("MACHINE", schema["Tables"].Rows.Cast<System.Data.DataRow>().Select(r => (string)r["TABLE_NAME"]));
			Assert.Contains("COMMENTAIRE", schema.VersXml());

			var relu = DbFirebird.DbFirebirdSchema.Deserialiser(schema.Serialiser());
			// Serialised and read back, the schema keeps the same collection names and the same
			// number of tables.
			Assert.Equal(schema.Keys, relu.Keys);
			Assert.Equal(schema["Tables"].Rows.Count, relu["Tables"].Rows.Count);
		}
	}
}
