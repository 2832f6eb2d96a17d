/*
 * Maps one scroll-bar record between its byte struct and its integer properties: position, size,
 * orientation and attached zone id. setData copies the decoded fields in. getExportData packs them
 * back into one byte each and throws through getOverflowException when a value exceeds 255.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    using Entities.Display.ScreenDefinitionFile.Enum;
    using System.Xml.Serialization;

    public class ScrollBar : StructureUInt16<UmasScrollBarStruct>
    {
        [XmlAttribute]
        public int HorizontalPosition { get; set; }

        [XmlAttribute]
        public int VerticalPosition { get; set; }

        [XmlAttribute]
        public int Width { get; set; }

        [XmlAttribute]
        public int Height { get; set; }

        [XmlAttribute]
        public Orientation Orientation { get; set; }

        [XmlAttribute]
        public int AttachedZoneId { get; set; }

        public ScrollBar()
        {
        }

        public ScrollBar(byte[] data, int position) : base(data, position)
        {
        }

        protected internal override void setData(UmasScrollBarStruct umasObject)
        {
            this.HorizontalPosition = umasObject.horizontalPosition;
            this.VerticalPosition = umasObject.verticalPosition;
            this.Width = umasObject.width;
            this.Height = umasObject.height;
            this.Orientation = (Orientation)umasObject.orientation;
            this.AttachedZoneId = umasObject.attachedZoneId;
        }

        protected internal override byte[] getExportData()
        {
            UmasScrollBarStruct umasScrollBarStruct = new UmasScrollBarStruct();

            // Each field is one byte. The checks run in the order HorizontalPosition,
            // VerticalPosition, Width, Height, AttachedZoneId, and the first field above 255 is
            // the one reported.
            if (255 < this.HorizontalPosition)
            {
                throw this.getOverflowException("HorizontalPosition", 255);
            }

            umasScrollBarStruct.horizontalPosition = (byte)this.HorizontalPosition;

            if (255 < this.VerticalPosition)
            {
                throw this.getOverflowException("VerticalPosition", 255);
            }

            umasScrollBarStruct.verticalPosition = (byte)VerticalPosition;

            if (255 < this.Width)
            {
                throw this.getOverflowException("Width", 255);
            }

            umasScrollBarStruct.width = (byte)Width;

            if (255 < this.Height)
            {
                throw this.getOverflowException("Height", 255);
            }

            umasScrollBarStruct.height = (byte)Height;

            // Orientation is cast straight to a byte; unlike the other fields, it has no range
            // check.
            umasScrollBarStruct.orientation = (byte)Orientation;

            if (255 < this.AttachedZoneId)
            {
                throw this.getOverflowException("AttachedZoneId", 255);
            }

            umasScrollBarStruct.attachedZoneId = (byte)AttachedZoneId;

            return this.serializer.RawSerialize(umasScrollBarStruct);
        }
    }
}
