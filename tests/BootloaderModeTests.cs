/*
 * Checks the two bootloader modes through IBootModeInterface. Rule turns a mode predicate over a
 * step's int value into one bool per step of a four-step sample, in order. Each mode is checked on
 * its own sample of steps. Text getters must return the DisplayStringCollections entry for the
 * same index, and "" for a step the mode has no text for.
 */
using fw_upgrader_gui;
using fw_upgrader_gui.BootloaderModes;
using Xunit;

namespace Tests
{
    public class BootloaderModeTests
    {
        private static readonly IBootModeInterface V100 = new V100Bootloader();
        private static readonly IBootModeInterface V102 = new V102Bootloader();
        private static readonly Step_Enum[] V100Steps = { Step_Enum.PROGRAM_START, Step_Enum.GOST_FLASH_INIT, Step_Enum.VERIFY_PROGRAM, Step_Enum.RESET_UNIT };
        private static readonly Step_Enum[] V102Steps = { Step_Enum.START, Step_Enum.READ_VERSION, Step_Enum.SMMC_SEND_CHANGES, Step_Enum.REBOOT_DEVICE };

        /// <summary>
        /// Example: Rule(V100Steps, V100.CanBack) gives {false, true, true, false}, so Back is
        /// refused at PROGRAM_START and RESET_UNIT.
        /// </summary>
        private static bool[] Rule(Step_Enum[] steps, System.Func<int, bool> rule)
        {
            return System.Array.ConvertAll(steps, step => rule((int)step));
        }

        [Fact]
        public void V100StepRules()
        {
            Assert.Equal(new[] { false, true, true, false }, Rule(V100Steps, V100.CanBack));
            Assert.Equal(new[] { true, true, true, true }, Rule(V100Steps, V100.CanNext));
            // For V100, waiting is required at the same two middle steps where Back is allowed,
            // and Next and Close are allowed at every step.
            Assert.Equal(new[] { false, true, true, false }, Rule(V100Steps, V100.IsWaitRequired));
            Assert.Equal(new[] { true, true, true, true }, Rule(V100Steps, V100.CanClose));
        }

        [Fact]
        public void V102StepRules()
        {
            // For V102, Next is refused at READ_VERSION, waiting starts at SMMC_SEND_CHANGES, and
            // Back is refused only at START.
            Assert.Equal(new[] { false, true, true, true }, Rule(V102Steps, V102.CanBack));
            Assert.Equal(new[] { true, false, true, true }, Rule(V102Steps, V102.CanNext));
            Assert.Equal(new[] { false, false, true, true }, Rule(V102Steps, V102.IsWaitRequired));
            Assert.Equal(new[] { true, true, true, true }, Rule(V102Steps, V102.CanClose));
        }

        [Fact]
        public void TextsComeFromTheModesCollectionsAndAreEmptyForAStepItLacks()
        {
            int flash = (int)Step_Enum.GOST_FLASH_INIT;
            Assert.Equal(DisplayStringCollections.V100Instructions[flash], V100.GetInstructionString(flash));
            Assert.Equal(DisplayStringCollections.V100Errors[flash], V100.GetErrorString(flash));
            Assert.Equal(DisplayStringCollections.V100Success[flash], V100.GetSuccessString(flash));
            Assert.Equal(DisplayStringCollections.V100Gifs[flash], V100.GetGifString(flash));
            Assert.Equal(DisplayStringCollections.V100Images[flash], V100.GetImageString(flash));
            // V100 has no error text for PROGRAM_START, and V102, whose sample does not include
            // PROGRAM_START, has no instruction for it.
            Assert.Equal("", V100.GetErrorString((int)Step_Enum.PROGRAM_START));

            int send = (int)Step_Enum.SMMC_SEND_CHANGES;
            Assert.Equal(DisplayStringCollections.V102Instructions[send], V102.GetInstructionString(send));
            Assert.Equal(DisplayStringCollections.V102Errors[send], V102.GetErrorString(send));
            Assert.Equal(DisplayStringCollections.V102Success[send], V102.GetSuccessString(send));
            Assert.Equal(DisplayStringCollections.V102Gifs[send], V102.GetGifString(send));
            Assert.Equal(DisplayStringCollections.V102Images[send], V102.GetImageString(send));
            Assert.Equal("", V102.GetInstructionString((int)Step_Enum.PROGRAM_START));
        }
    }
}
