/*
 * Maps one .NET property of a record class to a database column and converts values both ways
 * between the property and the database. Initialiser must run first: it reads the property's
 * ColumnAttribute and records the column name, whether it is the primary key, the declared
 * database type and whether values need conversion. GetValue and GetValueSansConversion read the
 * property for writing to the database, and SetValue writes a value read from the database into
 * the property. When a non-Nullable<T> property meets null, ObtenirValeurNulle supplies a typed
 * default. The owning IDbProprietes provides the table name and the primary-key property.
 */
using System;
using System.Text;
using System.Data.Linq.Mapping;
using System.Reflection;
using Welteria.Tools.Db.Generique;

namespace Welteria.Tools.Db.Collection
{
	public class DbPropriete
	{
		#region Variables
		/// <summary>
		/// Owning property set. It is assigned in Initialiser and backs DbTable and DbIdUnique, so
		/// those two properties fail until Initialiser has run.
		/// </summary>
		IDbProprietes _iDbProprietes;
		/// <summary>
		/// True only when a ColumnAttribute gives a database type whose mapped .NET type differs
		/// from the property type. GetValue and SetValue convert values only when this is true.
		/// </summary>
		bool _necessiteConversion;
		/// <summary>
		/// True only for Nullable&lt;T&gt; properties. Reference types such as string or byte[]
		/// stay false, so a null value is replaced by ObtenirValeurNulle instead of staying null.
		/// </summary>
		bool _nullable;
		bool _dbNullable;
		Type _dbType;
		#endregion
		#region Propriétés
		public PropertyInfo PropertyInfo { get; set; } /// <summary>Informations sur la propriété</summary>
		public Type Type { get { return PropertyInfo.PropertyType; } } /// <summary>Le type de la propriété</summary>
		public string Name { get; private set; } /// <summary>Nom de la propriété</summary>
		public string DbName { get; private set; } /// <summary>Nom dans la base de données</summary>
		public string DbTypeName { get; private set; } /// <summary>Type dans la base de données</summary>
		public bool EstDbIdUnique { get; private set; } /// <summary>La propriété est l'Id Unique</summary>
		public string DbTable { get { return _iDbProprietes.DbTable; } } /// <summary>Le nom de la table dans la base de données</summary>
		public DbPropriete DbIdUnique { get { return _iDbProprietes.DbIdUnique; } } /// <summary>La propriété DbPropriete de l'Id unique</summary>
		#endregion
		#region Initialisations et constructeur
		public virtual void Initialiser (IDbProprietes iDbProprietes, PropertyInfo propertyInfo)
		{
			_iDbProprietes = iDbProprietes;
			PropertyInfo = propertyInfo;
			Name = PropertyInfo.Name.Majuscule ();
			var attributes = PropertyInfo.GetCustomAttributes (typeof (ColumnAttribute), false) as ColumnAttribute [];
			_nullable = Nullable.GetUnderlyingType (Type) != null;
			// A property without ColumnAttribute keeps its own upper-cased name as column name, is
			// never the unique id, has no DbTypeName and is never converted.
			if (attributes.Length < 1)
			{
				_necessiteConversion = false;
				DbName = PropertyInfo.Name.Majuscule ();
				return;
			}
			var attribute = attributes [0];
			DbName = attribute.Name.Majuscule ();
			_dbNullable = attribute.CanBeNull;
			EstDbIdUnique = attribute.IsPrimaryKey;
			DbTypeName = attribute.DbType;
			// The match is on the exact text, so any unlisted spelling falls to the default and
			// maps to string, as does a null DbType. For example, an int property declared
			// "SMALLINT" maps to short, which differs from int and turns conversion on. An int?
			// property declared "INT" maps to int, which also differs and turns conversion on.
			switch (DbTypeName)
			{
			case "CHAR"             : _dbType = typeof (string)  ; break;
			case "VARCHAR"          : _dbType = typeof (string)  ; break;
			case "SMALLINT"         : _dbType = typeof (short)   ; break;
			case "INT"              : _dbType = typeof (int)     ; break;
			case "TINYINT"          : _dbType = typeof (int)     ; break;
			case "INTEGER"          : _dbType = typeof (int)     ; break;
			case "LONG"             : _dbType = typeof (long)    ; break;
			case "BIGINT"           : _dbType = typeof (long)    ; break;
			case "NUMERIC"          : _dbType = typeof (decimal) ; break;
			case "DECIMAL"          : _dbType = typeof (decimal) ; break;
			case "FLOAT"            : _dbType = typeof (decimal) ; break;
			case "DOUBLE PRECISION" : _dbType = typeof (decimal) ; break;
			case "DATE"             : _dbType = typeof (DateTime); break;
			case "TIME"             : _dbType = typeof (TimeSpan); break;
			case "DATETIME"         : _dbType = typeof (DateTime); break;
			case "TIMESTAMP"        : _dbType = typeof (DateTime); break;
			case "BLOB"             : _dbType = typeof (byte[])  ; break;
			case "TEXT"             : _dbType = typeof (string)  ; break;
			case "BLOB SUB_TYPE 1"  : _dbType = typeof (string)  ; break;
			default                 : _dbType = typeof (string)  ; break;
			}
			_necessiteConversion = _dbType != Type;
		}

