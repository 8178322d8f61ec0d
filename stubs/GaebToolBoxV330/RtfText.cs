// Stand-in for the outside library GaebToolBoxV330 (the README names it): converts GAEB DA XML text markup to and from RTF.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace GaebToolBoxV330
{
    /// <summary>
    /// GAEB text markup (p, span, br, div, Text, TextComplement, ...) to RTF and back. A TextComplement
    /// becomes the bookmark pair of the program's CBookmark: outer bookmark "T" + (Bidder ? "B" : "A") +
    /// MarkLbl around caption, body and tail, inner bookmark "Feld" + id around the body.
    /// </summary>
    internal static class RtfText
    {
        // ---------------------------------------------------------------- XML -> RTF

        /// <summary>The text markup children of element text as one RTF document.</summary>
        public static string ToRtf(XElement text, string fontName, double fontSize)
        {
            if (text == null)
                return "";
            var w = new Writer();
            w.sPard = string.Format(@"\pard\plain\f0\fs{0} ", (int)Math.Round((fontSize > 0 ? fontSize : 10) * 2));
            w.sb.Append(@"{\rtf1\ansi\ansicpg1252\deff0\uc1{\fonttbl{\f0\fnil\fcharset0 ")
                .Append(Esc(string.IsNullOrEmpty(fontName) ? "Arial" : fontName)).Append(";}}");
            w.Block(text);
            w.sb.Append("}");
            return w.sb.ToString();
        }

        private class Writer
        {
            public StringBuilder sb = new StringBuilder();
            public string sPard;
            private int nParas;
            private bool bOpen;     // an implicit paragraph (inline content outside p) is open

            private void StartPara()
            {
                sb.Append(nParas++ > 0 ? @"\par" + sPard : sPard);
            }

            // Block level: p and TextComplement make paragraphs, containers (Text, div, ...) are walked.
            public void Block(XElement e)
            {
                foreach (XNode n in e.Nodes())
                {
                    XElement c = n as XElement;
                    string s = c == null ? null : c.Name.LocalName;
                    if (s == "p" || s == "TextComplement")
                    {
                        StartPara();
                        if (s == "p") Inline(c); else Complement(c);
                        bOpen = false;
                    }
                    else if (s == "span" || s == "br" || (c == null && n is XText && !IsLayout(((XText)n).Value)))
                    {
                        if (!bOpen) StartPara();
                        bOpen = true;
                        if (c == null) sb.Append(Esc(Norm(((XText)n).Value))); else Inline(new XElement("x", c));
                    }
                    else if (c != null && s != "Image")
                        Block(c);
                }
            }

            // Inline level: text, styled spans, line breaks, complements; nested p are joined by \line.
            public void Inline(XElement e)
            {
                bool bFirstP = true;
                foreach (XNode n in e.Nodes())
                {
                    XElement c = n as XElement;
                    if (c == null)
                    {
                        XText t = n as XText;
                        if (t != null && !IsLayout(t.Value))
                            sb.Append(Esc(Norm(t.Value)));
                        continue;
                    }
                    switch (c.Name.LocalName)
                    {
                        case "span":
                            string st = ((string)c.Attribute("style") ?? "").ToLowerInvariant().Replace(" ", "");
                            string sw = (st.Contains("font-weight:bold") ? @"\b" : "") + (st.Contains("italic") ? @"\i" : "")
                                + (st.Contains("underline") ? @"\ul" : "");
                            if (sw.Length > 0) sb.Append("{").Append(sw).Append(" ");
                            Inline(c);
                            if (sw.Length > 0) sb.Append("}");
                            break;
                        case "br": sb.Append(@"\line "); break;
                        case "TextComplement": Complement(c); break;
                        case "Image": break;
                        case "p":
                            if (!bFirstP) sb.Append(@"\line ");
                            bFirstP = false;
                            Inline(c);
                            break;
                        default: Inline(c); break;
                    }
                }
            }

            // {{\*\bkmkstart ID}Caption{{\*\bkmkstart FeldID}Body{\*\bkmkend FeldID}}Tail{\*\bkmkend ID}}
            public void Complement(XElement tc)
            {
                string sId = "T" + ((string)tc.Attribute("Kind") == "Bidder" ? "B" : "A") + (string)tc.Attribute("MarkLbl");
                XNamespace ns = tc.Name.Namespace;
                sb.Append(@"{{\*\bkmkstart ").Append(sId).Append("}");
                Part(tc.Element(ns + "ComplCaption"));
                sb.Append(@"{{\*\bkmkstart Feld").Append(sId).Append("}");
                Part(tc.Element(ns + "ComplBody"));
                sb.Append(@"{\*\bkmkend Feld").Append(sId).Append("}}");
                Part(tc.Element(ns + "ComplTail"));
                sb.Append(@"{\*\bkmkend ").Append(sId).Append("}}");
            }

            private void Part(XElement e)
            {
                if (e != null) Inline(e);
            }
        }

        // Whitespace-only text with a line break is layout of the XML file, not text.
        private static bool IsLayout(string s)
        {
            return s.Trim().Length == 0 && s.IndexOf('\n') >= 0;
        }

        private static string Norm(string s)
        {
            return Regex.Replace(s, @"\s*\n\s*", " ");
        }

        private static string Esc(string s)
        {
            var sb = new StringBuilder();
            foreach (char c in s)
            {
                if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
                else if (c == '\t') sb.Append(@"\tab ");
                else if (c < 0x80) sb.Append(c);
                else if (c >= 0xA0 && c <= 0xFF) sb.Append(@"\'").Append(((int)c).ToString("x2"));
                else sb.Append(@"\u").Append((int)(short)c).Append('?');
            }
            return sb.ToString();
        }

        // ---------------------------------------------------------------- RTF -> XML

        /// <summary>Replaces the children of text with p/span/br/TextComplement markup built from rtf.</summary>
        public static void FromRtf(XElement text, string rtf)
        {
            text.RemoveNodes();
            if (string.IsNullOrEmpty(rtf))
                return;
            var r = new Reader(text);
            if (rtf.TrimStart().StartsWith(@"{\rtf"))
                r.Parse(rtf);
            else
            {
                // Plain text: one paragraph per line.
                string[] aLines = rtf.Replace("\r\n", "\n").Split('\n');
                for (int i = 0; i < aLines.Length; i++)
                {
                    if (aLines[i].Length > 0) r.Put(aLines[i]);
                    if (i < aLines.Length - 1) r.Par();
                }
            }
            r.Finish();
        }

        private class State
        {
            public bool b, i, u, skip;
            public int uc = 1;
            public string bk;               // "bkmkstart" / "bkmkend" while reading a bookmark name
            public StringBuilder name;
            public State Copy() { var s = (State)MemberwiseClone(); s.bk = null; s.name = null; return s; }
        }

        private class Sink
        {
            public XElement box, p, tc;     // container of paragraphs, its open paragraph, the complement
            public string id;
        }

        private static readonly HashSet<string> hsSkip = new HashSet<string> {
            "fonttbl", "colortbl", "stylesheet", "info", "pict", "object", "header", "headerl", "headerr",
            "headerf", "footer", "footerl", "footerr", "footerf", "footnote", "fldinst", "listtable",
            "listoverridetable", "rsidtbl", "revtbl", "latentstyles", "themedata", "colorschememapping",
            "datastore", "xmlnstbl", "filetbl", "generator", "annotation" };

        private class Reader
        {
            private XNamespace ns;
            private List<Sink> lSinks = new List<Sink>();
            private Stack<State> stStates = new Stack<State>();
            private State st = new State();
            private Encoding enc;
            private int nSkipChars;         // fallback characters to drop after \uN

            public Reader(XElement text)
            {
                ns = text.Name.Namespace;
                lSinks.Add(new Sink { box = text });
                enc = GetEnc(1252);
            }

            private Sink Top { get { return lSinks[lSinks.Count - 1]; } }

            private XElement P()
            {
                Sink k = Top;
                if (k.p == null) { k.p = new XElement(ns + "p"); k.box.Add(k.p); }
                return k.p;
            }

            public void Put(string s)
            {
                if (st.bk != null) { st.name.Append(s); return; }
                if (st.skip || s.Length == 0) return;
                string sStyle = (st.b ? "font-weight:bold;" : "") + (st.i ? "font-style:italic;" : "")
                    + (st.u ? "text-decoration:underline;" : "");
                XElement p = P();
                XElement last = p.LastNode as XElement;
                if (last != null && last.Name.LocalName == "span" && !last.HasElements
                    && ((string)last.Attribute("style") ?? "") == sStyle)
                    last.Add(s);
                else
                    p.Add(new XElement(ns + "span", sStyle.Length > 0 ? new XAttribute("style", sStyle) : null, s));
            }

            public void Par()
            {
                if (st.skip) return;
                Sink k = Top;
                if (k.p == null) k.box.Add(new XElement(ns + "p"));
                k.p = null;
            }

            private void Line()
            {
                if (!st.skip) P().Add(new XElement(ns + "br"));
            }

            public void Parse(string rtf)
            {
                int i = 0, n = rtf.Length;
                bool bStar = false;
                while (i < n)
                {
                    char c = rtf[i];
                    if (c == '{') { stStates.Push(st); st = st.Copy(); i++; }
                    else if (c == '}')
                    {
                        State old = st;
                        if (stStates.Count > 0) st = stStates.Pop();
                        if (old.bk != null) Bookmark(old.bk, old.name.ToString().Trim());
                        i++;
                    }
                    else if (c == '\r' || c == '\n') i++;
                    else if (c != '\\')
                    {
                        int j = i;
                        while (j < n && "\\{}\r\n".IndexOf(rtf[j]) < 0) j++;
                        string s = rtf.Substring(i, j - i);
                        int nDrop = Math.Min(nSkipChars, s.Length);
                        nSkipChars -= nDrop;
                        Put(s.Substring(nDrop));
                        i = j;
                    }
                    else if (i + 1 < n && char.IsLetter(rtf[i + 1]) && rtf[i + 1] < 0x80)
                    {
                        int j = i + 1;
                        while (j < n && rtf[j] < 0x80 && char.IsLetter(rtf[j])) j++;
                        string sWord = rtf.Substring(i + 1, j - i - 1);
                        int k = j;
                        if (k < n && rtf[k] == '-') k++;
                        while (k < n && char.IsDigit(rtf[k])) k++;
                        int nParam;
                        bool bHasParam = int.TryParse(rtf.Substring(j, k - j), out nParam);
                        if (k < n && rtf[k] == ' ') k++;
                        i = k;
                        Word(sWord, bHasParam ? nParam : 1, bStar);
                        bStar = false;
                    }
                    else if (i + 1 < n)
                    {
                        char s = rtf[i + 1];
                        i += 2;
                        if (s == '\'' && i + 2 <= n)
                        {
                            int nByte;
                            if (int.TryParse(rtf.Substring(i, 2), NumberStyles.HexNumber, null, out nByte))
                            {
                                if (nSkipChars > 0) nSkipChars--;
                                else Put(enc.GetString(new[] { (byte)nByte }));
                            }
                            i += 2;
                        }
                        else if (s == '\\' || s == '{' || s == '}') Put(s.ToString());
                        else if (s == '~') Put("\u00A0");
                        else if (s == '_') Put("-");
                        else if (s == '*') bStar = true;
                        else if (s == '\n' || s == '\r') Par();
                    }
                    else i++;
                }
            }

            private void Word(string w, int nParam, bool bStar)
            {
                switch (w)
                {
                    case "par": case "row": Par(); break;
                    case "line": Line(); break;
                    case "tab": Put("\t"); break;
                    case "cell": Put(" "); break;
                    case "b": st.b = nParam != 0; break;
                    case "i": st.i = nParam != 0; break;
                    case "ul": st.u = nParam != 0; break;
                    case "ulnone": st.u = false; break;
                    case "plain": st.b = st.i = st.u = false; break;
                    case "uc": st.uc = nParam; break;
                    case "ansicpg": enc = GetEnc(nParam); break;
                    case "u":
                        Put(((char)(nParam < 0 ? nParam + 65536 : nParam)).ToString());
                        nSkipChars = st.uc;
                        break;
                    case "bkmkstart":
                    case "bkmkend":
                        st.skip = true;
                        st.bk = w;
                        st.name = new StringBuilder();
                        break;
                    default:
                        if (bStar || hsSkip.Contains(w)) st.skip = true;
                        break;
                }
            }

            // The bookmark pair of a text complement opens and closes ComplCaption, ComplBody, ComplTail.
            private void Bookmark(string sKind, string sName)
            {
                if (st.skip) return;
                if (sKind == "bkmkstart")
                {
                    if (sName.StartsWith("Feld"))
                    {
                        if (Top.id == sName.Substring(4)) Next("ComplBody");
                    }
                    else if (Regex.IsMatch(sName, "^T[AB].+$"))
                    {
                        var tc = new XElement(ns + "TextComplement",
                            new XAttribute("Kind", sName[1] == 'B' ? "Bidder" : "Owner"),
                            new XAttribute("MarkLbl", sName.Substring(2)),
                            new XElement(ns + "ComplCaption"), new XElement(ns + "ComplBody"), new XElement(ns + "ComplTail"));
                        P().Add(tc);
                        lSinks.Add(new Sink { box = tc.Element(ns + "ComplCaption"), tc = tc, id = sName });
                    }
                }
                else if (sName.StartsWith("Feld") && Top.id == sName.Substring(4))
                    Next("ComplTail");
                else if (Top.id == sName)
                    Close();
            }

            private void Next(string sPart)
            {
                Sink k = Top;
                lSinks[lSinks.Count - 1] = new Sink { box = k.tc.Element(ns + sPart), tc = k.tc, id = k.id };
            }

            private void Close()
            {
                XElement tc = Top.tc;
                lSinks.RemoveAt(lSinks.Count - 1);
                foreach (string s in new[] { "ComplCaption", "ComplTail" })
                    if (!tc.Element(ns + s).Nodes().GetEnumerator().MoveNext())
                        tc.Element(ns + s).Remove();
            }

            public void Finish()
            {
                while (lSinks.Count > 1) Close();
            }
        }

        private static Encoding GetEnc(int nCodePage)
        {
            try { return Encoding.GetEncoding(nCodePage); }
            catch (Exception) { return Encoding.GetEncoding(28591); }
        }
    }
}
