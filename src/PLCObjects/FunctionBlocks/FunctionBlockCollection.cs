using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Xml;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// Class that describes all function block collection
    /// </summary>
    [Serializable]
    public class FunctionBlockCollection : ObservableCollection<IFunctionBlock>, IXmlSerializable
    {
        #region Constants

        /// <summary>
        /// Constants for the number of motion PTO that can be allocated at max: 86.
        /// </summary>
        public const int MaxMotionPtoSingleAxisObjectsAllocated = 86;

        /// <summary>
        /// Constants for the number of motion PTO Single Axis that can be allocated at max: 86.
        /// Note: those number are from CoDeSys, they are not declared anywhere in SoMachine's source code or resx. So it may change in future.
        /// </summary>
        public static readonly IEnumerable<ProgramElementTypes> MotionSingleAxisTypes = new List<ProgramElementTypes>()
        {
            ProgramElementTypes.McPowerPto,
            ProgramElementTypes.McMoveVelocityPto,
            ProgramElementTypes.McMoveRelativePto,
            ProgramElementTypes.McMoveAbsolutePto,
            ProgramElementTypes.McHomePto,
            ProgramElementTypes.McSetPositionPto,
            ProgramElementTypes.McStopPto,
            ProgramElementTypes.McHaltPto
        };

        /// <summary>
        /// Number of motion PTO Motion Task objects that can be allocated at max.
        /// </summary>
        public int MaxMotionPtoMotionTaskObjectsAllocated { get; set; }

        /// <summary>
        /// Constants for the number of motion PTO that can be allocated at max: 4.
        /// Note: those number are from CoDeSys, they are not declared anywhere in SoMachine's source code or resx. So it may change in future.
        /// </summary>
        public static readonly IEnumerable<ProgramElementTypes> MotionMotionTaskTypes = new List<ProgramElementTypes>()
        {
            ProgramElementTypes.McMotionTaskPto
        };

        /// <summary>
        /// Constants for the number of administrative PTO that can be allocated at max: 40.
        /// Note: those number are from CoDeSys, they are not declared anywhere in SoMachine's source code or resx. So it may change in future.
        /// </summary>
        public const int MaxAdministrativePtoObjectsAllocated = 40;

        /// <summary>
        /// Constants for the number of administrative PTO
        /// Note: those number are from CoDeSys, they are not declared anywhere in SoMachine's source code or resx. So it may change in future.
        /// </summary>
        public static readonly IEnumerable<ProgramElementTypes> AdministrativeTypes = new List<ProgramElementTypes>()
        {
            ProgramElementTypes.McReadActualVelocityPto,
            ProgramElementTypes.McReadActualPositionPto,
            ProgramElementTypes.McReadStsPto,
            ProgramElementTypes.McReadMotionStatePto,
            ProgramElementTypes.McReadAxisErrorPto,
            ProgramElementTypes.McResetPto,
            ProgramElementTypes.McTouchProbePto,
            ProgramElementTypes.McAbortTriggerPto,
            ProgramElementTypes.McReadParameterPto,
            ProgramElementTypes.McWriteParameterPto
        };

        /// <summary>
        /// Constants for other function blocks that may have PTO
        /// </summary>
        public static readonly HashSet<ProgramElementTypes> OtherTypes = new HashSet<ProgramElementTypes>()
        {
            ProgramElementTypes.RtcFunctionBlock,
            ProgramElementTypes.McJogAtv,
            ProgramElementTypes.McMoveVelAtv,
            ProgramElementTypes.McPowerAtv,
            ProgramElementTypes.McReadMotionStateAtv,
            ProgramElementTypes.McReadStatusAtv,
            ProgramElementTypes.McResetAtv,
            ProgramElementTypes.McStopAtv,
            ProgramElementTypes.DataLoggingBlock,
        };

        #endregion

        /// <summary>
        /// Indexer to get function blocks by type
        /// </summary>
        /// <param name="programType">Programm element type</param>
        /// <returns>Collection of function block</returns>
        public IFunctionBlock[] this[ProgramElementTypes programType]
        {
            get
            {
                return this.Where(item => item.ProgramElementType == programType).ToArray();
            }
        }

        public bool IsMotionSingleAxisProgramElementType(ProgramElementTypes programElementType)
        {
            return MotionSingleAxisTypes.Any(t => t == programElementType);
        }

        public int MotionSingleAxisObjectsAllocated
        {
            get
            {
                return GetPtoObjectsAllocated(MotionSingleAxisTypes);
            }
        }

        /// <summary>
        /// When more blocks are allocated than the limit allows, the result goes negative rather
        /// than being clamped to zero.
        /// </summary>
        public int MotionSingleAxisPtoObjectsStillAvailable => MaxMotionPtoSingleAxisObjectsAllocated - MotionSingleAxisObjectsAllocated;

        public bool IsMotionMotionTaskProgramElementType(ProgramElementTypes programElementType)
        {
            return MotionMotionTaskTypes.Any(t => t == programElementType);
        }

        public int MotionMotionTaskObjectsAllocated
        {
            get
            {
                return GetPtoObjectsAllocated(MotionMotionTaskTypes);
            }
        }

        /// <summary>
        /// The default limit is zero until this property is assigned, so before that the result is
        /// zero or negative.
        /// </summary>
        public int MotionMotionTaskPtoObjectsStillAvailable => MaxMotionPtoMotionTaskObjectsAllocated - MotionMotionTaskObjectsAllocated;

        public bool IsAdministrativeProgramElementType(ProgramElementTypes programElementType)
        {
            return AdministrativeTypes.Any(t => t == programElementType);
        }

        public int AdministrativeObjectsAllocated
        {
            get
            {
                return GetPtoObjectsAllocated(AdministrativeTypes);
            }
        }
        /// <summary>
        /// The same result is reached as with the other limits. With an allocation of 42, the
        /// result is -2.
        /// </summary>
        public int AdministrativePtoObjectsStillAvailable => MaxAdministrativePtoObjectsAllocated - AdministrativeObjectsAllocated;

        public bool IsOtherFunctionBlockProgramElementType(ProgramElementTypes programElementTypes)
        {
            return OtherTypes.Contains(programElementTypes);
        }

        public int GetPtoObjectsAllocated(IEnumerable<ProgramElementTypes> programElementTypes)
        {
            // The per-type counts are added together. Each count comes from the highest allocated
            // index rather than from the number of blocks.
            return programElementTypes.Sum(programElementType => GetPtoObjectAllocated(programElementType));
        }

        /// <summary>
        /// Get number of PTO whether it is allocated or not
        /// </summary>
        /// <param name="programElementType">Program element type</param>
        /// <returns>Number of PTO objects of the given type</returns>
        public int GetAllPtoObject(ProgramElementTypes programElementType)
        {
            // Every block of the type that derives from FunctionBlockBase is counted, whether or
            // not it is allocated.
            return this[programElementType].Count(fb => fb is FunctionBlockBase);
        }

        /// <summary>
        /// Get first PTO object that has not been allocated
        /// </summary>
        /// <param name="programElementType">Program element type</param>
        /// <returns>Index following the last allocated PTO object, 0 if none is allocated</returns>
        public int GetPtoObjectAllocated(ProgramElementTypes programElementType)
        {
            var lastallocatedFb = this[programElementType].Where(fb => fb is FunctionBlockBase).Cast<FunctionBlockBase>().LastOrDefault(fb => fb.IsAllocated);
            // The result is the index of the last allocated block in collection order, plus one.
            // An allocated block at index 3 gives 4 even when the blocks at indexes 0 to 2 are
            // free, and the result is 0 when no block is allocated.
            return lastallocatedFb?.Index + 1 ?? 0;
        }

        /// <summary>
        /// This method always returns <see langword="null" />.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Xml.Schema.XmlSchema"/> that describes the XML representation of the object that is produced by the <see cref="M:System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter)"/> method and consumed by the <see cref="M:System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader)"/> method.
        /// </returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <param name="reader"><see cref="T:System.Xml.XmlReader"/> stream from which the object is deserialized. </param>
        public void ReadXml(XmlReader reader)
        {
            var xmlDoc = new XmlDocumentSecure();
            // The whole element is read into a document, which moves the reader past it. Only the
            // first child node is then checked for the FunctionBlocks name.
            xmlDoc.LoadXml(reader.ReadOuterXml());

            var functionBlocksNode = xmlDoc.FirstChild;
            if (functionBlocksNode != null)
            {
                if (functionBlocksNode.Name == @"FunctionBlocks")
                {
                    foreach (XmlNode node in functionBlocksNode.ChildNodes)
                    {
                        var typeAttribute = node.Attributes[@"Type"];
                        if (typeAttribute != null)
                        {
                            //Get type of the function block from its full name
                            var type = Type.GetType(typeAttribute.Value);
                            if (type != null)
                            {
                                // Every child is parsed as a separate fragment, and this context
                                // declares the xsd prefix that the serialized blocks may use.
                                var namespaceManager = new XmlNamespaceManager(reader.NameTable);
                                namespaceManager.AddNamespace(@"xsd", @"http://www.w3.org/2001/XMLSchema");
                                var context = new XmlParserContext(reader.NameTable, namespaceManager, null, XmlSpace.None);
                                var settings = new XmlReaderSettings();
                                var serializer = new XmlSerializer(type);
                                foreach (XmlNode child in node.ChildNodes)
                                {
                                    using (var memoryStreamReader = XmlReader.Create(new StringReader(child.OuterXml), settings, context))
                                    {
                                        // A child that deserializes to something other than
                                        // IFunctionBlock is dropped without notice. A malformed
                                        // child makes the serializer throw.
                                        var functionBlock = serializer.Deserialize(memoryStreamReader) as IFunctionBlock;

                                        // add a property changed cookie
                                        if (functionBlock != null)
                                        {
                                            // The contextual validation is not serialized, so it
                                            // is taken from a new block of the same type.
                                            var newBlock = FunctionBlockFactoryManager.Instance.CreateSingle(functionBlock.ProgramElementType);
                                            foreach (FbParameterElementBase parameter in functionBlock.Parameters)
                                            {
                                                parameter.ContextualValidation = newBlock.GetParameterByValuePropertyName(parameter.ValuePropertyName).ContextualValidation;
                                            }

                                            // Events are subscribed before Add, so the block is
                                            // already wired when the collection raises its change
                                            // notification.
                                            functionBlock.SubscribeElementEvents();
                                            Add(functionBlock);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer"><see cref="T:System.Xml.XmlWriter"/> stream to which the object is serialized.</param>
        public void WriteXml(XmlWriter writer)
        {
            // Group all element by their ProgramType
            var query = from item in this group item by item.ProgramElementType;
            foreach (var group in query)
            {
                // Writes the root element with its attribute "Type"
                var rootNode = $@"{group.Key.GetStringValue()}FunctionBlocks";
                writer.WriteStartElement(rootNode);

                // first item has the type
                var item = group.FirstOrDefault();
                if (item != null)
                {
                    // The Type attribute is taken from the first item of the group, and ReadXml
                    // deserializes every child with that single type.
                    writer.WriteAttributeString(@"Type", item.GetType().FullName);

                    // Serialize each functionblock
                    foreach (var fb in group)
                    {
                        var xmlSerializer = new XmlSerializer(fb.GetType());
                        xmlSerializer.Serialize(writer, fb);
                    }
                }

                writer.WriteEndElement();
            }
        }
    }
}
