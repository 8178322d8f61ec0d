/*
 * Mirrors a parsed GAEB tree from GaebToolBoxV330 into plain C# objects that the rest of the
 * program can read without touching the toolbox types. Each class's SetData takes one toolbox
 * node, copies only the scalar values the node reports as non-empty, and hands child nodes to a
 * fresh wrapper's SetData, so filling a CInvoice walks the whole invoice, bill-of-quantities, body
 * and item-list hierarchy top-down. CGaebTypes maps German type labels to English GAEB terms, and
 * the small classes at the end hold catalog, quantity-split and description records whose setters
 * cut strings to fixed lengths.
 */
using System.Collections.Generic;
using GaebToolBoxV330;

namespace JalnoNix
{
    /// <summary>
    /// Sorts the mixed children of an item-list node into four typed lists, keeping document order
    /// within each list.
    /// </summary>
    public class CItemlist
    {
        /// <summary>
        /// Always returns true; a null node leaves all four lists as they were. The lists are never
        /// cleared, so a second call on the same instance appends a second copy of every entry.
        /// </summary>
        public bool SetData(GX_Itemlist clItemlist)
        {
            bool bRetval = true;
            if (clItemlist != null)
            {
                // A child whose type is none of the four checked below is skipped without notice,
                // so only remarks, performance descriptions, items and markup items survive the
                // copy.
                foreach (G_Object nObj in clItemlist.Nodes)
                {
                    if (nObj is GX_Remark)
                    {
                        CRemark clRemark = new CRemark();
                        clRemark.SetData((GX_Remark)nObj);
                        clRemarkList.Add(clRemark);
                    }
                    else if (nObj is GX_PerfDescr)
                    {
                        CPerfDescr clPerfDescr = new CPerfDescr();
                        clPerfDescr.SetData((GX_PerfDescr)nObj);
                        clPerfDescrList.Add(clPerfDescr);
                    }
                    else if (nObj is GX_Item)
                    {
                        CItem clItem = new CItem();
                        clItem.SetData((GX_Item)nObj);
                        clItemList.Add(clItem);
                    }
                    else if (nObj is GX_MarkupItem)
                    {
                        CMarkupItem clMarkupItem = new CMarkupItem();
                        clMarkupItem.SetData((GX_MarkupItem)nObj);
                        clMarkupItemList.Add(clMarkupItem);
                    }
                }
            }
            return bRetval;
        }
        /// <summary>
        /// Initialised here so callers can enumerate the lists even when SetData was never called
        /// or got null.
        /// </summary>
        public List<CRemark> clRemarkList { get; set; } = new List<CRemark>();
        public List<CPerfDescr> clPerfDescrList { get; set; } = new List<CPerfDescr>();
        public List<CItem> clItemList { get; set; } = new List<CItem>();
        public List<CMarkupItem> clMarkupItemList { get; set; } = new List<CMarkupItem>();
    }

    /// <summary>
    /// Unlike the other wrappers, its four child properties start as null and are created only
    /// inside SetData, so callers must check for null before using any of them.
    /// </summary>
    public class CBoQBody
    {
        public CRemark clRemark { get; set; }
        public CPerfDescr clPerfDescr { get; set; }
        public CBoQCtgy clBoQCtgy { get; set; }
        public CItemlist clItemlist { get; set; }
        /// <summary>
        /// Returns true even for null input; in that case every property keeps its previous value,
        /// which is null on a fresh instance.
        /// </summary>
        public bool SetData(GX_BoQBody clBoQBody)
        {
            bool bRetval = true;
            if (clBoQBody != null)
            {
                // Each child wrapper is created before its SetData runs, so the property is
                // non-null whenever the body node itself was non-null, whatever the toolbox
                // returns for that child.
                clRemark = new CRemark();
                clRemark.SetData(clBoQBody.Remark());
                clPerfDescr = new CPerfDescr();
                clPerfDescr.SetData(clBoQBody.PerfDescr());
                clBoQCtgy = new CBoQCtgy();
                clBoQCtgy.SetData(clBoQBody.BoQCtgy());
                clItemlist = new CItemlist();
                clItemlist.SetData(clBoQBody.Itemlist());
            }
            return bRetval;
        }
    }

