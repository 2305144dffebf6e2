/*
 * Overwrites every character of the string's memory in place with an alternating X and O pattern.
 */
namespace Sage.PI.Client.Extensions {
    public static class StringExtensions {
        public static unsafe void OverwriteStringBuffer(this string s) {
            fixed (char* p = s) {
                var q = p;
                for (var i = 0; i < s.Length; i++) {
                    *q = (i % 2 == 0) ? 'X' : 'O';
                    q++;
                }
            }
        }
    }
}
