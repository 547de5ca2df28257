namespace fw_upgrader_gui.BootloaderModes
{
    /// <summary>
    /// The wizard's steps, in the order it walks them. V100 and V102 each have their own numbers.
    /// </summary>
    internal enum Step_Enum
    {
        PROGRAM_START = 0,
        GOST_FLASH_INIT,
        VERIFY_PROGRAM,
        RESET_UNIT,

        START = 10,
        READ_VERSION,
        SMMC_SEND_CHANGES,
        REBOOT_DEVICE
    }
}
