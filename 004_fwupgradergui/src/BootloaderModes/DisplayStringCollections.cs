using System.Collections.Generic;

namespace fw_upgrader_gui.BootloaderModes
{
    /// <summary>
    /// Each bootloader mode's texts and pictures, by step number. Pictures are file names under
    /// Assets.
    /// </summary>
    internal static class DisplayStringCollections
    {
        /// <summary>
        /// Keys are Step_Enum values as int. GetString gives an empty string for a step with no
        /// entry, as V100Errors has none for PROGRAM_START or RESET_UNIT.
        /// </summary>
        public static Dictionary<int, string> V100Instructions = new Dictionary<int, string>
        {
            { (int)Step_Enum.PROGRAM_START, "Keep the device plugged in. Press Next to start the firmware upgrade." },
            { (int)Step_Enum.GOST_FLASH_INIT, "Writing the new firmware. Do not unplug the device." },
            { (int)Step_Enum.VERIFY_PROGRAM, "Checking the written firmware." },
            { (int)Step_Enum.RESET_UNIT, "Unplug the device and plug it in again, then close this window." },
        };

        public static Dictionary<int, string> V100Errors = new Dictionary<int, string>
        {
            { (int)Step_Enum.GOST_FLASH_INIT, "The firmware could not be written. Go back and try again." },
            { (int)Step_Enum.VERIFY_PROGRAM, "The written firmware is not correct. Go back and try again." },
        };

        public static Dictionary<int, string> V100Success = new Dictionary<int, string>
        {
            { (int)Step_Enum.GOST_FLASH_INIT, "The firmware is written. Press Next." },
            { (int)Step_Enum.VERIFY_PROGRAM, "The firmware is correct. Press Next." },
        };

        /// <summary>
        /// Only these steps show progress.gif. MainWindow clears the gif once a step's device run
        /// ends.
        /// </summary>
        public static Dictionary<int, string> V100Gifs = new Dictionary<int, string>
        {
            { (int)Step_Enum.GOST_FLASH_INIT, "progress.gif" },
            { (int)Step_Enum.VERIFY_PROGRAM, "progress.gif" },
        };

        /// <summary>
        /// Every V100 step has a picture; only RESET_UNIT uses replug.png.
        /// </summary>
        public static Dictionary<int, string> V100Images = new Dictionary<int, string>
        {
            { (int)Step_Enum.PROGRAM_START, "device.png" },
            { (int)Step_Enum.GOST_FLASH_INIT, "device.png" },
            { (int)Step_Enum.VERIFY_PROGRAM, "device.png" },
            { (int)Step_Enum.RESET_UNIT, "replug.png" },
        };

        /// <summary>
        /// The V102 keys start at 10 (Step_Enum.START), so they never collide with V100's keys 0 to
        /// 3.
        /// </summary>
        public static Dictionary<int, string> V102Instructions = new Dictionary<int, string>
        {
            { (int)Step_Enum.START, "Keep the device plugged in. Press Next to start the firmware upgrade." },
            { (int)Step_Enum.READ_VERSION, "Reading the device's firmware version." },
            { (int)Step_Enum.SMMC_SEND_CHANGES, "Sending the new firmware. Do not unplug the device." },
            { (int)Step_Enum.REBOOT_DEVICE, "Restarting the device." },
        };

        /// <summary>
        /// REBOOT_DEVICE's error asks for a replug, because Back is not offered from the last step.
        /// </summary>
        public static Dictionary<int, string> V102Errors = new Dictionary<int, string>
        {
            { (int)Step_Enum.READ_VERSION, "The device's version could not be read. Go back and try again." },
            { (int)Step_Enum.SMMC_SEND_CHANGES, "The firmware could not be sent. Go back and try again." },
            { (int)Step_Enum.REBOOT_DEVICE, "The device did not restart. Unplug it and plug it in again." },
        };

        /// <summary>
        /// READ_VERSION has no entry, so its result line stays empty when it succeeds.
        /// </summary>
        public static Dictionary<int, string> V102Success = new Dictionary<int, string>
        {
            { (int)Step_Enum.SMMC_SEND_CHANGES, "The firmware is sent. Press Next." },
            { (int)Step_Enum.REBOOT_DEVICE, "The firmware upgrade is complete. You can close this window." },
        };

        /// <summary>
        /// Every V102 step except START shows the progress gif while it runs.
        /// </summary>
        public static Dictionary<int, string> V102Gifs = new Dictionary<int, string>
        {
            { (int)Step_Enum.READ_VERSION, "progress.gif" },
            { (int)Step_Enum.SMMC_SEND_CHANGES, "progress.gif" },
            { (int)Step_Enum.REBOOT_DEVICE, "progress.gif" },
        };

        public static Dictionary<int, string> V102Images = new Dictionary<int, string>
        {
            { (int)Step_Enum.START, "device.png" },
            { (int)Step_Enum.READ_VERSION, "device.png" },
            { (int)Step_Enum.SMMC_SEND_CHANGES, "device.png" },
            { (int)Step_Enum.REBOOT_DEVICE, "device.png" },
        };
    }
}
