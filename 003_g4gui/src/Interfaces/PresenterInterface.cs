/*
 * Declares the presenter tool settings as typed setters and forwards each one to the driver's
 * DesktopPresenter as a named value. DesktopPresenterInterface adds no range checks or conversion,
 * so the units described on the interface pass through unchanged.
 */
using CLI.Desktop;

namespace g4gui.Interfaces
{
    /// <summary>
    /// The desktop presenter's tool settings. Areas are squared radii in pixels, opacities from 0
    /// to 1, colours 0xAARRGGBB.
    /// </summary>
    public interface PresenterInterface
    {
        void SetSpotlightArea(int area);
        void SetSpotlightOpacity(double opacity);
        void SetLaserThickness(int thickness);
        void SetLaserColour(uint argb);
        void SetLaserArea(int area);
        void SetPenRadius(int area);
        void SetPenColour(uint argb);
        void SetPenOpacity(double opacity);
        void SetMagnifierWidth(int width);
        void SetMagnifierHeight(int height);
        void SetMagnifierMagnification(double magnification);
    }

    /// <summary>
    /// Passes each setting to the driver's desktop presenter.
    /// </summary>
    public class DesktopPresenterInterface : PresenterInterface
    {
        /// <summary>
        /// Set once by the constructor; every setter below writes through it.
        /// </summary>
        public DesktopPresenter Presenter { get; }

        public DesktopPresenterInterface(DesktopPresenter presenter)
        {
            Presenter = presenter;
        }

        /// <summary>
        /// Each setter passes a fixed key string and its value in its own type (int, double or
        /// uint). The key has to match a name the presenter recognises.
        /// </summary>
        public void SetSpotlightArea(int area) { Presenter.Set("SpotlightArea", area); }
        public void SetSpotlightOpacity(double opacity) { Presenter.Set("SpotlightOpacity", opacity); }
        public void SetLaserThickness(int thickness) { Presenter.Set("LaserThickness", thickness); }
        public void SetLaserColour(uint argb) { Presenter.Set("LaserColour", argb); }
        public void SetLaserArea(int area) { Presenter.Set("LaserArea", area); }
        public void SetPenRadius(int area) { Presenter.Set("PenRadius", area); }
        public void SetPenColour(uint argb) { Presenter.Set("PenColour", argb); }
        public void SetPenOpacity(double opacity) { Presenter.Set("PenOpacity", opacity); }
        public void SetMagnifierWidth(int width) { Presenter.Set("MagnifierWidth", width); }
        public void SetMagnifierHeight(int height) { Presenter.Set("MagnifierHeight", height); }
        public void SetMagnifierMagnification(double magnification) { Presenter.Set("MagnifierMagnification", magnification); }
    }
}
