using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Serialization
{
    /// <summary>
    /// Reads and writes a collection as one XML element that holds one child element per item,
    /// each item serialized with the XmlSerializer of its type.
    /// </summary>
    public static class SerializationHelper
    {
        /// <summary>
        /// Adds to a collection the items of the child elements of a node.
        /// </summary>
        /// <typeparam name="T">Type of the items.</typeparam>
        /// <param name="node">The collection element.</param>
        /// <param name="target">The collection to fill.</param>
        public static void ReadCollection<T>(XmlNode node, ICollection<T> target)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType != XmlNodeType.Element)
                {
                    continue;
                }

                var serializer = new XmlSerializer(typeof(T), new XmlRootAttribute(child.Name));
                using (var reader = new XmlNodeReader(child))
                {
                    target.Add((T)serializer.Deserialize(reader));
                }
            }
        }

        /// <summary>
        /// Writes a collection element that holds one element per item.
        /// </summary>
        /// <typeparam name="T">Type of the items.</typeparam>
        /// <param name="writer">The writer.</param>
        /// <param name="items">The items.</param>
        /// <param name="collectionName">Name of the collection element.</param>
        /// <param name="itemName">Name of each item element.</param>
        public static void WriteCollection<T>(XmlWriter writer, IEnumerable<T> items, string collectionName, string itemName)
        {
            var serializer = new XmlSerializer(typeof(T), new XmlRootAttribute(itemName));
            var namespaces = new XmlSerializerNamespaces();
            namespaces.Add(string.Empty, string.Empty);

            writer.WriteStartElement(collectionName);
            foreach (T item in items)
            {
                serializer.Serialize(writer, item, namespaces);
            }

            writer.WriteEndElement();
        }
    }
}