		/// <summary>
		/// Picks a typed default from the property's field kind, for example 0 as short for Int16
		/// or string.Empty for String. Enum yields a boxed int 0, not an enum value. Any kind not
		/// listed, including the nullable kinds, throws ToolsException. GetValue,
		/// GetValueSansConversion and SetValue call it only when the property is not
		/// Nullable&lt;T&gt;.
		/// </summary>
		public object ObtenirValeurNulle ()
		{
			switch (ChampTypeProvider.GetChampType (Type))
			{
			case ChampType.Byte          : return (byte) 0;
			case ChampType.Int16         : return (short) 0;
			case ChampType.Int32         : return 0;
			case ChampType.Int64         : return 0L;
			case ChampType.Enum          : return 0;
			case ChampType.String        : return string.Empty;
			case ChampType.Boolean       : return false;
			case ChampType.ByteArray     : return new byte[0];
			case ChampType.Decimal       : return new decimal (0);
			case ChampType.Date          : return (Date) DateTime.MinValue;
			case ChampType.DateTime      : return DateTime.MinValue;
			case ChampType.TimeSpan      : return TimeSpan.MinValue;
			default                      : throw new ToolsException (string.Format ("Valeur null non gérée pour le type [{0}]", Type.Name));
			}
		}
		#endregion

