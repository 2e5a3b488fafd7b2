/*
 * Provides a base for objects that carry an integer Id and move between object form, database
 * records, CSV, XML and binary serialization. Most conversions read per-type property metadata
 * from DbProprietesStd.GetProprietes, indexed either by database column name (ParDbName) or by
 * property name (ParName), so a property added to a subclass changes records, deltas, equality,
 * cloning and XML output together. A static counter gives each instance built through the
 * parameterless constructor a provisional Id above ID_PROVISOIRE until a real one is set. DbEnreg
 * is the column-to-value record used both ways: VersDbEnreg and VersDbEnregDelta turn date and
 * time values into their stored form, and DepuisDbEnreg parses them back from strings.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Schema;
using System.Xml.Serialization;
using Welteria.Tools.Db.Generique;

namespace Welteria.Tools.Db.Collection
{
    [Serializable]
    [XmlRoot("collectible")]
    public abstract class Collectionnable : ICollectionnable, ICsv, ICloneable, IXmlSerializable, ISerializable
    {
        /// <summary>
        /// Lower bound of provisional ids: AvecIdProvisoire treats any Id at or above it as not yet
        /// assigned by the database.
        /// </summary>
        public const int ID_PROVISOIRE = 99999999;
        /// <summary>
        /// Last provisional id handed out; being static, it is shared by every subclass and
        /// advanced by each CreerIdProvisoire call.
        /// </summary>
        private static int _dernierId;
        public abstract int Id { get; set; }

        static Collectionnable()
        {
            // Seeds the counter with the seconds elapsed since the start of 2013 plus
            // ID_PROVISOIRE, so provisional ids start above the bound and differ between runs
            // started at different seconds. Example: 1000 seconds elapsed gives 100000999, and the
            // first instance then gets 100001000.
            _dernierId = (int) ((DateHeure.Maintenant - new DateTime(2013, 1, 1)).TotalSeconds) + ID_PROVISOIRE;
        }

        /// <summary>
        /// Instances built here, such as new T() in DepuisDbEnreg&lt;T&gt;, Clone and
        /// Collectionnables.DepuisDbEnregistrements, draw a fresh provisional Id; the virtual call
        /// runs the subclass Id setter before the subclass constructor body.
        /// </summary>
        public Collectionnable()
        {
            CreerIdProvisoire();
        }

        public override string ToString()
        {
            // Prefixes the base text with the Id in angle brackets, e.g. <100001000> followed by
            // the base ToString result.
            return Formateur.Chaine("<{0}> {1}", Id, base.ToString());
        }

        /// <summary>
        /// Builds a T holding a provisional Id, then overwrites the properties found in the record;
        /// columns absent from the record keep their initial values, including the provisional Id.
        /// </summary>
        public static T DepuisDbEnreg<T>(DbEnreg dbEnreg) where T : Collectionnable, new()
        {
            var val = new T();
            val.DepuisDbEnreg(dbEnreg);
            return val;
        }

        /// <summary>
        /// Each call advances the shared counter by one, so successive instances get consecutive
        /// ids.
        /// </summary>
        public virtual void CreerIdProvisoire()
        {
            _dernierId++;
            Id = _dernierId;
        }

        /// <summary>
        /// True for any id issued by CreerIdProvisoire, since the counter starts above
        /// ID_PROVISOIRE.
        /// </summary>
        public virtual bool AvecIdProvisoire()
        {
            return (Id >= ID_PROVISOIRE);
        }

        public virtual string VersCsv(string[] champsInclus = null, string[] champsExclus = null)
        {
            return CsvParseur.CollectionnableVersCsv(this, true, champsInclus, champsExclus);
        }

        public virtual ICsv DepuisCsv(string csv)
        {
            return CsvParseur.CollectionnableDepuisCsv(this, csv);
        }

        /// <summary>
        /// Fills properties from the record's valeurs array, matched against dbChamps, using the
        /// cached metadata of the runtime type.
        /// </summary>
        public virtual void DepuisDbEnregistrement(DbChamp[] dbChamps, DbEnregistrement dbEnregistrement, bool lanceException = true)
        {
            DbProprietesStd.GetProprietes(GetType()).SetValues(this, dbChamps, dbEnregistrement.valeurs);
        }

        /// <summary>
        /// Produces one DbChamp per public instance property of the runtime type, named after the
        /// property, in reflection order.
        /// </summary>
        public virtual DbChamp[] ObtenirDbChamps()
        {
            var infos = GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
            var champs = new DbChamp[infos.Length];
            for (var i = 0; i < infos.Length; i++)
            {
                champs[i] = new DbChamp(infos[i].Name, infos[i]);
            }
            return champs;
        }

        /// <summary>
        /// Builds a record keyed by database column name. A column is kept when champsInclus is
        /// null or contains it and champsExclus is null or lacks it; null values are stored as null
        /// without conversion.
        /// </summary>
        public DbEnreg VersDbEnreg(string[] champsInclus = null, string[] champsExclus = null)
        {
            var dbEnreg = new DbEnreg();
            var proprietes = DbProprietesStd.GetProprietes(GetType());
            foreach (var p in proprietes.ParDbName.Values)
            {
                if ((champsInclus == null || p.DbName.Dans(champsInclus)) && (champsExclus == null || !p.DbName.Dans(champsExclus)))
                {                    
                    var value = p.GetValue(this);
                    if (value != null)
                    {
                        // The converter is chosen from the runtime type of the value, not the
                        // declared property type; integer, string, decimal, enum and byte array
                        // values pass through unchanged.
                        switch (ChampTypeProvider.GetChampType(value.GetType()))
                        {
                            case ChampType.Int16:
                            case ChampType.Int32:
                            case ChampType.Int64:
                            case ChampType.ByteArray:
                            case ChampType.String:
                            case ChampType.Decimal:
                            case ChampType.Enum:
                            case ChampType.Int32Nullable:
                                break;
                            // Date, DateTime and TimeSpan values are replaced by their VersBase
                            // form; DepuisDbEnreg expects these columns back as strings.
                            case ChampType.DateTime:
                                value = ((DateTime)value).VersBase(true, true);
                                break;
                            case ChampType.DateTimeNullable:
                                value = (value == null ? string.Empty : ((DateTime)value).VersBase(true, true));
                                break;
                            case ChampType.Date:
                                Date date = (Date)value;
                                value = date.VersBase();
                                break;
                            case ChampType.DateNullable:
                                value = (value == null ? string.Empty : ((Date)value).VersBase());
                                break;
                            case ChampType.TimeSpan:
                                value = ((TimeSpan)value).VersBase();
                                break;
                            case ChampType.TimeSpanNullable:
                                value = (value == null ? string.Empty : ((TimeSpan)value).VersBase());
                                break;
                            case ChampType.Boolean:
                                // Booleans stay booleans: nonzero becomes true, zero becomes
                                // false.
                                value = (Convert.ToInt32(value) == 0 ? false : true);
                                break;
                            default:
                                break;
                        }
                    }
                    dbEnreg[p.DbName] = value;
                }
            }
            return dbEnreg;
        }

        /// <summary>
        /// Builds a record holding only the columns whose value differs from collectionnable,
        /// compared with object.Equals on GetValue results. Example: if one column changed and
        /// inclureId is true, the record holds that column and the ID column.
        /// </summary>
        public DbEnreg VersDbEnregDelta(Collectionnable collectionnable, bool inclureId)
        {
            var dbEnreg = new DbEnreg();
            var dico = DbProprietesStd.GetProprietes(GetType()).ParName;
            foreach (var p in dico.Values)
            {
                var value = p.GetValue(this);
                var valueSource = p.GetValue(collectionnable);
                if (!Equals(value, valueSource))
                {                    
                    if (value != null)
                    {
                        // Unlike VersDbEnreg, the converter here follows the declared property
                        // type.
                        switch (ChampTypeProvider.GetChampType(p.Type))
                        {
                            case ChampType.Int16:
                            case ChampType.Int32:
                            case ChampType.Int64:
                            case ChampType.ByteArray:
                            case ChampType.String:
                            case ChampType.Decimal:
                            case ChampType.Enum:
                            case ChampType.Int32Nullable:
                                break;
                            case ChampType.DateTime:
                                value = ((DateTime)value).VersBase(true, true);
                                break;
                            case ChampType.DateTimeNullable:
                                value = (value == null ? string.Empty : ((DateTime)value).VersBase(true, true));
                                break;
                            case ChampType.Date:
                                Date date = (Date)value;
                                value = date.VersBase();
                                break;
                            case ChampType.DateNullable:
                                value = (value == null ? string.Empty : ((Date)value).VersBase());
                                break;
                            case ChampType.TimeSpan:
                                value = ((TimeSpan)value).VersBase();
                                break;
                            case ChampType.TimeSpanNullable:
                                value = (value == null ? string.Empty : ((TimeSpan)value).VersBase());
                                break;
                            case ChampType.Boolean:
                                value = (Convert.ToInt16(value) == 0 ? false : true);
                                break;
                            default:
                                break;
                        }
                    }
                    dbEnreg[p.DbName] = value;
                }
            }
            if (inclureId)
            {
                // Requires a property registered under the name "ID" in ParName; its value is
                // written even when unchanged.
                var pId = dico["ID"];
                dbEnreg[pId.DbName] = pId.GetValue(this);
            }
            return dbEnreg;
        }

        /// <summary>
        /// Assigns each record entry whose key matches a known column; unknown keys are ignored and
        /// columns missing from the record keep their current values.
        /// </summary>
        public void DepuisDbEnreg(DbEnreg dbEnreg)
        {
            var proprietes = DbProprietesStd.GetProprietes(GetType());
            foreach (var paire in dbEnreg)
            {
                try
                {
                    if (proprietes.ParDbName.ContainsKey(paire.Key))
                    {
                        object value = paire.Value;
                        // Date, DateTime and TimeSpan columns, nullable or not, must arrive as
                        // strings and are parsed; every other type is assigned as stored.
                        switch (ChampTypeProvider.GetChampType(proprietes.ParDbName[paire.Key].Type))
                        {
                            case ChampType.DateTime:
                                value = ((string)value).VersDateTime();
                                break;
                            case ChampType.DateTimeNullable:
                                value = ((string)value).VersDateTimeNullable();
                                break;
                            case ChampType.Date:
                                value = ((string) value).VersDate();
                                break;
                            case ChampType.DateNullable:
                                value = ((string) value).VersDateNullable();
                                break;
                            case ChampType.TimeSpan:
                                value = ((string) value).VersTimeSpan();
                                break;
                            case ChampType.TimeSpanNullable:
                                value = ((string)value).VersTimeSpanNullable();
                                break;
                            case ChampType.Boolean:
                            case ChampType.Byte:
                            case ChampType.Int16:
                            case ChampType.Int32:
                            case ChampType.Int64:
                            case ChampType.ByteArray:
                            case ChampType.String:
                            case ChampType.Decimal:
                            case ChampType.Enum:
                            case ChampType.Int32Nullable:
                                break;
                        }
                        proprietes.ParDbName[paire.Key].SetValue(this, value);
                    }
                }
                catch (Exception ex)
                {
                    // A failure on any key is rethrown as ToolsException naming the key, the
                    // stored value's type and the property type, with the original as inner
                    // exception.
                    throw new ToolsException(
                    string.Format("Echec de Collectionnable.DepuisDbEnreg pour la clé [{0}] de type [{1}] et de type en base [{2}]",
                    paire.Key, paire.Value.GetType().Name, proprietes.ParDbName[paire.Key].Type.Name), ex);
                }
            }
        }

        #region Equals and GetHashCode impl

        /// <summary>
        /// Equal only when obj has the exact same runtime type and every ParName property compares
        /// equal on its raw value, so a subclass instance never equals a base instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool ret = false;
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            Type objType = GetType();
            if (obj == null || obj.GetType() != objType)
            {
                return ret;
            }
            var proprietes = DbProprietesStd.GetProprietes(objType);
            foreach (var p in proprietes.ParName.Values)
            {
                if (!Equals(p.GetValueSansConversion(this), p.GetValueSansConversion(obj)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Depends on Id alone, so an object must not change its Id while it is a key in a
        /// hash-based collection.
        /// </summary>
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
        #endregion

        /// <summary>
        /// Returns an empty string when nothing differs, a type message when the runtime types
        /// differ, or "Properties :" followed by one line per differing column; obj must not be
        /// null.
        /// </summary>
        public string TrouverDifferences(object obj)
        {
            const string fmt = "Type : {0} != {1}";
            const string fmtp = "{0}[{1}]=[{2} <{3}>] => [{4} <{5}>]";

            if (ReferenceEquals(this, obj))
                return string.Empty;
            Type objType = GetType();
            if (obj.GetType() != objType)
                return Formateur.Chaine(fmt, objType.Name, obj.GetType().Name);
            string sdelta = string.Empty;
            var proprietes = DbProprietesStd.GetProprietes(objType);
            foreach (var p in proprietes.ParDbName.Values)
            {
                var o1 = p.PropertyInfo.GetValue(this, null);
                var o2 = p.PropertyInfo.GetValue(obj, null);
                // Columns null on both sides are skipped before the comparison.
                if (o1 == null && o2 == null)
                    continue;
                if (!Equals(p.GetValueSansConversion(this), p.GetValueSansConversion(obj)))
                {
                    // A null side prints as NULL with type ???; otherwise the value and its
                    // runtime type name are shown, e.g. a line "[Nom]=[A <String>] => [B
                    // <String>]".
                    string ht1 = "???", ht2 = "???";
                    if (o1 == null)
                        o1 = "NULL";
                    else
                        ht1 = o1.GetType().Name;
                    if (o2 == null)
                        o2 = "NULL";
                    else
                        ht2 = o2.GetType().Name;
                    sdelta += Formateur.Chaine(fmtp, "\r\n", p.Name, o1, ht1, o2, ht2);
                }
            }
            if (sdelta != string.Empty)
                sdelta = "Properties :" + sdelta;
            return sdelta;
        }

        /// <summary>Clone cet objet</summary>
        /// <returns>Copie de cet objet</returns>
        public object Clone()
        {
            // Needs a parameterless constructor on the runtime type; the new instance first takes
            // a provisional Id, then every ParName property is copied over through GetValue and
            // SetValue.
            Type type = GetType();
            object res = Activator.CreateInstance(type);
            var proprietes = DbProprietesStd.GetProprietes(type);
            foreach (var p in proprietes.ParName.Values)
            {
                p.SetValue(res, p.GetValue(this));
            }
            return res;
        }

        /// <summary>Positionner les valeurs des propriétés dans cet objet à partir d'un autre objet </summary>
        /// <typeparam name="T">Le type de cet objet</typeparam>
        /// <param name="collectionnable">L'objet à copier</param>
        /// <returns>Cet objet</returns>
        public T Copier<T>(T collectionnable) where T : Collectionnable, new()
        {
            // Copies using the metadata of this object's type, reading each property from
            // collectionnable; the final cast requires this object to be a T.
            var proprietes = DbProprietesStd.GetProprietes(GetType());
            foreach (var p in proprietes.ParName.Values)
            {
                p.SetValue(this, p.GetValue(collectionnable));
            }
            return (T)this;
        }

        #region XmlSerializer
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Advances past the start tag; an empty element ends there, otherwise the next node must
        /// be the end tag.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            var fs = new XmlSerializer(typeof(string));
            XmlSerializer fo = new XmlSerializer(typeof(object));
            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();
            if (wasEmpty)
                return;
            reader.ReadEndElement();
        }

        /// <summary>
        /// Writes one child element per ParName property, named after the property, holding its
        /// value serialized as object.
        /// </summary>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            var fs = new XmlSerializer(typeof(string));
            var fo = new XmlSerializer(typeof(object));
            // Serialiser
            var proprietes = DbProprietesStd.GetProprietes(GetType());
            foreach (var p in proprietes.ParName.Values)
            {
                try
                {
                    writer.WriteStartElement(p.Name);
                    fo.Serialize(writer, p.GetValue(this));
                    writer.WriteEndElement();
                }
                catch
                {
                    throw;
                }
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds the object from serialized data without the parameterless constructor, so no
        /// provisional Id is drawn.
        /// </summary>
        protected Collectionnable(SerializationInfo info, StreamingContext context)
        {
            SetObjectData(info, context);
        }

        /// <summary>
        /// Stores each public property under its name; SetObjectData reads back the same names, so
        /// both must see the same property set.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            var properties = GetType().GetProperties();
            foreach (var property in properties)
            {
                info.AddValue(property.Name, property.GetValue(this, null));
            }
        }

        public void SetObjectData(SerializationInfo info, StreamingContext context)
        {
            var properties = GetType().GetProperties();
            foreach (var property in properties)
            {
                // Enum properties are fetched as int rather than as their enum type.
                if (property.PropertyType.IsEnum)
                {
                    property.SetValue(this, info.GetValue(property.Name, typeof(int)), null);
                }
                else
                {
                    property.SetValue(this, info.GetValue(property.Name, property.PropertyType), null);                    
                }
            }
        }
    }
}
