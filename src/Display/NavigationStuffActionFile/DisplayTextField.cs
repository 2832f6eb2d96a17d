/*
 * Holds one text field that can act either as plain text or as a label name, switched by IsLabel.
 * Type follows that flag, giving LABEL or TEXT. The setters raise change notifications only when
 * the value really changes. The converters build a new Label or Text from the stored string.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    public class DisplayTextField : KP_DataObject
    {
        private bool _isLabel;
        private string _value;


        public DisplayTextField()
        {
            _isLabel = false;
            _value = string.Empty;
        }

        /// <summary>
        /// Copies both the flag and the string from another field. As in the other constructors,
        /// the fields are set directly, so no change notification is raised.
        /// </summary>
        public DisplayTextField(DisplayTextField field)
        {
            _isLabel = field.IsLabel;
            _value = field.Value;
        }

        public DisplayTextField(Text displayString)
        {
            _isLabel = false;
            _value = displayString.TextValue;
        }

        /// <summary>
        /// A Label becomes a field with IsLabel true that keeps the label's Name, whereas a Text
        /// keeps its TextValue with IsLabel false.
        /// </summary>
        public DisplayTextField(Label displayLabel)
        {
            _isLabel = true;
            _value = displayLabel.Name;
        }

        public bool IsLabel
        {
            get
            {
                return _isLabel;
            }
            set
            {
                if (_isLabel != value)
                {
                    _isLabel = value;
                    RaisePropertyChanged("IsLabel", true, true);
                }
            }
        }

        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                // String != compares contents, so assigning an equal string raises no
                // notification.
                if (_value != value)
                {
                    _value = value;
                    RaisePropertyChanged("Value", true, true);
                }
            }
        }

        public override DataObjectType Type
        {
            get
            {
                if (IsLabel)
                {
                     return DataObjectType.LABEL;
                }
                return DataObjectType.TEXT;
            }
        }

        /// <summary>
        /// Builds a Label from Value whatever IsLabel says; ToDisplayString does the same for Text.
        /// </summary>
        public Label ToDisplayLabel()
        {
            return new Label(Value);
        }

        public Text ToDisplayString()
        {
            return new Text(Value);
        }
    }
}
