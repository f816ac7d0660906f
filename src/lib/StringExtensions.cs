/*
 * Changes only the first character's case and gives null or empty text back unchanged; DragDrop
 * capitalises drag text with UppercaseFirst.
 */
namespace lib
{
    public static class StringExtensions
    {
        public static string UppercaseFirst(this string text)
        {
            return string.IsNullOrEmpty(text) ? text : char.ToUpper(text[0]) + text.Substring(1);
        }

        public static string LowercaseFirst(this string text)
        {
            return string.IsNullOrEmpty(text) ? text : char.ToLower(text[0]) + text.Substring(1);
        }
    }
}
