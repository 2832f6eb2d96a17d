/*
 * Records, per PLC object type, the index of the last automatically allocated object into the
 * shared _lastAllocatedBasePlcObjects collection, keyed by the object's Type.
 * FillLastAllocatedBasePlcObjects reads the project's SoftwareConfiguration, but only while both a
 * project and a connected application context are present. It then walks nine allocation settings
 * in a fixed order: memory bits, memory words (with double words and floats), constant words (with
 * constant double words and floats), timers, counters, registers, drums, shift bit registers and
 * step counters. Settings whose mode is not Automatic are skipped. The isUploading flag picks how
 * the last index is found: from the configured ForcedCount when uploading, or from the last item
 * flagged as allocated otherwise.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Win32;
// Resource
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    public partial class PlcObjects : IDisposable
    {
        /// <summary>
        /// Each call adds at most one entry per object type and never clears
        /// _lastAllocatedBasePlcObjects, so any entries already in it stay and the caller controls
        /// its contents between calls.
        /// </summary>
        private void FillLastAllocatedBasePlcObjects(bool isUploading)
        {
            // Without a project, a context or a live connection, the method returns without
            // touching the collection. The && chain short-circuits, so IsConnected is read only
            // when the context is not null.
            if (_project != null && _applicationContext != null && _applicationContext.IsConnected)
            {
                // Only automatic allocation is tracked. A category in any other mode gets no
                // entry, so its type stays absent from the collection.
                if (_project.SoftwareConfiguration.MemoryBitsMemoryAllocation.Allocation == AllocationModeEnum.Automatic)
                {
                    if (isUploading)
                    {
                        // When uploading, the last index is taken as ForcedCount - 1, and the bit
                        // with exactly that Index is looked up; for example, ForcedCount 32 looks
                        // for index 31. With ForcedCount 0 the searched index is -1.
                        var allocateItem = _project.SoftwareConfiguration.MemoryBits.FirstOrDefault(m =>
                            m.Index == _project.SoftwareConfiguration.MemoryBitsMemoryAllocation.ForcedCount - 1);
                        // If no bit carries the searched index, nothing is added for MemoryBit.
                        if (allocateItem != null)
                        {
                            // The item's Index, not the item itself, is stored under
                            // typeof(MemoryBit).
                            _lastAllocatedBasePlcObjects.Add(typeof(MemoryBit),
                                allocateItem.Index);
                        }
                    }
                    else
                    {
                        // Outside an upload the IsAllocated flags decide. LastOrDefault returns
                        // the allocated bit that comes last in the collection's enumeration order,
                        // which is the highest Index only if MemoryBits is kept ordered by Index.
                        var allocateItem =
                            _project.SoftwareConfiguration.MemoryBits.LastOrDefault(m => m.IsAllocated);
                        if (allocateItem != null)
                        {
                            _lastAllocatedBasePlcObjects.Add(typeof(MemoryBit),
                                allocateItem.Index);
                        }
                    }
                }
                // Memory words share one allocation setting with memory double words and memory
                // floats, so all three types are checked against the word ForcedCount and the word
                // mode.
                if (_project.SoftwareConfiguration.MemoryWordsMemoryAllocation.Allocation == AllocationModeEnum.Automatic)
                {
                    if (isUploading)
                    {
                        var allocateItem =
                            _project.SoftwareConfiguration.MemoryWords.FirstOrDefault(m =>
                            m.Index == _project.SoftwareConfiguration.MemoryWordsMemoryAllocation.ForcedCount - 1);
                        // Each lookup stands alone. A missing word skips only the MemoryWord
                        // entry, and double words and floats are still searched.
                        if (allocateItem != null)
                        {
                            _lastAllocatedBasePlcObjects.Add(typeof(MemoryWord),
                                allocateItem.Index);
                        }
                        // A double word is matched when Index + 1 equals the last word index, so
                        // the two slots Index and Index + 1 end on the last forced word. For
                        // example, ForcedCount 10 gives last word 9 and matches the double word at
                        // index 8. If no double word has that index, nothing is added for
                        // MemoryDoubleWord.
                        var allocateDoubleWordItem = _project.SoftwareConfiguration.MemoryDoubleWords.FirstOrDefault(m =>
                                m.Index + 1 == _project.SoftwareConfiguration.MemoryWordsMemoryAllocation.ForcedCount - 1);
                        if (allocateDoubleWordItem != null)
                        {
                            _lastAllocatedBasePlcObjects.Add(typeof(MemoryDoubleWord),
                                allocateDoubleWordItem.Index);
                        }
                        // Floats follow the same two-slot rule as double words, so with
                        // ForcedCount 10 the float at index 8 is recorded under MemoryFloat.
                        var allocateFloatItem = _project.SoftwareConfiguration.MemoryFloats.FirstOrDefault(m =>
                               m.Index + 1 == _project.SoftwareConfiguration.MemoryWordsMemoryAllocation.ForcedCount - 1);
                        if (allocateFloatItem != null)
                        {
                            _lastAllocatedBasePlcObjects.Add(typeof(MemoryFloat),
                                allocateFloatItem.Index);
                        }
                    }
                    else
                    {
                        // Each of the three word-sized collections is searched on its own
                        // IsAllocated flags. The recorded word, double word and float indices
                        // therefore need not line up the way they do in the upload branch. This
                        // variable holds a MemoryWord.
                        var allocateDoubleWord =
                            _project.SoftwareConfiguration.MemoryWords.LastOrDefault(m => m.IsAllocated);
                        if (allocateDoubleWord != null)
                        {
                            _lastAllocatedBasePlcObjects.Add(typeof(MemoryWord),
                                allocateDoubleWord.Index);
                        }
                        // This variable holds the last allocated MemoryDoubleWord, which is
                        // recorded under that type.
                        var allocateWord =
                            _project.SoftwareConfiguration.MemoryDoubleWords.LastOrDefault(m => m.IsAllocated);
                        if (allocateWord != null)
                        {
                            _lastAllocatedBasePlcObjects.Add(typeof(MemoryDoubleWord),
                                allocateWord.Index);
                        }
                        // The last allocated memory float is recorded under MemoryFloat,
                        // independent of the two lookups above.
                        var allocateFloat =
                            _project.SoftwareConfiguration.MemoryFloats.LastOrDefault(m => m.IsAllocated);
                        if (allocateFloat != null)
                        {
                            _lastAllocatedBasePlcObjects.Add(typeof(MemoryFloat),
                                allocateFloat.Index);
                        }
                    }
                }
                // Constant words mirror the memory-word block. The single
                // ConstantWordsMemoryAllocation setting governs the ConstantWord,
                // ConstantDoubleWord and ConstantFloat entries.
                if (_project.SoftwareConfiguration.ConstantWordsMemoryAllocation.Allocation == AllocationModeEnum.Automatic)
                {
                    if (isUploading)
                    {
                        // As with memory words, the constant word whose Index equals ForcedCount -
                        // 1 is taken as the last one; ForcedCount 4 looks for index 3.
                        var allocateItem =
                            _project.SoftwareConfiguration.ConstantWords.FirstOrDefault(m =>
                            m.Index == _project.SoftwareConfiguration.ConstantWordsMemoryAllocation.ForcedCount - 1);
                        if (allocateItem != null)
                        {
                            _lastAllocatedBasePlcObjects.Add(typeof(ConstantWord),
                                allocateItem.Index);
                        }
                        // This uses the same Index + 1 rule as memory double words, measured
                        // against the constant-word ForcedCount; ForcedCount 4 matches the
                        // constant double word at index 2.
                        var allocateDoubleWordItem = _project.SoftwareConfiguration.ConstantDoubleWords.FirstOrDefault(m =>
                                m.Index + 1 == _project.SoftwareConfiguration.ConstantWordsMemoryAllocation.ForcedCount - 1);
                        if (allocateDoubleWordItem != null)
                        {
                            _lastAllocatedBasePlcObjects.Add(typeof(ConstantDoubleWord),
                                allocateDoubleWordItem.Index);
                        }
                        // Items from ConstantMemoryFloats are matched by the same two-slot rule
                        // and stored under the ConstantFloat type key.
                        var allocateFloatItem = _project.SoftwareConfiguration.ConstantMemoryFloats.FirstOrDefault(m =>
                               m.Index + 1 == _project.SoftwareConfiguration.ConstantWordsMemoryAllocation.ForcedCount - 1);
                        if (allocateFloatItem != null)
                        {
                            _lastAllocatedBasePlcObjects.Add(typeof(ConstantFloat),
                                allocateFloatItem.Index);
                        }
                    }
                    else
                    {
                        // This variable holds the last allocated ConstantWord, and the next one
                        // holds a ConstantDoubleWord. Each collection is searched by its own
                        // allocation flags.
                        var allocateDoubleWord =
                            _project.SoftwareConfiguration.ConstantWords.LastOrDefault(m => m.IsAllocated);
                        if (allocateDoubleWord != null)
                        {
                            _lastAllocatedBasePlcObjects.Add(typeof(ConstantWord),
                                allocateDoubleWord.Index);
                        }
                        var allocateWord =
                            _project.SoftwareConfiguration.ConstantDoubleWords.LastOrDefault(m => m.IsAllocated);
                        if (allocateWord != null)
                        {
                            _lastAllocatedBasePlcObjects.Add(typeof(ConstantDoubleWord),
                                allocateWord.Index);
                        }
                        var allocateFloat =
                            _project.SoftwareConfiguration.ConstantMemoryFloats.LastOrDefault(m => m.IsAllocated);
                        if (allocateFloat != null)
                        {
                            _lastAllocatedBasePlcObjects.Add(typeof(ConstantFloat),
                                allocateFloat.Index);
                        }
                    }
                }
                // Timers, counters, registers, drums, shift bit registers and step counters each
                // have a single collection. They follow the plain pattern used for memory bits:
                // ForcedCount - 1 when uploading, and the last allocated item otherwise.
                if (_project.SoftwareConfiguration.TimersMemoryAllocation.Allocation == AllocationModeEnum.Automatic)
                {
                    if (isUploading)
                    {
                        var allocateItem =
                            _project.SoftwareConfiguration.Timers.FirstOrDefault(m =>
                            m.Index == _project.SoftwareConfiguration.TimersMemoryAllocation.ForcedCount - 1);
                        if (allocateItem != null)
                        {
                            // Timer entries are keyed by typeof(TimerTM), so lookups in the
                            // collection must use that type.
                            _lastAllocatedBasePlcObjects.Add(typeof(TimerTM),
                                allocateItem.Index);
                        }
                    }
                    else
                    {
                        // The last timer whose IsAllocated is true in enumeration order is
                        // recorded. If none is allocated, TimerTM gets no entry.
                        var allocateItem =
                            _project.SoftwareConfiguration.Timers.LastOrDefault(m => m.IsAllocated);
                        if (allocateItem != null)
                        {
                            _lastAllocatedBasePlcObjects.Add(typeof(TimerTM),
                                allocateItem.Index);
                        }
                    }
                }
                // Counters are handled exactly like timers, under their own
                // CountersMemoryAllocation setting and the Counter key.
                if (_project.SoftwareConfiguration.CountersMemoryAllocation.Allocation == AllocationModeEnum.Automatic)
                {
                    if (isUploading)
                    {
                        var allocateItem =
                            _project.SoftwareConfiguration.Counters.FirstOrDefault(m =>
                            m.Index == _project.SoftwareConfiguration.CountersMemoryAllocation.ForcedCount - 1);
                        if (allocateItem != null)
                        {
                            _lastAllocatedBasePlcObjects.Add(typeof(Counter),
                                allocateItem.Index);
                        }
                    }
                    else
                    {
                        var allocateItem =
                            _project.SoftwareConfiguration.Counters.LastOrDefault(m => m.IsAllocated);
                        if (allocateItem != null)
                        {
                            _lastAllocatedBasePlcObjects.Add(typeof(Counter),
                                allocateItem.Index);
                        }
                    }
                }
                // Registers use RegistersMemoryAllocation and are recorded under the Register
                // type.
                if (_project.SoftwareConfiguration.RegistersMemoryAllocation.Allocation == AllocationModeEnum.Automatic)
                {
                    if (isUploading)
                    {
                        var allocateItem =
                            _project.SoftwareConfiguration.Registers.FirstOrDefault(m =>
                            m.Index == _project.SoftwareConfiguration.RegistersMemoryAllocation.ForcedCount - 1);
                        if (allocateItem != null)
                        {
                            _lastAllocatedBasePlcObjects.Add(typeof(Register),
                                allocateItem.Index);
                        }
                    }
                    else
                    {
                        var allocateItem =
                            _project.SoftwareConfiguration.Registers.LastOrDefault(m => m.IsAllocated);
                        if (allocateItem != null)
                        {
                            _lastAllocatedBasePlcObjects.Add(typeof(Register),
                                allocateItem.Index);
                        }
                    }
                }

                // Drums use DrumsMemoryAllocation and are recorded under the Drum type.
                if (_project.SoftwareConfiguration.DrumsMemoryAllocation.Allocation == AllocationModeEnum.Automatic)
                {
                    if (isUploading)
                    {
                        var allocateItem =
                            _project.SoftwareConfiguration.Drums.FirstOrDefault(m =>
                            m.Index == _project.SoftwareConfiguration.DrumsMemoryAllocation.ForcedCount - 1);
                        if (allocateItem != null)
                        {
                            _lastAllocatedBasePlcObjects.Add(typeof(Drum),
                                allocateItem.Index);
                        }
                    }
                    else
                    {
                        var allocateItem =
                            _project.SoftwareConfiguration.Drums.LastOrDefault(m => m.IsAllocated);
                        if (allocateItem != null)
                        {
                            _lastAllocatedBasePlcObjects.Add(typeof(Drum),
                                allocateItem.Index);
                        }
                    }
                }
                // The Sbrs allocation setting governs the ShiftBitRegisters collection, whose
                // entry is recorded under ShiftBitRegister.
                if (_project.SoftwareConfiguration.SbrsMemoryAllocation.Allocation == AllocationModeEnum.Automatic)
                {
                    if (isUploading)
                    {
                        var allocateItem =
                            _project.SoftwareConfiguration.ShiftBitRegisters.FirstOrDefault(m =>
                            m.Index == _project.SoftwareConfiguration.SbrsMemoryAllocation.ForcedCount - 1);
                        if (allocateItem != null)
                        {
                            _lastAllocatedBasePlcObjects.Add(typeof(ShiftBitRegister),
                                allocateItem.Index);
                        }
                    }
                    else
                    {
                        var allocateItem =
                            _project.SoftwareConfiguration.ShiftBitRegisters.LastOrDefault(m => m.IsAllocated);
                        if (allocateItem != null)
                        {
                            _lastAllocatedBasePlcObjects.Add(typeof(ShiftBitRegister),
                                allocateItem.Index);
                        }
                    }
                }
                // The Scs allocation setting governs StepCounters, recorded under StepCounter.
                // This is the last category checked, so by this point the call has added at most
                // one entry for each of the thirteen types it handles.
                if (_project.SoftwareConfiguration.ScsMemoryAllocation.Allocation == AllocationModeEnum.Automatic)
                {
                    if (isUploading)
                    {
                        var allocateItem =
                            _project.SoftwareConfiguration.StepCounters.FirstOrDefault(m =>
                            m.Index == _project.SoftwareConfiguration.ScsMemoryAllocation.ForcedCount - 1);
                        if (allocateItem != null)
                        {
                            _lastAllocatedBasePlcObjects.Add(typeof(StepCounter),
                                allocateItem.Index);
                        }
                    }
                    else
                    {
                        // As in the other single-collection categories, an empty StepCounters or
                        // one with nothing allocated leaves StepCounter without an entry.
                        var allocateItem =
                            _project.SoftwareConfiguration.StepCounters.LastOrDefault(m => m.IsAllocated);
                        if (allocateItem != null)
                        {
                            _lastAllocatedBasePlcObjects.Add(typeof(StepCounter),
                                allocateItem.Index);
                        }
                    }
                }
            }
        }
    }
}
