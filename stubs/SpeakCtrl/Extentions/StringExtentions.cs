// Stand-in for SpeakCtrl.Extentions: the string Format extension LMAppUcResult calls as `resourceText.Format(args)`.
namespace SpeakCtrl.Extentions
{
    public static class StringExtentions
    {
        /// <summary>Fills the {n} places of the text with the given values.</summary>
        public static string Format(this string format, params object?[] args) => string.Format(format, args);
    }
}
