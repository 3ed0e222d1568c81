// Stand-in for FileEncodingCheck.EncodingCheck: names the text encoding of a file, as Encoding.GetEncoding takes it,
// or "" when it can't be told. The detection itself is UTF.Unknown's.
using UtfUnknown;

namespace FileEncodingCheck
{
    public static class EncodingCheck
    {
        public static string GetFileEncString(string filePath)
        {
            var result = CharsetDetector.DetectFromFile(filePath);
            return result.Detected?.EncodingName ?? "";
        }
    }
}
