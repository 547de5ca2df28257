/*
 * Groups the five settings sections that DriverConfigInterface reads and writes as one TOML file.
 */
namespace g4gui.Config
{
    public class DriverConfig
    {
        public Info Info { get; set; }
        public RadialMenu RadialMenu { get; set; }
        public ExternalActions ExternalActions { get; set; }
        public AppDetection AppDetection { get; set; }
        public Presenter Presenter { get; set; }
    }
}
