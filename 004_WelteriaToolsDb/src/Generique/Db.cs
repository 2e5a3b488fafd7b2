/*
 * Holds the shared types of the generic database layer. ChampType classifies column types, and
 * DbRequeteType labels kinds of request. ChampTypeProvider resolves a CLR Type to its ChampType
 * through a table that its static constructor fills once. DbResultat carries a query's columns and
 * rows. It can turn each row into a DbEnreg keyed by column name, with duplicate names renamed so
 * they do not collide, or into TableauAsso entries keyed by name and type.
 */
using System;
using Welteria.Tools.Db.Collection;

namespace Welteria.Tools.Db.Generique
{
    /// <summary>
    /// One member per column type the layer handles; ChampTypeProvider maps every member except
    /// Enum from a registered CLR type, and any enum type yields Enum.
    /// </summary>
    public enum ChampType
    {
        Boolean,
        Byte,
        Date,
        DateNullable,
        DateTime,
        DateTimeNullable,
        TimeSpan,
        TimeSpanNullable,
        Int16,
        Int32,
        Int64,
        ByteArray,
        String,
        Decimal,
        Enum,
        Int32Nullable

    }
    /// <summary>
    /// Kind of request; RequeteNonSelect in IDbGenerique takes one of these to build a non-SELECT
    /// request.
    /// </summary>
    public enum DbRequeteType
    {
        INSERT,
        UPDATE,
        INSERT_AVEC_ID,
        UPDATE_AVEC_ID,
        DELETE,
        SELECT,
        COMMIT,
        ROLLBACK,
        AUTRE
    }
    public static class ChampTypeProvider
    {
        /// <summary>
        /// Keyed by Type.GetHashCode() rather than by the Type itself, so GetChampType must look
        /// types up by the same hash.
        /// </summary>
        static Dictionnaire<int, ChampType> _serialTypes;

        /// <summary>
        /// Runs once before the class is first used, so the table is complete before any
        /// GetChampType call; nullable variants are separate entries, and int? is the only nullable
        /// integer type registered.
        /// </summary>
        static ChampTypeProvider()
        {
            _serialTypes = new Dictionnaire<int, ChampType>();
            _serialTypes[typeof(string).GetHashCode()] = ChampType.String;
            _serialTypes[typeof(bool).GetHashCode()] = ChampType.Boolean;
            _serialTypes[typeof(byte).GetHashCode()] = ChampType.Byte;
            _serialTypes[typeof(Int16).GetHashCode()] = ChampType.Int16;
            _serialTypes[typeof(int).GetHashCode()] = ChampType.Int32;
            _serialTypes[typeof(Int64).GetHashCode()] = ChampType.Int64;
            _serialTypes[typeof(decimal).GetHashCode()] = ChampType.Decimal;
            _serialTypes[typeof(int?).GetHashCode()] = ChampType.Int32Nullable;
            _serialTypes[typeof(Date).GetHashCode()] = ChampType.Date;
            _serialTypes[typeof(Date?).GetHashCode()] = ChampType.DateNullable;
            _serialTypes[typeof(DateTime).GetHashCode()] = ChampType.DateTime;
            _serialTypes[typeof(DateTime?).GetHashCode()] = ChampType.DateTimeNullable;
            _serialTypes[typeof(TimeSpan).GetHashCode()] = ChampType.TimeSpan;
            _serialTypes[typeof(TimeSpan?).GetHashCode()] = ChampType.TimeSpanNullable;
            _serialTypes[typeof(byte[]).GetHashCode()] = ChampType.ByteArray;
        }

        public static ChampType GetChampType(Type type)
        {
            try
            {
                // Enums are tested before the table because no enum type is registered; every
                // enum, whatever its underlying type, gives ChampType.Enum.
                if (type.IsEnum) return ChampType.Enum;
                return _serialTypes[type.GetHashCode()];
            }
            catch
            {
                // Any failure in the try block, such as a type absent from the table, is replaced
                // by a ToolsException naming the type, and the original exception is not kept.
                throw new ToolsException(String.Format("Type [{0}] non géré dans [ChampTypeProvider.GetChampType]", type.ToString()));
            }
        }
    }


