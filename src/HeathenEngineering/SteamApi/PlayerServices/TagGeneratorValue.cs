/*
 * Named weight for one tag value; ToString renders it as name:weight, e.g. "red:5".
 */
using System;

namespace HeathenEngineering.SteamApi.PlayerServices
{
    [Serializable]
    public class TagGeneratorValue
    {
        public string name;
        public int weight;

        public override string ToString()
        {
            return (name + ":" + weight);
        }
    }

}
