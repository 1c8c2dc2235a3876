/*
 * Encodes an integer as a digit string holding two different transforms of it plus a two-digit
 * trailer, and decodes such strings back, returning -1 when the two recovered values disagree.
 */
using UnityEngine;

public static class Lib
{
    private const int Key0 = 3493;
    private const int Key1 = 27;
    private const int Key2 = 116;
    private const int Key3 = 34;
    private const int Key4 = 19;

    /// <summary>
    /// Counts decimal digits by repeated division by ten, so 0 gives 1.
    /// </summary>
    public static int IntLen(int var)
    {
        int ret = 1;
        while (true)
        {
            int mod = var / 10;
            if (mod == 0)
            {
                return ret;
            }
            ret++;
            var = mod;
        }
    }

    public static string IntEncrypt(int Val)
    {
        // Clamping keeps Val * Val within int range, so larger inputs decode as 45678.
        if (Val > 45678)
            Val = 45678;
        int vLen = IntLen(Val);
        int v1 = (Val + Key0) * Key1;
        int v2 = (Val * Val) + Key2 + (vLen * 2);
        // For 5: v1 is 94446, v2 is 143, and the trailer is 6 and 0, giving "9444614360".
        return v1.ToString() + v2.ToString() + (IntLen(v1) + 1).ToString() + (vLen - 1).ToString();
    }

    public static int IntDecrypt(string Val)
    {
        string b1 = string.Empty;
        string b2 = string.Empty;
        int s = Val.Length;
        // The trailer gives the value's digit count and where v1 ends; for "9444614360" the split
        // is "94446" and "143", and both yield 5.
        int shift = (int)char.GetNumericValue(Val[s - 1]) + 1;
        int a1 = (int)char.GetNumericValue(Val[s - 2]) - 1;
        int v1 = 0;
        int v2 = 0;
        for (int m = 0; m < s - 2; m++)
        {
            if (m <= a1 - 1)
            {
                b1 += Val[m];
            }
            else
            {
                b2 += Val[m];
            }
        }
        v1 = (int.Parse(b1) / Key1) - Key0;
        v2 = (int)Mathf.Sqrt(int.Parse(b2) - Key2 - (shift * 2));
        if (v1 == v2)
        {
            return v1;
        }
        else
        {
            return -1;
        }
    }
}
