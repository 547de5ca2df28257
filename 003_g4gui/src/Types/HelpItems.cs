namespace g4gui.Types
{
    public class HelpItems
    {
        /// <summary>
        /// The parts of the device that a help button can point out.
        /// </summary>
        public enum eHelpItems
        {
            MOUSE_TRACKING_SPEED,
            SCROLL_SPEED,
            HORIZONTAL_PAN,
            VERTICAL_PAN,
            CENTRE_BUTTON,
            REAR_BUTTON,
            RIGHT_BUTTON,
            WHEEL_BUTTON,
            BUTTON4,
            BUTTON5,
            BUTTON_HORZ_GESTURES,
            BUTTON_VERT_GESTURES
        }
    }
}