    /// <summary>
    /// Header data of a bill of quantities: names, dates, unit-price component labels, totals,
    /// catalog and quantity-determination info, plus repeating catalog assignments and breakdown
    /// entries.
    /// </summary>
    public class CBoQInfo
    {
        /// <summary>
        /// Only values the node reports as non-empty are copied, so a missing field keeps whatever
        /// the property held before, which is null for a fresh object. Nested objects are always
        /// asked to fill themselves from the matching toolbox child.
        /// </summary>
        public bool SetData(GX_BoQInfo clBoQInfo)
        {
            bool bRetval = true;
            if (clBoQInfo != null)
            {
                if (!clBoQInfo.Name_isEmpty()) Name = clBoQInfo.Name;
                if (!clBoQInfo.LblBoQ_isEmpty()) LblBoQ = clBoQInfo.LblBoQ;
                clCPVCode.SetData(clBoQInfo.CPVCode());
                // The date is not stored raw; it is passed through CTime.Fkt_ToGermanDate first,
                // so Date holds that helper's output.
                if (!clBoQInfo.Date_isEmpty()) Date = CTime.Fkt_ToGermanDate(clBoQInfo.Date);
                if (!clBoQInfo.OutlCompl_isEmpty()) OutlCompl = clBoQInfo.OutlCompl;
                if (!clBoQInfo.NoUPComps_isEmpty()) NoUPComps = clBoQInfo.NoUPComps;
                // The six label slots are filled one by one from the six matching toolbox
                // accessors; slot n always corresponds to LblUPCompn of the source.
                LblUPComp1.SetData(clBoQInfo.LblUPComp1());
                LblUPComp2.SetData(clBoQInfo.LblUPComp2());
                LblUPComp3.SetData(clBoQInfo.LblUPComp3());
                LblUPComp4.SetData(clBoQInfo.LblUPComp4());
                LblUPComp5.SetData(clBoQInfo.LblUPComp5());
                LblUPComp6.SetData(clBoQInfo.LblUPComp6());
                if (!clBoQInfo.LblTime_isEmpty()) LblTime = clBoQInfo.LblTime;
                Totals.SetData(clBoQInfo.Totals());
                Ctlg.SetData(clBoQInfo.Ctlg());
                QtyDetermInfo.SetData(clBoQInfo.QtyDetermInfo());
                // Catalog assignments and breakdown entries can occur several times, so they are
                // gathered by scanning Nodes instead of through a single accessor; other child
                // types are ignored here.
                foreach (G_Object nObj in clBoQInfo.Nodes)
                {
                    if (nObj is GX_CtlgAssign)
                    {
                        CCtlgAssign clCtlgAssign = new CCtlgAssign();
                        clCtlgAssign.SetData((GX_CtlgAssign)nObj);
                        clCtlgAssignList.Add(clCtlgAssign);
                    }
                    else if (nObj is GX_BoQBkdn)
                    {
                        CBoQBkdn clBoQBkdn = new CBoQBkdn();
                        clBoQBkdn.SetData((GX_BoQBkdn)nObj);
                        clBoQBkdnList.Add(clBoQBkdn);
                    }
                }
            }
            return bRetval;
        }
        public string Name { get; set; } = null;
        public string LblBoQ { get; set; } = null;
        public CCPVCode clCPVCode { get; set; } = new CCPVCode();
        public string Date { get; set; } = null;
        public string OutlCompl { get; set; } = null;
        /// <summary>
        /// A public field, not a property, unlike most members; it is filled only by the Nodes scan
        /// in SetData and is never cleared.
        /// </summary>
        public List<CBoQBkdn> clBoQBkdnList = new List<CBoQBkdn>();
        public string NoUPComps { get; set; } = null;
        public CLblUPComp LblUPComp1 { get; set; } = new CLblUPComp();
        public CLblUPComp LblUPComp2 { get; set; } = new CLblUPComp();
        public CLblUPComp LblUPComp3 { get; set; } = new CLblUPComp();
        public CLblUPComp LblUPComp4 { get; set; } = new CLblUPComp();
        public CLblUPComp LblUPComp5 { get; set; } = new CLblUPComp();
        public CLblUPComp LblUPComp6 { get; set; } = new CLblUPComp();
        public string LblTime { get; set; } = null;
        public List<CCtlgAssign> clCtlgAssignList = new List<CCtlgAssign>();
        public CTotals Totals { get; set; } = new CTotals();
        public CCtlg Ctlg { get; set; } = new CCtlg();
        public CQtyDetermInfo QtyDetermInfo { get; set; } = new CQtyDetermInfo();
    }