		public object GetValue (object objet)
		{
			try
			{
				var propertyValue = PropertyInfo.GetValue (objet, null);
				// Conversion applies only to non-null values. Byte arrays become a string through
				// ToBinaryString with ISO-8859-1, and Date and TimeSpan values are cast. Every
				// other kind goes through Convert.ChangeType to the mapped database type, for
				// example an int 5 to short 5 for a "SMALLINT" column.
				if ((propertyValue != null) && _necessiteConversion)
				{
					switch (ChampTypeProvider.GetChampType (Type))
					{
					case ChampType.ByteArray :
						return (propertyValue as byte[]).ToBinaryString (Encoding.GetEncoding ("iso-8859-1"));
					case ChampType.Date :
					case ChampType.DateNullable :
						return (Date) propertyValue;
					case ChampType.TimeSpan :
						return (TimeSpan) propertyValue;
					default :
						return Convert.ChangeType (propertyValue, _dbType);
					}
				}
				// A null is returned as null only for Nullable<T> properties. Otherwise it becomes
				// the typed default, so a null string property yields string.Empty.
				return _nullable || (propertyValue != null) ? propertyValue : ObtenirValeurNulle ();
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Same null handling as GetValue but never converts to the database type. On failure it
		/// wraps the error in a ToolsException naming the property, its type and its mapped
		/// database type.
		/// </summary>
		public object GetValueSansConversion (object objet)
		{
			try
			{
				var propertyValue = PropertyInfo.GetValue (objet, null);
				return _nullable || (propertyValue != null) ? propertyValue : ObtenirValeurNulle ();
			}
			catch
			{
				throw new ToolsException (
							string.Format ("Erreur pour la propriété [{0}] de type [{1}] et de type en base [{2}]",
								Name,
								Type.Name,
								_dbType.Name));
			}
		}

		public void SetValue (object objet, object dbValeur)
		{
			// DBNull and null are treated alike: a Nullable<T> property is cleared and any other
			// property receives ObtenirValeurNulle.
			if ((dbValeur == DBNull.Value) || (dbValeur == null))
			{
				if (_nullable)
					PropertyInfo.SetValue (objet, null, null);
				else
					PropertyInfo.SetValue (objet, ObtenirValeurNulle (), null);
				return;
			}
			if (_necessiteConversion)
			{
				var dbValeurType = dbValeur.GetType ();
				var setValue = true;
				// Enum properties are rebuilt from the raw number with Enum.ToObject, whatever the
				// database value's type.
				if (Type.IsEnum)
				{
					dbValeur = Enum.ToObject (Type, dbValeur);
					setValue = false;
				}
				else
				{
					// Chosen by the runtime type of the database value. Each case that produces a
					// value already matching the property clears setValue, which skips the generic
					// Convert.ChangeType below.
					switch (ChampTypeProvider.GetChampType (dbValeurType))
					{
					case ChampType.Int32 :
						if (Type == typeof (int?))
						{
							dbValeur = (int?) dbValeur;
							setValue = false;
						}
						break;
					case ChampType.Int32Nullable :
						if (Type == typeof (int))
						{
							dbValeur = (int) dbValeur;
							setValue = false;
						}
						break;
					// For a byte[] property, a string value is turned back into bytes with
					// ISO-8859-1, matching the encoding GetValue uses. Any other string is passed
					// through TrimEndSpace.
					case ChampType.String :
						if (Type == typeof (byte[]))
						{
							dbValeur = (dbValeur as string).ToByteArray (Encoding.GetEncoding ("iso-8859-1"));
							setValue = false;
						}
						else dbValeur = (dbValeur as string).TrimEndSpace ();
						break;
					case ChampType.Date :
						if (Type == typeof (DateTime?))
						{
							dbValeur = (DateTime?) (Date) dbValeur;
							setValue = false;
						}
						else if (Type == typeof (DateTime))
						{
							dbValeur = (DateTime) (Date) dbValeur;
							setValue = false;
						}
						else if (Type == typeof (Date?))
						{
							dbValeur = (Date?) dbValeur;
							setValue = false;
						}
						break;
					case ChampType.DateTime :
						if (Type == typeof (DateTime?))
						{
							dbValeur = (DateTime?) dbValeur;
							setValue = false;
						}
						else if (Type == typeof (Date))
						{
							dbValeur = (Date) (DateTime) dbValeur;
							setValue = false;
						}
						else if (Type == typeof (Date?))
						{
							dbValeur = (Date?) (DateTime) dbValeur;
							setValue = false;
						}
						break;
					case ChampType.TimeSpan :
						if (Type == typeof (TimeSpan?))
						{
							dbValeur = (TimeSpan?) dbValeur;
							setValue = false;
						}
						else if (Type == typeof (TimeSpan))
						{
							dbValeur = (TimeSpan) dbValeur;
							setValue = false;
						}
						break;
					}
				}
				// Remaining mismatches, for example an int read into a short property, go through
				// Convert.ChangeType to the property type.
				if (setValue && (dbValeur.GetType () != Type))
				{
					try
					{
						PropertyInfo.SetValue (objet, Convert.ChangeType (dbValeur, Type), null);
					}
					catch
					{
						throw;
					}
					return;
				}
			}
			// Values that need no conversion are set as read, apart from strings, which go through
			// TrimEndSpace first.
			if (dbValeur.GetType () == typeof (string))
				dbValeur = (dbValeur as string).TrimEndSpace ();
			PropertyInfo.SetValue (objet, dbValeur, null);
		}
	}
}
