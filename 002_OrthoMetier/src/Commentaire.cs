/*
 * Maps one row of the COMMENTAIRE table through LINQ to SQL attributes: a message text with its
 * sender email, its send time and an optional link to a machine id.
 */
using System.Data.Linq.Mapping;
using Welteria.Tools.Db.Collection;

namespace Ortho.Metier
{
    [Table(Name = "COMMENTAIRE")]
    public class Commentaire : Enregistrable
    {
        //--/////--------------------------------------------- PROPRIETES

        [Column(Name = "ID", DbType = "INTEGER", IsPrimaryKey = true, CanBeNull = false)]
        override public int Id { get; set; }

        [Column(Name = "IDMACHINE", DbType = "INTEGER", CanBeNull = true)]
        public int? IdMachine { get; set; }

        [Column(Name = "EMAIL", DbType = "VARCHAR", CanBeNull = false)]
        public string Email { get; set; }

        [Column(Name = "TEXTE", DbType = "VARCHAR", CanBeNull = false)]
        public string Texte { get; set; }

        [Column(Name = "DHENVOI", DbType = "TIMESTAMP", CanBeNull = false)]
        public System.DateTime DhEnvoi { get; set; }

        //--/////--------------------------------------------- CONSTRUCTEURS

        public Commentaire()
        {
            // IdMachine is the only nullable column, so it starts as null; the two non-null text
            // columns start empty rather than null.
            IdMachine = null;
            Email = Texte = string.Empty;
        }
    }
}
