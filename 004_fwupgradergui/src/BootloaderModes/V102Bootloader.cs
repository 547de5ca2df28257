/*
 * Supplies the V102 mode's per-step behaviour, with the same structure as the V100 mode but its
 * own collections and step rules. Text, gif and image lookups go through the inherited GetString
 * with the V102 collections from DisplayStringCollections.
 */
namespace fw_upgrader_gui.BootloaderModes
{
    internal class V102Bootloader: BaseBootloader
    {
        #region IBootModeInterface methods
        public override bool CanBack(int ActiveStep)
        {
            // START is the only step where going back is refused.
            if (ActiveStep == (int)Step_Enum.START)
            {
                return false;
            }

            return true;
        }

        public override bool CanNext(int ActiveStep)
        {
            // READ_VERSION is the one step that blocks moving forward; every other value returns
            // true.
            if (ActiveStep == (int)Step_Enum.READ_VERSION)
            {
                return false;
            }

            return true;
        }

        public override string GetErrorString(int val)
        {
            // The same step value is looked up in the V102 collection rather than the V100 one.
            return GetString(val, DisplayStringCollections.V102Errors);
        }

        public override string GetGifString(int val)
        {
            return GetString(val, DisplayStringCollections.V102Gifs);

        }

        public override string GetImageString(int val)
        {
            return GetString(val, DisplayStringCollections.V102Images);

        }

        public override string GetInstructionString(int val)
        {
            return GetString(val, DisplayStringCollections.V102Instructions);
        }

        public override string GetSuccessString(int val)
        {
            return GetString(val, DisplayStringCollections.V102Success);

        }

        public override bool IsWaitRequired(int ActiveStep)
        {
            // A wait is needed only at SMMC_SEND_CHANGES and REBOOT_DEVICE.
            if (ActiveStep == (int)Step_Enum.SMMC_SEND_CHANGES || ActiveStep == (int)Step_Enum.REBOOT_DEVICE)
            {
                return true;
            }

            return false;
        }


        #endregion
    }
}
