/*
 * Replaces each character the platform rejects in file names with replaceChar, and returns null,
 * empty or whitespace-only input unchanged.
 */
using System.IO;

namespace Converter4Video.Helper
{
    public static class FileNameHelper
    {
        public static string SanitizeStringForFileName(string s, char replaceChar = '_')
        {
            if (string.IsNullOrWhiteSpace(s))
            {
                return s;
            }
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                // For example, on Windows "a:b?.mp4" becomes "a_b_.mp4", with the length
                // unchanged.
                s = s.Replace(c, replaceChar);
            }
            return s;
        }
    }
}
