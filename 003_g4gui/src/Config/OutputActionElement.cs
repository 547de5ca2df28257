/*
 * Describes one action through a preset string and a CustomKey.
 */
namespace g4gui.Config
{
    public class OutputActionElement
    {
        public string Preset { get; set; }
        public CustomKey CustomKey { get; set; }

        public OutputActionElement()
        {

        }
    }
}
