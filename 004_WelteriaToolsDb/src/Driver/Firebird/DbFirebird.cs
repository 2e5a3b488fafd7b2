/*
 * Firebird driver: opens a connection with a single transaction held for its whole life, runs
 * requests through DbFirebirdExecution and commits or rolls back with the retaining variants so
 * that transaction stays usable. Before execution ConvertirSql rewrites MySQL-style SELECT ...
 * LIMIT into FIRST/SKIP and turns INSERT requests into generator-based statements that return the
 * new id. Connecting needs a closed connection, and executing needs BaseEstConnectee to be true.
 * Schema collections can be read from the connection and saved or restored as bytes or XML.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using Welteria.Tools.Db.Generique;
using FirebirdSql.Data.FirebirdClient;

namespace Welteria.Tools.Db.Driver.Firebird
{
	public class DbFirebird : DbEnregistrable
	{
		private const string FB_DEFAULT_LOGIN       = "SYSDBA";
		private const string FB_DEFAULT_PASSWORD    = "masterkey";
		private const int    FB_PAGE_SIZE           = 4096;

		readonly FbConnection		 _connexion;
		FbTransaction				 _transaction;
		/// <summary>
		/// Static, so the setting applies to every later connection string built by any instance.
		/// </summary>
		public static bool			 AvecPooling		{ get; set; } = true;
		public static bool			 AvecConversionSql	{ get; set; } = true;

		public DbFirebird()
		{
			_connexion = new FbConnection();
		}

		public static void ViderPool()
		{
			FbConnection.ClearAllPools();
		}

		public DataTable GetSchema()
		{
			return _connexion.GetSchema();
		}

		public DataTable GetSchema(string nomCollection)
		{
			return _connexion.GetSchema(nomCollection);
		}

		public DataTable GetSchema(string nomCollection, string[] restrictions)
		{
			return _connexion.GetSchema(nomCollection, restrictions);
		}

		public DbFirebirdSchema BaseObtenirSchema()
		{
			var       schema       = GetSchema();
			var       dbFirebirdSchema = new DbFirebirdSchema();

			// The no-argument GetSchema lists the available metadata collections, and its first
			// column holds each collection's name, which is then fetched in full.
			foreach (DataRow enregistrement in schema.AsEnumerable())
			{
				var nomCollection = (string)enregistrement.ItemArray[0];
				dbFirebirdSchema[nomCollection] = GetSchema(nomCollection);
			}

			return dbFirebirdSchema;
		}

		public class DbFirebirdSchema : Dictionnaire<string, DataTable>
		{
			static public DataContractSerializer ObtenirSerializer()
			{
				var types = new Liste<Type> { typeof(Liste<DataTable>) };
				return new DataContractSerializer(typeof(DbFirebirdSchema), types);
			}

			public byte[] Serialiser()
			{
				using (var stream = new MemoryStream())
				{
					ObtenirSerializer().WriteObject(stream, this);
					stream.Position = 0;
					return stream.ToArray();
				}
			}

			public string VersXml()
			{
				// Fragment conformance lets WriteXml emit content without a single document root.
				var settings =	new XmlWriterSettings
				{
					ConformanceLevel	= ConformanceLevel.Fragment,
					Indent				= true,
					IndentChars			= "\t"
				};
				using (var stream = new MemoryStream())
				{
					using (var writer = XmlWriter.Create(stream, settings))
						WriteXml(writer);

					// The writer has been disposed by this point, so all of its buffered output is
					// in the stream.
					stream.Position = 0;
					return stream.ToArray().ToBinaryString();
				}
			}

			static public DbFirebirdSchema Deserialiser(byte[] octets)
			{
				using (var stream = new MemoryStream(octets))
					return (DbFirebirdSchema)ObtenirSerializer().ReadObject(stream);
			}
		}

		public static void ConvertirSql(DbRequete requete, bool convertirSelect = true, bool convertirInsert = true)
		{
			// AvecConversionSql is a static switch that turns off every rewrite, so requests then
			// reach Firebird unchanged.
			if (!AvecConversionSql)
				return;

			var sql    = requete.Sql;
			// Keywords are looked up on the upper-cased copy, but substrings are taken from the
			// original text so literals keep their case.
			var sqlMaj = sql.ToUpper();

			// 
			// Conversion des instructions SELECT ... LIMIT :
			// -----------------------------------------------
			// 
			if (sqlMaj.Gauche(6) == "SELECT")
			{
				if (!convertirSelect)
					return;
				var posLimit = sqlMaj.IndexOf(" LIMIT ");
				if (posLimit < 0)
					return;
				// Everything after " LIMIT " is taken as the limit, so any text following it is
				// dropped from the rewritten query.
				string limit    = sql.Substring(posLimit + 7);
				string clauseIn;
				// A comma at position 0 is not treated as a pair and falls to the single-count
				// branch.
				if (limit.IndexOf(",") > 0)
				{
					var posDep = limit.Extrait(0, ",").ToInteger();
					var nb     = limit.Extrait(1, ",").ToInteger();
					clauseIn = $"{nb} SKIP {posDep}";
				}
				else
				{
					var nb = limit.ToInteger();
					clauseIn = $"{nb}";
				}
				// Example: "SELECT a FROM t LIMIT 10,20" gives posDep 10 and nb 20, and the
				// rebuilt text is "SELECT FIRST 20 SKIP 10 a FROM t".
				requete.Sql = $"SELECT FIRST {clauseIn}" + sql.Substring(6, posLimit - 6);
			}

			//		
			// Conversion des instructions INSERT VALUES :
			// --------------------------------------------
			// 
			else if (sqlMaj.Gauche(6) == "INSERT")
			{
				if (!convertirInsert)
					return;
				if (requete.Type != DbRequeteType.INSERT)
					return;
				// Si le générateur n'est pas connu, utiliser le nom de l'id
				string nomGenerateurValide = (requete.NomGenerateur == string.Empty)? requete.NomId : requete.NomGenerateur;
				// The whole statement is rebuilt from the request's table, id and field lists,
				// with the original SQL discarded. GEN_ID(...,1) advances the generator, and
				// RETURNING hands the new id back to ExecuterInsert through ExecuteScalar.
				requete.Sql = $"INSERT INTO {requete.NomTable} ({requete.NomId},{requete.ListeNomsChamps}) VALUES (GEN_ID({nomGenerateurValide},1),{requete.ListeValeursChamps}) RETURNING {requete.NomId}";
			}
		}

		#region Redefinition base nétoyé
		public override bool BaseTester(string dataSource, string dataBase)
		{
			// Only the database file's existence is checked, so dataSource is ignored here.
			return Fichier.Existe(dataBase);
		}

		public override void BaseCreer(string dataSource, string dataBase, string login, string password, bool overwrite, string clientLibrary = null)
		{
			// An empty data source selects the embedded server, and an empty login or password
			// falls back to the default credentials.
			var fbCreation = new FbConnectionStringBuilder
			{
				DataSource			= dataSource,
				Database			= dataBase,
				UserID				= (login		== string.Empty)	? FB_DEFAULT_LOGIN		: login,
				Password			= (password		== string.Empty)	? FB_DEFAULT_PASSWORD	: password,
				ServerType			= (dataSource	== string.Empty)	? FbServerType.Embedded	: FbServerType.Default,
				ClientLibrary		= clientLibrary
			};
			FbConnection.CreateDatabase(fbCreation.ToString(), FB_PAGE_SIZE, true, overwrite); //connectionString, pageSize, forcedWrites, overWrite
		}

		public override void BaseConnecter(string dataSource, string dataBase, string login, string password, string charset = "", string clientLibrary = null)
		{
			if (_connexion.State != ConnectionState.Closed)
				throw new DbToolsException("La connexion est déjà ouverte.");

			// The same empty-data-source rule as BaseCreer picks embedded mode, and Iso8859_1 is
			// used when no charset is given.
			var fbConnect = new FbConnectionStringBuilder
			{
				ServerType			= (dataSource == string.Empty) ? FbServerType.Embedded : FbServerType.Default,
				DataSource			= dataSource,
				Database			= dataBase,
				UserID				= login,
				Password			= password,
				Charset				= (charset == string.Empty) ? "Iso8859_1"  : charset,
				IsolationLevel		= IsolationLevel.ReadCommitted,
				PacketSize			= 32767,
				Pooling				= AvecPooling,
				ClientLibrary		= clientLibrary
			};

			_connexion.ConnectionString = fbConnect.ToString();
			try
			{
				_connexion.Open();
			}
			catch (Exception e)
			{
				// Exact type comparisons: a subclass of either exception falls through to the
				// later checks.
				if (e.GetType() == typeof(InvalidOperationException))	throw new DbToolsException("La connexion est déjà ouverte.", e);
				if (e.GetType() == typeof(ArgumentException))			throw new DbToolsException("La chaîne de connexion n'est pas valide.", e);
				// For an embedded database, a missing file is reported with its own exception type
				// so callers can tell it apart from other connection failures.
				if (dataSource == string.Empty && !BaseTester(dataSource, dataBase))
					throw new DbToolsBaseInexistanteException("La base de donnée n'a pas été trouvée.", e);
				throw new DbToolsException("Une erreur est survenue durant la connexion.", e);
			}

			try
			{
				// This one transaction is kept for the whole connection, and every command and
				// commit works on it.
				_transaction = _connexion.BeginTransaction();
			}
			catch (Exception e)
			{
				throw new DbToolsException("Une erreur est survenue lors du début de la transaction.", e);
			}

			// Set only after both the open and the transaction have succeeded.
			_connexionOk = true;
		}

		public override void BaseDeconnecter()
		{
			if (_connexion.State != ConnectionState.Open)
				return;
			// Uncommitted work is discarded before closing.
			TransactionRollback();
			_connexion.Close();
			_connexionOk = false;
		}

		public override DbResultat ExecuterSpecifique(DbRequete requete, bool avecCommit)
		{
			if (!BaseEstConnectee())
				throw new DbToolsException("Aucune connexion à la base de donnée n'est active");
			try
			{
				var resultat = new DbFirebirdExecution(_connexion, _transaction, requete).Executer();
				// Without avecCommit the work stays pending in the open transaction until the
				// caller commits or rolls back.
				if (avecCommit)
					TransactionCommit();
				return resultat;
			}
			catch
			{
				if (avecCommit)
					TransactionRollback();
				throw;
			}
		}

		public override void TransactionCommit()
		{
			// CommitRetaining keeps the transaction context open, so _transaction stays valid for
			// the next command without a new BeginTransaction.
			_transaction.CommitRetaining();
		}

		public override void TransactionRollback()
		{
			_transaction.RollbackRetaining();
		}
		#endregion

		#region Temps
		public override void SynchroniserHeure()
		{
			// RDB$DATABASE has a single row, so the query yields exactly one server timestamp;
			// false leaves the transaction uncommitted.
			var resultat = Executer(RequeteSelect("SELECT CURRENT_TIMESTAMP FROM RDB$DATABASE"), false);
			DateHeure.FixerDateHeure((DateTime)resultat.Enregistrements[0].valeurs[0], true, true);
		}
		#endregion
	}
}
