/*
 * Builds a GAEB DA XML string for one bill-of-quantities item and reads STLB-Bau catalog and ID
 * data, either from GaebToolBox objects or from STLB XML text. Both reading paths fill the shared
 * clStlbBauCtlg, whose ID list is only appended to. ReadStlbCtlg also renders that data into
 * xmlCatalog through CStlbBauCtlg. ToString wraps the caller-set tgItem into a GAEB header built
 * from the header properties that the constructor presets. Read failures are logged through the
 * global log and reported as false rather than thrown.
 */
namespace JalnoNix
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    internal class CStlb
    {
        /// <summary>
        /// Taken from CGlobal when the object is created, so it uses whichever log is set at that
        /// moment.
        /// </summary>
        private CLog clLog = CGlobal.clLog;
        public CStlbBauCtlg clStlbBauCtlg = new CStlbBauCtlg();

        public CStlb()
        {
            this.Version = "3.1";
            this.VersDate = "2009-12";
            // Date is the day of construction in yyyy-MM-dd form, not the day ToString runs.
            this.Date = DateTime.Now.ToString("yyyy-MM-dd");
            this.Name = "DBDV2LV";
            this.Cur = "EUR";
            this.DP = "81";
            this.BoQId = "BoQID1";
            this.LblBoQ = "STLB-Bau XML V2";
            this.tgItem = "";
        }

        public string Version { get; set; }

        public string VersDate { get; set; }

        public string Date { get; set; }

        public string Name { get; set; }

        public string Cur { get; set; }

        public string DP { get; set; }

        public string BoQId { get; set; }

        public string LblBoQ { get; set; }

        public string tgItem { get; set; }

        public string xmlCatalog { get; set; }

        /// <summary>
        /// Turns tgItem into an Item element with a fixed RNoPart and ID. Text before the first
        /// &lt;Qty is replaced by the opening Item tag, a string starting with &lt;Qty is wrapped
        /// in opening and closing tags, and a string without &lt;Qty, such as the empty default,
        /// stays as it is. The result is stored back into tgItem. A second call leaves it
        /// unchanged, because the stored form starts with the Item tag and still holds &lt;Qty at
        /// the same place.
        /// </summary>
        private string TrimItem()
        {
            string qty = "<Qty";
            if (!tgItem.StartsWith(qty))
            {
                int iPos = tgItem.IndexOf(qty);
                if (iPos >= 0) tgItem = "<Item RNoPart = \"1\" ID = \"ID000001\" >" + tgItem.Substring(iPos);
            }
            else tgItem = "<Item RNoPart = \"1\" ID = \"ID000001\" >" + tgItem + "</Item>";
            return this.tgItem;
        }
        public override string ToString()
        {
            // Placeholder {3} fills both NamePrj and the BoQ Name. Because TrimItem runs here,
            // each ToString call also rewrites tgItem.
            string sLatest = String.Format("<GAEB xmlns=\"http://www.gaeb.de/GAEB_DA_XML/200407\">" +
                "<GAEBInfo>" +
                "<Version>{0}</Version>" +
                "<VersDate>{1}</VersDate>" +
                "<Date>{2}</Date>" +
                "</GAEBInfo>" +
                "<PrjInfo>" +
                "<NamePrj>{3}</NamePrj>" +
                "<Cur>{4}</Cur>" +
                "</PrjInfo>" +
                "<Award>" +
                "<DP>{5}</DP>" +
                "<BoQ ID=\"{6}\" >" +
                " <BoQInfo>" +
                "<Name>{3}</Name>" +
                "<LblBoQ>{7}</LblBoQ>" +
                "<OutlCompl>AllTxt</OutlCompl>" +
                "<BoQBkdn>" +
                "<Type>Item</Type>" +
                "<Length>1</Length>" +
                "<Num>Yes</Num>" +
                "</BoQBkdn>" +
                "</BoQInfo>" +
                "<BoQBody>" +
                "<Itemlist>{8}</Itemlist>" +
                "</BoQBody>" +
                "</BoQ>" +
                "</Award>" +
                "</GAEB>", Version, VersDate, Date, Name, Cur, DP, BoQId, LblBoQ, TrimItem());
            // Carriage returns and line feeds, including any inside the values, become spaces, so
            // the result is one line.
            return sLatest.Replace('\r', ' ').Replace('\n', ' ');
        }

        /// <summary>
        /// Only non-empty source fields are copied, so the others keep their earlier values. The ID
        /// part is appended only when ReadStlbID returns true. Exceptions are logged and give false.
        /// </summary>
        public bool ReadStlbCtlg(GaebToolBoxV330.GX_STLBBau clStlbBau)
        {
            bool bRetVal = true;
            try
            {
                if (clStlbBau != null)
                {
                    GaebToolBoxV330.GX_STLBBauCtlg clGxStlbBauCtlg = clStlbBau.STLBBauCtlg();
                    if (clGxStlbBauCtlg != null)
                    {
                        if (!clGxStlbBauCtlg.CtlgName_isEmpty()) clStlbBauCtlg.CtlgName = clGxStlbBauCtlg.CtlgName;
                        if (!clGxStlbBauCtlg.VersDate_isEmpty()) clStlbBauCtlg.VersDate = clGxStlbBauCtlg.VersDate;
                        if (!clGxStlbBauCtlg.WCtg_isEmpty()) clStlbBauCtlg.Wctg = clGxStlbBauCtlg.WCtg;
                        if (!clGxStlbBauCtlg.Group_isEmpty()) clStlbBauCtlg.Group = clGxStlbBauCtlg.Group;
                        if (!clGxStlbBauCtlg.CostGrp_isEmpty()) clStlbBauCtlg.CostGrp = clGxStlbBauCtlg.CostGrp;

                        // xmlCatalog is rebuilt from scratch here. When the input or its catalog
                        // is null, it keeps its earlier value and the method still returns true.
                        xmlCatalog = "<STLBBau>";
                        xmlCatalog += clStlbBauCtlg.CreateElementCtlg();
                        // ReadStlbID must add its IDs before CreateElementID renders the list. IDs
                        // added by earlier calls are still in the list and are rendered again.
                        if (ReadStlbID(clStlbBau))
                        {
                            xmlCatalog += clStlbBauCtlg.CreateElementID();
                        }
                        xmlCatalog += "</STLBBau>";
                    }
                }
            }
            catch (Exception exception)
            {
                clLog.WriteException("CStlb", exception, CLog.LogMode.All);
                bRetVal = false;
            }
            return bRetVal;
        }

        /// <summary>
        /// Scans only the direct child nodes for GX_STLBBauID entries and appends one CStlbBauID
        /// for each. It returns true even when none is found. Fields that are empty in the source
        /// stay at 0 or null.
        /// </summary>
        public bool ReadStlbID(GaebToolBoxV330.GX_STLBBau clStlbBau)
        {
            bool bRetVal = true;
            try
            {
                if (clStlbBau != null)
                {
                    List<GaebToolBoxV330.G_Object> clArrNode = clStlbBau.Nodes;
                    if (clArrNode != null)
                    {
                        foreach (GaebToolBoxV330.G_Object clChild in clArrNode)
                        {
                            if (clChild is GaebToolBoxV330.GX_STLBBauID)
                            {
                                GaebToolBoxV330.GX_STLBBauID clGxStlbBauID = (GaebToolBoxV330.GX_STLBBauID)clChild;
                                if (clGxStlbBauID != null)
                                {
                                    CStlbBauID clStlbBauID = new CStlbBauID();
                                    if (!clGxStlbBauID.ArtChrIdent_isEmpty()) clStlbBauID.ArtChrIdent = clGxStlbBauID.ArtChrIdent;
                                    if (!clGxStlbBauID.ArtChIdx_isEmpty()) clStlbBauID.ArtChIdx = clGxStlbBauID.ArtChIdx;
                                    if (!clGxStlbBauID.ChVIdent_isEmpty()) clStlbBauID.ChVIdent = clGxStlbBauID.ChVIdent;
                                    if (!clGxStlbBauID.ArtChIdx_isEmpty()) clStlbBauID.ArtChIdx = clGxStlbBauID.ArtChIdx;
                                    if (!clGxStlbBauID.OutlTextPart_isEmpty()) clStlbBauID.OutlTextPart = clGxStlbBauID.OutlTextPart;
                                    clStlbBauCtlg.clArrStlbBauID.Add(clStlbBauID);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                clLog.WriteException("CStlb", exception, CLog.LogMode.All);
                bRetVal = false;
            }
            return bRetVal;
        }

        /// <summary>
        /// Fills clStlbBauCtlg from STLB XML text instead of GaebToolBox objects. A missing catalog
        /// or ID section is only logged and still gives true; XML or numbers that cannot be parsed
        /// throw inside the try and give false.
        /// </summary>
        public bool ReadGaebStruct(string sP_StlbXml)
        {
            bool bRetVal = true;

            try
            {
                XDocument xdoc = XDocument.Parse(sP_StlbXml);
                if (xdoc != null)
                {
                    XNamespace ns = "";
                    var namespaces = from a in xdoc.Root.Attributes()
                                     where a.IsNamespaceDeclaration
                                     group XNamespace.Get(a.Value) by a.Name.Namespace == XNamespace.None ? String.Empty : a.Name.LocalName;
                    // The declaration of the root element's own namespace is taken, not a further
                    // one such as xmlns:xsi. With none, ns stays the empty namespace and the
                    // element names match unqualified.
                    foreach (var v in namespaces)
                    {
                        if (v.First() == xdoc.Root.Name.Namespace) ns = v.First();
                    }
                    // For STLB XML
                    var vstlbCtlg =
                        from element in xdoc.Descendants(ns + "STLBBauCtlg")
                        select new
                        {
                            // A missing child element yields null instead of throwing.
                            sCtlgName = element.Element(ns + "CtlgName") != null ? element.Element(ns + "CtlgName").Value : null,
                            sVersDate = element.Element(ns + "VersDate") != null ? element.Element(ns + "VersDate").Value : null,
                            sWCtg = element.Element(ns + "WCtg") != null ? element.Element(ns + "WCtg").Value : null,
                            sGroup = element.Element(ns + "Group") != null ? element.Element(ns + "Group").Value : null
                        };
                    // Each STLBBauCtlg found overwrites the previous values, so the last one in
                    // document order wins; with none found, the earlier values stay. CostGrp is
                    // not read on this path.
                    foreach (var v in vstlbCtlg)
                    {
                        clStlbBauCtlg.CtlgName = v.sCtlgName;
                        clStlbBauCtlg.VersDate = v.sVersDate;
                        clStlbBauCtlg.Wctg = v.sWCtg;
                        // An absent Group gives 0. A non-numeric one throws FormatException, so
                        // the method returns false with the other catalog fields already set.
                        clStlbBauCtlg.Group = v.sGroup != null ? int.Parse(v.sGroup) : 0;
                    }
                    if (String.IsNullOrEmpty(clStlbBauCtlg.CtlgName))
                    {
                        clLog.WriteAlways("ReadGaebStruct", "Kein STLBBauCtlgElement angegeben");
                    }
                    // For STLB-Bau XML
                    var vstlbId =
                        from element in xdoc.Descendants(ns + "STLBBauID")
                        select new
                        {
                            sArtChrIdent = element.Element(ns + "ArtChrIdent") != null ? element.Element(ns + "ArtChrIdent").Value : null,
                            sArtChIdx = element.Element(ns + "ArtChIdx") != null ? element.Element(ns + "ArtChIdx").Value : null,
                            sChVIdent = element.Element(ns + "ChVIdent") != null ? element.Element(ns + "ChVIdent").Value : null,
                            sOutlTextPart = element.Element(ns + "OutlTextPart") != null ? element.Element(ns + "OutlTextPart").Value : null
                        };
                    // int.Parse throws on a missing or non-numeric ArtChrIdent, ArtChIdx or
                    // ChVIdent. IDs added before that element stay in the list, and the method
                    // returns false.
                    foreach (var v in vstlbId)
                    {
                        CStlbBauID clStlbBauID = new CStlbBauID();
                        clStlbBauID.ArtChrIdent = int.Parse(v.sArtChrIdent);
                        clStlbBauID.ArtChIdx = int.Parse(v.sArtChIdx);
                        clStlbBauID.ChVIdent = int.Parse(v.sChVIdent);
                        clStlbBauID.OutlTextPart = v.sOutlTextPart;
                        clStlbBauCtlg.clArrStlbBauID.Add(clStlbBauID);
                    }
                    // The count includes IDs added by earlier calls, so the warning appears only
                    // when the list is empty overall.
                    if (clStlbBauCtlg.clArrStlbBauID.Count == 0)
                    {
                        clLog.WriteAlways("ReadGaebStruct", "Kein STLBBauIdElement angegeben");
                    }
                }
                else
                {
                    clLog.WriteAlways("ReadGaebStruct", "XDocument konnte nicht erzeugt werden");
                    clLog.WriteAlways("ReadGaebStruct", sP_StlbXml);
                    bRetVal = false;
                }
            }
            catch (Exception exception)
            {
                clLog.WriteException("ReadGaebStruct", exception, CLog.LogMode.All);
                bRetVal = false;
            }
            return (bRetVal);
        }
    }
}
