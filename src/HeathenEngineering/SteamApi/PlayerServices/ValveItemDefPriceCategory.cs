/*
 * Price category pair that ToString renders as version;category, which is "1;VLV100" with the
 * defaults.
 */
using System;

namespace HeathenEngineering.SteamApi.PlayerServices
{
    [Serializable]
    public class ValveItemDefPriceCategory
    {
        public uint version = 1;
        public ValvePriceCategories price = ValvePriceCategories.VLV100;

        public override string ToString()
        {
            return version.ToString() + ";" + price.ToString();
        }

    }

}
