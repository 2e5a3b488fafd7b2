/*
 * Collectionnable without a server: CSV written and read back (CsvParseur, VersCsv/DepuisCsv of one
 * object, of a list, of a DbEnreg and of a string array), values of a base record set and read
 * back as a DbEnreg, Equals and GetHashCode, Clone and the XML export.
 */
using System;
using System.IO;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using Ortho.Metier;
using Welteria.Tools;
using Welteria.Tools.Db.Collection;
using Welteria.Tools.Db.Generique;
using Xunit;

namespace Ortho.Tests.Db
{
	/// <summary>
	/// Runs without any database connection, since every case builds its values in memory, so it
	/// joins no Bases collection and needs no fixture.
	/// </summary>
	public class CollectionTests
	{
		/// <summary>
		/// Shared sample with a null IdMachine, an email holding a space, and a text with quotes, a
		/// comma and a CRLF, so CSV quoting, quote doubling and line breaks inside a field are all
		/// exercised.
		/// </summary>
		static Commentaire NouveauCommentaire() => new Commentaire
		{
			Id = 12, IdMachine = null, Email = "a b@c.fr", Texte = "Il a dit \"bravo\", puis\r\nau revoir", DhEnvoi = new DateTime(2024, 2, 3, 4, 5, 6)
		};

		/// <summary>A collectible whose properties have no column, but for a date that the base may give as a Date</summary>
		public class Releve : Collectionnable
		{
			public override int Id { get; set; }
			public int? Valeur { get; set; }
			public short Rang { get; set; }
			public bool Lu { get; set; }
			/// <summary>
			/// Only Jour carries a Column attribute, typed TIMESTAMP;
			/// Collectionnable_DepuisEtVersLaBase feeds it a Date value and expects a DateTime back
			/// in this nullable property.
			/// </summary>
			[Column(Name = "JOUR", DbType = "TIMESTAMP")] public DateTime? Jour { get; set; }
		}

		[Fact]
		public void CsvParseur_ChampsEncadres()
		{
			var parseur = new CsvParseur();
			// Row one is a quoted field with doubled quotes, a comma and a CRLF inside; row two is
			// two empty fields. Header names come back upper-cased, so nom becomes NOM.
			parseur.Parser("nom,texte\r\nabc,\"a \"\"b\"\", c\r\nd\"\r\n,\r\n");
			Assert.Equal(new[] { "NOM", "TEXTE" }, parseur.Cles);
			Assert.Equal(new[] { "abc", "a \"b\", c\r\nd" }, parseur.Donnees(0));
			Assert.Equal(new[] { "", "" }, parseur.Donnees(1));
			// LF line ends, and a header alone ending with CRLF
			parseur.Parser("nom,texte\nabc,d\n");
			Assert.Equal(new[] { "abc", "d" }, Assert.Single(parseur.Enregs));
			parseur.Parser("nom,texte\r\n");
			Assert.Empty(parseur.Enregs);
			// A row with more fields than the header, and a quote inside an unquoted field, are
			// both expected to throw.
			Assert.ThrowsAny<Exception>(() => parseur.Parser("a,b\r\n1,2,3\r\n"));
			Assert.ThrowsAny<Exception>(() => parseur.Parser("a,b\r\n1,x\"y\r\n"));
		}

		[Fact]
		public void TableauChaine_VersCsvPuisDepuisCsv()
		{
			var chaines = new[] { "Été", " a, b ", "c\"d" };
			// With the default call, " a, b " comes back as "a, b"; passing false brings the array
			// back unchanged, outer spaces included.
			Assert.Equal(new[] { "Été", "a, b", "c\"d" }, CsvParseur.CsvVersTableauChaine(CsvParseur.TableauChaineVersCsv(chaines)));
			Assert.Equal(chaines, CsvParseur.CsvVersTableauChaine(CsvParseur.TableauChaineVersCsv(chaines, false)));
		}

		[Fact]
		public void Collectionnable_VersCsvPuisDepuisCsv()
		{
			var commentaire = NouveauCommentaire();
			var csv = commentaire.VersCsv();
			// The null IdMachine is written as an empty field right after 12, not as a word.
			Assert.StartsWith("ID,IDMACHINE,EMAIL,TEXTE,DHENVOI\r\n12,,", csv);
			Assert.Equal(commentaire, new Commentaire().DepuisCsv(csv));
			// Given a column list, only those columns are written, and the text is wrapped in
			// quotes with each inner quote doubled.
			Assert.StartsWith("EMAIL,TEXTE\r\na b@c.fr,\"Il a dit \"\"bravo", commentaire.VersCsv(new[] { "EMAIL", "TEXTE" }));
		}