    /// <summary>
    /// One bill of quantities: a single info header plus any number of bodies.
    /// </summary>
    public class CBoQ
    {
        public bool SetData(GX_BoQ clCBoQ)
        {
            bool bRetval = true;
            if (clCBoQ != null)
            {
                // Runs before the Nodes scan, so the header is filled even when the node has no
                // body children.
                clBoQInfo.SetData(clCBoQ.BoQInfo()); 
                // Every GX_BoQBody child becomes its own CBoQBody in clBoQBodyList, in source
                // order; other node types are skipped.
                foreach (G_Object nObj in clCBoQ.Nodes)
                {
                    if(nObj is GX_BoQBody)
                    {
                        CBoQBody clBoQBody = new CBoQBody();
                        clBoQBody.SetData((GX_BoQBody)nObj);
                        clBoQBodyList.Add(clBoQBody);
                    }
                }
            }
            return bRetval;
        }
        public CBoQInfo clBoQInfo { get; set; } = new CBoQInfo();
        public List<CBoQBody> clBoQBodyList = new List<CBoQBody>();
    }

    public class CCheckNote
    {
        public bool SetData(GX_CheckNote clCCheckNote)
        {
            bool bRetval = true;
            return bRetval;
        }
    }

    public class CInvoiceMadeOut
    {
        public bool SetData(GX_InvoiceMadeOut clInvoiceMadeOut)
        {
            bool bRetval = true;
            return bRetval;
        }
    }

    /// <summary>
    /// Root of the mirrored invoice. Single sub-objects are created eagerly, and repeating parts
    /// collect in lists filled while SetData scans the invoice node's children.
    /// </summary>
    public class CInvoice
    {
        public string DP { get; set; } = null;
        public COwn OWN { get; set; } = new COwn();
        public List<CRequester> clRequesterList = new List<CRequester>();
        public CCtr CTR { get; set; } = new CCtr();
        public CCnstSite CnstSite { get; set; } = new CCnstSite();
        public CNotifSite NotifSite { get; set; } = new CNotifSite();
        public List<CAddText> clAddTextList = new List<CAddText>();
        public CBoQ BoQ { get; set; } = new CBoQ();
        public CInvoiceHeader clInvoiceHeader { get; set; } = new CInvoiceHeader();
        public CInvoiceCreator clInvoiceCreator { get; set; } = new CInvoiceCreator();
        public CInvoiceRecipient clInvoiceRecipient { get; set; } = new CInvoiceRecipient();
        public List<CCheckNote> clCheckNoteList = new List<CCheckNote>();
        public string BudgetDept { get; set; } = null;
        public string BookingNo { get; set; } = null;
        public string QuantityDeterminationRemark { get; set; } = null;
        public List<CInvoiceShare> clInvoiceShareList = new List<CInvoiceShare>();
        public List<CCashDiscount> clCashDiscountList = new List<CCashDiscount>();
        public List<CPaymentMade> clPaymentMadeList = new List<CPaymentMade>();
        /// <summary>
        /// Nullable so that an absent total (null) stays distinct from a stated total of zero.
        /// </summary>
        public double? TotalGross { get; set; } = null;

