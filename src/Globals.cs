using System.Collections.Generic;
using System.Linq;

namespace dummyReader
{
    public static class Globals
    {
        /// <summary>
        /// A host that closes every instance at once sets this, so that closing does not ask.
        /// </summary>
        public static bool exit = false;

        /// <summary>
        /// This maps the feed's port_number to the name shown on the CBP page.
        /// </summary>
        public static readonly Dictionary<string, string> portsByID = new Dictionary<string, string>
        {
            { "250401", "San Ysidro" },
            { "250601", "Otay Mesa" },
            { "260401", "Nogales" },
            { "240201", "El Paso" },
            { "230401", "Laredo" },
            { "380001", "Detroit" },
            { "090101", "Buffalo/Niagara Falls" },
            { "300401", "Blaine" }
        };

        public static readonly Dictionary<string, string> portsByName = portsByID.ToDictionary(p => p.Value, p => p.Key);
    }
}
