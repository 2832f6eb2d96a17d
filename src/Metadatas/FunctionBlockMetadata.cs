/*
 * Small XML records for indexed names and for indexed comments and symbols, with RungMetadata
 * gathering a rung's main comment, name and per-object comments.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Metadatas
{
    public class NameMetadata
    {
        [XmlElement(ElementName = "i")]
        public int Index { get; set; }

        [XmlElement(ElementName = "n")]
        public string Name { get; set; }
    }

    public class ObjectMetadata
    {
        [XmlElement(ElementName = "i")]
        public int Index { get; set; }

        [XmlElement(ElementName = "c")]
        public string Coment { get; set; }

        [XmlElement(ElementName = "s")]
        public string Symbol { get; set; }
    }

    public class RungMetadata
    {
        public string MainComment { get; set; }
        public List<ObjectMetadata> Comments { get; set; }
        public string Name { get; set; }

        public bool IsLadderSelected { get; set; }
        public int RungIndex { get; set; }

        public RungMetadata()
        {
            Comments = new List<ObjectMetadata>();

            // A value of -1 means no rung index has been assigned yet.
            RungIndex = -1;
        }

        /// <summary>
        /// IsLadderSelected and RungIndex are not checked here, so a rung with only those set still
        /// counts as default. Comments must not be null: the constructor sets it, but reassigning
        /// it to null makes Any throw.
        /// </summary>
        public bool IsDefault()
        {
            return string.IsNullOrEmpty(MainComment) && string.IsNullOrEmpty(Name) && !Comments.Any();
        }
    }
}