        public List<CInvoiceMadeOut> clInvoiceMadeOutList = new List<CInvoiceMadeOut>();
        /// <summary>
        /// Of the SetData methods shown here, this is the one that returns false, and it does so
        /// only when given null. Any non-null node yields true even if children turn out empty.
        /// </summary>
        public bool SetData(GX_Invoice clInvoice)
        {
            bool bRetval = true;

            if (clInvoice != null)
            {
                // Each scalar is copied only when the toolbox reports it as present; e.g. with
                // BookingNo empty, BookingNo stays null.
                if (!clInvoice.DP_isEmpty()) DP = clInvoice.DP;
                OWN.SetData(clInvoice.OWN());
                CTR.SetData(clInvoice.CTR());
                CnstSite.SetData(clInvoice.CnstSite());
                NotifSite.SetData(clInvoice.NotifSite());
                // Filling the BoQ cascades through CBoQ, CBoQBody and CItemlist, so most of the
                // tree is built by this one call.
                BoQ.SetData(clInvoice.BoQ());
                clInvoiceHeader.SetData(clInvoice.InvoiceHeader());
                clInvoiceCreator.SetData(clInvoice.InvoiceCreator());
                clInvoiceRecipient.SetData(clInvoice.InvoiceRecipient());
                if (!clInvoice.BudgetDept_isEmpty()) BudgetDept = clInvoice.BudgetDept;
                if (!clInvoice.BookingNo_isEmpty()) BookingNo = clInvoice.BookingNo;
                if (!clInvoice.QuantityDeterminationRemark_isEmpty()) QuantityDeterminationRemark = clInvoice.QuantityDeterminationRemark;
                if (!clInvoice.TotalGross_isEmpty()) TotalGross = clInvoice.TotalGross;
                // Six repeating child types are routed to their own lists; matching is by runtime
                // type and the first matching branch wins, so each node lands in at most one list.
                foreach (G_Object nObj in clInvoice.Nodes)
                {
                    if (nObj is GX_AddText)
                    {
                        CAddText clAddText = new CAddText();
                        clAddText.SetData((GX_AddText)nObj);
                        clAddTextList.Add(clAddText);
                    }
                    else if (nObj is GX_CheckNote)
                    {
                        CCheckNote clCheckNote = new CCheckNote();
                        clCheckNote.SetData((GX_CheckNote)nObj);
                        clCheckNoteList.Add(clCheckNote);
                    }
                    else if (nObj is GX_InvoiceShare)
                    {
                        CInvoiceShare clInvoiceShare = new CInvoiceShare();
                        clInvoiceShare.SetData((GX_InvoiceShare)nObj);
                        clInvoiceShareList.Add(clInvoiceShare);
                    }
                    else if (nObj is GX_CashDiscount)
                    {
                        CCashDiscount clCashDiscount = new CCashDiscount();
                        clCashDiscount.SetData((GX_CashDiscount)nObj);
                        clCashDiscountList.Add(clCashDiscount);
                    }
                    else if (nObj is GX_PaymentMade)
                    {
                        CPaymentMade clPaymentMade = new CPaymentMade();
                        clPaymentMade.SetData((GX_PaymentMade)nObj);
                        clPaymentMadeList.Add(clPaymentMade);
                    }
                    else if (nObj is GX_InvoiceMadeOut)
                    {
                        CInvoiceMadeOut clInvoiceMadeOut = new CInvoiceMadeOut();
                        clInvoiceMadeOut.SetData((GX_InvoiceMadeOut)nObj);
                        clInvoiceMadeOutList.Add(clInvoiceMadeOut);
                    }
                }
            }
            else
                bRetval = false;
            return bRetval;
        }
    }

