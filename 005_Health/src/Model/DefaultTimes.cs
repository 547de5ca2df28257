/*
 * Preset timing models, each given as maximum, minimum, default and a multiplier; for example
 * (120, 0.5, 15, 60) yields a maximum of 7200, a minimum of 30 and a default of 900.
 */
namespace Health.Model
{
    public class DefaultTimes
    {
        public static readonly TimingModel[] DurationTimes =
        {
            new TimingModel(300.0, 10.0, 90.0, 1.0),
            new TimingModel(120.0, 0.5, 15.0, 60.0),
            new TimingModel(120.0, 0.5, 120.0, 60.0),
        };

        public static readonly TimingModel[] IntervalTimes =
        {
            new TimingModel(60.0 * 60.0, 1.0 * 60.0, 15.0 * 60.0, 1.0),
            new TimingModel(240.0, 0.5 * 60.0, 1.5 * 60.0, 60.0),
            new TimingModel(720.0, 0.5 * 60.0, 5.5 * 60.0, 60.0),
        };
    }
}
