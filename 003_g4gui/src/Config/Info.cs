/*
 * Carries a version number, which a new Info starts at 1.
 */
namespace g4gui.Config
{
    public class Info
    {
        public Info()
        {
            Version = 1;
        }

        public int Version { get; set; }
    }
}
