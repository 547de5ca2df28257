/*
 * Supplies the V100 mode's per-step behaviour. Each display lookup passes the value, with the
 * matching V100 collection from DisplayStringCollections, to the inherited GetString. The
 * navigation checks decide from the active step alone.
 */
namespace fw_upgrader_gui.BootloaderModes
{
    internal class V100Bootloader: BaseBootloader
    {
        #region IBootModeInterface methods
        public override bool CanBack(int ActiveStep)
        {
            // Going back is refused only at PROGRAM_START and RESET_UNIT; every other value, even
            // one outside the enum, returns true.
            if (ActiveStep == (int)Step_Enum.PROGRAM_START || ActiveStep == (int)Step_Enum.RESET_UNIT)
            {
                return false;
            }

            return true;
        }

        public override bool CanNext(int ActiveStep)
        {
            // Moving forward is allowed at every step in this mode.
            return true;
        }

        public override string GetErrorString(int val)
        {
            return GetString(val, DisplayStringCollections.V100Errors);
        }

        public override string GetGifString(int val)
        {
            return GetString(val, DisplayStringCollections.V100Gifs);

        }

        public override string GetImageString(int val)
        {
            return GetString(val, DisplayStringCollections.V100Images);

        }

        public override string GetInstructionString(int val)
        {
            return GetString(val, DisplayStringCollections.V100Instructions);
        }

        public override string GetSuccessString(int val)
        {
            return GetString(val, DisplayStringCollections.V100Success);

        }

        public override bool IsWaitRequired(int ActiveStep)
        {
            // Only GOST_FLASH_INIT and VERIFY_PROGRAM need a wait, so passing
            // (int)Step_Enum.VERIFY_PROGRAM gives true and any other value gives false.
            if (ActiveStep == (int)Step_Enum.GOST_FLASH_INIT || ActiveStep == (int)Step_Enum.VERIFY_PROGRAM)
            {
                return true;
            }

            return false;
        }


        #endregion
    }
}
