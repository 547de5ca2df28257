/*
 * Declares loading a config from a path and saving it back.
 */
namespace csutils
{
    interface ConfigFile
    {
        int Parse(string path);
        int Save(string path);
    }
}
