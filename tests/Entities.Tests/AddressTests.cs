/*
 * Checks how AddressParser splits an operand into its operand mask and its numeric indexes, how it
 * classifies masks, and the upper limit it gives each address kind. Each test first loads a
 * project through IndexProject, Host.LoadProject or Host.Start, because the recognised masks
 * depend on that project. The names of the project's user function blocks become masks of their
 * own, matched without regard to case.
 */
using JaldeMex.Automation.SoMachineBasic.Example;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Tests
{
    public class AddressTests
    {
        [Fact]
        public void AddressesOfTheProjectAreParsedAndClassified()
        {
            IndexProject.Load();
            int index;
            int[] indexes;

            // The mask is the longest known letter prefix: "%IW0.1" gives "%IW", not "%I".
            Assert.Equal("%IW", AddressParser.ItsOperandMask("%IW0.1"));
            Assert.True(AddressParser.IsTheAddressAnIo(AddressParser.ItsOperandMask("%IW0.1")));
            Assert.True(AddressParser.IsTheAddressIoScanner(AddressParser.ItsOperandMask("%IWNS3")));
            Assert.True(AddressParser.IsTheAddressDouble(AddressParser.ItsOperandMask("%MF4")));
            Assert.False(AddressParser.IsTheAddressDouble(AddressParser.ItsOperandMask("%MW4")));
            Assert.True(AddressParser.ExtractLastIndexFromVariable("%IW0.1", out index));
            Assert.Equal(1, index);
            // Positions count the numbers after the mask from 0, so in "%MW5:8" position 0 is 5
            // and position 1 is 8.
            Assert.True(AddressParser.ExtractIndexesFromVariable("%MW5:8", new[] { 0, 1 }, out indexes));
            Assert.Equal(new[] { 5, 8 }, indexes);
            // A user block name gives an upper-case mask, and its index is the number right after
            // the name; the ".Out1" member is ignored.
            Assert.Equal("%MYFB", AddressParser.ItsOperandMask("%myFb1.Out1"));
            Assert.True(AddressParser.ExtractIndexFromVariable("%myFb1.Out1", out index));
            Assert.Equal(1, index);
            // An unknown prefix gives an empty mask, and then no index can be found.
            Assert.Equal(string.Empty, AddressParser.ItsOperandMask("%XYZ1"));
            Assert.False(AddressParser.ExtractIndexFromVariable("%XYZ1", out index));
        }

        [Theory]
        [InlineData("%X3", "%X")]
        [InlineData("%I0.3", "%I")]
        [InlineData("%IW0.1:X3", "%IW")]
        [InlineData("%QWS1.2", "%QWS")]
        [InlineData("%M3", "%M")]
        [InlineData("%MW3:X15", "%MW")]
        [InlineData("%MD2:X3", "%MD")]
        [InlineData("%MF4:X1", "%MF")]
        [InlineData("%KF2", "%KF")]
        [InlineData("%S5", "%S")]
        [InlineData("%SW5:X1", "%SW")]
        [InlineData("%SBR1.3", "%SBR")]
        [InlineData("%SC1", "%SC")]
        [InlineData("%SCH1", "%SCH")]
        [InlineData("%C2.P", "%C")]
        [InlineData("%TM0.P", "%TM")]
        [InlineData("%DR1", "%DR")]
        [InlineData("%PTO1", "%PTO")]
        [InlineData("%IN1.2.3", "%IN")]
        [InlineData("%IWNS3", "%IWNS")]
        [InlineData("pid 3", "PID")]
        public void OperandMaskIsTheNarrowestMatchingPrefix(string operand, string mask)
        {
            Host.LoadProject(SampleProject.Fill);
            Assert.Equal(mask, AddressParser.ItsOperandMask(operand));
        }

        /// <summary>
        /// A position fails when its part is not a plain number, and the index is then 0: "[%MW2]"
        /// and "X15" are not plain numbers, and an empty operand has no part at all.
        /// </summary>
        [Theory]
        [InlineData("%IW1.3", 1, true, 3)]
        [InlineData("%IN1.2.3", 2, true, 3)]
        [InlineData("%MW10:20", 1, true, 20)]
        [InlineData("%MW10[%MW2]", 1, false, 0)]
        [InlineData("%MW3:X15", 1, false, 0)]
        [InlineData("%MD2:X3", 0, true, 2)]
        [InlineData("", 0, false, 0)]
        public void IndexesAreTakenAfterTheMask(string operand, int position, bool found, int expected)
        {
            Host.LoadProject(SampleProject.Fill);
            int index;
            Assert.Equal(found, AddressParser.ExtractIndexFromVariable(operand, position, out index));
            Assert.Equal(expected, index);
        }

        [Fact]
        public void SeveralIndexesFailWhenOneIsNotANumber()
        {
            Host.LoadProject(SampleProject.Fill);
            int[] indexes;
            // Indexes come back in the order of the requested positions, so {2, 0} on "%IN1.2.3"
            // gives 3, then 1.
            Assert.True(AddressParser.ExtractIndexesFromVariable("%IN1.2.3", new[] { 2, 0 }, out indexes));
            Assert.Equal(new[] { 3, 1 }, indexes);
            Assert.False(AddressParser.ExtractIndexesFromVariable("%MW3:X15", new[] { 0, 1 }, out indexes));
            // On failure the indexes found before the bad part are kept and the rest stay 0: 3
            // comes from position 0, then "X15" gives 0.
            Assert.Equal(new[] { 3, 0 }, indexes);
            Assert.False(AddressParser.ExtractIndexesFromVariable(null, new[] { 0 }, out indexes));
        }

        [Theory]
        [InlineData("myFb")]
        [InlineData("MYFB")]
        [InlineData("Pump_2")]
        public void UserFunctionBlockNamesGiveAMaskTheIndexesAgreeWith(string name)
        {
            IndexProject.Load(name);
            int index;

            // The lower, original and upper case forms of the name must all map to the same mask
            // and to index 12.
            foreach (var operand in new[] { "%" + name + "12", "%" + name + "12.In1", "%" + name.ToUpperInvariant() + "12.OUT1" })
            {
                Assert.Equal("%" + name.ToUpperInvariant(), AddressParser.ItsOperandMask(operand));
                Assert.True(AddressParser.ExtractIndexFromVariable(operand, out index));
                Assert.Equal(12, index);
            }
            // A letter between the name and the index leaves the operand unrecognised.
            Assert.Equal(string.Empty, AddressParser.ItsOperandMask("%" + name + "X1"));
        }

        [Fact]
        public void LimitationsFollowTheAddressKind()
        {
            Host.Start();
            Assert.Equal(15, AddressParser.GetLimitationFollowingAddress("%SBR1"));
            Assert.Equal(255, AddressParser.GetLimitationFollowingAddress("%SC1"));
            Assert.Equal(2, AddressParser.GetLimitationFollowingAddress("%MSG1"));
            Assert.Equal(0, AddressParser.GetLimitationFollowingAddress("%TM1"));
            Assert.Equal(0, AddressParser.GetLimitationFollowingAddress("%MW1:2"));
            // A double word or float uses two words, so its last valid index is one below that of
            // its word kind.
            Assert.Equal(AddressParser.GetLimitationFollowingAddress("%MW5") - 1, AddressParser.GetLimitationFollowingAddress("%MD5"));
            Assert.Equal(AddressParser.GetLimitationFollowingAddress("%KW5") - 1, AddressParser.GetLimitationFollowingAddress("%KF5"));
        }
    }
}
