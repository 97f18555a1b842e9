/*
 * Derives a 14-character code in XXXX-XXXX-XXXX form from the steamID string and a code name, and
 * compares it with an entered code. GetCode hashes the joined strings into a seed, and ToCoupon
 * seeds a second generator with that seed's first random number to pick 12 characters from 36.
 */
using System;
using System.Linq;
using UnityEngine;

public class CodeGeneration : MonoBehaviour
{
    string steamID = "1000000001";

    string theirCodeInput = "MGTD-69J5-BTBE";

    private void Main()
    {
        string codeToCompare = GetCode("Complete All Levels");
        string actualCode = theirCodeInput.Replace("-", "");
        // Dashes are stripped from both codes, so only the 12 characters and their case have to
        // match.
        bool codeIsRight = actualCode == codeToCompare.Replace("-","");
    }

    public string GetCode(string codeName)
    {
        System.Random rng = new System.Random((steamID + codeName).GetHashCode());
        return ToCoupon(rng.Next()).ToString();
    }

    public string ToCoupon(int value)
    {
        var chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
        var random = new System.Random(value);

        return new string(Enumerable.Repeat(chars, 12)
          .Select(s => s[random.Next(s.Length)]).ToArray())
          .Insert(4, "-").Insert(9, "-");
    }
}
