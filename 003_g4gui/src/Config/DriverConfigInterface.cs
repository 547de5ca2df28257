/*
 * Keeps one shared DriverConfig, read from and written to a TOML file in the settings folder.
 * GetConfig calls LoadConfig on first use. LoadConfig parses the file or, when parsing throws,
 * keeps a .bak copy and starts from a new object. Every load then fills in missing sections with
 * default objects and saves the result, so later code can read each section without null checks.
 */
using System;

namespace g4gui.Config
{
    public class DriverConfigInterface
    {
        public DriverConfigInterface( ) { }

        private static readonly string kConfigPath = App.SettingsFolder;
        /// <summary>
        /// Plain concatenation, so the folder string must end with a path separator.
        /// </summary>
        private static readonly string kConfigFile = string.Concat( kConfigPath, "DriverConfig.toml" );

        public static DriverConfig cfg = null;
        private static csutils.TomlConfigFile tomlConfigurationFile = new csutils.TomlConfigFile();

        public static DriverConfig GetConfig( )
        {
            // Loads only once; later calls return the same shared object.
            if( cfg == null )
                LoadConfig( );

            return cfg;
        }

        public static void LoadConfig( String filePath = null )
        {
            if( filePath == null )
                filePath = kConfigFile;

            try {
                cfg = tomlConfigurationFile.ParseClass<DriverConfig>( filePath );
            }
            catch( Exception ) {
                // A file that can't be read is kept beside, as .bak, before the defaults are saved.
                if( System.IO.File.Exists( filePath ) )
                    System.IO.File.Copy( filePath, filePath + ".bak", true );
                cfg = new DriverConfig();
            }

            ValidateConfig( );

            SaveConfig( );
        }

        private static void ValidateConfig( )
        {
            if( cfg.Info == null )
                cfg.Info = new Info( );

            if( cfg.AppDetection == null )
                cfg.AppDetection = new AppDetection( );

            cfg.AppDetection.UpgradeApplicationConfig();

            if( cfg.ExternalActions == null )
                cfg.ExternalActions = new ExternalActions( );

            if( cfg.RadialMenu == null )
                cfg.RadialMenu = new Config.RadialMenu();

            if( cfg.Presenter == null )
                cfg.Presenter = new Presenter( );
        }

        public static void SaveConfig( )
        {
            // Writes to the default file even when LoadConfig read another path.
            tomlConfigurationFile.Save<DriverConfig>( cfg, kConfigFile );
        }

        public void Parse( ) { }

        public void Write( ) { }
    }
}
