// Stand-in for the RichTextSubstringHelper package (not available here): counts and cuts rich text by visible characters.
using System.Collections.Generic;
using System.Text;

namespace RichTextSubstringHelper
{
    public static class RichTextSubstringExtensions
    {
        public static int RichTextLength(this string text) => text.Length - Tags(text, int.MaxValue, null);

        public static string RichTextSubString(this string text, int count)
        {
            var result = new StringBuilder();
            Tags(text, count, result);
            return result.ToString();
        }

        private static int Tags(string text, int count, StringBuilder result)
        {
            var open = new List<string>();
            var tagChars = 0;
            for (var i = 0; i < text.Length && i - tagChars < count; i++)
            {
                var end = text[i] == '<' ? text.IndexOf('>', i) : -1;
                var tag = end < 0 ? text[i].ToString() : text.Substring(i, end - i + 1);
                result?.Append(tag);
                if (end < 0)
                    continue;
                i = end;
                tagChars += tag.Length;
                var name = tag.Split('<', '/', '=', ' ', '>')[tag[1] == '/' ? 2 : 1];
                if (tag[1] == '/')
                    open.Remove(name);
                else if (!tag.EndsWith("/>") && !" br sprite space page ".Contains(" " + name + " "))
                    open.Insert(0, name);
            }
            foreach (var name in open)
                result?.Append("</" + name + ">");
            return tagChars;
        }
    }
}
