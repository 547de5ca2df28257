// Stands in for the driver bridge's configuration (CLI.Configuration): only the members that the
// control panel calls. It keeps each presenter and tilt gesture's action, custom key and
// modifiers, and each tilt axis's mode, as the driver does, in memory.
using System.Collections.Generic;

namespace CLI
{
    public class Configuration
    {
        /// <summary>
        /// The driver's actions. The presenter taps' defaults are PRESENTER_FORWARD (47) and
        /// PRESENTER_BACKWARD (46).
        /// </summary>
        public enum eActions
        {
            NOTHING = 0,
            LMB,
            RMB,
            SCROLL_ACCEL,
            TILT_LEFT,
            TILT_RIGHT,
            SCROLL_UP,
            SCROLL_LEFT,
            SCROLL_RIGHT,
            SCROLL_HORIZONTAL,
            SCROLL_HIDDEN_LINK,
            SCROLL_HIDDEN_RLINK,
            RESCROLL,
            CLICK_JUMP_SCROLL,
            CLICK_JUMP_SCROLL_REVERSED,
            BACK_FORWARD,
            COPY_CLIPBOARD,
            SHOW_DESKTOP,
            SHOW_DESKTOP_REVERSED,
            WIN_TAB,
            DPI_SWITCH,
            MAGNIFIER_TOGGLE,
            ONPEN_RING,
            CUSTOM_REMAP,
            OPEN_APP,
            PRESENTER_SPOTLIGHT = 40,
            PRESENTER_LASER,
            PRESENTER_HIGHLIGHTER,
            PRESENTER_MAGNIFIER,
            PRESENTER_NOTHING = 45,
            PRESENTER_BACKWARD,
            PRESENTER_FORWARD,
        }

        /// <summary>
        /// The presenter gestures: four taps of each button, then three holds of each two-button
        /// chord, as index = slot * 3 + button.
        /// </summary>
        public enum ePresenterGestures
        {
            MB1_TAP1 = 0, MB2_TAP1, MB3_TAP1,
            MB1_TAP2, MB2_TAP2, MB3_TAP2,
            MB1_TAP3, MB2_TAP3, MB3_TAP3,
            MB1_TAP4, MB2_TAP4, MB3_TAP4,
            MB21_HOLD1, MB23_HOLD1, MB32_HOLD1,
            MB21_HOLD2, MB23_HOLD2, MB32_HOLD2,
            MB21_HOLD3, MB23_HOLD3, MB32_HOLD3,
            PRES_GESTURE_NUM
        }

        /// <summary>
        /// The tilt gestures: by axis, horizontal then vertical, the action for both ways, then the
        /// one-way actions right or up (POS) and left or down (NEG), as index = axis * 3 + way.
        /// </summary>
        public enum eTiltGestures
        {
            HORZ_BIDIR = 0, HORZ_POS, HORZ_NEG,
            VERT_BIDIR, VERT_POS, VERT_NEG,
            TILT_GESTURE_NUM
        }

        private struct Assignment
        {
            public int Action;
            public int Modifiers;
            public int Key;
        }

        private readonly Dictionary<int, Assignment> m_presenter = new Dictionary<int, Assignment>();

        /// <summary>
        /// By axis, 0 horizontal and 1 vertical: 0 one action both ways, 1 one each way.
        /// </summary>
        private readonly int[] m_tiltMode = { 0, 0 };
        private readonly Assignment[] m_tilt = new Assignment[(int)eTiltGestures.TILT_GESTURE_NUM];

        public Configuration()
        {
            for (int gesture = 0; gesture < (int)ePresenterGestures.PRES_GESTURE_NUM; gesture++)
            {
                m_presenter[gesture] = new Assignment { Action = (int)eActions.PRESENTER_NOTHING };
            }
            m_presenter[(int)ePresenterGestures.MB1_TAP1] = new Assignment { Action = (int)eActions.PRESENTER_FORWARD };
            m_presenter[(int)ePresenterGestures.MB2_TAP1] = new Assignment { Action = (int)eActions.PRESENTER_BACKWARD };
            m_presenter[(int)ePresenterGestures.MB3_TAP1] = new Assignment { Action = (int)eActions.PRESENTER_BACKWARD };
            m_tilt[(int)eTiltGestures.HORZ_BIDIR].Action = (int)eActions.SCROLL_HORIZONTAL;
            m_tilt[(int)eTiltGestures.VERT_BIDIR].Action = (int)eActions.SCROLL_ACCEL;
        }

        public int GetAssignedPresAction(int presGesture)
        {
            return m_presenter[presGesture].Action;
        }

        public int GetPresCustomKey(int presGesture)
        {
            return m_presenter[presGesture].Key;
        }

        public int GetPresCustomKeyMod(int presGesture)
        {
            return m_presenter[presGesture].Modifiers;
        }

        public void SetAssignedPresAction(int presGesture, int action, int modifiers, int key)
        {
            m_presenter[presGesture] = new Assignment { Action = action, Modifiers = modifiers, Key = key };
        }

        public int GetTiltMode(int axis)
        {
            return m_tiltMode[axis];
        }

        public void SetTiltMode(int axis, int mode)
        {
            m_tiltMode[axis] = mode;
        }

        public int GetTiltAction(int tiltGesture)
        {
            return m_tilt[tiltGesture].Action;
        }

        public int GetTiltCustomKey(int tiltGesture)
        {
            return m_tilt[tiltGesture].Key;
        }

        public int GetTiltCustomKeyMod(int tiltGesture)
        {
            return m_tilt[tiltGesture].Modifiers;
        }

        public void SetTiltAction(int tiltGesture, int action, int modifiers, int key)
        {
            m_tilt[tiltGesture] = new Assignment { Action = action, Modifiers = modifiers, Key = key };
        }
    }
}
