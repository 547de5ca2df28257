/*
 * Holds the radial menu entries, which a new RadialMenu fills with eight default entries labelled
 * from DisplayStrings.
 */
using g4gui.Resources;

namespace g4gui.Config
{
  public class RadialMenu
  {
    public RadialMenu( )
    { 
      // Assigns the same array, not a copy, so editing an element of Entries also changes
      // defaultCfg.
      Entries = defaultCfg;
    }

    public RadialEntry[] Entries { get; set; }

    public RadialEntry[] defaultCfg = new RadialEntry[]{ new RadialEntry( DisplayStrings.CopyLabel ), new RadialEntry( DisplayStrings.PasteLabel ), new RadialEntry( DisplayStrings.SelectAllLabel ),
                                                         new RadialEntry( DisplayStrings.NotepadLabel ), new RadialEntry( DisplayStrings.UndoLabel ), new RadialEntry( DisplayStrings.RedoLabel ),
                                                         new RadialEntry( DisplayStrings.ScreenshotLabel ), new RadialEntry( DisplayStrings.StickyNotesLabel )
                                                       };

  }
}
