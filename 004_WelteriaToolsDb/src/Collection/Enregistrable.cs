/*
 * Base class for records stored in a database table and the typed collection that holds them. The
 * table name is taken from the DbProprietesStd metadata of the record's runtime type.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Runtime.Serialization;

namespace Welteria.Tools.Db.Collection
{
	[Serializable]
	public abstract class Enregistrable : Collectionnable, IEnregistrable
	{
		/// <summary>
		/// Built from Gauche (3) of the table name followed by "ID".
		/// </summary>
		public virtual string BddNomGenerateur_ { get { return BddNomTable_.Gauche (3) + "ID"; } }
		public virtual string BddNomTable_ { get { return DbProprietesStd.GetProprietes (GetType ()).DbTable; } }
		public Enregistrable () : base () {}
		#region Constructeurs
		protected Enregistrable (SerializationInfo info, StreamingContext context) : base (info, context) {}
		#endregion
	}

	public class Enregistrables<T> : Collectionnables<T>, IEnregistrables where T : Enregistrable, new()
	{
		#region Constructeurs

		public Enregistrables () : base () { }

		#endregion
	}
}
