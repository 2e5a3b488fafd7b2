/*
 * Firebird version of the execution step: the constructor rewrites the request's SQL through
 * DbFirebird.ConvertirSql, builds an FbCommand on the shared connection and transaction, and adds
 * the request's parameters. Rows are copied into DbEnregistrement arrays, with BLOB columns left
 * null unless the request asks for them. Inserts rely on the RETURNING clause added by the
 * conversion and read the new id as a scalar.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Welteria.Tools.Db.Generique;
using FirebirdSql.Data.FirebirdClient;

namespace Welteria.Tools.Db.Driver.Firebird
{
	class DbFirebirdExecution : DbGeneriqueExecution
	{
		public DbFirebirdExecution(FbConnection connexion, FbTransaction transaction, DbRequete requete)
		{
			Requete = requete;
			// This changes requete.Sql itself, so the caller's request holds the converted text
			// afterwards.
			DbFirebird.ConvertirSql(Requete);
			Commande = new FbCommand(requete.Sql, connexion, transaction);
			int nb = 0;
			Commande.Prepare();
			foreach (var param in Requete.Params)
			{
				nb++;
				// Names are built as "P", the 1-based position, then param.Name; for example the
				// second parameter named X becomes "P2X".
				Commande.Parameters.Add(new FbParameter("P" + nb + param.Name , param.Valeur));
			};
		}

		protected override void RecupererEnregs(DbDataReader dataReader)
		{
			var fbReader = dataReader as FbDataReader;
			var listeEnreg = new List<DbEnregistrement>();
			DbEnregistrement enreg;
			var avecBlob = Requete.AvecBlob;
			while (fbReader.Read())
			{
				enreg = new DbEnregistrement(Resultat.NbChamps);
				// With blobs wanted, every column is read in one GetValues call; otherwise each
				// column is read separately so that BLOB columns can be skipped.
				if (avecBlob)
				{
					dataReader.GetValues(enreg.valeurs);
				}
				else
				{
					for (int i = 0; i < Resultat.NbChamps; i++)
					{
						var champ = Resultat.Champs[i];
						// NomType comes from GetDataTypeName in RecupererChamps, so any column
						// whose type name starts with BLOB is set to null rather than read.
						if (!avecBlob && champ.NomType.CommencePar("BLOB"))
							enreg.valeurs[i] = null;
						else
							enreg.valeurs[i] = fbReader.GetValue(i);
					}
				}
				listeEnreg.Add(enreg);
			}
			Resultat.NbEnregistrements = listeEnreg.Count;
			Resultat.Enregistrements = listeEnreg.ToArray();
		}

		protected override void ExecuterInsert()
		{
			var fbCommand = Commande as FbCommand;
			try
			{
				// The value is the id returned by the RETURNING clause added in ConvertirSql, and
				// Convert.ToInt64 turns a null result into 0.
				Resultat.InsertId = Convert.ToInt64(fbCommand.ExecuteScalar());
				Resultat.NbEnregistrements = 1;
				if (this.Requete.Type == DbRequeteType.INSERT)
					this.RecupererInsertId();
			}
			catch (Exception ex)
			{
				throw new DbToolsException("Erreur lors de l'exécution de la requête non SELECT", ex);
			}
			finally
			{
				Resultat.TicksSansFetch = DateHeure.MaintenantPrecisement.Ticks - this.TempsDepart;
				Resultat.TicksAvecFetch = Resultat.TicksSansFetch;
			}
		}

		/// <summary>
		/// Left empty because ExecuterInsert already takes the id from ExecuteScalar.
		/// </summary>
		protected override void RecupererInsertId()
		{
		}
	}
}
