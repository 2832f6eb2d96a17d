/*
 * Groups one device's I/O objects, counters, pulse train outputs and network objects into a single
 * record for XML serialization. Lists carrying an XmlElement name are written as repeated elements
 * directly under the device, while the four network lists get a wrapper element named after the
 * property. The constructor creates every list empty, and leaves InputModule, OutputModule and
 * Name unassigned.
 */
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;
using System.Collections.Generic;
using System.Xml.Serialization;
using PulseTrainOutput = JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.PulseTrainOutput;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Metadatas
{
    public class DeviceMetadata
    {
        /// <summary>
        /// AnalogInput and AnalogOutput share the AnalogIO type, so only their element names, IW
        /// and QW, tell them apart when read back; the status lists work the same way with IWS and
        /// QWS.
        /// </summary>
        [XmlElement(ElementName = "IW")]
        public List<AnalogIO> AnalogInput { get; set; }

        [XmlElement(ElementName = "IWS")]
        public List<AnalogIoStatus> AnalogInputStatus { get; set; }

        [XmlElement(ElementName = "QW")]
        public List<AnalogIO> AnalogOutput { get; set; }

        [XmlElement(ElementName = "QWS")]
        public List<AnalogIoStatus> AnalogOutputStatus { get; set; }

        [XmlElement(ElementName = "I")]
        public List<DiscretInput> DigitalInputs { get; set; }

        [XmlElement(ElementName = "Q")]
        public List<DiscretOutput> DigitalOutputs { get; set; }

        [XmlElement(ElementName = "HSC")]
        public List<PLCObjects.FunctionBlocks.HighSpeedCounter> HighSpeedCounters { get; set; }

        /// <summary>
        /// Through the alias at the top of the file, this resolves to the IOObjects type.
        /// </summary>
        [XmlElement(ElementName = "PTO")]
        public List<PulseTrainOutput> PulseTrainOutputs { get; set; }

        public DynamiqueEnumType InputModule { get; set; }
        public DynamiqueEnumType OutputModule { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// These four lists have no XmlElement attribute, so each is serialized inside its own
        /// wrapper element rather than flat like the hardware lists above.
        /// </summary>
        public List<NetworkObject> InputAssemblys { get; set; }
        public List<NetworkObject> OutputAssemblys { get; set; }
        public List<NetworkObject> InputRegisters { get; set; }
        public List<NetworkObject> HoldingRegisters { get; set; }

        public DeviceMetadata()
        {
            AnalogInput = new List<AnalogIO>();
            AnalogInputStatus = new List<AnalogIoStatus>();
            AnalogOutput = new List<AnalogIO>();
            AnalogOutputStatus = new List<AnalogIoStatus>();
            DigitalInputs = new List<DiscretInput>();
            DigitalOutputs = new List<DiscretOutput>();
            HighSpeedCounters = new List<PLCObjects.FunctionBlocks.HighSpeedCounter>();
            PulseTrainOutputs = new List<PulseTrainOutput>();
            InputAssemblys = new List<NetworkObject>();
            OutputAssemblys = new List<NetworkObject>();
            InputRegisters = new List<NetworkObject>();
            HoldingRegisters = new List<NetworkObject>();
        }
    }
}