    /// <summary>
    /// Copies the file-level GAEB metadata block; date and time pass through the CTime converters,
    /// while the other values are copied as they stand.
    /// </summary>
    public class GaebInfo
    {
        public bool SetData(GX_GAEBInfo clGAEBInfo)
        {
            bool bRetval = true;
            if (clGAEBInfo != null)
            {
                if (!clGAEBInfo.Version_isEmpty()) Version = clGAEBInfo.Version;
                if (!clGAEBInfo.VersDate_isEmpty()) VersDate = clGAEBInfo.VersDate;
                // Date and Time are the only fields reformatted; Version, VersDate and the program
                // fields are copied unchanged.
                if (!clGAEBInfo.Date_isEmpty()) Date = CTime.Fkt_ToGermanDate(clGAEBInfo.Date);
                if (!clGAEBInfo.Time_isEmpty()) Time = CTime.Fkt_ToGermanTime(clGAEBInfo.Time);
                if (!clGAEBInfo.ProgSystem_isEmpty()) ProgSystem = clGAEBInfo.ProgSystem;
                if (!clGAEBInfo.ProgName_isEmpty()) ProgName = clGAEBInfo.ProgName;
                if (!clGAEBInfo.Certific_isEmpty()) Certific = clGAEBInfo.Certific;
            }
            return bRetval;
        }
        public string Version { get; set; } = null;
        public string VersDate { get; set; } = null;
        public string Date { get; set; } = null;
        public string Time  { get; set; } = null;
        public string ProgSystem { get; set; } = null;
        public string ProgName { get; set; } = null;
        public string Certific { get; set; } = null;
    }

    /// <summary>
    /// Project identification and currency data; SetData copies five of its seven properties, and
    /// only those that are present in the node.
    /// </summary>
    public class PrjInfo
    {
        public bool SetData(GX_PrjInfo clPrjInfo)
        {
            bool bRetval = true;
            if (clPrjInfo != null)
            {
                if (!clPrjInfo.NamePrj_isEmpty()) NamePrj = clPrjInfo.NamePrj;
                if (!clPrjInfo.PrjID_isEmpty()) PrjID = clPrjInfo.PrjID;
                if (!clPrjInfo.LblPrj_isEmpty()) LblPrj = clPrjInfo.LblPrj;
                if (!clPrjInfo.Cur_isEmpty()) Cur = clPrjInfo.Cur;
                if (!clPrjInfo.CurLbl_isEmpty()) CurLbl = clPrjInfo.CurLbl;
            }
            return bRetval;
        }
        public string NamePrj { get; set; } = null;
        public string PrjID { get; set; } = null;
        public string LblPrj { get; set; } = null;
        public string Cur { get; set; } = null;
        public string CurLbl { get; set; } = null;
        public string BidCommPerm { get; set; } = null;
        public string AlterBidPerm { get; set; } = null;
    }

    public class CGaebTypes
    {
        /// <summary>
        /// Five unit-price component kinds, with Unknown as the last member.
        /// </summary>
        public enum UpCompType
        {
            Wages, Materials, Plant, Miscellaneous, Unknown
        }
        /// <summary>
        /// Maps a German invoice-type label to its English GAEB term. Matching is exact and
        /// case-sensitive through Equals, so "schlussrechnung" is not matched; unmatched input
        /// gives an empty string. Calling Equals on a null argument throws NullReferenceException,
        /// so the argument must be non-null.
        /// </summary>
        public static string fGetInvoiceType(string sP_MeldadorType)
        {
            string sRetval = "";
            if (sP_MeldadorType.Equals("Kurzrechnung"))
                sRetval = "single invoice";
            else if (sP_MeldadorType.Equals("Abschlagsrechnung"))
                sRetval = "deduction";
            else if (sP_MeldadorType.Equals("Teilschlussrechnung"))
                sRetval = "part final account";
            else if (sP_MeldadorType.Equals("Schlussrechnung"))
                sRetval = "final account";
            return sRetval;
        }

