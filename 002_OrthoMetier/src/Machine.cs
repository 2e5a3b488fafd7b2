/*
 * Maps one row of the MACHINE table through LINQ to SQL attributes: a machine with its disk serial
 * number, hardware and software versions, player and game counts, access duration, connection and
 * disconnection counters, access and creation timestamps, and an IPv4 column stored as an integer
 * together with a count of identical IPs. Machines holds a collection of these rows, and
 * ConnexionInfo carries several of the same fields without a mapping.
 */
using System.Data.Linq.Mapping;
using Welteria.Tools.Db.Collection;

namespace Ortho.Metier
{
    [Table(Name = "MACHINE")]
    public class Machine : Enregistrable
    {
        //--/////--------------------------------------------- PROPRIETES

        [Column(Name = "ID", DbType = "INTEGER", IsPrimaryKey = true, CanBeNull = false)]
        override public int Id { get; set; }

        /// <summary>
        /// NumSerieDisque is an int here and in ConnexionInfo, while Joueur keeps it as a string.
        /// </summary>
        [Column(Name = "NUMSERIEDISQUE", DbType = "INTEGER", CanBeNull = false)]
        public int NumSerieDisque { get; set; }

        [Column(Name = "PROCESSEURS", DbType = "VARCHAR", CanBeNull = false)]
        public string Processeurs { get; set; }

        [Column(Name = "CARTESGRAPHIQUES", DbType = "VARCHAR", CanBeNull = false)]
        public string CartesGraphiques { get; set; }

        [Column(Name = "VERSIONOS", DbType = "VARCHAR", CanBeNull = false)]
        public string VersionOs { get; set; }

        [Column(Name = "VERSIONFRAMEWORK", DbType = "VARCHAR", CanBeNull = false)]
        public string VersionFramework { get; set; }

        [Column(Name = "VERSIONLOGICIEL", DbType = "VARCHAR", CanBeNull = false)]
        public string VersionLogiciel { get; set; }

        [Column(Name = "NBJOUEURS", DbType = "INTEGER", CanBeNull = false)]
        public int NbJoueurs { get; set; }

        [Column(Name = "NBPARTIES", DbType = "INTEGER", CanBeNull = false)]
        public int NbParties { get; set; }

        [Column(Name = "DUREEACCES", DbType = "INTEGER", CanBeNull = false)]
        public int DureeAcces { get; set; }

        [Column(Name = "NBCONNEXIONS", DbType = "INTEGER", CanBeNull = false)]
        public int NbConnexions { get; set; }

        /// <summary>
        /// The property name NbDeconnexion is singular and the column NBDECONNEXIONS is plural;
        /// LINQ queries in C# use the property name.
        /// </summary>
        [Column(Name = "NBDECONNEXIONS", DbType = "INTEGER", CanBeNull = false)]
        public int NbDeconnexion { get; set; }

        [Column(Name = "DHACCES", DbType = "TIMESTAMP", CanBeNull = false)]
        public System.DateTime DhAcces { get; set; }

        [Column(Name = "DHCREATION", DbType = "TIMESTAMP", CanBeNull = false)]
        public System.DateTime DhCreation { get; set; }

        [Column(Name = "IPV4", DbType = "INTEGER", CanBeNull = false)]
        public int IpV4 { get; set; }

        [Column(Name = "IPNBIDENTIQUE", DbType = "INTEGER", CanBeNull = false)]
        public int IpNbIdentique { get; set; }

        //--/////--------------------------------------------- CONSTRUCTEURS

        public Machine()
        {
            // Every VARCHAR column here is declared non-null, so all five string properties start
            // empty; the integer and timestamp properties keep their type defaults of 0 and
            // DateTime.MinValue.
            VersionOs = VersionFramework = VersionLogiciel = CartesGraphiques = Processeurs = string.Empty;
        }
    }
}
