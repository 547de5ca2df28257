namespace g4gui.Config
{
    /// <summary>
    /// One wheel entry, named by its label.
    /// </summary>
    public class RadialEntry
    {
        public RadialEntry()
        {
        }

        public RadialEntry(string label)
        {
            Label = label;
        }

        public string Label { get; set; }
    }
}
