using System.Collections.Generic;
using static g4Config.OutputActionEnums;

namespace g4Config
{
    /// <summary>
    /// The pickers' entries, display text to value, in picker order. The unidirectional and
    /// bidirectional lists follow their enums' order, since the converters use the enum number as
    /// the picker index.
    /// </summary>
    public static class DisplayStringCollections
    {
        /// <summary>
        /// The list order matches ButtonOnly's numbers, 0 (NO_ACTION) to 10 (MAGNIFIER_TOGGLE), so
        /// a list index equals the enum value.
        /// </summary>
        public static List<KeyValuePair<string, ButtonOnly>> ButtonOnlyOptionsWithWheel = new List<KeyValuePair<string, ButtonOnly>>()
        {
            new KeyValuePair<string, ButtonOnly>("No action", ButtonOnly.NO_ACTION),
            new KeyValuePair<string, ButtonOnly>("On-screen ring", ButtonOnly.ONSCREEN_RING),
            new KeyValuePair<string, ButtonOnly>("Rescroll", ButtonOnly.RESCROLL),
            new KeyValuePair<string, ButtonOnly>("Left click", ButtonOnly.LMB),
            new KeyValuePair<string, ButtonOnly>("Middle click", ButtonOnly.MMB),
            new KeyValuePair<string, ButtonOnly>("Right click", ButtonOnly.RMB),
            new KeyValuePair<string, ButtonOnly>("Tilt right", ButtonOnly.TILT_RIGHT),
            new KeyValuePair<string, ButtonOnly>("Tilt left", ButtonOnly.TILT_LEFT),
            new KeyValuePair<string, ButtonOnly>("Magnifier key", ButtonOnly.MAGNIFIER_KEY),
            new KeyValuePair<string, ButtonOnly>("Zoom scroll", ButtonOnly.ZOOM_SCROLL),
            new KeyValuePair<string, ButtonOnly>("Magnifier on/off", ButtonOnly.MAGNIFIER_TOGGLE),
        };

        /// <summary>
        /// Here the list index differs from the enum number: TILT_RIGHT is 6 but sits at index 1. A
        /// picker bound to this list must match entries by value, not by index.
        /// </summary>
        public static List<KeyValuePair<string, ButtonOnly>> ButtonTiltOptions = new List<KeyValuePair<string, ButtonOnly>>()
        {
            new KeyValuePair<string, ButtonOnly>("No action", ButtonOnly.NO_ACTION),
            new KeyValuePair<string, ButtonOnly>("Tilt right", ButtonOnly.TILT_RIGHT),
            new KeyValuePair<string, ButtonOnly>("Tilt left", ButtonOnly.TILT_LEFT),
        };

        /// <summary>
        /// The order matches Unidirectional, 0 to 11. An entry added here must go into the enum at
        /// the same place, or the converters pick the wrong action.
        /// </summary>
        public static List<KeyValuePair<string, Unidirectional>> UnidirectionalTypeOptions = new List<KeyValuePair<string, Unidirectional>>()
        {
            new KeyValuePair<string, Unidirectional>("No action", Unidirectional.NO_ACTION),
            new KeyValuePair<string, Unidirectional>("Custom", Unidirectional.CUSTOM),
            new KeyValuePair<string, Unidirectional>("Switch DPI", Unidirectional.DPI_SWITCH),
            new KeyValuePair<string, Unidirectional>("Scroll left", Unidirectional.SCROLL_LEFT),
            new KeyValuePair<string, Unidirectional>("Scroll right", Unidirectional.SCROLL_RIGHT),
            new KeyValuePair<string, Unidirectional>("Scroll up", Unidirectional.SCROLL_UP),
            new KeyValuePair<string, Unidirectional>("Scroll down", Unidirectional.SCROLL_DOWN),
            new KeyValuePair<string, Unidirectional>("Back", Unidirectional.BACK),
            new KeyValuePair<string, Unidirectional>("Forward", Unidirectional.FORWARD),
            new KeyValuePair<string, Unidirectional>("Show desktop", Unidirectional.SHOW_DESKTOP),
            new KeyValuePair<string, Unidirectional>("Click jump", Unidirectional.CLICK_JUMP),
            new KeyValuePair<string, Unidirectional>("Click jump reversed", Unidirectional.CLICK_JUMP_REVERSE),
        };

        /// <summary>
        /// This eActions is OutputActionEnums.eActions, not CLI.Configuration.eActions. Its order
        /// matches the enum, 0 to 8.
        /// </summary>
        public static List<KeyValuePair<string, eActions>> BidirectionalTypeOptions = new List<KeyValuePair<string, eActions>>()
        {
            new KeyValuePair<string, eActions>("No action", eActions.NOTHING),
            new KeyValuePair<string, eActions>("Custom", eActions.CUSTOM),
            new KeyValuePair<string, eActions>("Scroll left and right", eActions.SCROLL_LEFT_RIGHT),
            new KeyValuePair<string, eActions>("Back and forward", eActions.BACK_FORWARD),
            new KeyValuePair<string, eActions>("Copy and paste", eActions.COPY_CLIPBOARD),
            new KeyValuePair<string, eActions>("Show desktop", eActions.SHOW_DESKTOP),
            new KeyValuePair<string, eActions>("Scroll the screen sideways", eActions.SCREEN_SCROLL_X),
            new KeyValuePair<string, eActions>("Switch windows", eActions.WINDOWS_SWITCH),
            new KeyValuePair<string, eActions>("Accelerated vertical scroll", eActions.SCREEN_SCROLL_Y_ACCEL),
        };

        /// <summary>
        /// The menu order differs from PresenterTaps' numbers: "Next slide" is index 1, but
        /// PRESENTER_FORWARD is 3. Entries must be matched by value.
        /// </summary>
        public static List<KeyValuePair<string, PresenterTaps>> PresenterTapOptions = new List<KeyValuePair<string, PresenterTaps>>()
        {
            new KeyValuePair<string, PresenterTaps>("No action", PresenterTaps.NO_ACTION),
            new KeyValuePair<string, PresenterTaps>("Next slide", PresenterTaps.PRESENTER_FORWARD),
            new KeyValuePair<string, PresenterTaps>("Previous slide", PresenterTaps.PRESENTER_BACKWARD),
            new KeyValuePair<string, PresenterTaps>("Pointer", PresenterTaps.PRESENTER_POINTER),
            new KeyValuePair<string, PresenterTaps>("Open application", PresenterTaps.OPEN_APP),
            new KeyValuePair<string, PresenterTaps>("Stealth mode", PresenterTaps.STEALTH_MODE),
        };

        /// <summary>
        /// The order matches PresenterHolds, 0 to 4, because PresenterHoldConverter returns the
        /// enum number as the picker index.
        /// </summary>
        public static List<KeyValuePair<string, PresenterHolds>> PresenterHoldOptions = new List<KeyValuePair<string, PresenterHolds>>()
        {
            new KeyValuePair<string, PresenterHolds>("No action", PresenterHolds.NO_ACTION),
            new KeyValuePair<string, PresenterHolds>("Spotlight", PresenterHolds.SPOTLIGHT),
            new KeyValuePair<string, PresenterHolds>("Laser", PresenterHolds.LASER),
            new KeyValuePair<string, PresenterHolds>("Highlighter", PresenterHolds.HIGHLIGHTER),
            new KeyValuePair<string, PresenterHolds>("Magnifier", PresenterHolds.MAGNIFIER),
        };
    }
}
