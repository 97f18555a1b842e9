/*
 * Price list that ToString writes as the version, a semicolon, then each entry's string joined by
 * commas, e.g. version 1 with entries "EUR100" and "USD150" gives "1;EUR100,USD150".
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace HeathenEngineering.SteamApi.PlayerServices
{
    [Serializable]
    public class ValveItemDefPriceData
    {
        public uint version = 1;
        public List<ValveItemDefPriceDataEntry> values;

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var entry in values)
            {
                // The comma goes before every entry except the first, so no separator trails.
                if (sb.Length > 0)
                {
                    sb.Append(",");
                }

                sb.Append(entry.ToString());
            }

            return version.ToString() + ";" + sb.ToString();
        }
    }

}
