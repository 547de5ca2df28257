namespace g4Config
{
    /// <summary>
    /// The actions offered in the control panel's pickers. The converters map them to and from
    /// the driver's CLI.Configuration.eActions.
    /// </summary>
    public class OutputActionEnums
    {
        /// <summary>
        /// Bidirectional tilt actions; the number is the picker index.
        /// </summary>
        public enum eActions
        {
            NOTHING = 0,
            CUSTOM,
            SCROLL_LEFT_RIGHT,
            BACK_FORWARD,
            COPY_CLIPBOARD,
            SHOW_DESKTOP,
            SCREEN_SCROLL_X,
            WINDOWS_SWITCH,
            SCREEN_SCROLL_Y_ACCEL
        }

        public enum ButtonOnly
        {
            NO_ACTION = 0,
            ONSCREEN_RING,
            RESCROLL,
            LMB,
            MMB,
            RMB,
            TILT_RIGHT,
            TILT_LEFT,
            MAGNIFIER_KEY,
            ZOOM_SCROLL,
            MAGNIFIER_TOGGLE
        }

        /// <summary>
        /// Unidirectional tilt actions; the number is the picker index.
        /// </summary>
        public enum Unidirectional
        {
            NO_ACTION = 0,
            CUSTOM,
            DPI_SWITCH,
            SCROLL_LEFT,
            SCROLL_RIGHT,
            SCROLL_UP,
            SCROLL_DOWN,
            BACK,
            FORWARD,
            SHOW_DESKTOP,
            CLICK_JUMP,
            CLICK_JUMP_REVERSE
        }

        public enum PresenterTaps
        {
            NO_ACTION = 0,
            STEALTH_MODE,
            OPEN_APP,
            PRESENTER_FORWARD,
            PRESENTER_BACKWARD,
            PRESENTER_POINTER
        }

        /// <summary>
        /// The number is the hold picker index.
        /// </summary>
        public enum PresenterHolds
        {
            NO_ACTION = 0,
            SPOTLIGHT,
            LASER,
            HIGHLIGHTER,
            MAGNIFIER
        }
    }
}
