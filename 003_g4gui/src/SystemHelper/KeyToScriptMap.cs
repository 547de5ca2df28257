/*
 * Turns WPF Key values into short script key names by a linear search of a static list of key and
 * name pairs. Any key that is not in the list, or any exception during the search, gives the key's
 * enum name instead, so Key.F1 gives "F1".
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace g4gui.SystemHelper
{
    public class KeyToScriptMap
    {
        /// <summary>
        /// Always returns a string and never throws. Keys that are listed give their stored name
        /// even when it is empty, so Key.Apps gives "" rather than "Apps".
        /// </summary>
        public static string GetScriptString(Key k)
        {
            try
            {
                // When nothing matches, Find returns a default pair whose Key is Key.None (enum
                // value 0). That default pair is what the check below detects. A call with
                // Key.None itself also ends there and gives "None".
                KeyValuePair<Key, string> entry = Map.Find(x => x.Key == k);

                // js keycode not found, return the gt3 string
                if (entry.Key == Key.None)
                    return k.ToString();

                // Different keys can share a name: NumPad5 and D5 both give "5", Subtract and
                // OemMinus both give "-", and System and LeftAlt both give "LAlt". A caller cannot
                // tell these keys apart from the result.
                return entry.Value;
            }
            catch (Exception)
            {
                // Any exception, for example a NullReferenceException if Map has been reassigned
                // to null, falls back to the enum name.
                return k.ToString();
            }
        }


        /// <summary>
        /// Public, static and mutable, so any caller can add or replace entries. Lookup takes the
        /// first pair with a matching Key, so if a key is added twice, the earlier entry hides the
        /// later one.
        /// </summary>
        public static List<KeyValuePair<Key, string>> Map = new List<KeyValuePair<Key, string>>
        {
            new KeyValuePair<Key, string>(Key.LeftCtrl      , "LCtrl"),
            new KeyValuePair<Key, string>(Key.RightCtrl     , "RCtrl"),
            new KeyValuePair<Key, string>(Key.Apps          , ""),
            new KeyValuePair<Key, string>(Key.System        , "LAlt"),
            new KeyValuePair<Key, string>(Key.LeftAlt       , "LAlt"),
            new KeyValuePair<Key, string>(Key.RightAlt      , "RAlt"),
            new KeyValuePair<Key, string>(Key.LWin          , "LGui"),
            new KeyValuePair<Key, string>(Key.RWin          , "RGui"),
            new KeyValuePair<Key, string>(Key.LeftShift     , "LShift"),
            new KeyValuePair<Key, string>(Key.RightShift    , "RShift"),
            new KeyValuePair<Key, string>(Key.D0            , "0"        ),
            new KeyValuePair<Key, string>(Key.D1            , "1"        ),
            new KeyValuePair<Key, string>(Key.D2            , "2"        ),
            new KeyValuePair<Key, string>(Key.D3            , "3"        ),
            new KeyValuePair<Key, string>(Key.D4            , "4"        ),
            new KeyValuePair<Key, string>(Key.D5            , "5"        ),
            new KeyValuePair<Key, string>(Key.D6            , "6"        ),
            new KeyValuePair<Key, string>(Key.D7            , "7"        ),
            new KeyValuePair<Key, string>(Key.D8            , "8"        ),
            new KeyValuePair<Key, string>(Key.D9            , "9"        ),

            new KeyValuePair<Key, string>(Key.NumPad0       , "0"        ),
            new KeyValuePair<Key, string>(Key.NumPad1       , "1"        ),
            new KeyValuePair<Key, string>(Key.NumPad2       , "2"        ),
            new KeyValuePair<Key, string>(Key.NumPad3       , "3"        ),
            new KeyValuePair<Key, string>(Key.NumPad4       , "4"        ),
            new KeyValuePair<Key, string>(Key.NumPad5       , "5"        ),
            new KeyValuePair<Key, string>(Key.NumPad6       , "6"        ),
            new KeyValuePair<Key, string>(Key.NumPad7       , "7"        ),
            new KeyValuePair<Key, string>(Key.NumPad8       , "8"        ),
            new KeyValuePair<Key, string>(Key.NumPad9       , "9"        ),
            new KeyValuePair<Key, string>(Key.Add           , "+"        ),
            new KeyValuePair<Key, string>(Key.Subtract      , "-"        ),
            new KeyValuePair<Key, string>(Key.Divide        , "/"        ),
            new KeyValuePair<Key, string>(Key.Decimal       , "."        ),

            new KeyValuePair<Key, string>(Key.Up            , "ArrowUp"  ),
            new KeyValuePair<Key, string>(Key.Down          , "ArrowDown"),
            new KeyValuePair<Key, string>(Key.Left          , "ArrowLeft"),
            new KeyValuePair<Key, string>(Key.Right         , "ArrowRight"),
            new KeyValuePair<Key, string>(Key.Oem4          , "["),
            new KeyValuePair<Key, string>(Key.Oem6          , "]"),
            new KeyValuePair<Key, string>(Key.OemMinus      , "-"),
            new KeyValuePair<Key, string>(Key.Oem5          , "|"),
            new KeyValuePair<Key, string>(Key.Oem3          , "~"),
            new KeyValuePair<Key, string>(Key.Oem7          , "'"),
            new KeyValuePair<Key, string>(Key.OemPeriod     , "."),
            new KeyValuePair<Key, string>(Key.OemComma      , ","),
            new KeyValuePair<Key, string>(Key.Scroll        , "ScrollLock"),
        };

    }
}