        /// <summary>
        /// Maps a German share label to an English term. Any label not listed is returned as it
        /// stands, so the initial "basic amount" only comes back if the input is that exact text;
        /// e.g. "Skonto" returns "Skonto". Null input throws at the first Equals.
        /// </summary>
        public static string fGetShareType(string sP_MeldadorType)
        {
            string sRetval = "basic amount";
            if (sP_MeldadorType.Equals("Rechnung Sicherheit"))
                sRetval = "security deposit for fulfillment of a contract";
            else if (sP_MeldadorType.Equals("Rechnung Teilleistung"))
                sRetval = "security deposit for fulfillment of a contract";
            else if (sP_MeldadorType.Equals("Sicherheit Schlussrechnung"))
                sRetval = "part final account";
            else if (sP_MeldadorType.Equals("Schlussrechnung"))
                sRetval = "security deposit for requirements of defects";
            else
            {
                sRetval = sP_MeldadorType;
            }
            return sRetval;
        }

        /// <summary>
        /// Maps a German payment label to an English term; unmatched input, including an empty
        /// string, falls back to "deduction". "Abzug" maps to the same value explicitly. Null input
        /// throws at the first Equals.
        /// </summary>
        public static string fGetPaymentType(string sP_MeldadorType)
        {
            string sRetval = "deduction";
            if (sP_MeldadorType.Equals("Abzug"))
                sRetval = "deduction";
            else if (sP_MeldadorType.Equals("Schlussrechnung"))
                sRetval = "final account";
            else if (sP_MeldadorType.Equals("Teil der Schlussrechnung"))
                sRetval = "part final account";
            else if (sP_MeldadorType.Equals("Vorauszahlung"))
                sRetval = "advance payment";
            else if (sP_MeldadorType.Equals("Einzelne Rechnung"))
                sRetval = "single invoice";
            else if (sP_MeldadorType.Equals("Proforma-Rechnung"))
                sRetval = "pro forma invoice";
            else if (sP_MeldadorType.Equals("Geprüfte Rechnung"))
                sRetval = "reviewed invoice";
            return sRetval;
        }
    }

    /// <summary>
    /// Catalog definition record whose setters enforce maximum lengths; values are set only through
    /// the constructor or the properties.
    /// </summary>
    class CtgCtlg
    {
        string sG_CtlgID;
        string sG_CtlgType;
        string sG_CtlgName;
        public CtgCtlg(string sP_CtlgID, string sP_CtlgType, string sP_CtlgName)
        {
            this.CtlgID = sP_CtlgID;
            this.CtlgType = sP_CtlgType;
            this.CtlgName = sP_CtlgName;
        }
        public string CtlgID
        {
            get { return sG_CtlgID; }
            set
            {
                // IDs longer than 20 characters are cut, e.g. a 25-character ID keeps its first
                // 20. A null value throws on .Length, so the ID must be non-null.
                if (value.Length > 20)
                    sG_CtlgID = value.Substring(0, 20);
                else
                    sG_CtlgID = value;
            }
        }
        public string CtlgType
        {
            get { return sG_CtlgType; }
            // Null is stored as an empty string, so the getter never returns null once the
            // constructor has run; no length limit applies here.
            set { sG_CtlgType = value == null ? "" : value; }
        }
        public string CtlgName
        {
            get { return sG_CtlgName; }
            set
            {
                // Names longer than 80 characters keep their first 80; null throws just as for the
                // ID.
                if (value.Length > 80)
                    sG_CtlgName = value.Substring(0, 80);
                else
                    sG_CtlgName = value;
            }
        }
    }

    /// <summary>
    /// A quantity share given both as percentage and absolute amount, with catalog assignments
    /// attached. The two decimals are stored without checks, so negative or over-100 percentages
    /// are accepted.
    /// </summary>
    class QtySplit
    {
        decimal dG_QtyPcnt;
        decimal dG_Qty;
        /// <summary>
        /// An untyped ArrayList; it holds whatever setCtlgAssign receives, so readers must cast
        /// each element to CtlgAssign themselves.
        /// </summary>
        System.Collections.ArrayList clG_CtlgAssign;
        public QtySplit(decimal dP_QtyPcnt, decimal dP_Qty)
        {
            this.clG_CtlgAssign = new System.Collections.ArrayList();
            this.QtyPcnt = dP_QtyPcnt;
            this.Qty = dP_Qty;
        }
        public decimal QtyPcnt
        {
            get { return dG_QtyPcnt; }
            set { dG_QtyPcnt = value; }
        }
        public decimal Qty
        {
            get { return dG_Qty; }
            set { dG_Qty = value; }
        }

