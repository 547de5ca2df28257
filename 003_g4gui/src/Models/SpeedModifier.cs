using Prism.Mvvm;

namespace g4gui.Models
{
    /// <summary>
    /// One of the device's speeds, as the raw value from 1 to 127 that MouseSpeedConverter maps
    /// to a slider.
    /// </summary>
    public class SpeedModifier : BindableBase
    {
        public const int kDefaultPresenterSpeed = 5;

        private int _Speed;
        public int Speed
        {
            get { return _Speed; }
            set { SetProperty(ref _Speed, value); }
        }

        public SpeedModifier(int speed)
        {
            _Speed = speed;
        }
    }

    /// <summary>
    /// The active profile and how many the device has.
    /// </summary>
    public class ProfileSetting
    {
        public int Index { get; set; }
        public int Count { get; set; }

        public ProfileSetting(int index, int count)
        {
            Index = index;
            Count = count;
        }
    }

    /// <summary>
    /// A device setting shown in the status bar.
    /// </summary>
    public class ConfigElement
    {
    }
}
