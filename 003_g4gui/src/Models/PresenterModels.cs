/*
 * Holds the state of the presenter tools: spotlight, laser, highlighter and magnifier. Each tool
 * copies its values from Presenter.Default when it is constructed and again whenever LoadSettings
 * is called, and raises change notifications through BindableBase so that bound controls update.
 * The laser and highlighter share ColouredToolModel, which turns a stored hue offset into the ARGB
 * colour and makes the two properties notify together.
 */
using g4gui.Properties;
using Prism.Mvvm;
using System;

namespace g4gui.Models
{
    public class SpotlightModel : BindableBase
    {
        private int _Radius;
        public int Radius
        {
            get { return _Radius; }
            set { SetProperty(ref _Radius, value); }
        }

        private double _Opacity;
        public double Opacity
        {
            get { return _Opacity; }
            set { SetProperty(ref _Opacity, value); }
        }

        public SpotlightModel()
        {
            // Reads the saved values at once, so a new instance starts from the user's last
            // settings instead of zeros.
            LoadSettings();
        }

        public void LoadSettings()
        {
            // These are copies: changing Radius or Opacity afterwards does not write back to
            // Presenter.Default.
            Radius = Presenter.Default.SpotlightRadius;
            Opacity = Presenter.Default.SpotlightOpacity;
        }
    }

    /// <summary>
    /// A tool drawn in a colour chosen as a hue offset on a colour slider.
    /// </summary>
    public abstract class ColouredToolModel : BindableBase
    {
        private int _Radius;
        public int Radius
        {
            get { return _Radius; }
            set { SetProperty(ref _Radius, value); }
        }

        private int _ColourOffset;
        /// <summary>
        /// The hue in degrees, 0 to 359: 0 red, 120 green, 240 blue.
        /// </summary>
        public int ColourOffset
        {
            get { return _ColourOffset; }
            set
            {
                // SetProperty returns true only when the value really changed, so ARGBColour is
                // announced just then; without this, bindings to the colour would keep the old
                // one.
                if (SetProperty(ref _ColourOffset, value))
                    RaisePropertyChanged(nameof(ARGBColour));
            }
        }

        /// <summary>
        /// The opaque colour of full saturation and brightness at ColourOffset, as 0xAARRGGBB.
        /// </summary>
        public uint ARGBColour
        {
            get
            {
                // Wraps any int into 0 to 359 before scaling to sectors of 60 degrees: -30 gives
                // (-30 + 360) % 360 = 330, which is hue 5.5.
                double hue = ((ColourOffset % 360) + 360) % 360 / 60.0;
                int sector = (int)hue;
                // rising climbs from 0 to 255 across a sector and falling mirrors it; with hue 1.5
                // (offset 90), rising is Math.Round(127.5) = 128 and falling is 127.
                uint rising = (uint)Math.Round((hue - sector) * 255);
                uint falling = 255 - rising;
                uint[] rgb;
                // Each sector holds one channel at 255 and one at 0, and ramps the third; offset
                // 90 lands in case 1 as {127, 255, 0}, giving 0xFF7FFF00.
                switch (sector)
                {
                    case 0: rgb = new uint[] { 255, rising, 0 }; break;
                    case 1: rgb = new uint[] { falling, 255, 0 }; break;
                    case 2: rgb = new uint[] { 0, 255, rising }; break;
                    case 3: rgb = new uint[] { 0, falling, 255 }; break;
                    case 4: rgb = new uint[] { rising, 0, 255 }; break;
                    // Only sector 5 reaches this case, because the wrapped hue stays below 6; -30
                    // gives {255, 0, 127}.
                    default: rgb = new uint[] { 255, 0, falling }; break;
                }
                // Alpha is fixed at 0xFF, so the colour is always opaque.
                return 0xFF000000 | (rgb[0] << 16) | (rgb[1] << 8) | rgb[2];
            }
        }

        public abstract void LoadSettings();
    }

    public class LaserModel : ColouredToolModel
    {
        private int _Thickness;
        public int Thickness
        {
            get { return _Thickness; }
            set { SetProperty(ref _Thickness, value); }
        }

        public LaserModel()
        {
            LoadSettings();
        }

        /// <summary>
        /// Setting ColourOffset through its property also raises ARGBColour, so a reload updates
        /// the drawn colour.
        /// </summary>
        public override void LoadSettings()
        {
            Radius = Presenter.Default.LaserRadius;
            ColourOffset = Presenter.Default.LaserRGB;
            Thickness = Presenter.Default.LaserThickness;
        }
    }

    public class HighlighterModel : ColouredToolModel
    {
        private double _Opacity;
        public double Opacity
        {
            get { return _Opacity; }
            set { SetProperty(ref _Opacity, value); }
        }

        public HighlighterModel()
        {
            LoadSettings();
        }

        public override void LoadSettings()
        {
            Radius = Presenter.Default.HighlighterRadius;
            ColourOffset = Presenter.Default.HighlighterRGB;
            Opacity = Presenter.Default.HighlighterOpacity;
        }
    }

    public class MagnifierModel : BindableBase
    {
        private double _MagnificationLevel;
        public double MagnificationLevel
        {
            get { return _MagnificationLevel; }
            set { SetProperty(ref _MagnificationLevel, value); }
        }

        private int _Width;
        public int Width
        {
            get { return _Width; }
            set { SetProperty(ref _Width, value); }
        }

        private int _Height;
        public int Height
        {
            get { return _Height; }
            set { SetProperty(ref _Height, value); }
        }

        public MagnifierModel()
        {
            LoadSettings();
        }

        public void LoadSettings()
        {
            MagnificationLevel = Presenter.Default.Magnification;
            Width = Presenter.Default.MagnifierWidth;
            Height = Presenter.Default.MagnifierHeight;
        }
    }

    public class DesktopPresenterModel
    {
        /// <summary>
        /// Whether the desktop presenter is on.
        /// </summary>
        public enum Modes
        {
            DISABLED = 0,
            ENABLED
        }
    }
}
