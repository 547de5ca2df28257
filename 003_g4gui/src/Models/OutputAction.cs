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
    /// A tilt gesture: one action for both directions (Bi) or one each (Single), Pos right or up
    /// and Neg left or down.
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
        public OutputAction Pos { get; } = new OutputAction();
        public OutputAction Neg { get; } = new OutputAction();

        /// <summary>
        /// The driver's tilt gesture of an axis (0 horizontal, 1 vertical), each action's Id its
        /// CLI.Configuration.eTiltGestures index; each change is written back.
        /// </summary>
        public static GestureOutputAction FromDriver(CLI.Configuration cfg, int axis)
        {
            GestureOutputAction gesture = new GestureOutputAction { OpMode = (GestureOpMode)cfg.GetTiltMode(axis) };
            gesture.PropertyChanged += (sender, e) => cfg.SetTiltMode(axis, (int)gesture.OpMode);
            OutputAction[] actions = { gesture.BiDir, gesture.Pos, gesture.Neg };
            for (int way = 0; way < actions.Length; way++)
            {
                OutputAction action = actions[way];
                action.Id = axis * 3 + way;
                action.ActionIdx = cfg.GetTiltAction(action.Id);
                action.CustomKey = cfg.GetTiltCustomKey(action.Id);
                action.CustomMod = cfg.GetTiltCustomKeyMod(action.Id);
                action.PropertyChanged += (sender, e) => cfg.SetTiltAction(action.Id, action.ActionIdx, action.CustomMod, action.CustomKey);
            }
            return gesture;
        }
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
