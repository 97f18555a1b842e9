using System;

namespace HeathenEngineering.SteamApi.PlayerServices
{
    /// <summary>
    /// Define the pricing for the item in a specific culture code
    /// </summary>
    [Serializable]
    public class ValveItemDefPriceDataEntry
    {
        public string currencyCode = "EUR";
        public uint value = 100;
        public override string ToString()
        {
            // The "000" format pads to at least three digits without cutting longer values: 5
            // gives "EUR005", 1250 gives "EUR1250".
            return currencyCode + value.ToString("000");
        }
    }

}
