// Stand-in for the outside library GaebToolBoxV330 (the README names it): texts of descriptions as plain text and RTF.
using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace GaebToolBoxV330
{
    public partial class G_Object
    {
        const string NL = "\r\n";

        /// <summary>The text of GAEB text markup: p, div, li and tr end a line, br breaks one, td/th are followed by a tab.</summary>
        internal static string Plain(XElement e)
        {
            if (e == null) return "";
            var sb = new StringBuilder();
            Plain(e, sb);
            return sb.ToString().TrimEnd('\r', '\n');
        }

        static void Plain(XElement e, StringBuilder sb)
        {
            foreach (XNode n in e.Nodes())
            {
                if (n is XText t) { sb.Append(t.Value); continue; }
                if (!(n is XElement c)) continue;
                string k = c.Name.LocalName;
                if (k == "br") { sb.Append(NL); continue; }
                bool line = k == "p" || k == "div" || k == "li" || k == "tr";
                if (line && sb.Length > 0 && !sb.ToString().EndsWith(NL)) sb.Append(NL);
                Plain(c, sb);
                if (line) sb.Append(NL);
                else if (k == "td" || k == "th") sb.Append('\t');
            }
        }

        /// <summary>Replaces the content of e by one p per line of s (a span holding the line).</summary>
        internal static void SetPlain(XElement e, string s)
        {
            e.RemoveNodes();
            foreach (string l in (s ?? "").Replace("\r\n", "\n").Replace('\r', '\n').Split('\n'))
                e.Add(l.Length == 0 ? new XElement("p") : new XElement("p", new XElement("span", l)));
        }

        /// <summary>RTF (starting "{\rtf") or plain text into the markup of e.</summary>
        internal void SetAny(XElement e, string s)
        {
            if (s != null && s.TrimStart().StartsWith(@"{\rtf")) RtfText.FromRtf(e, s); else SetPlain(e, s);
        }

        internal string Rtf(XElement e)
        {
            GX_GAEB d = X.AncestorsAndSelf().Last().Annotation<GX_GAEB>() ?? new GX_GAEB();
            return e == null ? "" : RtfText.ToRtf(e, d.FontName, d.FontSize);
        }

        /// <summary>The element at path p below this one, made (in schema order) where missing when make is set.</summary>
        internal XElement Path(string p, bool make = false)
        {
            G_Object o = this;
            foreach (string n in p.Split('/'))
            {
                XElement c = o.X.Element(n) ?? (make ? o.Insert(new XElement(n)) : null);
                if (c == null) return null;
                o = Wrap(c);
            }
            return o.X;
        }

        /// <summary>The long text as one element: the Text children's markup and the TextComplements between them.</summary>
        internal static XElement Flat(XElement detail) => detail == null ? null
            : new XElement("Text", detail.Elements().SelectMany(e => e.Name.LocalName == "Text" ? e.Nodes() : new XNode[] { e }));
    }

    public partial class GX_FText
    {
        public string gText { get => Plain(X); set => SetPlain(X, value); }
        public string gRtf { get => Rtf(X); set => RtfText.FromRtf(X, value ?? ""); }
    }

    public partial class GX_FTextTC
    {
        public string gText => Plain(X);
        public string gRtf => Rtf(X);
    }

    public partial class GX_MLText
    {
        public string gText { get => Plain(X); set => SetPlain(X, value); }
    }

    public partial class GX_BoQText
    {
        public string gRtf => Rtf(Flat(X));
    }

    public partial class GX_AddText
    {
        public string gTextCompleteText() => Plain(Child("DetailAddText"));
        public string gTextOutlineText() => Plain(Child("OutlineAddText"));
        public string gRtfCompleteText() => Rtf(Child("DetailAddText"));
        public string gRtfOutlineText() => Rtf(Child("OutlineAddText"));
    }

    public partial class GX_Description
    {
        const string Detail = "CompleteText/DetailTxt", Outline = "CompleteText/OutlineText/OutlTxt/TextOutlTxt";

        public string gTextCompleteText() => Plain(Path(Detail));
        public string gTextOutlineText() => Plain(Path(Outline));
        public string gRtfCompleteText() => Rtf(Flat(Path(Detail)));
        public string gRtfOutlineText() => Rtf(Path(Outline));

        /// <summary>Long text from RTF (null or "": none), short text from plain text or RTF.</summary>
        public void gRtfCompleteAndOutlineText(string rtf, string outline) => Texts(rtf, outline, true);

        /// <summary>Long and short text from plain text (null or "": none).</summary>
        public void gTextCompleteAndOutlineText(string text, string outline) => Texts(text, outline, false);

        void Texts(string text, string outline, bool rtf)
        {
            Child("CompleteText")?.Remove();
            if (!string.IsNullOrEmpty(text))
            {
                XElement t = Path(Detail + "/Text", true);
                if (rtf) RtfText.FromRtf(t, text); else SetPlain(t, text);
            }
            if (!string.IsNullOrEmpty(outline)) SetAny(Path(Outline, true), outline);
        }
    }
}
