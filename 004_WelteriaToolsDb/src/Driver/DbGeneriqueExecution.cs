/*
 * Runs one query through an ADO.NET command and fills a DbResultat with columns, rows, affected
 * count, insert id and timings. Executer is the entry point: it creates a fresh result, records
 * the start ticks, picks the insert, select or other-statement path from Requete.Type and always
 * disposes Commande at the end, so each instance executes only once. Subclasses must set Commande
 * and Requete before Executer is called, and supply row reading, insert execution and insert-id
 * retrieval. Both timings count from the same start, one before and one after fetching.
 */
using System;
using System.Data;
using System.Data.Common;
using Welteria.Tools.Db.Generique;

namespace Welteria.Tools.Db.Driver
{
	internal abstract class DbGeneriqueExecution
	{
		protected abstract void RecupererEnregs(DbDataReader dataReader);
		protected abstract void RecupererInsertId();
		protected abstract void ExecuterInsert();
		protected long TempsDepart
		{
			get { return _tempsDepart; } 
		}

		protected DbCommand			   Commande		{ get; set; }
		protected DbRequete			   Requete 		{ get; set; }
		protected DbResultat		   Resultat		{ get; set; }
		long						   _tempsDepart;

		/// <summary>
		/// Row i of the reader's schema table describes column i, so both are read with the same
		/// index; a DBNull base table name, as for a computed column, becomes an empty string
		/// through Convert.ToString.
		/// </summary>
		protected virtual void RecupererChamps(DbDataReader dataReader)
		{
			Resultat.NbChamps = dataReader.FieldCount;
			Resultat.Champs = new DbChamp[Resultat.NbChamps];
			DataTable schemaTable = dataReader.GetSchemaTable();
			for (int i = 0; i < dataReader.FieldCount; i++)
				Resultat.Champs[i] = new DbChamp(Convert.ToString(schemaTable.Rows[i][SchemaTableColumn.BaseTableName])
													, dataReader.GetName(i)
													, dataReader.GetFieldType(i)
													, dataReader.GetDataTypeName(i));
		}

		protected virtual void ExecuterSelect()
		{
			DbDataReader dataReader;
			try
			{
				dataReader = Commande.ExecuteReader();
			}
			catch (Exception ex)
			{
				throw new DbToolsException("Erreur lors de l'exécution de la requête SELECT", ex);
			}
			finally
			{
				// In a finally block, so the time to the reader is recorded even when the
				// statement fails.
				this.Resultat.TicksSansFetch = DateHeure.MaintenantPrecisement.Ticks - this.TempsDepart;
			}
			try
			{
				this.RecupererChamps(dataReader);
				this.RecupererEnregs(dataReader);
			}
			catch (Exception ex)
			{
				throw new DbToolsException("Erreur lors de la récupération du résultat de la requête SELECT", ex);
			}
			finally
			{
				// Closed before the second timing so that closing the reader is counted in
				// TicksAvecFetch.
				dataReader.Close();
				this.Resultat.TicksAvecFetch = DateHeure.MaintenantPrecisement.Ticks - this.TempsDepart;
			}
		}

		protected virtual void ExecuterNonSelect()
		{
			try
			{
				Resultat.NbEnregistrements = Commande.ExecuteNonQuery();
				// Executer sends INSERT statements to ExecuterInsert, so this branch only runs
				// when a subclass's ExecuterInsert calls this method.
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
				// Nothing is fetched for these statements, so both timings are the same value.
				this.Resultat.TicksAvecFetch = this.Resultat.TicksSansFetch;
			}
		}
		internal virtual DbResultat Executer()
		{
			this.Resultat = new DbResultat();

			this._tempsDepart = DateHeure.MaintenantPrecisement.Ticks;
			try
			{
				switch (Requete.Type)
				{
					case DbRequeteType.INSERT:
						this.ExecuterInsert();
						break;
					case DbRequeteType.SELECT:
						this.ExecuterSelect();
						break;
					default:
						this.ExecuterNonSelect();
						break;
				}
			}
			catch (Exception e)
			{
				// Only the message is carried over, so callers receive one DbToolsException
				// whatever path failed.
				throw new DbToolsException(e.Message);
			}
			finally
			{
				// Disposed whether or not execution succeeded, which ends this instance's use of
				// the command.
				Commande.Dispose();
			}
			return Resultat;
		}
	}
}
