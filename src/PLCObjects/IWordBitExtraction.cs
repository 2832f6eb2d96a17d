/*
 * Exposes the word bit extraction addresses as a sequence of strings.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    using System.Collections.Generic;

    public interface IWordBitExtraction
    {
        IEnumerable<string> GetWordBitExtractionAddress { get; }
    }
}
