/*
 * Maps a flat bit index onto a collection of function-word objects. The word is index /
 * NbBitsInFunctionWord and the bit inside it is index % NbBitsInFunctionWord. With N bits per
 * word, index N+3 selects word 1, bit 3.
 */
using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    public static class InputOutputObjectHelper
    {
        public static int GetIndexInFunctionWord(int currentIndex)
        {
            return currentIndex % Constants.NbBitsInFunctionWord;
        }

        public static UserFunctionWordObject GetInputObjectFromIndex(this ObservableCollection<UserFunctionWordObject> inputObjects, int currentIndex)
        {
            // ObservableCollection is invariant, so the word objects are copied into a base-typed
            // collection; the element returned is still one of the originals, so the cast back
            // succeeds.
            var collection = new ObservableCollection<UserFunctionObject>(inputObjects);
            return (UserFunctionWordObject) GetObjectFromIndex(collection, currentIndex);
        }

        public static UserFunctionWordObject GetOutputObjectFromIndex(this ObservableCollection<UserFunctionWordObject> outputObjects, int currentIndex)
        {
            var collection = new ObservableCollection<UserFunctionObject>(outputObjects);
            return (UserFunctionWordObject) GetObjectFromIndex(collection, currentIndex);
        }

        public static UserFunctionObject GetInputObjectFromIndex(this ObservableCollection<UserFunctionObject> inputObjects, int currentIndex)
        {
            return GetObjectFromIndex(inputObjects, currentIndex);
        }

        public static UserFunctionObject GetOutputObjectFromIndex(this ObservableCollection<UserFunctionObject> outputObjects, int currentIndex)
        {
            return GetObjectFromIndex(outputObjects, currentIndex);
        }

        public static UserFunctionObject GetObjectFromIndex(ObservableCollection<UserFunctionObject> objects, int currentIndex)
        {
            // Integer division truncates toward zero, and an index past the last word makes the
            // indexer throw ArgumentOutOfRangeException.
            var functionWordInputIndex = currentIndex / Constants.NbBitsInFunctionWord;

            return objects[functionWordInputIndex];
        }
    }
}
