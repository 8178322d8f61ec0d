// Stand-in for the outside library GaebToolBoxV330 (the README names it): one G_Object is one XML element.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace GaebToolBoxV330
{
    /// <summary>One element of a GAEB document. GAEB elements carry no namespace inside the tree (gWrite adds it);
    /// elements of other schemas (create_Object) keep theirs.</summary>
    public partial class G_Object
    {
        internal XElement X;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public const int ClassID_BoQBody = 1, ClassID_BoQCtgy = 2, ClassID_BoQInfo = 3, ClassID_BoQQD = 4,
            ClassID_Invoice = 5, ClassID_InvoiceCreator = 6, ClassID_InvoiceRecipient = 7;
        static readonly Dictionary<string, int> Ids = new Dictionary<string, int> {
            { "GX_BoQBody", 1 }, { "GX_BoQCtgy", 2 }, { "GX_BoQInfo", 3 }, { "GX_BoQQD", 4 },
            { "GX_Invoice", 5 }, { "GX_InvoiceCreator", 6 }, { "GX_InvoiceRecipient", 7 } };
        static readonly Type[] AllTypes = typeof(G_Object).Assembly.GetTypes()
            .Where(t => t.IsSubclassOf(typeof(G_Object))).OrderBy(t => t.Name, StringComparer.Ordinal).ToArray();

        public List<G_Object> Nodes => X.Elements().Select(Wrap).ToList();
        public string gName() => X.Name.LocalName;
        public string gSchema() => X.Name.Namespace == XNamespace.None ? "GAEBDAXML" : X.Name.NamespaceName;
        public string gGetClassName() => GetType().Name;
        public int gGetClassID() => Ids.TryGetValue(GetType().Name, out int n) ? n : 100 + Array.IndexOf(AllTypes, GetType());
        public G_Object gParentObject() => X.Parent == null ? null : Wrap(X.Parent);
        public bool gIsEmpty() => !X.HasElements && !X.HasAttributes && X.Value.Length == 0;
        public string gValueInTree() => X.Value;
        public void gRemove() { if (X.Parent != null) X.Remove(); }

        /// <summary>The element's own text (not that of its children).</summary>
        public string gValue
        {
            get => string.Concat(X.Nodes().OfType<XText>().Select(t => t.Value));
            set { X.Nodes().OfType<XText>().ToList().ForEach(t => t.Remove()); if (value != null) X.AddFirst(new XText(value)); }
        }

        /// <summary>The subtree as XML text.</summary>
        public string gXml() => X.ToString(SaveOptions.DisableFormatting);

        /// <summary>Replaces the content with the given XML (an element of the same name gives its content,
        /// another element becomes the only child); text that is no XML becomes the element's text.</summary>
        public void gXml(string s)
        {
            XElement e;
            try { e = Strip(XElement.Parse(s ?? "")); }
            catch (System.Xml.XmlException) { X.ReplaceNodes(new XText(s ?? "")); return; }
            if (e.Name == X.Name) { X.ReplaceAttributes(e.Attributes()); X.ReplaceNodes(e.Nodes()); }
            else X.ReplaceNodes(e);
        }

        /// <summary>Moves the elements of a GAEB DA XML namespace into no namespace.</summary>
        internal static XElement Strip(XElement root)
        {
            foreach (XElement e in root.DescendantsAndSelf())
            {
                if (GX_GAEB.IsGaebNs(e.Name.NamespaceName)) e.Name = e.Name.LocalName;
                e.Attributes().Where(a => a.IsNamespaceDeclaration && GX_GAEB.IsGaebNs(a.Value)).Remove();
            }
            return root;
        }

        /// <summary>The full position number: the RNoPart of the enclosing categories and of this node, then its RNoIndex,
        /// each padded as the BoQBkdn entries of the BoQ say (Lot/BoQLevel per category level, Item, Index), joined by '.'.</summary>
        public string gGetFormattedRNo()
        {
            XElement boq = X.AncestorsAndSelf("BoQ").FirstOrDefault();
            XElement[] bk = boq == null ? new XElement[0] : boq.Elements("BoQBkdn").Concat(boq.Elements("BoQInfo").Elements("BoQBkdn")).ToArray();
            XElement[] lv = bk.Where(b => (string)b.Element("Type") == "BoQLevel" || (string)b.Element("Type") == "Lot").ToArray();
            var parts = new List<string>();
            int k = 0;
            foreach (XElement c in X.AncestorsAndSelf("BoQCtgy").Reverse())
                parts.Add(Pad((string)c.Attribute("RNoPart"), lv.ElementAtOrDefault(k++)));
            if (X.Name.LocalName == "Item")
            {
                parts.Add(Pad((string)X.Attribute("RNoPart"), bk.FirstOrDefault(b => (string)b.Element("Type") == "Item")));
                string idx = (string)X.Attribute("RNoIndex");
                if (!string.IsNullOrEmpty(idx)) parts.Add(Pad(idx, bk.FirstOrDefault(b => (string)b.Element("Type") == "Index")));
            }
            return string.Join(".", parts);
        }

        static string Pad(string s, XElement b)
        {
            s = s ?? "";
            if (b == null || !int.TryParse((string)b.Element("Length"), out int n)) return s;
            bool num = (string)b.Element("Num") != "No";
            bool right = ((string)b.Element("Alignment") ?? (num ? "right" : "left")) == "right";
            return right ? s.PadLeft(n, num ? '0' : ' ') : s.PadRight(n);
        }

        // ---- the wrapper of an element, typed by the parent's accessors (create_X/X) or by the element name ----
        static readonly Dictionary<Type, Dictionary<string, Type>> Children = new Dictionary<Type, Dictionary<string, Type>>();
        static readonly Dictionary<string, Type> Special = new Dictionary<string, Type> {
            { "GX_BoQText/Text", typeof(GX_FTextTC) }, { "GX_MLText/p", typeof(GX_pMLText) }, { "GX_AddText/OutlineAddText", typeof(GX_MLText) } };

        internal static G_Object Wrap(XElement e)
        {
            G_Object o = e.Annotation<G_Object>();
            if (o != null) return o;
            Type t = typeof(G_Object);
            if (e.Name.Namespace == XNamespace.None)
            {
                Type p = e.Parent == null ? null : Wrap(e.Parent).GetType();
                string n = e.Name.LocalName;
                if (p != null && (Special.TryGetValue(p.Name + "/" + n, out Type s) || ChildTypes(p).TryGetValue(n, out s))) t = s;
                else t = typeof(G_Object).Assembly.GetType("GaebToolBoxV330.GX_" + n) ?? t;
                if (t == typeof(GX_GAEB)) t = typeof(G_Object);
            }
            o = (G_Object)Activator.CreateInstance(t);
            o.X = e;
            e.AddAnnotation(o);
            return o;
        }

        static Dictionary<string, Type> ChildTypes(Type p)
        {
            lock (Children)
            {
                if (Children.TryGetValue(p, out var d)) return d;
                d = new Dictionary<string, Type>();
                foreach (MethodInfo m in p.GetMethods())
                    if (m.GetParameters().Length == 0 && m.ReturnType.IsSubclassOf(typeof(G_Object)) && !m.Name.StartsWith("g"))
                        d[m.Name.StartsWith("create_") ? m.Name.Substring(7) : m.Name] = m.ReturnType;
                return Children[p] = d;
            }
        }

        // ---- member helpers: child text (V), presence (E), typed child (C), new child (N), attribute (A) ----
        internal XElement Child(string n) => X.Element(n);

        internal bool E(string n) { XElement c = Child(n); return c == null || (!c.HasElements && c.Value.Length == 0); }

        internal T V<T>(string n)
        {
            string s = Child(n)?.Value ?? "";
            if (typeof(T) == typeof(string)) return (T)(object)s;
            if (typeof(T) == typeof(double)) return (T)(object)(double.TryParse(s, NumberStyles.Float, Inv, out double d) ? d : 0.0);
            if (typeof(T) == typeof(uint)) return (T)(object)(uint.TryParse(s, NumberStyles.Integer, Inv, out uint u) ? u : 0u);
            return (T)(object)(int.TryParse(s, NumberStyles.Integer, Inv, out int i) ? i : 0);
        }

        internal void V(string n, object v)
        {
            if (v == null) { Child(n)?.Remove(); return; }
            string s = v is double d ? d.ToString("0.###############", Inv) : Convert.ToString(v, Inv);
            (Child(n) ?? Insert(new XElement(n))).Value = s;
        }

        internal T C<T>(string n) where T : G_Object { XElement c = Child(n); return c == null ? null : Wrap(c) as T; }

        internal T N<T>(string n) where T : G_Object => Wrap(Insert(new XElement(n))) as T;

        internal string A(string n) => (string)X.Attribute(n) ?? "";
        internal void A(string n, string v) => X.SetAttributeValue(n, v);

        /// <summary>Inserts a child at its place in the schema's order for this class (at the end if it has none).</summary>
        internal XElement Insert(XElement c)
        {
            int i = Schema.Index(GetType(), c.Name);
            if (i < 0) { X.Add(c); return c; }
            XNode n = X.LastNode;
            while (n != null && !(n is XElement e && Schema.Index(GetType(), e.Name) is int k && k >= 0 && k <= i)) n = n.PreviousNode;
            if (n != null) n.AddAfterSelf(c); else X.AddFirst(c);
            return c;
        }
    }

    /// <summary>One entry of GX_GAEB.Errors.</summary>
    public class G_Error
    {
        int row, col, type, code;
        string text, errorType, errorCode;
        internal G_Error(bool bError, int nCode, string sCode, string sText, int nRow, int nCol)
        {
            type = bError ? 1 : 2; errorType = bError ? "FEHLER" : "WARNUNG";
            code = nCode; errorCode = sCode; text = sText; row = nRow; col = nCol;
        }
        public int gRow() => row;
        public int gColumn() => col;
        public string gString() => text;
        public int gType() => type;
        public int gCode() => code;
        public int gMessageCode() => code;
        public string gErrorType() => errorType;
        public string gErrorCode() => errorCode;
        public string gMessageErrorCode() => errorCode;
        public override string ToString() => errorType + " " + row + "/" + col + ": " + text;
    }

    /// <summary>Progress of gRead/gWrite, 0 to 100; hand one to GX_GAEB.gSetProgress.</summary>
    public class G_Progress
    {
        public virtual void setPos(int v) { }
    }
}
