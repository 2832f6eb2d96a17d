using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Xunit;

// The library's context is one per process, so the tests run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JaldeMex.Automation.SoMachineBasic.Entities.Tests
{
    internal static class XmlRoundTrip
    {
        /// <summary>
        /// Writes the value inside an element of the given name and reads it back into a new
        /// instance, as a document holding it would.
        /// </summary>
        public static T Through<T>(T value, string elementName) where T : IXmlSerializable, new()
        {
            var xml = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(xml))
            {
                writer.WriteStartElement(elementName);
                value.WriteXml(writer);
                writer.WriteEndElement();
            }
            var read = new T();
            using (XmlReader reader = XmlReader.Create(new StringReader(xml.ToString())))
            {
                reader.MoveToContent();
                read.ReadXml(reader);
            }
            return read;
        }
    }
}
