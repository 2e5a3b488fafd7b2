/*
 * Extends the generic dictionary so it can be written to and read from XML and binary-serialized,
 * and adds lookups that return default values instead of throwing. In XML each entry is an item
 * element holding key and value elements, each filled by an XmlSerializer for its type. ReadXml
 * expects exactly the layout that WriteXml produces. Inverser and GetKey work in the direction
 * from value to key.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

/////////////////////////////////////////////////////////////////////////////////////

namespace Welteria.Tools
{
    [Serializable]
    [XmlRoot("dictionary")]
    public class Dictionnaire<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable, ISerializable
    {
        public Dictionnaire()
        {
        }

        /// <summary>
        /// Used by binary serialization; the base class restores the entries.
        /// </summary>
        protected Dictionnaire(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        // !!Le dictionnaire renvoyé  n'est pas clairement rond si les valeurs sont les mêmes!!
        public Dictionnaire<TValue, TKey> Inverser()
        {
            var reponse = new Dictionnaire<TValue, TKey>();

            foreach (var key in Keys)
                reponse[this[key]] = key;

            return reponse;
        }

        /// <summary>
        /// A linear scan that returns the first matching key in enumeration order, or the default
        /// of TKey when no value matches.
        /// </summary>
        public TKey GetKey(TValue value)
        {
            foreach (var kvp in this)
                if (kvp.Value.Equals(value))
                {
                    return kvp.Key;
                }
            return default(TKey);
        }

        public TValue GetValue(TKey key)
        {
            // A missing key gives the default of TValue instead of an exception, so a stored
            // default value and a missing key look the same.
            if (!this.ContainsKey(key))
                return default(TValue);
            else
                return this[key];
        }

        /// <summary>
        /// IXmlSerializable allows null here.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            var keySerializer = new XmlSerializer(typeof(TKey));
            var valueSerializer = new XmlSerializer(typeof(TValue));
            // An empty wrapper element has no end tag, so once it is read there is nothing more to
            // consume.
            var wasEmpty = reader.IsEmptyElement;
            reader.Read();

            if (wasEmpty)
                return;

            // Each pass reads one item; the loop stops at the wrapper's end tag.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("item");

                reader.ReadStartElement("key");
                var key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadStartElement("value");
                var value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();

                // Add throws on a key that appears twice in the XML.
                this.Add(key, value);

                reader.ReadEndElement();

                reader.MoveToContent(); //Try to be tolerant of white space
            }

            // Consumes the wrapper's end tag so the reader ends up after the dictionary.
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            var keySerializer = new XmlSerializer(typeof(TKey));
            var valueSerializer = new XmlSerializer(typeof(TValue));

            // Writes only the items; the wrapper element is written by the caller, such as an
            // XmlSerializer using the XmlRoot name.
            foreach (var key in this.Keys)
                try
                {
                    writer.WriteStartElement("item");

                    writer.WriteStartElement("key");
                    keySerializer.Serialize(writer, key);
                    writer.WriteEndElement();

                    writer.WriteStartElement("value");
                    var value = this[key];
                    valueSerializer.Serialize(writer, value);
                    writer.WriteEndElement();

                    writer.WriteEndElement();
                }
                catch
                {
                    throw;
                }
        }
    }
}
