// Stands in for the ArabicSupport plug-in, which isn't served. Unity's Text can neither join Arabic letters nor
// lay them out right to left, so Fix gives each letter its joined presentation form and reverses each line.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        // Letters that join only to the letter before them; hamza joins to neither side.
        const string right_joining = "\u0622\u0623\u0624\u0625\u0627\u0629\u062F\u0630\u0631\u0632\u0648\u0649";
        const char hamza = '\u0621';
        // Tatweel joins on both sides and has no forms of its own.
        const char tatweel = '\u0640';
        // First presentation form of each letter: isolated, then final, initial and medial where it has them.
        static readonly Dictionary<char, int> forms = build_forms();

        static Dictionary<char, int> build_forms()
        {
            Dictionary<char, int> table = new Dictionary<char, int>();
            int next = 0xFE80;
            for (char c = hamza; c <= '\u064A'; c++)
            {
                if (c > '\u063A' && c < '\u0641') continue;
                table[c] = next;
                next += c == hamza ? 1 : right_joining.IndexOf(c) >= 0 ? 2 : 4;
            }
            return table;
        }

        static bool is_letter(char c) { return forms.ContainsKey(c); }
        // Vowel marks are transparent: the letters on both sides join as if they weren't there.
        static bool is_mark(char c) { return c >= '\u064B' && c <= '\u0652'; }
        static bool joins_previous(char c) { return c == tatweel || is_letter(c) && c != hamza; }
        static bool joins_next(char c) { return joins_previous(c) && right_joining.IndexOf(c) < 0; }

        // The nearest character before (step -1) or after (step 1) position i that is not a vowel mark.
        static char neighbour(string line, int i, int step)
        {
            for (i += step; i >= 0 && i < line.Length; i += step)
                if (!is_mark(line[i])) return line[i];
            return '\0';
        }

        public static string Fix(string str)
        {
            return string.Join("\n", str.Split('\n').Select(line => left_to_right(shape(line))));
        }

        static string shape(string line)
        {
            StringBuilder shaped = new StringBuilder();
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (!is_letter(c)) { shaped.Append(c); continue; }
                bool joined_before = c != hamza && joins_next(neighbour(line, i, -1));
                int alef = c == '\u0644' && i + 1 < line.Length ? "\u0622\u0623\u0625\u0627".IndexOf(line[i + 1]) : -1;
                if (alef >= 0)
                {
                    // Lam followed by alef becomes one ligature, which joins only to the letter before it.
                    shaped.Append((char)(0xFEF5 + 2 * alef + (joined_before ? 1 : 0)));
                    i++;
                    continue;
                }
                bool joined_after = joins_next(c) && joins_previous(neighbour(line, i, 1));
                int form = joined_before && joined_after ? 3 : joined_before ? 1 : joined_after ? 2 : 0;
                shaped.Append((char)(forms[c] + form));
            }
            return shaped.ToString();
        }

        // Reverses the line for left-to-right display, runs of digits and Latin letters staying in reading order
        // and each vowel mark staying right after its letter.
        static string left_to_right(string line)
        {
            List<string> runs = new List<string>();
            for (int i = 0; i < line.Length;)
            {
                int end = i;
                while (end < line.Length && (char.IsDigit(line[end]) || line[end] < 0x80 && char.IsLetter(line[end]))) end++;
                if (end == i) end++;
                while (end < line.Length && is_mark(line[end])) end++;
                runs.Add(line.Substring(i, end - i));
                i = end;
            }
            runs.Reverse();
            return string.Concat(runs);
        }
    }
}
