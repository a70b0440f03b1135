// Stands in for UnityScript.Lang.UnityBuiltins, UnityScript's global functions parseInt and parseFloat.
using System.Globalization;
using System.Text.RegularExpressions;

namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        // As in JavaScript, the number at the start of the text counts and the rest is ignored; no number gives 0.
        public static int parseInt(string value)
        {
            int n;
            return int.TryParse(Regex.Match(value ?? "", @"^\s*[-+]?\d+").Value, NumberStyles.AllowLeadingWhite | NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out n) ? n : 0;
        }
        public static int parseInt(float value) { return (int)value; }
        public static int parseInt(int value) { return value; }

        public static float parseFloat(string value)
        {
            float f;
            return float.TryParse(Regex.Match(value ?? "", @"^\s*[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?").Value, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
        }
    }
}
