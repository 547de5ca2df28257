using g4Config;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using static g4Config.OutputActionEnums;

namespace g4gui.WpfInfrastructure.Converters
{
    /// <summary>
    /// Maps a device action to its position in the button menu and back, going through ButtonOnly
    /// because menu order and eActions numbering differ.
    /// </summary>
    public class ActionIdxToButtonConverter : IValueConverter
    {
        //This is an array of enums that match the
        //option indices stored in DisplayStringCollections
        //There might be a more elegant way to do this with
        //dictionaries, but this is clean and simple
        public static List<KeyValuePair<CLI.Configuration.eActions, ButtonOnly>> ActionToIndexList = new List<KeyValuePair<CLI.Configuration.eActions, ButtonOnly>>()
        {
            new KeyValuePair<CLI.Configuration.eActions, ButtonOnly>(CLI.Configuration.eActions.NOTHING, ButtonOnly.NO_ACTION),
            new KeyValuePair<CLI.Configuration.eActions, ButtonOnly>(CLI.Configuration.eActions.ONPEN_RING, ButtonOnly.ONSCREEN_RING),
            new KeyValuePair<CLI.Configuration.eActions, ButtonOnly>(CLI.Configuration.eActions.RESCROLL, ButtonOnly.RESCROLL),
            new KeyValuePair<CLI.Configuration.eActions, ButtonOnly>(CLI.Configuration.eActions.LMB, ButtonOnly.LMB),
            new KeyValuePair<CLI.Configuration.eActions, ButtonOnly>(CLI.Configuration.eActions.SCROLL_ACCEL, ButtonOnly.MMB),
            new KeyValuePair<CLI.Configuration.eActions, ButtonOnly>(CLI.Configuration.eActions.RMB, ButtonOnly.RMB),
            new KeyValuePair<CLI.Configuration.eActions, ButtonOnly>(CLI.Configuration.eActions.TILT_RIGHT, ButtonOnly.TILT_RIGHT),
            new KeyValuePair<CLI.Configuration.eActions, ButtonOnly>(CLI.Configuration.eActions.TILT_LEFT, ButtonOnly.TILT_LEFT),
            new KeyValuePair<CLI.Configuration.eActions, ButtonOnly>(CLI.Configuration.eActions.CLICK_JUMP_SCROLL, ButtonOnly.MAGNIFIER_KEY),
            new KeyValuePair<CLI.Configuration.eActions, ButtonOnly>(CLI.Configuration.eActions.CLICK_JUMP_SCROLL_REVERSED, ButtonOnly.ZOOM_SCROLL),
            new KeyValuePair<CLI.Configuration.eActions, ButtonOnly>(CLI.Configuration.eActions.MAGNIFIER_TOGGLE, ButtonOnly.MAGNIFIER_TOGGLE),
        };

        /// <summary>
        /// Lookup for the tilt only distances to use centralized ActionToIndexList for conversion
        /// </summary>
        public static Dictionary<CLI.Configuration.eActions, ButtonOnly> ButtonTiltList = new Dictionary<CLI.Configuration.eActions, ButtonOnly>()
        {
            { CLI.Configuration.eActions.NOTHING, ButtonOnly.NO_ACTION },
        };

        /// <summary>
        /// When set, both directions use ButtonTiltOptions instead of ButtonOnlyOptionsWithWheel.
        /// Convert and ConvertBack must see the same setting, or one index names two different
        /// entries.
        /// </summary>
        public bool TiltList { get; set; }

        /// <summary>
        /// Returns the menu index, or 0 for null, an unlisted action, or a button missing from the
        /// current menu.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return 0;
            }

            var action = (CLI.Configuration.eActions)value;

            List<KeyValuePair<string, ButtonOnly>> listToUse =  DisplayStringCollections.ButtonOnlyOptionsWithWheel;

            List<KeyValuePair<CLI.Configuration.eActions, ButtonOnly>> innerList = ActionToIndexList;

            if (TiltList)
            {
                listToUse = DisplayStringCollections.ButtonTiltOptions;
            }

            //we use realIdx to get travel down the list of tilt dist options
            //and calcuate the iterator (x) needed for the front end
            int realIdx = (int)value;

            //UI Indexing is NOT the same as eActions enum indexing
            //so we have to step through to convert every time

            for (int i = 0; i < innerList.Count; i++)
            {
                // If the button isn't in the current menu, the outer loop goes on to later pairs
                // with the same action. If none match, the result falls through to 0.
                if ((int)innerList[i].Key == realIdx)
                {
                    for (int j = 0; j < listToUse.Count; j++)
                    {
                        if (innerList[i].Value == listToUse[j].Value)
                        {
                            return j;
                        }
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns the action as int for the selected menu index.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            var innerList = ActionToIndexList;
            List<KeyValuePair<string, ButtonOnly>> listToUse;
            listToUse = DisplayStringCollections.ButtonOnlyOptionsWithWheel;
            if (TiltList)
            {
                listToUse = DisplayStringCollections.ButtonTiltOptions;
            }

            // value must be a valid index into the chosen list, or the indexer throws. Buttons are
            // compared as bytes.
            int buttonVal = (byte)listToUse[(int)value].Value;

            for (int i = 0; i < innerList.Count; i++)
            {
                // If two actions share a button, the earlier pair always wins the way back.
                if ((byte)innerList[i].Value == buttonVal)
                {
                    return (int)innerList[i].Key;
                }
            }

            // 0 is the numeric zero of eActions, not necessarily NOTHING.
            return 0;
        }
    }
}
