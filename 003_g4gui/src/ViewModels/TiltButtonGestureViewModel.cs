/*
 * Backs the tilt-button gesture panel by wrapping a horizontal and a vertical GestureOutputAction
 * and exposing, for each direction, whether it runs bidirectionally, along with a link glyph. The
 * bidirectional flags read and write OpMode on the gesture objects, so the models hold the real
 * state and the view model's own fields only drive change notification. LinkCommand flips the flag
 * chosen by its help-item parameter. CustomKeyCommand opens a HotkeyWindow on an action and
 * refreshes every binding afterwards, and any change on the vertical gesture refreshes every
 * binding as well.
 */
using System.Windows;
using Prism.Commands;
using Prism.Mvvm;
using g4gui.Models;
using g4gui.Resources;
using g4gui.Util;
using g4gui.Views;
using System;
using g4gui.Types;
using csutils;
using log4net;
using System.ComponentModel;
using System.Windows.Interop;
using System.ComponentModel.Design.Serialization;

namespace g4gui.ViewModels
{
    public class TiltButtonGestureViewModel : BindableBase
    {
        /// <summary>
        /// Indexed by (int)OpMode right after a setter assigns Bi or Single, so those two modes'
        /// integer values must be 0 and 1 for a glyph to be found.
        /// </summary>
        public static char[] LinkGlyphLookup = { '\xF0C1', '\xF127' };
        public RelayCommand _LinkCommand;
        public RelayCommand LinkCommand { get { return _LinkCommand; } }

        /// <summary>
        /// Picks, with the HotkeyWindow, the custom key of the action given as parameter.
        /// </summary>
        public RelayCommand CustomKeyCommand { get; }

        /// <summary>
        /// The command parameter must be a boxed eHelpItems; the vertical and horizontal gesture
        /// items each flip their own flag, and any other item does nothing.
        /// </summary>
        void ToggleLink(object obj)
        {
            switch((HelpItems.eHelpItems)obj)
            {
                case HelpItems.eHelpItems.BUTTON_VERT_GESTURES:
                    {
                        IsVertBidir = !IsVertBidir;
                        break;
                    }
                case HelpItems.eHelpItems.BUTTON_HORZ_GESTURES:
                    {
                        IsHorizBidir = !IsHorizBidir;
                        break;
                    }

            }
        }
        private VariantImagesViewModel _variantVm;

        /// <summary>
        /// vertGesture is used without a null check, so callers must pass one, while a null
        /// horizGesture is replaced by a new default action.
        /// </summary>
        public TiltButtonGestureViewModel(GestureOutputAction horizGesture, GestureOutputAction vertGesture, VariantImagesViewModel variantImagesViewModel)
        {
            if(horizGesture == null)
            {
                horizGesture = new GestureOutputAction();
            }
            HorizGesture = horizGesture;
            VertGesture = vertGesture;
            VariantImagesViewModel = variantImagesViewModel;
            VertGesture.PropertyChanged += VertGesture_PropertyChanged;
            _LinkCommand = new RelayCommand(ToggleLink);
            CustomKeyCommand = new RelayCommand(PickCustomKey);
            // Assigning each flag to itself runs its setter with the gesture's current OpMode,
            // which is what first fills in the link glyph and the backing field.
            IsVertBidir = IsVertBidir;
            IsHorizBidir = IsHorizBidir;
            SelectedBidirVert = vertGesture.BiDir.ActionIdx;
        }

        /// <summary>
        /// Raising with a null name tells WPF bindings that every property may have changed, so the
        /// flags and glyphs are read again from the gesture.
        /// </summary>
        private void VertGesture_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(null);
        }

        private void PickCustomKey(object parameter)
        {
            // The key is set on the action itself, so the key texts are read again.
            if (new HotkeyWindow().GetOutputAction((OutputAction)parameter) != null)
                RaisePropertyChanged(null);
        }

        /// <summary>
        /// Writes each gesture's current OpMode back through its flag setter, which brings the
        /// glyph in line with it.
        /// </summary>
        void Update()
        {
            IsVertBidir = VertGesture.OpMode == GestureOpMode.Bi;
            IsHorizBidir = HorizGesture.OpMode == GestureOpMode.Bi;
        }

        private GestureOutputAction _horizGesture;
        private GestureOutputAction _vertGesture;

        public VariantImagesViewModel VariantImagesViewModel
        {
            get => _variantVm;
            set => SetProperty(ref _variantVm, value);
        }

        public GestureOutputAction HorizGesture
        {
            get =>_horizGesture;
            set => SetProperty(ref _horizGesture, value);
        }
        public GestureOutputAction VertGesture
        {
            get => _vertGesture;
            set => SetProperty(ref _vertGesture, value);
        }

        private bool isHorizBidir = false;
        public bool IsHorizBidir
        {
            get
            {
                // Read from the model rather than from isHorizBidir, so the flag is right even
                // after OpMode is changed elsewhere.
                return HorizGesture.OpMode == GestureOpMode.Bi;
            }
            set
            {
                HorizGesture.OpMode = value == true ? GestureOpMode.Bi : GestureOpMode.Single;
                HorzLinkIcon = LinkGlyphLookup[(int)HorizGesture.OpMode];
                // The field only decides whether a change is raised: setting the value it already
                // holds raises nothing, though OpMode and the glyph were still written above.
                SetProperty(ref isHorizBidir, value);
            }
        }

        private bool isVertBidir = false;
        public bool IsVertBidir
        {
            get
            {
                return VertGesture.OpMode == GestureOpMode.Bi;
            }
            set
            {
                VertGesture.OpMode = value == true ? GestureOpMode.Bi : GestureOpMode.Single;
                VertLinkIcon = LinkGlyphLookup[(int)VertGesture.OpMode];
                SetProperty(ref isVertBidir, value);
            }
        }

        private object vertLinkIcon = null;
        public object VertLinkIcon
        {
            get => vertLinkIcon;
            set => SetProperty(ref vertLinkIcon, value);
        }
        private object horzLinkIcon = null;
        public object HorzLinkIcon
        {
            get => horzLinkIcon;
            set => SetProperty(ref horzLinkIcon, value);
        }

        private object _selectedBidirVert = null;
        public object SelectedBidirVert
        {
            get => _selectedBidirVert;
            set => SetProperty(ref _selectedBidirVert, value);
        }

    }
}
