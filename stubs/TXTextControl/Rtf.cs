// Stand-in for the outside library TX Text Control (TXTextControl); the README names it.
using System;
using System.Collections.Generic;
using System.Text;

namespace TXTextControl
{
    /// <summary>The RTF text work behind TextControl: splitting, plain text both ways, fields.</summary>
    internal static class Rtf
    {
        // Control words and groups that make up a document header (before the body).
        private static readonly HashSet<string> HeaderWords = new HashSet<string> {
            "rtf", "ansi", "mac", "pc", "pca", "ansicpg", "deff", "deflang", "deflangfe", "adeff", "adeflang",
            "stshfdbch", "stshfloch", "stshfhich", "stshfbi", "fbidis" };
        private static readonly HashSet<string> HeaderGroups = new HashSet<string> {
            "fonttbl", "filetbl", "colortbl", "stylesheet", "listtable", "listoverridetable", "revtbl", "rsidtbl",
            "generator", "info", "xmlnstbl", "themedata", "colorschememapping", "latentstyles", "datastore",
            "mmathPr", "defchp", "defpap" };
        // Destinations whose content is not visible text (besides every {\* ...} group).
        private static readonly HashSet<string> Hidden = new HashSet<string>(HeaderGroups) {
            "pict", "nonshppict", "object", "fldinst", "header", "headerl", "headerr", "headerf",
            "footer", "footerl", "footerr", "footerf" };

        /// <summary>
        /// Adds the body of an RTF document to the control. The first RTF document loaded gives
        /// the header (code page, default font, font/colour tables) for the whole document.
        /// </summary>
        public static void Split(TextControl tx, string data)
        {
            string s = data.TrimStart();
            if (!s.StartsWith(@"{\rtf")) throw new FormatException("The data is not in RTF format.");
            int end = GroupEnd(s, 0);
            bool first = tx.Header == null;
            int codePage = 1252, deff = 0;
            StringBuilder header = new StringBuilder();
            int i = 1;
            while (i < end)
            {
                char c = s[i];
                if (c == ' ' || c == '\r' || c == '\n') { i++; continue; }
                if (c == '\\' && char.IsLetter(s[i + 1]))
                {
                    string word; int param;
                    int j = ReadWord(s, i, out word, out param);
                    if (!HeaderWords.Contains(word)) break;
                    if (word == "ansicpg") codePage = param;
                    if (word == "deff") deff = param;
                    i = j;
                    continue;
                }
                int after;
                if (c != '{' || !HeaderGroups.Contains(Destination(s, i, out after))) break;
                int e = GroupEnd(s, i);
                header.Append(s, i, e - i + 1);
                i = e + 1;
            }
            if (first)
            {
                tx.Header = header.ToString();
                tx.CodePage = codePage;
                tx.DefaultFont = deff;
            }
            tx.Bodies.Add(s.Substring(i, end - i));
        }

