/*
 * Shows one leaderboard row: ApplyEntry keeps the raw entry, links the avatar to user data looked
 * up by Steam ID, writes the score as a timer string and the global rank as text, then picks a
 * medal sprite from that rank text.
 */
using HeathenEngineering.SteamApi.Foundation;
using HeathenEngineering.SteamApi.Foundation.UI;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace HeathenEngineering.SteamApi.PlayerServices
{
    public class BasicLeaderboardEntry : HeathenSteamLeaderboardEntry
    {
        public Text rank;
        public SteamUserFullIcon avatar;
        public string formatString;
        public Text score;

        /// <summary>
        /// Raw entry stored by the last ApplyEntry call.
        /// </summary>
        public Steamworks.LeaderboardEntry_t data;
        public Image medalImage;
        public Sprite[] medalSprites;
        public string steamIdForEntry;

        public override void ApplyEntry(ExtendedLeaderboardEntry entry)
        {
            data = entry.Base;
            
            var userData = SteamworksFoundationManager._GetUserData(entry.Base.m_steamIDUser);
            avatar.LinkSteamUser(userData);

            if (!String.IsNullOrEmpty(formatString))
            {
                score.text = ConvertTimer(entry.Base.m_nScore);
            }
            else
            {
                score.text = ConvertTimer(entry.Base.m_nScore);
            }

            rank.text = entry.Base.m_nGlobalRank.ToString();
            // The medal is chosen by comparing the rank string, so this must run after rank.text
            // is set.
            SetMedal(rank.text);
        }

        private void SetMedal(string rankText)
        {
            // Ranks 1 to 3 use medalSprites[0] to [2], so the array needs three sprites; any other
            // rank leaves the current sprite unchanged.
            if (rankText == "1")
            {
                medalImage.sprite = medalSprites[0];
            }

            if (rankText == "2")
            {
                medalImage.sprite = medalSprites[1];
            }

            if (rankText == "3")
            {
                medalImage.sprite = medalSprites[2];
            }
        }

        /// <summary>
        /// Treats the score as milliseconds and formats it as hh:mm:ss:fff, e.g. 125500 gives 125.5
        /// s, 2 minutes, 5 seconds and fraction 500, so "00:02:05:500".
        /// </summary>
        string ConvertTimer(float curTime)
        {
            //Convert milliseconds into seconds
            curTime = curTime / 1000;
            //Create the minutes and seconds
            float minutes = Mathf.Floor(curTime / 60);
            float seconds = curTime % 60;
            // Converts back to whole milliseconds and keeps only the part below one second.
            float fraction = (int)(curTime * 1000) % 1000;
            //Calculate the Hours
            float hours = minutes / 60;
            //Calculate the rest of the minutes
            float remainingminutes = minutes % 60;
            //Convert everything back into the proper format
            int curHours = (int)hours;
            int curMinutes = (int)remainingminutes;
            int curSeconds = (int)seconds;
            int curFraction = (int)fraction;

            string finaltimer = $"{curHours:D2}:{curMinutes:D2}:{curSeconds:D2}:{curFraction:D3}";

            return finaltimer;
        }
    }
}
