/*
 * Stand-in for WsDatas of the maker's web-service library (Welteria.ToolsWs), which no registry
 * serves. It holds the named values of one web-service call: a text with its type, an object that
 * crosses as CSV (ICsv.VersCsv, read back with DepuisCsv) and a byte array. On the wire, which is
 * this stand-in's own plain format, a message is a header line followed by one line per value,
 * "key<TAB>type<TAB>value", every field in Base64 of its UTF-8 bytes (the bytes themselves for a
 * byte array), so that the whole message is ASCII.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Welteria.Tools.Db.Generique;

[assembly: InternalsVisibleTo("OrthoServeur")]

namespace Welteria.ToolsWs
{
    public class WsDatas
    {
        #region Attributs

        internal const string TYPE_CSV = "csv";
        internal const string TYPE_OCTETS = "octets";

        private readonly Dictionary<string, Donnee> _donnees = new Dictionary<string, Donnee>();

        private class Donnee
        {
            public string Type;
            public byte[] Octets;
        }

        #endregion

        #region Méthodes

        public WsDatas SetData(string cle, string valeur, string type)
        {
            return Affecter(cle, type, Encoding.UTF8.GetBytes(valeur ?? string.Empty));
        }

        public WsDatas SetData(string cle, ICsv objet)
        {
            return Affecter(cle, TYPE_CSV, Encoding.UTF8.GetBytes(objet.VersCsv()));
        }

        internal WsDatas SetData(string cle, byte[] octets)
        {
            return Affecter(cle, TYPE_OCTETS, octets);
        }

        private WsDatas Affecter(string cle, string type, byte[] octets)
        {
            _donnees[cle] = new Donnee { Type = type, Octets = octets };
            return this;
        }

        public string GetString(string cle, bool lanceException)
        {
            var donnee = Lire(cle, lanceException);
            return donnee == null ? null : Encoding.UTF8.GetString(donnee.Octets);
        }

        public T GetObjet<T>(string cle, bool lanceException) where T : ICsv, new()
        {
            var donnee = Lire(cle, lanceException);
            if (donnee == null)
                return default(T);
            var objet = new T();
            objet.DepuisCsv(Encoding.UTF8.GetString(donnee.Octets));
            return objet;
        }

        public byte[] GetByteArray(string cle, bool lanceException)
        {
            var donnee = Lire(cle, lanceException);
            return donnee == null ? null : donnee.Octets;
        }

        private Donnee Lire(string cle, bool lanceException)
        {
            Donnee donnee;
            if (_donnees.TryGetValue(cle, out donnee))
                return donnee;
            if (lanceException)
                throw new KeyNotFoundException("Donnée absente de la réponse du service web : " + cle);
            return null;
        }

        #endregion

        #region Format d'échange

        internal string VersMessage(params string[] entete)
        {
            var message = new StringBuilder(string.Join("\t", entete.Select(Coder))).Append('\n');
            foreach (var donnee in _donnees)
                message.Append(Coder(donnee.Key)).Append('\t').Append(Coder(donnee.Value.Type)).Append('\t')
                       .Append(Convert.ToBase64String(donnee.Value.Octets)).Append('\n');
            return message.ToString();
        }

        internal static WsDatas DepuisMessage(string message, out string[] entete)
        {
            var lignes = message.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (lignes.Length == 0)
                throw new FormatException("Message du service web vide");
            entete = lignes[0].Split('\t').Select(Decoder).ToArray();
            var datas = new WsDatas();
            foreach (var ligne in lignes.Skip(1))
            {
                var champs = ligne.Split('\t');
                if (champs.Length != 3)
                    throw new FormatException("Ligne du message du service web illisible : " + ligne);
                datas.Affecter(Decoder(champs[0]), Decoder(champs[1]), Convert.FromBase64String(champs[2]));
            }
            return datas;
        }

        private static string Coder(string texte)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(texte ?? string.Empty));
        }

        private static string Decoder(string texte)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(texte));
        }

        #endregion
    }
}
