// Stand-in for the outside library GaebToolBoxV330 (the README names it): the document, its files and its error list.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace GaebToolBoxV330
{
    /// <summary>The GAEB document; the object itself is the root element &lt;GAEB&gt;.</summary>
    public partial class GX_GAEB
    {
        const string NsBase = "http://www.gaeb.de/GAEB_DA_XML/";
        static readonly string[] Versions = { "3.0", "3.1", "3.2", "3.3" };
        readonly List<string> enabled = new List<string>();   // formats switched on, the last one last
        readonly Dictionary<string, string> values = new Dictionary<string, string>();
        bool pretty;
        G_Progress progress;

        public List<G_Error> Errors { get; } = new List<G_Error>();

        public GX_GAEB() { Root(new XElement("GAEB")); }

        void Root(XElement e) { X = e; e.AddAnnotation(this); }

        internal static bool IsGaebNs(string ns) => ns.StartsWith(NsBase, StringComparison.Ordinal);

        /// <summary>Font for the RTF of texts (options xmlKonverterDefaultFontName/-Size).</summary>
        internal string FontName => values.TryGetValue("xmlKonverterDefaultFontName", out string s) && s != "" ? s : "Arial";
        internal double FontSize => values.TryGetValue("xmlKonverterDefaultFontSize", out string s)
            && double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double d) ? d : 10;

        /// <summary>Reports the progress of gRead and gWrite (0 to 100) to p; null stops it.</summary>
        public void gSetProgress(G_Progress p) { progress = p; }
        void Pos(int n) => progress?.setPos(n);

        /// <summary>Kept, not checked.</summary>
        public void gSetSerialNumber(string s) { }

        /// <summary>"enableX"/"disableX" switch a format on or off, "name:value" sets a value, others are flags.</summary>
        public void gSetOptions(string s)
        {
            int i = s.IndexOf(':');
            if (i > 0) values[s.Substring(0, i)] = s.Substring(i + 1);
            else if (s.StartsWith("enable")) { enabled.Remove(s.Substring(6)); enabled.Add(s.Substring(6)); }
            else if (s.StartsWith("disable")) enabled.Remove(s.Substring(7));
            else if (s == "xmlPrettyPrintOn") pretty = true;
        }

        public void gFlush() { X.RemoveAnnotations<G_Object>(); Root(new XElement("GAEB")); }
        public void gFlushError() => Errors.Clear();

        void Error(bool bError, int nCode, string sCode, string sText, int nRow = 0, int nCol = 0)
            => Errors.Add(new G_Error(bError, nCode, sCode, sText, nRow, nCol));

        /// <summary>"GAEBDAXML " for a file whose first element is &lt;GAEB&gt; of a GAEB DA XML namespace, else "UNKNOWN".</summary>
        public string gGetFileType(string file)
        {
            try
            {
                using (XmlReader r = XmlReader.Create(file, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
                    if (r.MoveToContent() == XmlNodeType.Element && r.LocalName == "GAEB" && IsGaebNs(r.NamespaceURI))
                        return "GAEBDAXML ";
            }
            catch (Exception) { }
            return "UNKNOWN";
        }

        /// <summary>Loads a GAEB DA XML 3.0 to 3.3 file; any other file leaves the tree empty with a FEHLER entry.</summary>
        public void gRead(string file)
        {
            gFlush();
            Pos(0);
            if (!File.Exists(file)) Error(true, 3, "DATEI", "Datei nicht gefunden: " + file);
            else if (gGetFileType(file) != "GAEBDAXML ")
                Error(true, 2, "FORMAT", "Keine GAEB DA XML Datei (GAEB 90 und GAEB 2000 werden nicht gelesen): " + file);
            else Load(() => XDocument.Load(file, LoadOptions.SetLineInfo | LoadOptions.PreserveWhitespace));
            Pos(100);
        }

        /// <summary>Loads a GAEB DA XML document from a string.</summary>
        public void gReadFromString(string xml)
        {
            gFlush();
            Load(() => XDocument.Parse(xml, LoadOptions.SetLineInfo | LoadOptions.PreserveWhitespace));
        }

        void Load(Func<XDocument> load)
        {
            XDocument d;
            try { d = load(); }
            catch (XmlException e) { Error(true, 1, "XML", "Die Datei ist kein gültiges XML: " + e.Message, e.LineNumber, e.LinePosition); return; }
            Pos(50);
            // Blanks in a text (a span holding one) stay; the layout between elements goes.
            foreach (XText t in d.DescendantNodes().OfType<XText>().Where(t => t.Value.Trim().Length == 0 && t.Value.Contains("\n")).ToList())
                t.Remove();
            if (d.Root.Name.LocalName != "GAEB" || !(IsGaebNs(d.Root.Name.NamespaceName) || d.Root.Name.Namespace == XNamespace.None))
            {
                Error(true, 2, "FORMAT", "Kein GAEB DA XML Dokument: " + d.Root.Name);
                return;
            }
            X.RemoveAnnotations<G_Object>();
            Root(Strip(d.Root));
        }

        /// <summary>Writes the tree as GAEB DA XML of the version switched on last (3.3 when none is);
        /// with only GAEB 90/2000 switched on no file is written and a FEHLER entry says so.</summary>
        public void gWrite(string file)
        {
            string v = enabled.LastOrDefault(f => f.StartsWith("GaebXml"));
            if (v == null && enabled.Count > 0)
            {
                Error(true, 20, "FORMAT", "GAEB 90 und GAEB 2000 kann dieser Ersatz der Toolbox nicht schreiben; keine Datei geschrieben: " + file);
                return;
            }
            Pos(0);
            string ver = v == null ? "3.3" : v.Substring(7, 1) + "." + v.Substring(8);
            XElement info = X.Element("GAEBInfo");
            if (info != null)
            {
                GX_GAEBInfo i = (GX_GAEBInfo)Wrap(info);
                i.V("Version", ver);
                if (i.ProgSystem_isEmpty()) i.V("ProgSystem", "GaebToolBoxV330");
            }
            string dp = X.Elements().Select(e => (string)e.Element("DP")).FirstOrDefault(s => !string.IsNullOrEmpty(s)) ?? "";
            XNamespace ns = NsBase + "DA" + dp + "/" + ver;
            XElement copy = new XElement(X);
            foreach (XElement e in copy.DescendantsAndSelf())
                if (e.Name.Namespace == XNamespace.None) e.Name = ns + e.Name.LocalName;
            var set = new XmlWriterSettings { Indent = pretty, Encoding = new UTF8Encoding(false) };
            using (XmlWriter w = XmlWriter.Create(file, set)) new XDocument(new XDeclaration("1.0", "utf-8", null), copy).Save(w);
            Pos(100);
        }

        /// <summary>Checks the tree against the schema rules in Schema (order, required parts, numbers): one entry per finding.</summary>
        public void gCheck(int level)
        {
            foreach (XElement e in X.DescendantsAndSelf().Where(e => e.Name.Namespace == XNamespace.None))
            {
                var li = (IXmlLineInfo)e;
                foreach (string s in Schema.Check(Wrap(e)))
                    Error(true, 10, "SCHEMA", s, li.LineNumber, li.LinePosition);
            }
        }
    }

    public partial class GX_CtlgAssign
    {
        /// <summary>A child of another schema (e.g. "GAEB90", "LOKALIT"); gSchema() gives the schema back.</summary>
        public G_Object create_Object(string schema, string name) => Wrap(Insert(new XElement(XNamespace.Get(schema) + name)));
    }
}
