/*
 * Maps one widget record between its byte struct and its type and position properties. Screen lays
 * widgets out back to back, so every record has the same fixed size.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    using Entities.Display.ScreenDefinitionFile.Enum;
    using System.Xml.Serialization;

    public class Widget : StructureUInt16<UmasWidgetStruct>
    {
        [XmlAttribute]
        public int VerticalPosition { get; set; }

        [XmlAttribute]
        public int HorizontalPosition { get; set; }

        [XmlAttribute]
        public WidgetType WidgetType { get; set; }

        public Widget()
        {
        }

        public Widget(byte[] data, int position) : base(data, position)
        {
        }

        protected internal override void setData(UmasWidgetStruct umasObject)
        {
            this.WidgetType = (WidgetType)umasObject.widgetType;
            this.HorizontalPosition = umasObject.horizontalPosition;
            this.VerticalPosition = umasObject.verticalPosition;
        }

        protected internal override byte[] getExportData()
        {
            UmasWidgetStruct umasWidgetStruct = new UmasWidgetStruct();

            // WidgetType is cast to a byte without a range check.
            umasWidgetStruct.widgetType = (byte)WidgetType;

            // Both positions are single bytes, so values above 255 throw; the horizontal position
            // is checked first.
            if (255 < this.HorizontalPosition)
            {
                throw this.getOverflowException("HorizontalPosition", 255);
            }

            umasWidgetStruct.horizontalPosition = (byte)this.HorizontalPosition;

            if (255 < this.VerticalPosition)
            {
                throw this.getOverflowException("VerticalPosition", 255);
            }

            umasWidgetStruct.verticalPosition = (byte)VerticalPosition;

            return this.serializer.RawSerialize(umasWidgetStruct);
        }
    }
}
