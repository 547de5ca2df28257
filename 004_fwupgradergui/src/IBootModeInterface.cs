/*
 * Contract for a bootloader mode. Five lookups map a value to display text, and four checks judge
 * back, next, close and waiting for the active step.
 */
namespace fw_upgrader_gui
{
    internal interface IBootModeInterface
    {
        string GetInstructionString(int val);

        string GetErrorString(int val);

        string GetSuccessString(int val);

        string GetGifString(int val);

        string GetImageString(int val);

        bool CanBack(int ActiveStep);

        bool CanNext(int ActiveStep);

        bool CanClose(int ActiveStep);

        bool IsWaitRequired(int ActiveStep);
    }
}
