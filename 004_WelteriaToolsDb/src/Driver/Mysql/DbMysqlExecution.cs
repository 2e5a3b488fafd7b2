/*
 * MySQL version of the execution step: it builds a MySqlCommand on the connection with parameters
 * named PARAM1, PARAM2 and so on, copies each row with GetValues, and reads the new id from
 * LastInsertedId. The SQL is passed through unchanged. Inserts go through the shared
 * ExecuterNonSelect path, which gives them its counting, timing and error wrapping.
 */
using System.Collections.Generic;
using System.Data.Common;
using Welteria.Tools.Db.Generique;
using MySql.Data.MySqlClient;

namespace Welteria.Tools.Db.Driver.Mysql
{
	class DbMysqlExecution : DbGeneriqueExecution
	{
		public DbMysqlExecution(MySqlConnection connexion, DbRequete requete)
		{
			this.Commande = new MySqlCommand(requete.Sql, connexion);
			Requete = requete;
			int nb = 0;
			foreach (var param in Requete.Params)
			{
				nb++;
				Commande.Parameters.Add(new MySqlParameter("PARAM" + nb.ToString(), param.Valeur));
			};
		}
		protected override void RecupererEnregs(DbDataReader dataReader)
		{
			var mysqlReader = dataReader as MySqlDataReader;
			var listeEnreg = new List<DbEnregistrement>();
			while (mysqlReader.Read())
			{
				var enreg = new DbEnregistrement(this.Resultat.NbChamps);
				dataReader.GetValues(enreg.valeurs);
				listeEnreg.Add(enreg);
			}
			Resultat.NbEnregistrements = listeEnreg.Count;
			Resultat.Enregistrements = listeEnreg.ToArray();
		}

		protected override void RecupererInsertId()
		{
			Resultat.InsertId = ((MySqlCommand)Commande).LastInsertedId;
		}
		protected override void ExecuterInsert()
		{
			// For INSERT requests, ExecuterNonSelect already calls RecupererInsertId, so the next
			// line sets the same LastInsertedId value again.
			ExecuterNonSelect();
			Resultat.InsertId = ((MySqlCommand)Commande).LastInsertedId;
		}
	}
}
