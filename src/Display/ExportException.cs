using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display
{
    /// <summary>
    /// Thrown when a display file cannot be exported, for example because a value does not fit
    /// in its field or the file is too long.
    /// </summary>
    [Serializable]
    public class ExportException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExportException"/> class.
        /// </summary>
        public ExportException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportException"/> class with a message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public ExportException(string message)
            : base(message)
        {
        }
    }
}
