/*
 * Lets a Dictionary be written to and read from XML with configurable element names. Each entry
 * becomes a nodeName element that holds a keyName element and a valueName element, and each of
 * those wraps the XmlSerializer output for the key or value. WriteXml writes only the entries.
 * ReadXml reads them back from the surrounding element the reader is positioned on.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display
{
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        private string nodeName;

        private string keyName;

        private string valueName;

        /// <summary>
        /// The same names must be used for writing and reading, because ReadXml expects each
        /// element name exactly.
        /// </summary>
        public SerializableDictionary(string nodeName = "Item", string keyName = "Key", string valueName = "Value")
        {
            this.nodeName = nodeName;
            this.keyName = keyName;
            this.valueName = valueName;
        }

        /// <summary>
        /// A separate parameterless constructor gives XmlSerializer one it can call, with the same
        /// default names.
        /// </summary>
        public SerializableDictionary()
            : this("Item", "Key", "Value")
        {
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // An empty wrapper element has no end tag, so once Read steps past it there is nothing
            // left to consume.
            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();

            if (wasEmpty)
            {
                return;
            }

            while (XmlNodeType.EndElement != reader.NodeType)
            {
                // Elements must appear in the order entry, key, value, because ReadStartElement
                // throws on any other name; Add throws on a duplicate key.
                reader.ReadStartElement(nodeName);
                reader.ReadStartElement(keyName);
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();
                reader.ReadStartElement(valueName);
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();
                this.Add(key, value);
                reader.ReadEndElement();
                // MoveToContent skips whitespace, so the loop test sees either the next entry or
                // the wrapper's end tag.
                reader.MoveToContent();
            }

            // Consumes the wrapper's end tag, leaving the reader after the element.
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            foreach (TKey key in this.Keys)
            {
                writer.WriteStartElement(this.nodeName);
                writer.WriteStartElement(this.keyName);
                keySerializer.Serialize(writer, key);
                writer.WriteEndElement();
                writer.WriteStartElement(this.valueName);
                TValue value = this[key];
                valueSerializer.Serialize(writer, value);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }
    }
}