        /// <summary>Plain text as an RTF body: line breaks become paragraphs, non-ASCII becomes \uN.</summary>
        public static string FromPlain(string text)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                    sb.Append(@"\par ");
                }
                else if (c == '\t') sb.Append(@"\tab ");
                else if (c == '\v') sb.Append(@"\line ");
                else if (c > 0x7F) sb.Append(@"\u").Append((short)c).Append('?');
                else if (c >= 0x20) sb.Append(c);
            }
            return sb.ToString();
        }

        private class State { public bool Skip; public int Uc = 1; }

        /// <summary>The visible text of an RTF document.</summary>
        public static string ToPlain(string s)
        {
            StringBuilder sb = new StringBuilder();
            List<byte> bytes = new List<byte>();
            Encoding enc = Encoding.GetEncoding(1252);
            Stack<State> stack = new Stack<State>();
            State cur = new State();
            int skipChars = 0;
            Action flush = () =>
            {
                if (bytes.Count > 0) sb.Append(enc.GetString(bytes.ToArray()));
                bytes.Clear();
            };
            Action<string> emit = t =>
            {
                if (cur.Skip) return;
                flush();
                sb.Append(t);
            };
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                if (c == '{' || c == '}')
                {
                    flush();
                    skipChars = 0;
                    i++;
                    if (c == '{') { stack.Push(cur); cur = new State { Skip = cur.Skip, Uc = cur.Uc }; }
                    else if (stack.Count == 0) break;
                    else cur = stack.Pop();
                    continue;
                }
                if (c == '\r' || c == '\n') { i++; continue; }
                if (c != '\\' || i + 1 >= s.Length)
                {
                    i++;
                    if (skipChars > 0) skipChars--; else emit(c.ToString());
                    continue;
                }
                char d = s[i + 1];
                if (char.IsLetter(d))
                {
                    string word; int param;
                    i = ReadWord(s, i, out word, out param);
                    if (word == "bin") { i += param; continue; }
                    if (skipChars > 0) { skipChars--; continue; }
                    switch (word)
                    {
                        case "ansicpg": flush(); enc = Encoding.GetEncoding(param); break;
                        case "uc": cur.Uc = param; break;
                        case "u": emit(((char)(param < 0 ? param + 65536 : param)).ToString()); skipChars = cur.Uc; break;
                        case "par": case "line": case "sect": case "page": case "row": emit(Environment.NewLine); break;
                        case "tab": case "cell": emit("\t"); break;
                        case "emdash": emit("\u2014"); break;
                        case "endash": emit("\u2013"); break;
                        case "bullet": emit("\u2022"); break;
                        case "lquote": emit("\u2018"); break;
                        case "rquote": emit("\u2019"); break;
                        case "ldblquote": emit("\u201C"); break;
                        case "rdblquote": emit("\u201D"); break;
                        case "emspace": case "enspace": case "qmspace": emit(" "); break;
                        default: if (Hidden.Contains(word)) cur.Skip = true; break;
                    }
                    continue;
                }
                if (d == '\'')
                {
                    int b = Convert.ToInt32(s.Substring(i + 2, 2), 16);
                    i += 4;
                    if (skipChars > 0) skipChars--;
                    else if (!cur.Skip) bytes.Add((byte)b);
                    continue;
                }
                i += 2;
                if (skipChars > 0) { skipChars--; continue; }
                if (d == '*') cur.Skip = true;
                else if (d == '\\' || d == '{' || d == '}') emit(d.ToString());
                else if (d == '~') emit("\u00A0");
                else if (d == '_') emit("\u2011");
                else if (d == '\r' || d == '\n') emit(Environment.NewLine);
            }
            flush();
            return sb.ToString();
        }

        /// <summary>Start and end index of each outermost {\field ...} group.</summary>
        public static List<int[]> Fields(string s)
        {
            List<int[]> list = new List<int[]>();
            int i = 0, after;
            while (i < s.Length)
            {
                if (s[i] == '\\') { i += 2; continue; }
                if (s[i] == '{' && Destination(s, i, out after) == "field")
                {
                    int e = GroupEnd(s, i);
                    list.Add(new[] { i, e });
                    i = e + 1;
                    continue;
                }
                i++;
            }
            return list;
        }

        /// <summary>Removes the field groups; with keepText each is replaced by its result group's content.</summary>
        public static string RemoveFields(string s, bool keepText)
        {
            StringBuilder sb = new StringBuilder();
            int last = 0;
            foreach (int[] f in Fields(s))
            {
                sb.Append(s, last, f[0] - last);
                if (keepText) sb.Append('{').Append(RemoveFields(Result(s, f[0], f[1]), true)).Append('}');
                last = f[1] + 1;
            }
            return sb.Append(s, last, s.Length - last).ToString();
        }

        private static string Result(string s, int open, int close)
        {
            int i = open + 1, after;
            while (i < close)
            {
                if (s[i] == '\\') { i += 2; continue; }
                if (s[i] != '{') { i++; continue; }
                int e = GroupEnd(s, i);
                if (Destination(s, i, out after) == "fldrslt") return s.Substring(after, e - after);
                i = e + 1;
            }
            return "";
        }

        /// <summary>Name of the group's first control word (after an optional \*), or "".</summary>
        private static string Destination(string s, int open, out int after)
        {
            int i = open + 1;
            after = i;
            if (i + 1 < s.Length && s[i] == '\\' && s[i + 1] == '*') i += 2;
            while (i < s.Length && (s[i] == '\r' || s[i] == '\n' || s[i] == ' ')) i++;
            if (i + 1 >= s.Length || s[i] != '\\' || !char.IsLetter(s[i + 1])) return "";
            string word; int param;
            after = ReadWord(s, i, out word, out param);
            return word;
        }

        /// <summary>Reads the control word at s[i] == '\'; returns the index after it and its delimiter.</summary>
        private static int ReadWord(string s, int i, out string word, out int param)
        {
            int j = i + 1;
            while (j < s.Length && char.IsLetter(s[j])) j++;
            word = s.Substring(i + 1, j - i - 1);
            int k = j;
            if (k + 1 < s.Length && s[k] == '-' && char.IsDigit(s[k + 1])) k++;
            while (k < s.Length && char.IsDigit(s[k])) k++;
            param = k > j ? (int)long.Parse(s.Substring(j, k - j)) : 0;
            if (k < s.Length && s[k] == ' ') k++;
            return k;
        }

        /// <summary>Index of the '}' that closes the group opened at s[open].</summary>
        private static int GroupEnd(string s, int open)
        {
            int depth = 0;
            for (int i = open; i < s.Length; i++)
            {
                if (s[i] == '\\') i++;
                else if (s[i] == '{') depth++;
                else if (s[i] == '}' && --depth == 0) return i;
            }
            throw new FormatException("The RTF data has unbalanced braces.");
        }
    }
}
