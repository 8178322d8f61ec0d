// Stand-in for the outside library GaebToolBoxV330 (the README names it): child order and rules of GAEB DA XML 3.x.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace GaebToolBoxV330
{
    /// <summary>The children of the elements the program writes, in the order of the GAEB DA XML 3.x schema
    /// (names joined by '/' share a place: a repeated choice), and the children and attributes that must be there.</summary>
    internal static class Schema
    {
        static readonly Dictionary<string, string[]> Order = Parse(@"
GAEB: GAEBInfo PrjInfo Award/QtyDeterm/Invoice AddText
GAEBInfo: Version VersDate Date Time ProgSystem ProgName Certific
PrjInfo: PrjID NamePrj LblPrj Cur CurLbl
Award: DP AwardInfo OWN CTR AddText BoQ
AwardInfo: Cat Cur CurLbl OpenDate OpenTime EvalEnd SubmLoc CnstStart CnstEnd ContrNo ContrDate BidDate
OWN: Address
CTR: Address
Address: Name1 Name2 Name3 Name4 Street PCode City Country Contact Phone Fax Email VATID ILN
AddText: OutlineAddText DetailAddText
QtyDetermination: DP QtyDetermInfo OWN CTR BoQ
QtyDetermInfo: MethodDescription OrdDescr ProjDescr Creator Profiler
BoQQD: BoQBkdn BoQBody
BoQBodyQD: BoQCtgy Itemlist
BoQCtgyQD: BoQBody
ItemlistQD: Item
ItemQD: QtyDeterm
QtyDeterm: QDetermItem
QDetermItem: QTakeoff
Invoice: DP InvoiceHeader InvoiceCreator InvoiceRecipient OWN CTR CnstSite NotifSite BudgetDept BookingNo QuantityDeterminationRemark Terms InvoiceShare PaymentMade TotalGross BoQ
InvoiceHeader: InvoiceNo InvoiceDate InvoiceType SettlementType CreditNote SequentialNo ServiceProvisionStartDate ServiceProvisionEndDate
InvoiceCreator: Address TaxNo
InvoiceRecipient: Address TaxNo
InvoiceShare: InvoiceShareType Description Total Percent CounterClaim
PaymentMade: InvoiceType InvoiceNo PaymentNo PaymentDate PaymentNote Total TotalVAT DiscountAmt DiscountVATAmt
CashDiscount: CashDiscDays CashDiscDate DiscountPcnt
BoQ: BoQInfo BoQBody
BoQInfo: Name LblBoQ Date CPVCode OutlCompl BoQBkdn NoUPComps LblUPComp1 LblUPComp2 LblUPComp3 LblUPComp4 LblUPComp5 LblUPComp6 LblTime Ctlg QtyDetermInfo Totals
BoQBkdn: Type LblBoQBkdn Length Num Alignment
Ctlg: CtlgID CtlgType CtlgName
Totals: Total DiscountPcnt DiscountAmt TotAfterDisc TotalLSUM TotalNetUpComp TotalNet VATPart VAT VATAmount TotalGross
BoQBody: Remark/PerfDescr BoQCtgy Itemlist
BoQCtgy: LblTx ALNBGroupNo ALNBSerNo Accepted CPVCode BoQBody Totals
Itemlist: Item/Remark/PerfDescr/MarkupItem
Item: Provis ProvisAccpt LumpSumItem HourIt KeyIt MarkupIt ALNGroupNo ALNSerNo Accepted UPBkdn COStatus CONo RefDescr RefBaseItem RefPerfNo SumDescr UseDur Qty QtySplit BillQty QU UPFrom UPAvg UPTo UPComp1 UPComp2 UPComp3 UPComp4 UPComp5 UPComp6 TimeQu UP DiscountPcnt IT VAT PriceInfo Description SubDescr
SubDescr: SubDNo Qty QU UP Description
QtySplit: CtlgAssign Qty QtyPcnt
CtlgAssign: CtlgID CtlgCode
Remark: CONo Description
PerfDescr: PerfNo PerfLbl CONo Description
Description: CompleteText STLBBau
CompleteText: DetailTxt OutlineText
OutlineText: OutlTxt
OutlTxt: TextOutlTxt
BoQText: Text/TextComplement
STLBBau: STLBBauCtlg STLBBauID
STLBBauCtlg: CtlgName VersDate WCtg Group CostGrp
STLBBauID: ArtChrIdent ArtChIdx ChVIdent OutlTextPart");

        /// <summary>Children (plain names) and attributes (@name) that must be there.</summary>
        static readonly Dictionary<string, string[]> Required = Parse(@"
GAEB: GAEBInfo
GAEBInfo: Version ProgSystem
Award: DP BoQ
QtyDetermination: DP BoQ
Invoice: DP
BoQ: BoQInfo BoQBody
BoQBkdn: Type Length
BoQCtgy: @RNoPart
Item: @RNoPart
OutlTxt: TextOutlTxt");

        static Dictionary<string, string[]> Parse(string s) => s.Split('\n').Where(l => l.Contains(':'))
            .ToDictionary(l => l.Substring(0, l.IndexOf(':')).Trim(), l => l.Substring(l.IndexOf(':') + 1).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));

        static string Key(Type t) => t == typeof(GX_GAEB) ? "GAEB" : t.Name.Substring(t.Name.IndexOf('_') + 1);

        /// <summary>The place of child n in the order of class t, or -1.</summary>
        internal static int Index(Type t, XName n)
        {
            if (n.Namespace != XNamespace.None || !Places.TryGetValue(Key(t), out var d)) return -1;
            return d.TryGetValue(n.LocalName, out int i) ? i : -1;
        }

        static readonly Dictionary<string, Dictionary<string, int>> Places = Order.ToDictionary(o => o.Key,
            o => o.Value.SelectMany((x, i) => x.Split('/').Select(n => new { n, i })).ToDictionary(p => p.n, p => p.i));

        /// <summary>The findings for one element: children out of order, required parts missing, numbers that do not parse.</summary>
        internal static IEnumerable<string> Check(G_Object o)
        {
            Type t = o.GetType();
            int last = -1;
            foreach (XElement c in o.X.Elements())
            {
                int i = Index(t, c.Name);
                if (i >= 0 && i < last) yield return $"Element '{c.Name.LocalName}' steht in '{o.gName()}' an falscher Stelle";
                last = Math.Max(last, i);
                var p = t.GetProperty(c.Name.LocalName);
                if (p != null && p.PropertyType != typeof(string) && !Number(c.Value, p.PropertyType))
                    yield return $"Wert '{c.Value}' von '{c.Name.LocalName}' ist keine gültige Zahl";
            }
            if (Required.TryGetValue(Key(t), out string[] r))
                foreach (string n in r)
                    if (n.StartsWith("@") ? o.X.Attribute(n.Substring(1)) == null : o.X.Element(n) == null)
                        yield return $"Pflichtangabe '{n.TrimStart('@')}' fehlt in '{o.gName()}'";
        }

        static bool Number(string s, Type t) => t == typeof(double)
            ? double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out _)
            : long.TryParse(s, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out long v) && v >= (t == typeof(uint) ? 0 : int.MinValue);
    }
}
