/*
 * Joins a type and an id around '~' into one string and splits such strings back; dummyGuid is
 * Guid.Empty.
 */
using System;
using System.Collections.Generic;

namespace AURORS_kernel {
    public static class ID {
        public static readonly Guid dummyGuid = Guid.Empty;

        public static void createObj() { }

        public static string getNewId(string type, string id) {
            return type + "~" + id;
        }

        /// <summary>
        /// Splits at the first '~', so "card~a~b" gives Type "card" and Guid "a~b". A name with no
        /// '~' gives an empty dictionary, and a null name throws.
        /// </summary>
        public static Dictionary<string, string> getIdInfo(string name) {
            Dictionary<string, string> idInfo = new Dictionary<string, string>();
            int separator = name.IndexOf('~');
            if (separator < 0)
                return idInfo;

            idInfo.Add("Type", name.Substring(0, separator));
            idInfo.Add("Guid", name.Substring(separator + 1));
            return idInfo;
        }
    }

    public static class Constans {
        public const int locationIndexMax = 7;

        public static void createObj() { }
    }
}
