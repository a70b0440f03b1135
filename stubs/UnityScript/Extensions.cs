// Stands in for UnityScript.Lang.Extensions, the `length` property UnityScript gives built-in arrays.
namespace UnityScript.Lang
{
    public static class Extensions
    {
        public static int get_length(System.Array a) { return a.Length; }
    }
}