        /// <summary>
        /// Appends in call order and does not check for duplicates or null.
        /// </summary>
        public void setCtlgAssign(CtlgAssign clP_CtlgAssign)
        {
            this.clG_CtlgAssign.Add(clP_CtlgAssign);
        }

        /// <summary>
        /// Hands out the internal list itself, not a copy, so changes made by a caller show up in
        /// this object.
        /// </summary>
        public System.Collections.ArrayList CtlgAssign
        {
            get { return clG_CtlgAssign; }
        }
    }

    /// <summary>
    /// A catalog assignment record; each setter trims its value to a fixed maximum length.
    /// </summary>
    class CtlgAssign
    {
        string sG_CtlgID;
        string sG_CtlgCode;
        string sG_GAEB90;
        public CtlgAssign(string sP_CtlgID, string sP_CtlgCode, string sP_GAEB90)
        {
            this.CtlgID = sP_CtlgID;
            this.CtlgCode = sP_CtlgCode;
            this.GAEB90 = sP_GAEB90;
        }
        /// <summary>
        /// Same 20-character limit as CtgCtlg.CtlgID, so an ID trimmed in one class still matches
        /// the one trimmed in the other.
        /// </summary>
        public string CtlgID
        {
            get { return sG_CtlgID; }
            set
            {
                if (value.Length > 20)
                    sG_CtlgID = value.Substring(0, 20);
                else
                    sG_CtlgID = value;
            }
        }
        /// <summary>
        /// Code and the GAEB90 value share a 100-character limit; e.g. a 130-character code keeps
        /// its first 100. Null input throws on .Length in both setters.
        /// </summary>
        public string CtlgCode
        {
            get { return sG_CtlgCode; }
            set
            {
                if (value.Length > 100)
                    sG_CtlgCode = value.Substring(0, 100);
                else
                    sG_CtlgCode = value;
            }
        }
        public string GAEB90
        {
            get { return sG_GAEB90; }
            set
            {
                if (value.Length > 100)
                    sG_GAEB90 = value.Substring(0, 100);
                else
                    sG_GAEB90 = value;
            }
        }
    }

    /// <summary>
    /// Immutable performance-description record: all three values are set in the constructor and
    /// exposed only through getters.
    /// </summary>
    class PerfDescr
    {
        string sG_PerfLbl;
        string sG_RefID;
        uint nG_PerfNo;
        /// <summary>
        /// Parameter order (RefID, number, label) differs from field order; the assignments map
        /// each parameter to its field by name, not by position.
        /// </summary>
        public PerfDescr(string sP_RefID, uint nP_PerfNo, string sP_PerfLbl)
        {
            this.nG_PerfNo = nP_PerfNo;
            this.sG_PerfLbl = sP_PerfLbl;
            this.sG_RefID = sP_RefID;
        }
        public uint PerfNo
        {
            get { return nG_PerfNo; }
        }
        public string PerfLbl
        {
            get { return sG_PerfLbl; }
        }
        public string RefID
        {
            get { return sG_RefID; }
        }
    }

    /// <summary>
    /// Pair of free-form strings with no length or null checks in the setters.
    /// </summary>
    class RefDescr
    {
        string sG_Ordnung;
        string sG_RefID;
        // Properties:
        public string Ordnung
        {
            get { return sG_Ordnung; }
            set { sG_Ordnung = value; }
        }   // property
        public string RefID
        {
            get { return sG_RefID; }
            set { sG_RefID = value; }
        }   // property
        /// <summary>
        /// Resets both values to empty strings rather than null, so code that reads them after
        /// Clear gets "" and not null.
        /// </summary>
        public void Clear()
        {
            sG_Ordnung = "";
            sG_RefID = "";
        }
    }
}
