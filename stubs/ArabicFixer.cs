// A small working replacement for ArabicFixer of the Arabic Support asset for Unity, which is not here:
// Fix shapes Arabic letters into their joined presentation forms and puts the text into the order
// in which Unity's GUIText draws it, left to right.
using System;
using System.Linq;
using System.Text;

namespace UnityArabicSupport
{
    public static class ArabicFixer
    {
        // How many presentation forms (U+FE80 on) each letter from U+0621 to U+064A has, in the letters' order.
        const string FormCounts = "122224242444442222444444440000004444444224";
        const char Tatweel = '\u0640';

        static int Forms(char c)
        {
            return c >= '\u0621' && c <= '\u064A' ? FormCounts[c - 0x0621] - '0' : 0;
        }

        static bool JoinsBefore(char c)
        {
            return Forms(c) > 1 || c == Tatweel;
        }

        static bool KeepsOrder(char c)
        {
            return char.IsDigit(c) || char.IsLetter(c) && !(c >= '\u0600' && c <= '\u06FF' || c >= '\uFE70' && c <= '\uFEFF');
        }

        public static string Fix(string text)
        {
            if (!text.Any(c => c >= '\u0621' && c <= '\u064A'))
            {
                return text;
            }
            StringBuilder shaped = new StringBuilder();
            bool joined = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                char next = i + 1 < text.Length ? text[i + 1] : ' ';
                int alef = c == '\u0644' ? "\u0622\u0623\u0625\u0627".IndexOf(next) : -1;
                if (alef >= 0)
                {
                    shaped.Append((char)(0xFEF5 + 2 * alef + (joined ? 1 : 0)));
                    joined = false;
                    i++;
                }
                else if (Forms(c) == 0)
                {
                    shaped.Append(c);
                    joined = c == Tatweel;
                }
                else
                {
                    int first = 0xFE80 + FormCounts.Take(c - 0x0621).Sum(count => count - '0');
                    bool before = joined && Forms(c) > 1;
                    bool after = Forms(c) == 4 && JoinsBefore(next);
                    // Isolated, final, initial, medial.
                    shaped.Append((char)(first + (after ? 2 : 0) + (before ? 1 : 0)));
                    joined = Forms(c) == 4;
                }
            }
            char[] drawn = shaped.ToString().ToCharArray();
            Array.Reverse(drawn);
            for (int start = 0; start < drawn.Length; start++)
            {
                int end = start;
                while (end < drawn.Length && KeepsOrder(drawn[end]))
                {
                    end++;
                }
                Array.Reverse(drawn, start, end - start);
                start = end;
            }
            return new string(drawn);
        }
    }
}