    /// <summary>
    /// Columns and rows are parallel: Enregistrements[i].valeurs[j] belongs to column Champs[j],
    /// and the loops below trust NbChamps and NbEnregistrements to match the array lengths.
    /// </summary>
    public class DbResultat : ICsv
    {
        public long InsertId { get; set; } // Id du champs de type auto-increment qui a été inséré. Si @@last_insert_id\n' ou 'select @@identity\n' merci utilser ce champs pour récupérer l'identifiant
        public int NbChamps { get; set; }
        public int NbEnregistrements { get; set; }
        public DbChamp[] Champs { get; set; }
        public DbEnregistrement[] Enregistrements { get; set; }
        public object ResultatBrut { get; set; }
        public DbRequete DbRequete { get; internal set; }

        /// <summary>
        /// Builds a name-to-value map for row indice, iterating over that row's values; an indice
        /// outside Enregistrements throws from the array access.
        /// </summary>
        public DbEnreg DbEnreg(int indice)
        {
            DbEnregistrement enr = Enregistrements[indice];
            DbEnreg res = new DbEnreg();
            for (int j = 0; j < enr.valeurs.Length; j++)
            {
                string nomChamp = Champs[j].Nom;
                // Renames until the key is free: with three columns named NOM, the second becomes
                // NOM1, and the third becomes NOM2 because NOM and NOM1 are both taken.
                while (res.ContainsKey(nomChamp))
                {
                    string lastChar = ExtensionString.Droite(nomChamp, 1);
                    if (ExtensionString.ComprisEntre(lastChar, "0", "9")) // nombre à la fin ?
                        nomChamp = ExtensionString.Gauche(nomChamp, nomChamp.Length - 1) + (ExtensionString.ToInteger(lastChar) + 1).ToString();
                    else
                        nomChamp = nomChamp + "1";
                }
                // The null-conditional sends null values to the else branch unchanged; only string
                // values have their trailing spaces trimmed.
                if (enr.valeurs[j]?.GetType() == typeof(string))
                    res.Add(nomChamp, ExtensionString.TrimEndSpace((string)enr.valeurs[j]));
                else
                    res.Add(nomChamp, enr.valeurs[j]);
            }
            return res;
        }

        public DbEnreg[] DbEnregs()
        {
            // Sized from NbEnregistrements rather than Enregistrements.Length, so that count must
            // be kept consistent with the array.
            DbEnreg[] r = new DbEnreg[this.NbEnregistrements];
            for (int i = 0; i < this.NbEnregistrements; i++)
                r[i] = DbEnreg(i);
            return r;
        }

        /// <summary>
        /// Unlike DbEnreg, keys add the type name, for example "NOM {VARCHAR}", strings are not
        /// trimmed, and duplicate names are not renamed.
        /// </summary>
        public TableauAsso<object>[] EnregistrementsAvecCles
        {
            get
            {
                TableauAsso<object>[] r = new TableauAsso<object>[NbEnregistrements];
                for (int i = 0; i < NbEnregistrements; i++)
                {
                    r[i] = new TableauAsso<object>();
                    for (int j = 0; j < NbChamps; j++)
                        r[i][Champs[j].Nom + " {" + Champs[j].NomType + "}"] = Enregistrements[i].valeurs[j];
                }
                return r;
            }
        }

        public long TicksSansFetch { get; set; }
        public long TicksAvecFetch { get; set; }
        
        #region ICsv Membres

        /// <summary>
        /// Both CSV directions hand the work to CsvParseur, passing this instance.
        /// </summary>
        public ICsv DepuisCsv(string csv)
        {
            return CsvParseur.DbResultatDepuisCsv(this, csv);
        }
        public string VersCsv(string[] champsInclus = null, string[] champsExclus = null)
        {
            return CsvParseur.DbResultatVersCsv(this);
        }

        #endregion

    }
}
