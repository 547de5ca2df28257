// Stands in for the pointing device in its bootloader, which is hardware and can't be had here.
// Its settings on this machine are environment variables: BOOTLOADER_VERSION is the bootloader
// version it reports (100 when unset), and BOOTLOADER_FAIL=1 makes every step fail, so that the
// wizard's error texts can be seen.
using System;
using System.Threading.Tasks;

namespace Bootloader
{
    public class BootloaderDevice
    {
        private const int StepTime = 1500;

        /// <summary>
        /// The bootloader version the device reports, such as 100 or 102.
        /// </summary>
        public int Version { get; }

        private readonly bool _fail;

        public BootloaderDevice()
        {
            int version;
            Version = int.TryParse(Environment.GetEnvironmentVariable("BOOTLOADER_VERSION"), out version) ? version : 100;
            _fail = Environment.GetEnvironmentVariable("BOOTLOADER_FAIL") == "1";
        }

        /// <summary>
        /// Runs a step of the upgrade; the result is true when the device reports it done.
        /// </summary>
        public async Task<bool> RunStepAsync(int step)
        {
            await Task.Delay(StepTime);
            return !_fail;
        }
    }
}
