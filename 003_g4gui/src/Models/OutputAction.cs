using System;
using Prism.Mvvm;

namespace g4gui.Models
{
    /// <summary>
    /// One gesture's action on the device: Id is the driver's gesture index, ActionIdx its
    /// CLI.Configuration.eActions value, CustomKey and CustomMod the HID key and modifier flags
    /// of a custom key.
    /// </summary>
    public class OutputAction : BindableBase
    {
        private int _Id;
        public int Id
        {
            get { return _Id; }
            set { SetProperty(ref _Id, value); }
        }

        private int _ActionIdx;
        public int ActionIdx
        {
            get { return _ActionIdx; }
            set { SetProperty(ref _ActionIdx, value); }
        }

        private int _CustomKey;
        public int CustomKey
        {
            get { return _CustomKey; }
            set { SetProperty(ref _CustomKey, value); }
        }

        private int _CustomMod;
        public int CustomMod
        {
            get { return _CustomMod; }
            set { SetProperty(ref _CustomMod, value); }
        }
    }

    /// <summary>
    /// Numbered so that TiltButtonGestureViewModel.LinkGlyphLookup shows a link for Bi.
    /// </summary>
    public enum GestureOpMode
    {
        Bi = 0,
        Single = 1
    }

    /// <summary>
    /// A tilt gesture: one action for both directions (Bi) or one each (Single).
    /// </summary>
    public class GestureOutputAction : BindableBase
    {
        private GestureOpMode _OpMode;
        public GestureOpMode OpMode
        {
            get { return _OpMode; }
            set { SetProperty(ref _OpMode, value); }
        }

        public OutputAction BiDir { get; } = new OutputAction();
    }

    /// <summary>
    /// A presenter button's four action slots: the tap in slot 0, the hold in slot 1.
    /// </summary>
    public class PresenterGesture
    {
        public delegate void PresenterGestureChangedEventHandler(object sender, PresenterGestureChangedEventArgs e);

        public class PresenterGestureChangedEventArgs : EventArgs
        {
            public OutputAction m_OutputAction;

            public PresenterGestureChangedEventArgs(OutputAction outputAction)
            {
                m_OutputAction = outputAction;
            }
        }

        public OutputAction[] ActionsArray { get; } = { new OutputAction(), new OutputAction(), new OutputAction(), new OutputAction() };

        public OutputAction TapAction
        {
            get { return ActionsArray[0]; }
        }

        /// <summary>
        /// The hold picker's index (OutputActionEnums.PresenterHolds) for slot 1's action.
        /// </summary>
        public int m_PresenterHolds;
    }
}
