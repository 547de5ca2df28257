using System.Collections.Generic;

namespace fw_upgrader_gui.BootloaderModes
{
    /// <summary>
    /// What every bootloader mode shares: closing is allowed at every step, and a step's text is
    /// looked up in the mode's collections.
    /// </summary>
    internal abstract class BaseBootloader : IBootModeInterface
    {
        #region IBootModeInterface methods
        public abstract string GetInstructionString(int val);

        public abstract string GetErrorString(int val);

        public abstract string GetSuccessString(int val);

        public abstract string GetGifString(int val);

        public abstract string GetImageString(int val);

        public abstract bool CanBack(int ActiveStep);

        public abstract bool CanNext(int ActiveStep);

        public virtual bool CanClose(int ActiveStep)
        {
            return true;
        }

        public abstract bool IsWaitRequired(int ActiveStep);
        #endregion

        /// <summary>
        /// The text the collection holds for step val, or an empty string for a step it lacks.
        /// </summary>
        protected string GetString(int val, Dictionary<int, string> collection)
        {
            string text;
            if (collection.TryGetValue(val, out text))
            {
                return text;
            }

            return string.Empty;
        }
    }
}
