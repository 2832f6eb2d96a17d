/*
 * Stores one SMS text entry with an index, content and type, serializable to XML under the
 * SendRecvSmsString root, with change notification on each property and copying through Load and
 * Clone.
 */
using System;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com
{
    [Serializable]
    [XmlRoot("SendRecvSmsString")]
    public class SendRecvSmsString : BaseEntity, ICloneable
    {
        private int _index;
        private string _content;
        private SmsStringType _type;

        public int Index
        {
            get { return _index; }
            set
            {
                // Each setter notifies only when the value actually changes.
                if (value != _index)
                {
                    _index = value;
                    RaisePropertyChanged("Index");
                }
            }
        }


        public string Content
        {
            get { return _content; }
            set
            {
                if (_content != value)
                {
                    _content = value;
                    RaisePropertyChanged("Content");
                }
            }
        }


        public SmsStringType Type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    RaisePropertyChanged("Type");
                }
            }
        }

        /// <summary>
        /// Having no child entities, the deep variants below only touch this entry's own Dirty and
        /// LocalDirty flags.
        /// </summary>
        public override void SetDeepClean()
        {
            SetClean();
        }

        public override bool IsDeepDirty()
        {
            return Dirty;
        }

        public override bool IsLocalDeepDirty()
        {
            return LocalDirty;
        }

        public override void SetLocalDeepClean()
        {
            SetLocalClean();
        }

        public override void Load(BaseEntity source)
        {
            // A source of any other type, or null, leaves this entry unchanged.
            var recvSendSmsString = source as SendRecvSmsString;
            if (recvSendSmsString != null)
            {
                Index = recvSendSmsString.Index;
                Content = recvSendSmsString.Content;
                Type = recvSendSmsString.Type;
            }
        }

        public object Clone()
        {
            // The copy is built through its setters from the backing fields; Content is an
            // immutable string, so sharing the reference does not link the two entries.
            return new SendRecvSmsString
            {
                Index = _index,
                Content = _content,
                Type = _type
            };
        }
    }
}
