/*
 * Maps a device's product id to its variant's capability flags and button names. The id is cast to
 * eVariant and looked up in variantCapsDict on every property read. An id with no entry falls back
 * to an all-false set, so each Has/Is property reads false instead of throwing. Button names come
 * from a separate per-variant table that shares two name sets.
 */
using System.Collections.Generic;

namespace g4gui
{
    /// <summary>
    /// What a device can do, from the capabilities of its variant. A product id that names no
    /// variant, such as 0 while no device is known, has none.
    /// </summary>
    public class DevInfo
    {
        /// <summary>
        /// The variants, valued by their product ids.
        /// </summary>
        public enum eVariant
        {
            /// <summary>
            /// The members after this one count on from 48, so TRACPOINT is 49 and ERGOPOINT is 54.
            /// Reordering or inserting members changes which product ids they match.
            /// </summary>
            PROPOINT = 48,
            TRACPOINT,
            PADPOINT,
            PENPOINT,
            GOPOINT,
            SURFACE_POINT,
            ERGOPOINT
        }

        public class VariantCaps
        {
            public string name;
            public bool hasPresenter;
            public bool hasTiltGestures;
            public bool hasWheel;
            public bool hasHealth;
            public bool is3Button;
            public bool isPenGrip;

            public VariantCaps(eVariant variant, bool presenter, bool tilt, bool wheel, bool health, bool threeButton, bool penGrip)
            {
                // The name comes from the enum's ToString, so NoCaps, built from the undefined
                // value 0, is named "0".
                name = variant.ToString();
                hasPresenter = presenter;
                hasTiltGestures = tilt;
                hasWheel = wheel;
                hasHealth = health;
                is3Button = threeButton;
                isPenGrip = penGrip;
            }
        }

        public class VariantButtonNames
        {
            /// <summary>
            /// Names are in button order: index 0 is the first button.
            /// </summary>
            public string[] mb;

            public VariantButtonNames(params string[] names)
            {
                mb = names;
            }
        }

        public static Dictionary<eVariant, VariantCaps> variantCapsDict = new Dictionary<eVariant, VariantCaps>()
        {
            //                                                           presenter, tilt,  wheel, health, 3 button, pen grip
            { eVariant.PROPOINT, new VariantCaps(eVariant.PROPOINT,           true,  true,  true,  true,   true,     true) },
            { eVariant.TRACPOINT, new VariantCaps(eVariant.TRACPOINT,         true,  true,  true,  true,   false,    true) },
            { eVariant.PADPOINT, new VariantCaps(eVariant.PADPOINT,           false, false, true,  true,   false,    false) },
            { eVariant.PENPOINT, new VariantCaps(eVariant.PENPOINT,           true,  true,  true,  true,   true,     true) },
            { eVariant.GOPOINT, new VariantCaps(eVariant.GOPOINT,             true,  true,  false, true,   false,    true) },
            { eVariant.SURFACE_POINT, new VariantCaps(eVariant.SURFACE_POINT, false, true,  true,  true,   false,    false) },
            { eVariant.ERGOPOINT, new VariantCaps(eVariant.ERGOPOINT,         false, true,  true,  true,   true,     false) },
        };

        /// <summary>
        /// These are shared instances: every variant mapped to one of them holds the same mb array.
        /// </summary>
        private static readonly VariantButtonNames PenGripNames = new VariantButtonNames("Front Button", "Centre Button", "Rear Button", "Button 4", "Button 5");
        private static readonly VariantButtonNames MouseNames = new VariantButtonNames("Left Button", "Right Button", "Wheel Button", "Back Button", "Forward Button");

        /// <summary>
        /// This table agrees with each variant's isPenGrip flag: pen-grip variants get PenGripNames
        /// and the rest get MouseNames.
        /// </summary>
        public static Dictionary<eVariant, VariantButtonNames> variantButtonNamesDict = new Dictionary<eVariant, VariantButtonNames>()
        {
            { eVariant.PROPOINT, PenGripNames },
            { eVariant.TRACPOINT, PenGripNames },
            { eVariant.PADPOINT, MouseNames },
            { eVariant.PENPOINT, PenGripNames },
            { eVariant.GOPOINT, PenGripNames },
            { eVariant.SURFACE_POINT, MouseNames },
            { eVariant.ERGOPOINT, MouseNames },
        };

        /// <summary>
        /// Returned by Caps for any product id that variantCapsDict lacks, such as 0 before a
        /// device is known.
        /// </summary>
        private static readonly VariantCaps NoCaps = new VariantCaps(0, false, false, false, false, false, false);

        public int prod_id;

        public DevInfo(int productId)
        {
            prod_id = productId;
        }

        private VariantCaps Caps
        {
            get
            {
                VariantCaps caps;
                // Example: prod_id 50 casts to PADPOINT, so HasPresenter is false and HasWheel is
                // true. prod_id 0 finds no entry and gets NoCaps.
                return variantCapsDict.TryGetValue((eVariant)prod_id, out caps) ? caps : NoCaps;
            }
        }

        public bool HasTiltGestures { get { return Caps.hasTiltGestures; } }
        public bool HasPresenter { get { return Caps.hasPresenter; } }
        public bool HasWheel { get { return Caps.hasWheel; } }
        public bool HasHealth { get { return Caps.hasHealth; } }
        public bool Is3Button { get { return Caps.is3Button; } }
        public bool IsPenGrip { get { return Caps.isPenGrip; } }
    }
}
