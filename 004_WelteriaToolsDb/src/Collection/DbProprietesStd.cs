using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Reflection;
using Welteria.Tools.Db.Generique;

namespace Welteria.Tools.Db.Collection
{
	/// <summary>
	/// Propriétés enregistrables d'un type, lues une fois par réflexion puis gardées : les propriétés
	/// publiques modifiables dont le nom ne finit pas par _, par nom (en majuscules) et par nom en
	/// base, dans l'ordre de GetProperties. La table vient de [Table(Name=…)], sinon du nom du type ;
	/// l'id unique est la colonne IsPrimaryKey, sinon la propriété ID.
	/// </summary>
	public class DbProprietesStd : IDbProprietes
	{
		#region Variables
		private static readonly Dictionary<Type, DbProprietesStd> _parType = new Dictionary<Type, DbProprietesStd> ();
		#endregion
		#region Propriétés
		public string DbTable { get; set; }
		public DbPropriete DbIdUnique { get; set; }
		public Dictionary<string, DbPropriete> ParName { get; private set; }
		public Dictionary<string, DbPropriete> ParDbName { get; private set; }
		#endregion
		#region Initialisations et constructeur
		private DbProprietesStd (Type type)
		{
			ParName = new Dictionary<string, DbPropriete> ();
			ParDbName = new Dictionary<string, DbPropriete> ();
			var tables = type.GetCustomAttributes (typeof (TableAttribute), true) as TableAttribute [];
			DbTable = tables.Length > 0 && tables [0].Name != null ? tables [0].Name : type.Name.Majuscule ();
			foreach (var propertyInfo in type.GetProperties (BindingFlags.Public | BindingFlags.Instance))
			{
				if (propertyInfo.Name.EndsWith ("_") || !propertyInfo.CanWrite || propertyInfo.GetIndexParameters ().Length > 0)
					continue;
				var dbPropriete = new DbPropriete ();
				dbPropriete.Initialiser (this, propertyInfo);
				ParName [dbPropriete.Name] = dbPropriete;
				ParDbName [dbPropriete.DbName] = dbPropriete;
				if (dbPropriete.EstDbIdUnique || (DbIdUnique == null && dbPropriete.Name == "ID"))
					DbIdUnique = dbPropriete;
			}
		}

		public static DbProprietesStd GetProprietes (Type type)
		{
			lock (_parType)
			{
				DbProprietesStd proprietes;
				if (!_parType.TryGetValue (type, out proprietes))
					_parType [type] = proprietes = new DbProprietesStd (type);
				return proprietes;
			}
		}
		#endregion

		/// <summary>Affecte à l'objet les valeurs d'un enregistrement, champ par champ, d'après le nom en base</summary>
		public void SetValues (object objet, DbChamp [] champs, object [] valeurs)
		{
			for (var i = 0; i < champs.Length; i++)
			{
				DbPropriete dbPropriete;
				if (ParDbName.TryGetValue (champs [i].Nom.Majuscule (), out dbPropriete))
					dbPropriete.SetValue (objet, valeurs [i]);
			}
		}
	}
}
