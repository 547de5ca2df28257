/*
 * Supplies the device illustration for the current product variant: image resources, theme brush,
 * button names and help text, all looked up from application resources by a per-variant key
 * prefix. The constructor and every property change on the Device reload these through
 * UpdatePaths, which takes the ERGOPOINT branch or a shared branch for the other variants, while
 * UpdateStyles applies the variant's theme. Two hover handlers set PointpanSelection and
 * TiltMoveDirection, and their setters decide which highlight overlays are visible and how
 * strongly each tilt crop is drawn. statusTextLookup lets callers fetch a path by help item after
 * a fresh reload.
 */
using g4gui.Models;
using g4gui.Themes;
using g4gui.Types;
using g4gui.Util;
using g4gui.Views;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace g4gui.ViewModels
{
    public class VariantImagesViewModel : BindableBase
    {
        public Device DeviceModel { get; }
        /// <summary>
        /// Resource keys are this prefix plus a suffix, so TRACPOINT with "_logo" looks up
        /// "tracpoint_logo"; a variant missing here throws KeyNotFoundException when its paths are
        /// loaded.
        /// </summary>
        Dictionary<DevInfo.eVariant, string> VariantPrefix = new Dictionary<DevInfo.eVariant, string>()
        {
            { DevInfo.eVariant.PROPOINT , "propoint" },
            { DevInfo.eVariant.TRACPOINT , "tracpoint" },
            { DevInfo.eVariant.PENPOINT , "penpoint" },
            { DevInfo.eVariant.PADPOINT , "padpoint" },
            { DevInfo.eVariant.GOPOINT , "gopoint" },
            { DevInfo.eVariant.SURFACE_POINT , "surfacepoint" },
            { DevInfo.eVariant.ERGOPOINT , "ergopoint" },
        };

        /// <summary>
        /// Matches the signature of PointPanHelpButton_MouseEnter and TiltHelpButton_MouseEnter,
        /// which add the help item to the usual mouse arguments.
        /// </summary>
        public delegate void MouseEnterDelegate(Object sender, MouseEventArgs e, g4gui.Types.HelpItems.eHelpItems eHelp);

        public VariantImagesViewModel(Device deviceModel)
        {
            this.DeviceModel = deviceModel;
            this.DeviceModel.PropertyChanged += DeviceModel_PropertyChanged;
            // Rect takes x, y, width and height: the horizontal crop is a 250 by 130 strip
            // starting 60 down, and the vertical one is a 110 by 300 strip starting 60 across.
            this.TiltCropHorizRect = new Rect(0, 60, 250, 130);
            this.TiltCropVertRect = new Rect(60, 0, 110, 300);
            // The starting selections show only the tracking-speed overlay, with the horizontal
            // tilt at full opacity and the vertical one hidden and dimmed.
            PointpanSelection = HelpItems.eHelpItems.MOUSE_TRACKING_SPEED;
            TiltMoveDirection = HelpItems.eHelpItems.HORIZONTAL_PAN;
            // Paths load before statusTextLookup exists, which works because UpdatePaths never
            // reads the lookup.
            UpdatePaths();
            statusTextLookup = new Dictionary<object, VariableReference>();
            // Each entry pairs a getter and a setter on one property, so MOUSE_TRACKING_SPEED
            // reaches TopArrowImagePath and SCROLL_SPEED reaches LogoPath.
            statusTextLookup.Add(HelpItems.eHelpItems.MOUSE_TRACKING_SPEED,
                    new VariableReference(() => TopArrowImagePath, (val) => { TopArrowImagePath = val; }));
            statusTextLookup.Add(HelpItems.eHelpItems.SCROLL_SPEED,
                    new VariableReference(() => LogoPath, (val) => { LogoPath = val; }));
        }

        /// <summary>
        /// Keyed by boxed eHelpItems values; only the two entries added in the constructor exist.
        /// </summary>
        public Dictionary<Object, VariableReference> statusTextLookup;
        public object _LogoPath = null;
        /// <summary>
        /// The path properties are typed object because they hold whatever
        /// Application.Current.Resources returns for a key, and each successful UpdatePaths sets
        /// them again.
        /// </summary>
        public object LogoPath
        {
            get => _LogoPath;
            set => SetProperty(ref _LogoPath, value);
        }
        public object _HeroPath = null;
        public object HeroPath
        {
            get => _HeroPath;
            set => SetProperty(ref _HeroPath, value);
        }
        public object _Button3CalloutPath = null;
        public object Button3CalloutPath
        {
            get => _Button3CalloutPath;
            set => SetProperty(ref _Button3CalloutPath, value);
        }
        public object _Button3HighlightPath = null;
        public object Button3HighlightPath
        {
            get => _Button3HighlightPath;
            set => SetProperty(ref _Button3HighlightPath, value);
        }
        public object _FrontCalloutPath = null;
        public object FrontCalloutPath
        {
            get => _FrontCalloutPath;
            set => SetProperty(ref _FrontCalloutPath, value);
        }
        public object _FrontHighlightPath = null;
        public object FrontHighlightPath
        {
            get => _FrontHighlightPath;
            set => SetProperty(ref _FrontHighlightPath, value);
        }
        public object _Button2CalloutPath = null;
        public object Button2CalloutPath
        {
            get => _Button2CalloutPath;
            set => SetProperty(ref _Button2CalloutPath, value);
        }
        public object _Button2HighlightPath = null;
        public object Button2HighlightPath
        {
            get => _Button2HighlightPath;
            set => SetProperty(ref _Button2HighlightPath, value);
        }
        public object _But4HighlightPath = null;
        public object But4HighlightPath
        {
            get => _But4HighlightPath;
            set => SetProperty(ref _But4HighlightPath, value);
        }
        public object _But5HighlightPath = null;
        public object But5HighlightPath
        {
            get => _But5HighlightPath;
            set => SetProperty(ref _But5HighlightPath, value);
        }
        public object _RearImagePath = null;
        public object RearImagePath
        {
            get => _RearImagePath;
            set => SetProperty(ref _RearImagePath, value);
        }
        public object _TopImagePath = null;
        public object TopImagePath
        {
            get => _TopImagePath;
            set => SetProperty(ref _TopImagePath, value);
        }
        public object _TopArrowImagePath = null;
        public object TopArrowImagePath
        {
            get => _TopArrowImagePath;
            set => SetProperty(ref _TopArrowImagePath, value);
        }
        public object _SingleArrowImagePath = null;
        public object SingleArrowImagePath
        {
            get => _SingleArrowImagePath;
            set => SetProperty(ref _SingleArrowImagePath, value);
        }
        private object _ScrollHighlightImagePath = null;
        public object ScrollHighlightImagePath
        {
            get => _ScrollHighlightImagePath;
            set => SetProperty(ref _ScrollHighlightImagePath, value);
        }
        private object _PrimaryBrush = null;
        public object PrimaryBrush
        {
            // Unlike the other properties, the setter stores the value without raising
            // PropertyChanged, so a binding sees a new brush only when it reads the property
            // again.
            get => _PrimaryBrush;
            set => _PrimaryBrush = value;
        }

        private object _mb1Name = null;
        /// <summary>
        /// The five names come from the variant's entry in DevInfo.variantButtonNamesDict, mb[0]
        /// through mb[4], on every UpdatePaths that finds a valid variant.
        /// </summary>
        public object Mb1Name
        {
            get => _mb1Name;
            set => SetProperty(ref _mb1Name, value);
        }
        private object _mb2Name = null;
        public object Mb2Name
        {
            get => _mb2Name;
            set => SetProperty(ref _mb2Name, value);
        }
        private object _mb3Name = null;
        public object Mb3Name
        {
            get => _mb3Name;
            set => SetProperty(ref _mb3Name, value);
        }
        private object _mb4Name = null;
        public object Mb4Name
        {
            get => _mb4Name;
            set => SetProperty(ref _mb4Name, value);
        }
        private object _mb5Name = null;
        public object Mb5Name
        {
            get => _mb5Name;
            set => SetProperty(ref _mb5Name, value);
        }

        private string _trackingSpeedHelpText = null;
        public string TrackingSpeedHelpText
        {
            get => _trackingSpeedHelpText;
            set => SetProperty(ref _trackingSpeedHelpText, value);
        }
        HelpItems.eHelpItems tiltMoveDirection;
        public HelpItems.eHelpItems TiltMoveDirection
        {
            get => tiltMoveDirection;
            set
            {
                // SetTiltSelection runs before SetProperty, so visibilities and opacities are
                // reset even when the same direction is set again.
                SetTiltSelection(value);
                SetProperty(ref tiltMoveDirection, value);
            }
        }
        Visibility tiltVertVisibility = Visibility.Visible;
        public Visibility TiltVertVisibility
        {
            get => tiltVertVisibility;
            set => SetProperty(ref tiltVertVisibility, value);
        }
        Visibility tiltHorizVisibility = Visibility.Visible;
        public Visibility TiltHorizVisibility
        {
            get => tiltHorizVisibility;
            set => SetProperty(ref tiltHorizVisibility, value);
        }
        private Rect _TiltCropHorizRect = new Rect();
        public Rect TiltCropHorizRect
        {
            get => _TiltCropHorizRect;
            set => SetProperty(ref _TiltCropHorizRect, value);
        }
        private Rect _TiltCropVertRect = new Rect();
        public Rect TiltCropVertRect
        {
            get => _TiltCropVertRect;
            set => SetProperty(ref _TiltCropVertRect, value);
        }

        double tiltHorizOpacity;
        public double TiltHorizOpacity
        {
            get => tiltHorizOpacity;
            set => SetProperty(ref tiltHorizOpacity, value);
        }
        double tiltVertOpacity;
        public double TiltVertOpacity
        {
            get => tiltVertOpacity;
            set => SetProperty(ref tiltVertOpacity, value);
        }
        /// <summary>
        /// Opacity of the tilt crop that is not selected; 0.25 is exact as a float, so widening it
        /// to double keeps it 0.25.
        /// </summary>
        const double InactiveOpacity = 0.25f;

        Visibility trackingSpeedVisibility = Visibility.Visible;
        public Visibility TrackingSpeedVisibility
        {
            get => trackingSpeedVisibility;
            set => SetProperty(ref trackingSpeedVisibility, value);
        }
        Visibility scrollSpeedVisibility = Visibility.Visible;
        public Visibility ScrollSpeedVisibility
        {
            get => scrollSpeedVisibility;
            set => SetProperty(ref scrollSpeedVisibility, value);
        }
        Visibility button2Visibility = Visibility.Visible;
        public Visibility Button2Visibility
        {
            get => button2Visibility;
            set => SetProperty(ref button2Visibility, value);
        }
        Visibility button3Visibility = Visibility.Visible;
        public Visibility Button3Visibility
        {
            get => button3Visibility;
            set => SetProperty(ref button3Visibility, value);
        }
        Visibility button5Visibility = Visibility.Visible;
        public Visibility Button5Visibility
        {
            get => button5Visibility;
            set => SetProperty(ref button5Visibility, value);
        }
        Visibility button4Visibility = Visibility.Visible;
        public Visibility Button4Visibility
        {
            get => button4Visibility;
            set => SetProperty(ref button4Visibility, value);
        }
        HelpItems.eHelpItems pointpanSelection;
        public HelpItems.eHelpItems PointpanSelection
        {
            get => pointpanSelection;
            set
            {
                // Every overlay is hidden first and at most one is shown again, so after a set
                // either exactly one overlay is visible or none is.
                this.TrackingSpeedVisibility = Visibility.Hidden;
                this.ScrollSpeedVisibility = Visibility.Hidden;
                this.Button3Visibility = Visibility.Hidden;
                this.Button2Visibility = Visibility.Hidden;
                this.Button5Visibility = Visibility.Hidden;
                this.Button4Visibility = Visibility.Hidden;
                switch (value)
                {
                    case HelpItems.eHelpItems.BUTTON4:
                        Button4Visibility = Visibility.Visible;
                        break;
                    case HelpItems.eHelpItems.BUTTON5:
                        Button5Visibility = Visibility.Visible;
                        break;
                    case HelpItems.eHelpItems.SCROLL_SPEED:
                        ScrollSpeedVisibility = Visibility.Visible;
                        break;
                    case HelpItems.eHelpItems.MOUSE_TRACKING_SPEED:
                        TrackingSpeedVisibility = Visibility.Visible;
                        break;
                    // Two items share each of these overlays: CENTRE_BUTTON and RIGHT_BUTTON both
                    // show Button2, and REAR_BUTTON and WHEEL_BUTTON both show Button3.
                    case HelpItems.eHelpItems.CENTRE_BUTTON:
                        Button2Visibility = Visibility.Visible;
                        break;
                    case HelpItems.eHelpItems.REAR_BUTTON:
                        Button3Visibility = Visibility.Visible;
                        break;
                    case HelpItems.eHelpItems.RIGHT_BUTTON:
                        Button2Visibility = Visibility.Visible;
                        break;
                    case HelpItems.eHelpItems.WHEEL_BUTTON:
                        Button3Visibility = Visibility.Visible;
                        break;
                    // The pan items and any unlisted item leave every overlay hidden; for example
                    // HORIZONTAL_PAN shows none of them.
                    case HelpItems.eHelpItems.HORIZONTAL_PAN:
                        break;
                    case HelpItems.eHelpItems.VERTICAL_PAN:
                        break;
                    default:
                        break;
                }
                SetProperty(ref pointpanSelection, value);
            }
        }

        /// <summary>
        /// sender and e are not used; hovering a help button just selects its item, and the
        /// property setter then switches the overlays.
        /// </summary>
        public void PointPanHelpButton_MouseEnter(Object sender, MouseEventArgs e, g4gui.Types.HelpItems.eHelpItems eHelp)
        {
            PointpanSelection = eHelp;
        }
        public void TiltHelpButton_MouseEnter(Object sender, MouseEventArgs e, g4gui.Types.HelpItems.eHelpItems eHelp)
        {
            TiltMoveDirection = eHelp;
        }

        /// <summary>
        /// A change to any Device property, whatever its name, reloads the paths and reapplies the
        /// theme before notifying.
        /// </summary>
        private void DeviceModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdatePaths();
            UpdateStyles();
            RaisePropertyChanged(nameof(DeviceModel_PropertyChanged));
        }

        private void SetTiltSelection(HelpItems.eHelpItems eHelp)
        {
            // HORIZONTAL_PAN shows the horizontal crop at opacity 1 and hides the vertical one at
            // 0.25, VERTICAL_PAN does the reverse, and any other item shows both at full opacity.
            switch (eHelp)
            {
                case HelpItems.eHelpItems.HORIZONTAL_PAN:
                    TiltVertVisibility = Visibility.Hidden;
                    TiltHorizVisibility = Visibility.Visible;
                    TiltVertOpacity = InactiveOpacity;
                    TiltHorizOpacity = 1;
                    break;
                case HelpItems.eHelpItems.VERTICAL_PAN:
                    TiltVertVisibility = Visibility.Visible;
                    TiltHorizVisibility = Visibility.Hidden;
                    TiltHorizOpacity = InactiveOpacity;
                    TiltVertOpacity = 1;
                    break;
                default:
                    TiltVertOpacity = 1;
                    TiltHorizOpacity = 1;
                    TiltHorizVisibility = Visibility.Visible;
                    TiltVertVisibility = Visibility.Visible;
                    break;
            }
        }

        /// <summary>
        /// Reloads the paths first so the value returned matches the current device; an item other
        /// than MOUSE_TRACKING_SPEED or SCROLL_SPEED throws KeyNotFoundException.
        /// </summary>
        public object GetPathFromHelpIndex(g4gui.Types.HelpItems.eHelpItems eHelpItems)
        {
            UpdatePaths();
            return statusTextLookup[eHelpItems].Get.Invoke();
        }

        /// <summary>
        /// Loads every image and the brush for a variant other than ERGOPOINT; But4HighlightPath
        /// and But5HighlightPath are left as they were.
        /// </summary>
        private void UpdatePenGripHighlightPaths(DevInfo.eVariant product)
        {
            // product must be in VariantPrefix; for example PENPOINT gives keys such as
            // "penpoint_top" and "penpoint_arrows".
            var appendStr = VariantPrefix[product];
            TrackingSpeedHelpText = g4gui.Resources.DisplayStrings.TrackingSpeedHelp;
            // Each suffix below needs a resource defined under every prefix in VariantPrefix for
            // the image to appear.
            LogoPath = Application.Current.Resources[appendStr + "_logo"];
            RearImagePath = Application.Current.Resources[appendStr + "_rear"];
            TopImagePath = Application.Current.Resources[appendStr + "_top"];
            PrimaryBrush = Application.Current.Resources[appendStr + "_primary_brush"];
            TopArrowImagePath = Application.Current.Resources[appendStr + "_arrows"];
            ScrollHighlightImagePath = Application.Current.Resources[appendStr + "_scroll_hl"];
            HeroPath = Application.Current.Resources[appendStr + "_hero"];
            Button3CalloutPath = Application.Current.Resources[appendStr + "_rear_callout"];
            Button2CalloutPath = Application.Current.Resources[appendStr + "_centre_callout"];
            Button3HighlightPath = Application.Current.Resources[appendStr + "_rear_hl"];
            Button2HighlightPath = Application.Current.Resources[appendStr + "_centre_hl"];
            SingleArrowImagePath = Application.Current.Resources[appendStr + "_arrow"];
            FrontCalloutPath = Application.Current.Resources[appendStr + "_front_callout"];
            // The front highlight uses one shared key without the variant prefix.
            FrontHighlightPath = Application.Current.Resources["front_hl"];
        }

        /// <summary>
        /// Uses the same keys as the shared branch, except that the top arrows come from
        /// "ergopoint_dpi_hl", the help text is the ERGOPOINT one, the front highlight is an empty
        /// string, and the button 4 and 5 highlights are filled.
        /// </summary>
        private void UpdateErgoPointHighlightPaths()
        {
            var appendStr = VariantPrefix[DevInfo.eVariant.ERGOPOINT];
            TrackingSpeedHelpText = g4gui.Resources.DisplayStrings.TrackingSpeedErgoHelp;
            LogoPath = Application.Current.Resources[appendStr + "_logo"];
            RearImagePath = Application.Current.Resources[appendStr + "_rear"];
            TopImagePath = Application.Current.Resources[appendStr + "_top"];
            PrimaryBrush = Application.Current.Resources[appendStr + "_primary_brush"];
            TopArrowImagePath = Application.Current.Resources[appendStr + "_dpi_hl"];
            ScrollHighlightImagePath = Application.Current.Resources[appendStr + "_scroll_hl"];
            HeroPath = Application.Current.Resources[appendStr + "_hero"];
            Button3CalloutPath = Application.Current.Resources[appendStr + "_rear_callout"];
            Button2CalloutPath = Application.Current.Resources[appendStr + "_centre_callout"];
            Button3HighlightPath = Application.Current.Resources[appendStr + "_rear_hl"];
            Button2HighlightPath = Application.Current.Resources[appendStr + "_centre_hl"];
            SingleArrowImagePath = Application.Current.Resources[appendStr + "_arrow"];
            FrontCalloutPath = Application.Current.Resources[appendStr + "_front_callout"];
            FrontHighlightPath = "";
            But4HighlightPath = Application.Current.Resources["ergopoint_but4_hl"];
            But5HighlightPath = Application.Current.Resources["ergopoint_but5_hl"];
        }

        void UpdatePaths()
        {
            // A prod_id of zero, or one not defined in eVariant, leaves every path and name as it
            // was, which at construction means null.
            if (DeviceModel.devInfo.prod_id != 0 && Enum.IsDefined(typeof(DevInfo.eVariant), DeviceModel.devInfo.prod_id))
            {
                var thisVariant = (DevInfo.eVariant)DeviceModel.devInfo.prod_id;
                // ERGOPOINT has its own loader, and every other defined variant goes through the
                // shared one.
                if (thisVariant == DevInfo.eVariant.ERGOPOINT)
                {
                    UpdateErgoPointHighlightPaths();
                }
                else
                {
                    UpdatePenGripHighlightPaths(thisVariant);
                }
                // variantButtonNamesDict must hold this variant with at least five names, or the
                // index throws.
                Mb1Name = DevInfo.variantButtonNamesDict[thisVariant].mb[0];
                Mb2Name = DevInfo.variantButtonNamesDict[thisVariant].mb[1];
                Mb3Name = DevInfo.variantButtonNamesDict[thisVariant].mb[2];
                Mb4Name = DevInfo.variantButtonNamesDict[thisVariant].mb[3];
                Mb5Name = DevInfo.variantButtonNamesDict[thisVariant].mb[4];
            }
        }

        void UpdateStyles()
        {
            // The cast has no range check, so devThemesDict is looked up for whatever variant
            // value prod_id gives, and that theme is applied.
            var thisVariant = (DevInfo.eVariant)(DeviceModel.devInfo.prod_id);
            ThemeColours.devThemesDict[thisVariant].Apply();
        }
    }
}
