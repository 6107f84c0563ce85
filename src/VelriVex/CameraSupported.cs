using System;
using System.Collections.Generic;

namespace VelriVex
    {
    /// <summary>
    /// This section checks whether a camera number is in the list of supported cameras. This is so that if a camera was plugged
    /// in and driver were installed to help people install them, we could add that model number in a single file.
    /// </summary>
    public class CameraSupported
        {
        /// <summary>
        /// Internal class for storing camera models.
        /// </summary>
        private class CameraListing : IEquatable<CameraListing>
            {
            /// <summary>
            /// A camera's model ID. The higher two bytes contain the sensor ID.
            /// </summary>
            public int ModelID { get; set; }

            /// <summary>
            /// A camera's sensor name.
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// Constructor. Sets a camera's model and name.
            /// </summary>
            /// <param name="model">Camera 32 bit model ID.</param>
            /// <param name="name">String sensor name.</param>
            public CameraListing(int model, string name)
                {
                // Both properties have public setters. Because equality and hashing use ModelID,
                // changing it on a listing held in a hashed collection would strand that listing
                // under its old hash.
                ModelID = model;
                Name = name;
                }

            /// <summary>
            /// Overrides ToString to print out the model itself.
            /// </summary>
            /// <returns>Model name and model ID.</returns>
            public override string ToString()
                {
                // The ID is printed in uppercase hex without leading zeros. For example, 1271 with
                // "INFINITY 1-2CB" gives "INFINITY 1-2CB [0x4F7]", and 262144 gives "Lg
                // unprogrammed [0x40000]".
                return string.Format("{0} [0x{1:X}]", Name, ModelID);
                }

            /// <summary>
            /// Overrides Equals for comparing ModelIDs.
            /// </summary>
            /// <param name="obj">Comparison object.</param>
            /// <returns>Whether the models are the same or not.</returns>
            public override bool Equals(object obj)
                {
                if (obj == null) return false;
                // The "as" cast returns null for any object that is not a CameraListing, and the
                // next line turns that into false instead of an exception.
                CameraListing objAsPart = obj as CameraListing;
                // This goes on to the typed overload, so both Equals paths share one rule.
                if (objAsPart == null) return false;
                else return Equals(objAsPart);
                }

            /// <summary>
            /// Overrides GetHashCode for unique hash tables and other functions.
            /// </summary>
            /// <returns>The model ID.</returns>
            public override int GetHashCode()
                {
                // Two listings are equal exactly when their ModelIDs are equal, so using the ID
                // itself as the hash keeps equal listings in the same bucket. The name is left out
                // of both on purpose, so entries with the same ID but different names would
                // collide as one key in a HashSet or Dictionary.
                return ModelID;
                }

            /// <summary>
            /// Checks whether another camera is equal to this one.
            /// </summary>
            /// <param name="other">The camera to check it agains.</param>
            /// <returns>Whether the models match or not.</returns>
            public bool Equals(CameraListing other)
                {
                // A null argument compares unequal rather than throwing.
                if (other == null) return false;
                // Only the ID is compared, so listings for the same ID with different names still
                // count as equal.
                return ModelID.Equals(other.ModelID);
                }
            }


        /// <summary>
        /// List of camera models with sensor names.
        /// </summary>
        private List<CameraListing> cameras;

        /// <summary>
        /// Constructor. Adds the new cameras to a list. You can add more cameras to this table whenever they come out by
        /// updating this file. Don't forget to update version on startup so that installers know they
        /// need to update.
        /// </summary>
        public CameraSupported()
            {
            // The table is filled once per instance and never changes after construction, so each
            // CameraSupported holds its own copy of every entry.
            cameras = new List<CameraListing>();

            //CMOSIS
            //Lu050
            cameras.Add(new CameraListing(145, "Lu050"));
            // Entries are only appended, with no check for duplicates. The order of entries
            // matters only where an ID appears more than once, as explained at the lookup.
            cameras.Add(new CameraListing(145, "Lu050"));
            cameras.Add(new CameraListing(149, "Lu050"));

            //Lu056
            cameras.Add(new CameraListing(144, "Lu056"));
            cameras.Add(new CameraListing(147, "Lu056"));

            //Lu070
            cameras.Add(new CameraListing(108, "Lu070"));
            cameras.Add(new CameraListing(124, "Lu070"));
            cameras.Add(new CameraListing(140, "Lu070"));

            //Lu080
            cameras.Add(new CameraListing(133, "Lu080"));

            //Lu100
            cameras.Add(new CameraListing(18, "Lu100"));
            cameras.Add(new CameraListing(82, "Lu100"));
            cameras.Add(new CameraListing(146, "Lu100"));
            cameras.Add(new CameraListing(157, "Lu100"));

            //Lu110
            cameras.Add(new CameraListing(148, "Lu110"));

            //Lu120
            cameras.Add(new CameraListing(150, "Lu120"));

            //Lu130
            cameras.Add(new CameraListing(122, "Lu130"));
            cameras.Add(new CameraListing(154, "Lu130"));

            //Lu150
            cameras.Add(new CameraListing(152, "Lu150"));

            //Lu160
            cameras.Add(new CameraListing(138, "Lu160"));

            //Lu170
            cameras.Add(new CameraListing(78, "Lu170"));
            cameras.Add(new CameraListing(94, "Lu170"));
            cameras.Add(new CameraListing(110, "Lu170"));
            cameras.Add(new CameraListing(153, "Lu170"));
            cameras.Add(new CameraListing(158, "Lu170"));

            //Lu176
            cameras.Add(new CameraListing(98, "Lu176"));
            cameras.Add(new CameraListing(114, "Lu176"));
            cameras.Add(new CameraListing(114, "Lu176"));

            //Lu200
            cameras.Add(new CameraListing(23, "Lu200"));
            cameras.Add(new CameraListing(151, "Lu200"));
            cameras.Add(new CameraListing(156, "Lu200"));

            //Lu270
            cameras.Add(new CameraListing(141, "Lu270"));

            //Lu300
            cameras.Add(new CameraListing(135, "Lu300"));

            //Lu330
            cameras.Add(new CameraListing(155, "Lu330"));

            //Lu370
            cameras.Add(new CameraListing(91, "Lu370"));
            cameras.Add(new CameraListing(123, "Lu370"));
            cameras.Add(new CameraListing(139, "Lu370"));

            //Lu500
            cameras.Add(new CameraListing(129, "Lu500"));

            //Lu620
            cameras.Add(new CameraListing(134, "Lu620"));

            //GPIX
            //Lw015
            cameras.Add(new CameraListing(393, "Lw015"));

            //Lw070
            cameras.Add(new CameraListing(396, "Lw070"));

            //Lw080
            cameras.Add(new CameraListing(388, "Lw080"));

            //Lw120
            cameras.Add(new CameraListing(406, "Lw120"));
                
            //Lw130
            cameras.Add(new CameraListing(282, "Lw130"));
            cameras.Add(new CameraListing(410, "Lw130"));

            //Lw160
            cameras.Add(new CameraListing(266, "Lw160"));
            cameras.Add(new CameraListing(394, "Lw160"));

            //Lw170
            cameras.Add(new CameraListing(414, "Lw170"));

            //Lw175
            cameras.Add(new CameraListing(350, "Lw175"));

            //Lw230
            cameras.Add(new CameraListing(272, "Lw230"));
            cameras.Add(new CameraListing(384, "Lw230"));
            cameras.Add(new CameraListing(448, "Lw230"));

            //Lw250
            cameras.Add(new CameraListing(454, "Lw250"));

            //Lw290
            cameras.Add(new CameraListing(365, "Lw290"));
            cameras.Add(new CameraListing(461, "Lw290"));

            //Lw330
            cameras.Add(new CameraListing(411, "Lw330"));

            //Lw450
            cameras.Add(new CameraListing(455, "Lw450"));

            //Lw530
            cameras.Add(new CameraListing(462, "Lw530"));

            //Lw570
            cameras.Add(new CameraListing(277, "Lw570"));
            cameras.Add(new CameraListing(453, "Lw570"));
                
            //Lw620
            cameras.Add(new CameraListing(390, "Lw620"));

            //Lw11050
            cameras.Add(new CameraListing(456, "Lw11050"));
            cameras.Add(new CameraListing(458, "Lw11050"));

            //Lw16050
            cameras.Add(new CameraListing(457, "Lw16050"));

            //CCD
            //INFINITY1
            cameras.Add(new CameraListing(30, "INFINITY 1"));
            cameras.Add(new CameraListing(49, "INFINITY 1"));
            cameras.Add(new CameraListing(161, "INFINITY 1"));
            cameras.Add(new CameraListing(177, "INFINITY 1"));
            cameras.Add(new CameraListing(225, "INFINITY 1"));
            cameras.Add(new CameraListing(422, "INFINITY 1"));
            cameras.Add(new CameraListing(428, "INFINITY 1"));
            cameras.Add(new CameraListing(485, "INFINITY 1"));

            //INFINITY2
            cameras.Add(new CameraListing(162, "INFINITY 2"));
            cameras.Add(new CameraListing(178, "INFINITY 2"));
            // The group comments are just labels. An entry under one heading can carry a different
            // product name, and the lookup ignores the grouping.
            cameras.Add(new CameraListing(1271, "INFINITY 1-2CB"));
            cameras.Add(new CameraListing(306, "INFINITY 2"));
            cameras.Add(new CameraListing(324, "INFINITY 2"));
            cameras.Add(new CameraListing(345, "INFINITY 2"));
            cameras.Add(new CameraListing(423, "INFINITY 2"));
            cameras.Add(new CameraListing(434, "INFINITY 2"));
            cameras.Add(new CameraListing(439, "INFINITY 2"));

            //INFINITY3
            cameras.Add(new CameraListing(27, "INFINITY 3"));
            cameras.Add(new CameraListing(51, "INFINITY 3"));
            cameras.Add(new CameraListing(163, "INFINITY 3"));
            cameras.Add(new CameraListing(179, "INFINITY 3"));
            cameras.Add(new CameraListing(227, "INFINITY 3"));
            cameras.Add(new CameraListing(309, "INFINITY 3"));
            cameras.Add(new CameraListing(346, "INFINITY 3"));
            cameras.Add(new CameraListing(431, "INFINITY 3"));
            cameras.Add(new CameraListing(437, "INFINITY 3"));

            //INFINITY4
            cameras.Add(new CameraListing(68, "INFINITY 4"));
            cameras.Add(new CameraListing(164, "INFINITY 4"));
            cameras.Add(new CameraListing(180, "INFINITY 4"));
            cameras.Add(new CameraListing(360, "INFINITY 4"));
            cameras.Add(new CameraListing(424, "INFINITY 4"));
            cameras.Add(new CameraListing(427, "INFINITY 4"));
            cameras.Add(new CameraListing(426, "INFINITY 4"));
            cameras.Add(new CameraListing(505, "INFINITY 4"));

            //INFINITY5
            cameras.Add(new CameraListing(165, "INFINITY 5"));
            cameras.Add(new CameraListing(181, "INFINITY 5"));
            cameras.Add(new CameraListing(186, "INFINITY 5"));

            //INFINITYX
            cameras.Add(new CameraListing(32, "INFINITY X"));
            cameras.Add(new CameraListing(64, "INFINITY X"));
            cameras.Add(new CameraListing(160, "INFINITY X"));
            cameras.Add(new CameraListing(176, "INFINITY X"));
            cameras.Add(new CameraListing(224, "INFINITY X"));
            cameras.Add(new CameraListing(297, "INFINITY X"));
            cameras.Add(new CameraListing(425, "INFINITY X"));
            cameras.Add(new CameraListing(441, "INFINITY X"));

            //CCD HQ
            cameras.Add(new CameraListing(1132, "Lu070"));
            cameras.Add(new CameraListing(1178, "Lv130"));
            cameras.Add(new CameraListing(46, "Lv170"));
            cameras.Add(new CameraListing(1182, "Lv170"));
            cameras.Add(new CameraListing(1152, "Lv230"));
            cameras.Add(new CameraListing(1159, "Lv900"));
            cameras.Add(new CameraListing(1183, "Lw110"));
            cameras.Add(new CameraListing(1167, "Lw310"));
            cameras.Add(new CameraListing(1230, "Lw560"));

            //CCD Mono HQ
            cameras.Add(new CameraListing(1074, "INFINITY 1"));
            cameras.Add(new CameraListing(1186, "INFINITY 1"));
            cameras.Add(new CameraListing(1201, "INFINITY 1"));
            cameras.Add(new CameraListing(1120, "INFINITY 2"));
            cameras.Add(new CameraListing(1122, "INFINITY 2"));
            cameras.Add(new CameraListing(1198, "INFINITY 2"));
            cameras.Add(new CameraListing(1124, "INFINITY 3"));
            cameras.Add(new CameraListing(1125, "INFINITY 3"));
            cameras.Add(new CameraListing(1121, "INFINITY Lite"));
            cameras.Add(new CameraListing(1123, "INFINITY X"));
            cameras.Add(new CameraListing(131, "PhotoID"));
            cameras.Add(new CameraListing(476, "SKYnyx 2-0"));
            cameras.Add(new CameraListing(464, "SKYnyx 2-2"));
            cameras.Add(new CameraListing(474, "SKYnyx 2-1"));

            //MixDepth
            cameras.Add(new CameraListing(636, "Lm070"));
            cameras.Add(new CameraListing(652, "Lm070"));
            cameras.Add(new CameraListing(612, "Lm080"));
            cameras.Add(new CameraListing(644, "Lm080"));
            cameras.Add(new CameraListing(633, "Lm130"));
            cameras.Add(new CameraListing(634, "Lm130"));
            cameras.Add(new CameraListing(666, "Lm130"));
            cameras.Add(new CameraListing(617, "Lm160"));
            cameras.Add(new CameraListing(618, "Lm160"));
            cameras.Add(new CameraListing(650, "Lm160"));
            cameras.Add(new CameraListing(709, "Lm570"));
            cameras.Add(new CameraListing(712, "Lm11050"));

            //Camera Controllers
            cameras.Add(new CameraListing(900, "Lc080"));
            cameras.Add(new CameraListing(878, "Lc170"));
            cameras.Add(new CameraListing(926, "Lc170"));
            cameras.Add(new CameraListing(909, "Lc270"));
            cameras.Add(new CameraListing(907, "Lc370"));
            cameras.Add(new CameraListing(941, "INFINITY Lite"));

            //Thermal
            cameras.Add(new CameraListing(1538, "Lt220"));
            cameras.Add(new CameraListing(1540, "Lt420"));
            cameras.Add(new CameraListing(1555, "Lt360"));
            cameras.Add(new CameraListing(1558, "Lt660"));
            cameras.Add(new CameraListing(1564, "Lt1260"));
            cameras.Add(new CameraListing(1584, "Lt16059"));
            cameras.Add(new CameraListing(1585, "Lt29059"));
            cameras.Add(new CameraListing(1603, "Lt345"));
            cameras.Add(new CameraListing(1605, "Lt545"));
            cameras.Add(new CameraListing(1609, "Lt945"));
            cameras.Add(new CameraListing(1612, "Lt1245"));

            //INFINITY3S
            cameras.Add(new CameraListing(1809, "INFINITY3S-1"));
            cameras.Add(new CameraListing(1811, "INFINITY3-3"));
            cameras.Add(new CameraListing(1814, "INFINITY3-6"));
            cameras.Add(new CameraListing(1817, "INFINITY3-9"));
            cameras.Add(new CameraListing(1820, "INFINITY3-12"));

            //Lg
            cameras.Add(new CameraListing(262144, "Lg unprogrammed"));
            cameras.Add(new CameraListing(262272, "Lg230ii"));
            cameras.Add(new CameraListing(262344, "Lg11050"));
            cameras.Add(new CameraListing(262346, "Lg11050ii"));
            cameras.Add(new CameraListing(262606, "Lg565"));
            }

        /// <summary>
        /// Check to see if a model number is inside of the supported cameras list. It doesn't matter whether it's CCD or
        /// CMOS.
        /// </summary>
        /// <param name="model">Model to check.</param>
        /// <returns>Whether the model is supported.</returns>
        public bool IsCameraSupported(int model)
            {
            // Matching is only on ModelID; names play no part. Several IDs can share one name, and
            // any ID in the table counts as supported. The search is linear over the list, which
            // is fine for a table of this size.
            return cameras.Exists(x => x.ModelID == model);
            }

        /// <summary>
        /// Gets a camera model's name. Only for supported cameras.
        /// </summary>
        /// <param name="model">Camera model ID.</param>
        /// <returns>String name.</returns>
        public string GetCameraName(int model)
            {
            // An unlisted ID yields this fixed text, with no hex ID, so callers can't get the raw
            // number back from the result.
            if(!IsCameraSupported(model))
                return "Unknown camera.";
            // Find returns the first entry whose ID matches, so when one ID is listed more than
            // once, the name added earliest in the constructor is the one shown. The support check
            // above it means Find never returns null here, so ToString is always called on a real
            // entry.
            return cameras.Find(x => x.ModelID == model).ToString();
            }
        }
    }