		[Fact]
		public void Collectionnables_VersCsvPuisDepuisCsv()
		{
			var machines = new Machines { new Machine { Id = 1, NumSerieDisque = 7, Processeurs = "a,b", DhAcces = new DateTime(2020, 1, 2) }, new Machine { Id = 2, NbJoueurs = 3 } };
			var relues = new Machines();
			relues.DepuisCsv(machines.VersCsv());
			// Assert.Equal compares the two collections item by item, so fields left unset on the
			// second machine must read back equal as well.
			Assert.Equal(machines, relues);
		}

		[Fact]
		public void DbEnreg_VersCsvPuisDepuisCsv()
		{
			// CACHE_ is the one key expected to be absent after the round trip, hence its removal
			// before comparing; the pairs are sorted by key, since key order is not what is
			// checked.
			var enreg = new DbEnreg { ["NOMCH"] = "a, \"b\"", ["PARENTID"] = null, ["ESSID"] = 4, ["ACTIFBO"] = true, ["MONTANTDC"] = 2.5m, ["NAISSANCEDT"] = "2015-06-01", ["CACHE_"] = 1 };
			var relu = new DbEnreg();
			relu.DepuisCsv(enreg.VersCsv());
			enreg.Remove("CACHE_");
			Assert.Equal(enreg.OrderBy(p => p.Key), relu.OrderBy(p => p.Key));
		}

		[Fact]
		public void Collectionnable_DepuisEtVersLaBase()
		{
			var releve = new Releve { Valeur = 3, Rang = 2, Lu = true };
			var champs = new[] { "VALEUR", "RANG", "JOUR" }.Select(nom => new DbChamp(nom, typeof(object), "")).ToArray();
			// DBNull goes into the nullable int as null and into the short as 0, while the Date
			// value lands in the DateTime? property.
			releve.DepuisDbEnregistrement(champs, new DbEnregistrement(3) { valeurs = new object[] { DBNull.Value, DBNull.Value, new Date(2024, 5, 6) } });
			Assert.Null(releve.Valeur);
			Assert.Equal(0, releve.Rang);
			Assert.Equal(new DateTime(2024, 5, 6), releve.Jour);
			Assert.True((bool)releve.VersDbEnreg()["LU"]);
			// The delta against a fresh Releve still holds LU, because true differs from the
			// default false.
			Assert.True((bool)releve.VersDbEnregDelta(new Releve(), false)["LU"]);
		}

		[Fact]
		public void Collectionnable_EqualsEtClone()
		{
			var commentaire = NouveauCommentaire();
			var clone = (Commentaire)commentaire.Clone();
			Assert.NotSame(commentaire, clone);
			Assert.Equal(commentaire, clone);
			Assert.Equal(commentaire.GetHashCode(), clone.GetHashCode());
			clone.Texte = "autre";
			// The clone is a separate object: changing its text changes equality but leaves the
			// original's text as it was.
			Assert.NotEqual(commentaire, clone);
			Assert.StartsWith("Il a dit", commentaire.Texte);
			clone = (Commentaire)commentaire.Clone();
			clone.IdMachine = 0;
			// An IdMachine of 0 and a null IdMachine count as different values.
			Assert.NotEqual(commentaire, clone);
			Assert.NotEqual<object>(commentaire, new Machine { Id = 12 });
			Assert.NotEqual(new Commentaire(), new Commentaire());
		}

		[Fact]
		public void Collectionnable_VersXml()
		{
			var ecrivain = new StringWriter();
			new XmlSerializer(typeof(Commentaire)).Serialize(ecrivain, NouveauCommentaire());
			var racine = XDocument.Parse(ecrivain.ToString()).Root;
			// Element names are the upper-case column names, in this order, not the property
			// names.
			Assert.Equal(new[] { "ID", "IDMACHINE", "EMAIL", "TEXTE", "DHENVOI" }, racine.Elements().Select(e => e.Name.LocalName));
			Assert.Equal("a b@c.fr", racine.Element("EMAIL").Value);
			Assert.Equal("12", racine.Element("ID").Value);
		}
	}
}
