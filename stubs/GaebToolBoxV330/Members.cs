// Stand-in for the outside library GaebToolBoxV330 (the README names it): the GX_ classes and their element members.
namespace GaebToolBoxV330
{
    public partial class GX_GAEB : G_Object
    {
        public GX_AddText create_AddText() => N<GX_AddText>("AddText");
        public GX_Award Award() => C<GX_Award>("Award");
        public GX_Award create_Award() => N<GX_Award>("Award");
        public GX_GAEBInfo create_GAEBInfo() => N<GX_GAEBInfo>("GAEBInfo");
        public GX_Invoice create_Invoice() => N<GX_Invoice>("Invoice");
        public GX_PrjInfo create_PrjInfo() => N<GX_PrjInfo>("PrjInfo");
        public GX_QtyDetermination create_QtyDeterm() => N<GX_QtyDetermination>("QtyDeterm");
    }
    public partial class GX_AddText : G_Object
    {
        public GX_FText create_DetailAddText() => N<GX_FText>("DetailAddText");
    }
    public partial class GX_Address : G_Object
    {
        public string City { get => V<string>("City"); set => V("City", value); }
        public bool City_isEmpty() => E("City");
        public string Contact { get => V<string>("Contact"); set => V("Contact", value); }
        public bool Contact_isEmpty() => E("Contact");
        public string Country { get => V<string>("Country"); set => V("Country", value); }
        public bool Country_isEmpty() => E("Country");
        public string Email { get => V<string>("Email"); set => V("Email", value); }
        public bool Email_isEmpty() => E("Email");
        public string Fax { get => V<string>("Fax"); set => V("Fax", value); }
        public bool Fax_isEmpty() => E("Fax");
        public string ILN { get => V<string>("ILN"); set => V("ILN", value); }
        public bool ILN_isEmpty() => E("ILN");
        public string Name1 { get => V<string>("Name1"); set => V("Name1", value); }
        public bool Name1_isEmpty() => E("Name1");
        public string Name2 { get => V<string>("Name2"); set => V("Name2", value); }
        public bool Name2_isEmpty() => E("Name2");
        public string Name3 { get => V<string>("Name3"); set => V("Name3", value); }
        public bool Name3_isEmpty() => E("Name3");
        public string Name4 { get => V<string>("Name4"); set => V("Name4", value); }
        public bool Name4_isEmpty() => E("Name4");
        public string PCode { get => V<string>("PCode"); set => V("PCode", value); }
        public bool PCode_isEmpty() => E("PCode");
        public string Phone { get => V<string>("Phone"); set => V("Phone", value); }
        public bool Phone_isEmpty() => E("Phone");
        public string Street { get => V<string>("Street"); set => V("Street", value); }
        public bool Street_isEmpty() => E("Street");
        public string VATID { get => V<string>("VATID"); set => V("VATID", value); }
        public bool VATID_isEmpty() => E("VATID");
    }
    public partial class GX_Award : G_Object
    {
        public GX_AddText create_AddText() => N<GX_AddText>("AddText");
        public GX_AwardInfo create_AwardInfo() => N<GX_AwardInfo>("AwardInfo");
        public GX_BoQ BoQ() => C<GX_BoQ>("BoQ");
        public GX_BoQ create_BoQ() => N<GX_BoQ>("BoQ");
        public GX_CTR create_CTR() => N<GX_CTR>("CTR");
        public string DP { get => V<string>("DP"); set => V("DP", value); }
        public GX_OWN create_OWN() => N<GX_OWN>("OWN");
    }
    public partial class GX_AwardInfo : G_Object
    {
        public string BidDate { get => V<string>("BidDate"); set => V("BidDate", value); }
        public bool BidDate_isEmpty() => E("BidDate");
        public string Cur { get => V<string>("Cur"); set => V("Cur", value); }
        public string CurLbl { get => V<string>("CurLbl"); set => V("CurLbl", value); }
        public string EvalEnd { get => V<string>("EvalEnd"); set => V("EvalEnd", value); }
        public bool EvalEnd_isEmpty() => E("EvalEnd");
    }
    public partial class GX_Bank : G_Object
    {
        public string AcctNo { get => V<string>("AcctNo"); set => V("AcctNo", value); }
        public bool AcctNo_isEmpty() => E("AcctNo");
        public string BIC { get => V<string>("BIC"); set => V("BIC", value); }
        public bool BIC_isEmpty() => E("BIC");
        public string BRNo { get => V<string>("BRNo"); set => V("BRNo", value); }
        public bool BRNo_isEmpty() => E("BRNo");
        public string IBAN { get => V<string>("IBAN"); set => V("IBAN", value); }
        public bool IBAN_isEmpty() => E("IBAN");
        public string LblBank { get => V<string>("LblBank"); set => V("LblBank", value); }
        public bool LblBank_isEmpty() => E("LblBank");
    }
    public partial class GX_BoQ : G_Object
    {
        public string att_ID { get => A("ID"); set => A("ID", value); }
        public GX_BoQBody BoQBody() => C<GX_BoQBody>("BoQBody");
        public GX_BoQBody create_BoQBody() => N<GX_BoQBody>("BoQBody");
        public GX_BoQInfo BoQInfo() => C<GX_BoQInfo>("BoQInfo");
        public GX_BoQInfo create_BoQInfo() => N<GX_BoQInfo>("BoQInfo");
    }
    public partial class GX_BoQBkdn : G_Object
    {
        public string Alignment { get => V<string>("Alignment"); set => V("Alignment", value); }
        public bool Alignment_isEmpty() => E("Alignment");
        public string LblBoQBkdn { get => V<string>("LblBoQBkdn"); set => V("LblBoQBkdn", value); }
        public bool LblBoQBkdn_isEmpty() => E("LblBoQBkdn");
        public uint Length { get => V<uint>("Length"); set => V("Length", value); }
        public bool Length_isEmpty() => E("Length");
        public string Num { get => V<string>("Num"); set => V("Num", value); }
        public bool Num_isEmpty() => E("Num");
        public string Type { get => V<string>("Type"); set => V("Type", value); }
        public bool Type_isEmpty() => E("Type");
    }
    public partial class GX_BoQBody : G_Object
    {
        public GX_BoQCtgy BoQCtgy() => C<GX_BoQCtgy>("BoQCtgy");
        public GX_BoQCtgy create_BoQCtgy() => N<GX_BoQCtgy>("BoQCtgy");
        public GX_Itemlist Itemlist() => C<GX_Itemlist>("Itemlist");
        public GX_Itemlist create_Itemlist() => N<GX_Itemlist>("Itemlist");
        public GX_PerfDescr PerfDescr() => C<GX_PerfDescr>("PerfDescr");
        public GX_Remark Remark() => C<GX_Remark>("Remark");
        public GX_Remark create_Remark() => N<GX_Remark>("Remark");
    }
    public partial class GX_BoQBodyQD : G_Object
    {
        public GX_BoQCtgyQD BoQCtgy() => C<GX_BoQCtgyQD>("BoQCtgy");
        public GX_BoQCtgyQD create_BoQCtgy() => N<GX_BoQCtgyQD>("BoQCtgy");
        public GX_ItemlistQD Itemlist() => C<GX_ItemlistQD>("Itemlist");
        public GX_ItemlistQD create_Itemlist() => N<GX_ItemlistQD>("Itemlist");
    }
    public partial class GX_BoQCtgy : G_Object
    {
        public string Accepted { get => V<string>("Accepted"); set => V("Accepted", value); }
        public bool Accepted_isEmpty() => E("Accepted");
        public uint ALNBGroupNo { get => V<uint>("ALNBGroupNo"); set => V("ALNBGroupNo", value); }
        public bool ALNBGroupNo_isEmpty() => E("ALNBGroupNo");
        public uint ALNBSerNo { get => V<uint>("ALNBSerNo"); set => V("ALNBSerNo", value); }
        public bool ALNBSerNo_isEmpty() => E("ALNBSerNo");
        public string att_ID { get => A("ID"); set => A("ID", value); }
        public string att_RNoPart { get => A("RNoPart"); set => A("RNoPart", value); }
        public GX_BoQBody BoQBody() => C<GX_BoQBody>("BoQBody");
        public GX_BoQBody create_BoQBody() => N<GX_BoQBody>("BoQBody");
        public GX_CPVCode CPVCode() => C<GX_CPVCode>("CPVCode");
        public GX_MLText LblTx() => C<GX_MLText>("LblTx");
        public GX_MLText create_LblTx() => N<GX_MLText>("LblTx");
        public GX_Totals Totals() => C<GX_Totals>("Totals");
        public GX_Totals create_Totals() => N<GX_Totals>("Totals");
    }
    public partial class GX_BoQCtgyQD : GX_ItemlistQD
    {
        public string att_ID { get => A("ID"); set => A("ID", value); }
        public string att_RNoPart { get => A("RNoPart"); set => A("RNoPart", value); }
        public GX_BoQBodyQD BoQBody() => C<GX_BoQBodyQD>("BoQBody");
        public GX_BoQBodyQD create_BoQBody() => N<GX_BoQBodyQD>("BoQBody");
    }
    public partial class GX_BoQInfo : G_Object
    {
        public GX_BoQBkdn create_BoQBkdn() => N<GX_BoQBkdn>("BoQBkdn");
        public GX_CPVCode CPVCode() => C<GX_CPVCode>("CPVCode");
        public GX_Ctlg Ctlg() => C<GX_Ctlg>("Ctlg");
        public GX_Ctlg create_Ctlg() => N<GX_Ctlg>("Ctlg");
        public string Date { get => V<string>("Date"); set => V("Date", value); }
        public bool Date_isEmpty() => E("Date");
        public string LblBoQ { get => V<string>("LblBoQ"); set => V("LblBoQ", value); }
        public bool LblBoQ_isEmpty() => E("LblBoQ");
        public string LblTime { get => V<string>("LblTime"); set => V("LblTime", value); }
        public bool LblTime_isEmpty() => E("LblTime");
        public GX_LblUpComp LblUPComp1() => C<GX_LblUpComp>("LblUPComp1");
        public GX_LblUpComp create_LblUPComp1() => N<GX_LblUpComp>("LblUPComp1");
        public GX_LblUpComp LblUPComp2() => C<GX_LblUpComp>("LblUPComp2");
        public GX_LblUpComp create_LblUPComp2() => N<GX_LblUpComp>("LblUPComp2");
        public GX_LblUpComp LblUPComp3() => C<GX_LblUpComp>("LblUPComp3");
        public GX_LblUpComp create_LblUPComp3() => N<GX_LblUpComp>("LblUPComp3");
        public GX_LblUpComp LblUPComp4() => C<GX_LblUpComp>("LblUPComp4");
        public GX_LblUpComp create_LblUPComp4() => N<GX_LblUpComp>("LblUPComp4");
        public GX_LblUpComp LblUPComp5() => C<GX_LblUpComp>("LblUPComp5");
        public GX_LblUpComp create_LblUPComp5() => N<GX_LblUpComp>("LblUPComp5");
        public GX_LblUpComp LblUPComp6() => C<GX_LblUpComp>("LblUPComp6");
        public GX_LblUpComp create_LblUPComp6() => N<GX_LblUpComp>("LblUPComp6");
        public string Name { get => V<string>("Name"); set => V("Name", value); }
        public bool Name_isEmpty() => E("Name");
        public string NoUPComps { get => V<string>("NoUPComps"); set => V("NoUPComps", value); }
        public bool NoUPComps_isEmpty() => E("NoUPComps");
        public string OutlCompl { get => V<string>("OutlCompl"); set => V("OutlCompl", value); }
        public bool OutlCompl_isEmpty() => E("OutlCompl");
        public GX_QtyDetermInfo QtyDetermInfo() => C<GX_QtyDetermInfo>("QtyDetermInfo");
        public GX_Totals Totals() => C<GX_Totals>("Totals");
        public GX_Totals create_Totals() => N<GX_Totals>("Totals");
    }
    public partial class GX_BoQQD : G_Object
    {
        public string att_ID { get => A("ID"); set => A("ID", value); }
        public GX_BoQBkdn create_BoQBkdn() => N<GX_BoQBkdn>("BoQBkdn");
        public GX_BoQBodyQD create_BoQBody() => N<GX_BoQBodyQD>("BoQBody");
    }
    public partial class GX_BoQText : G_Object
    {
        
    }
    public partial class GX_CTR : G_Object
    {
        public GX_Address create_Address() => N<GX_Address>("Address");
    }
    public partial class GX_CashDiscDays : G_Object
    {
        public string att_Days { get => A("Days"); set => A("Days", value); }
        public string att_TypeOfDays { get => A("TypeOfDays"); set => A("TypeOfDays", value); }
    }
    public partial class GX_CashDiscount : G_Object
    {
        public string CashDiscDate { get => V<string>("CashDiscDate"); set => V("CashDiscDate", value); }
        public bool CashDiscDate_isEmpty() => E("CashDiscDate");
        public GX_CashDiscDays CashDiscDays() => C<GX_CashDiscDays>("CashDiscDays");
        public double DiscountPcnt { get => V<double>("DiscountPcnt"); set => V("DiscountPcnt", value); }
        public bool DiscountPcnt_isEmpty() => E("DiscountPcnt");
    }
    public partial class GX_CompleteText : G_Object
    {
        public GX_BoQText DetailTxt() => C<GX_BoQText>("DetailTxt");
        public GX_OutlineText OutlineText() => C<GX_OutlineText>("OutlineText");
    }
    public partial class GX_Ctlg : G_Object
    {
        public string CtlgID { get => V<string>("CtlgID"); set => V("CtlgID", value); }
        public string CtlgName { get => V<string>("CtlgName"); set => V("CtlgName", value); }
        public string CtlgType { get => V<string>("CtlgType"); set => V("CtlgType", value); }
    }
    public partial class GX_CtlgAssign : G_Object
    {
        public string CtlgCode { get => V<string>("CtlgCode"); set => V("CtlgCode", value); }
        public string CtlgID { get => V<string>("CtlgID"); set => V("CtlgID", value); }
        public bool CtlgID_isEmpty() => E("CtlgID");
    }
    public partial class GX_Description : G_Object
    {
        public GX_CompleteText CompleteText() => C<GX_CompleteText>("CompleteText");
        public GX_OutlineText OutlineText() => C<GX_OutlineText>("OutlineText");
        public GX_STLBBau create_STLBBau() => N<GX_STLBBau>("STLBBau");
    }
    public partial class GX_FText : G_Object
    {
        
    }
    public partial class GX_FTextTC : G_Object
    {
        
    }
    public partial class GX_GAEBInfo : G_Object
    {
        public string Certific { get => V<string>("Certific"); set => V("Certific", value); }
        public bool Certific_isEmpty() => E("Certific");
        public string Date { get => V<string>("Date"); set => V("Date", value); }
        public bool Date_isEmpty() => E("Date");
        public string ProgName { get => V<string>("ProgName"); set => V("ProgName", value); }
        public bool ProgName_isEmpty() => E("ProgName");
        public string ProgSystem { get => V<string>("ProgSystem"); set => V("ProgSystem", value); }
        public bool ProgSystem_isEmpty() => E("ProgSystem");
        public string Time { get => V<string>("Time"); set => V("Time", value); }
        public bool Time_isEmpty() => E("Time");
        public string VersDate { get => V<string>("VersDate"); set => V("VersDate", value); }
        public bool VersDate_isEmpty() => E("VersDate");
        public string Version { get => V<string>("Version"); set => V("Version", value); }
        public bool Version_isEmpty() => E("Version");
    }
    public partial class GX_Invoice : G_Object
    {
        public string BookingNo { get => V<string>("BookingNo"); set => V("BookingNo", value); }
        public bool BookingNo_isEmpty() => E("BookingNo");
        public GX_BoQ BoQ() => C<GX_BoQ>("BoQ");
        public GX_BoQ create_BoQ() => N<GX_BoQ>("BoQ");
        public string BudgetDept { get => V<string>("BudgetDept"); set => V("BudgetDept", value); }
        public bool BudgetDept_isEmpty() => E("BudgetDept");
        public GX_CnstSite CnstSite() => C<GX_CnstSite>("CnstSite");
        public GX_CTR CTR() => C<GX_CTR>("CTR");
        public string DP { get => V<string>("DP"); set => V("DP", value); }
        public bool DP_isEmpty() => E("DP");
        public GX_InvoiceCreator InvoiceCreator() => C<GX_InvoiceCreator>("InvoiceCreator");
        public GX_InvoiceCreator create_InvoiceCreator() => N<GX_InvoiceCreator>("InvoiceCreator");
        public GX_InvoiceHeader InvoiceHeader() => C<GX_InvoiceHeader>("InvoiceHeader");
        public GX_InvoiceHeader create_InvoiceHeader() => N<GX_InvoiceHeader>("InvoiceHeader");
        public GX_InvoiceRecipient InvoiceRecipient() => C<GX_InvoiceRecipient>("InvoiceRecipient");
        public GX_InvoiceRecipient create_InvoiceRecipient() => N<GX_InvoiceRecipient>("InvoiceRecipient");
        public GX_InvoiceShare create_InvoiceShare() => N<GX_InvoiceShare>("InvoiceShare");
        public GX_NotifSite NotifSite() => C<GX_NotifSite>("NotifSite");
        public GX_OWN OWN() => C<GX_OWN>("OWN");
        public GX_PaymentMade create_PaymentMade() => N<GX_PaymentMade>("PaymentMade");
        public string QuantityDeterminationRemark { get => V<string>("QuantityDeterminationRemark"); set => V("QuantityDeterminationRemark", value); }
        public bool QuantityDeterminationRemark_isEmpty() => E("QuantityDeterminationRemark");
        public GX_CashDiscount create_Terms() => N<GX_CashDiscount>("Terms");
        public double TotalGross { get => V<double>("TotalGross"); set => V("TotalGross", value); }
        public bool TotalGross_isEmpty() => E("TotalGross");
    }
    public partial class GX_InvoiceCreator : G_Object
    {
        public GX_Address Address() => C<GX_Address>("Address");
        public GX_Address create_Address() => N<GX_Address>("Address");
        public string TaxNo { get => V<string>("TaxNo"); set => V("TaxNo", value); }
        public bool TaxNo_isEmpty() => E("TaxNo");
    }
    public partial class GX_InvoiceHeader : G_Object
    {
        public string CreditNote { get => V<string>("CreditNote"); set => V("CreditNote", value); }
        public bool CreditNote_isEmpty() => E("CreditNote");
        public string InvoiceDate { get => V<string>("InvoiceDate"); set => V("InvoiceDate", value); }
        public bool InvoiceDate_isEmpty() => E("InvoiceDate");
        public string InvoiceNo { get => V<string>("InvoiceNo"); set => V("InvoiceNo", value); }
        public bool InvoiceNo_isEmpty() => E("InvoiceNo");
        public string InvoiceType { get => V<string>("InvoiceType"); set => V("InvoiceType", value); }
        public bool InvoiceType_isEmpty() => E("InvoiceType");
        public int SequentialNo { get => V<int>("SequentialNo"); set => V("SequentialNo", value); }
        public bool SequentialNo_isEmpty() => E("SequentialNo");
        public string ServiceProvisionEndDate { get => V<string>("ServiceProvisionEndDate"); set => V("ServiceProvisionEndDate", value); }
        public bool ServiceProvisionEndDate_isEmpty() => E("ServiceProvisionEndDate");
        public string ServiceProvisionStartDate { get => V<string>("ServiceProvisionStartDate"); set => V("ServiceProvisionStartDate", value); }
        public bool ServiceProvisionStartDate_isEmpty() => E("ServiceProvisionStartDate");
        public string SettlementType { get => V<string>("SettlementType"); set => V("SettlementType", value); }
        public bool SettlementType_isEmpty() => E("SettlementType");
    }
    public partial class GX_InvoiceRecipient : G_Object
    {
        public GX_Address Address() => C<GX_Address>("Address");
        public GX_Address create_Address() => N<GX_Address>("Address");
        public string TaxNo { get => V<string>("TaxNo"); set => V("TaxNo", value); }
        public bool TaxNo_isEmpty() => E("TaxNo");
    }
    public partial class GX_InvoiceShare : G_Object
    {
        public string CounterClaim { get => V<string>("CounterClaim"); set => V("CounterClaim", value); }
        public bool CounterClaim_isEmpty() => E("CounterClaim");
        public string Description { get => V<string>("Description"); set => V("Description", value); }
        public bool Description_isEmpty() => E("Description");
        public string InvoiceShareType { get => V<string>("InvoiceShareType"); set => V("InvoiceShareType", value); }
        public bool InvoiceShareType_isEmpty() => E("InvoiceShareType");
        public double Percent { get => V<double>("Percent"); set => V("Percent", value); }
        public bool Percent_isEmpty() => E("Percent");
        public double Total { get => V<double>("Total"); set => V("Total", value); }
        public bool Total_isEmpty() => E("Total");
    }
    public partial class GX_Item : G_Object
    {
        public string Accepted { get => V<string>("Accepted"); set => V("Accepted", value); }
        public bool Accepted_isEmpty() => E("Accepted");
        public uint ALNGroupNo { get => V<uint>("ALNGroupNo"); set => V("ALNGroupNo", value); }
        public bool ALNGroupNo_isEmpty() => E("ALNGroupNo");
        public uint ALNSerNo { get => V<uint>("ALNSerNo"); set => V("ALNSerNo", value); }
        public bool ALNSerNo_isEmpty() => E("ALNSerNo");
        public string att_ID { get => A("ID"); set => A("ID", value); }
        public string att_RNoIndex { get => A("RNoIndex"); set => A("RNoIndex", value); }
        public string att_RNoPart { get => A("RNoPart"); set => A("RNoPart", value); }
        public double BillQty { get => V<double>("BillQty"); set => V("BillQty", value); }
        public bool BillQty_isEmpty() => E("BillQty");
        public uint CONo { get => V<uint>("CONo"); set => V("CONo", value); }
        public bool CONo_isEmpty() => E("CONo");
        public string COStatus { get => V<string>("COStatus"); set => V("COStatus", value); }
        public bool COStatus_isEmpty() => E("COStatus");
        public GX_Description Description() => C<GX_Description>("Description");
        public GX_Description create_Description() => N<GX_Description>("Description");
        public double DiscountPcnt { get => V<double>("DiscountPcnt"); set => V("DiscountPcnt", value); }
        public bool DiscountPcnt_isEmpty() => E("DiscountPcnt");
        public string HourIt { get => V<string>("HourIt"); set => V("HourIt", value); }
        public bool HourIt_isEmpty() => E("HourIt");
        public double IT { get => V<double>("IT"); set => V("IT", value); }
        public bool IT_isEmpty() => E("IT");
        public string KeyIt { get => V<string>("KeyIt"); set => V("KeyIt", value); }
        public bool KeyIt_isEmpty() => E("KeyIt");
        public string LumpSumItem { get => V<string>("LumpSumItem"); set => V("LumpSumItem", value); }
        public bool LumpSumItem_isEmpty() => E("LumpSumItem");
        public string MarkupIt { get => V<string>("MarkupIt"); set => V("MarkupIt", value); }
        public bool MarkupIt_isEmpty() => E("MarkupIt");
        public string PriceInfo { get => V<string>("PriceInfo"); set => V("PriceInfo", value); }
        public bool PriceInfo_isEmpty() => E("PriceInfo");
        public string Provis { get => V<string>("Provis"); set => V("Provis", value); }
        public bool Provis_isEmpty() => E("Provis");
        public string ProvisAccpt { get => V<string>("ProvisAccpt"); set => V("ProvisAccpt", value); }
        public bool ProvisAccpt_isEmpty() => E("ProvisAccpt");
        public double Qty { get => V<double>("Qty"); set => V("Qty", value); }
        public GX_QtySplit create_QtySplit() => N<GX_QtySplit>("QtySplit");
        public string QU { get => V<string>("QU"); set => V("QU", value); }
        public bool QU_isEmpty() => E("QU");
        public GX_RefItem RefBaseItem() => C<GX_RefItem>("RefBaseItem");
        public string RefDescr { get => V<string>("RefDescr"); set => V("RefDescr", value); }
        public bool RefDescr_isEmpty() => E("RefDescr");
        public GX_RefItem RefPerfNo() => C<GX_RefItem>("RefPerfNo");
        public GX_SubDescr create_SubDescr() => N<GX_SubDescr>("SubDescr");
        public string SumDescr { get => V<string>("SumDescr"); set => V("SumDescr", value); }
        public bool SumDescr_isEmpty() => E("SumDescr");
        public double TimeQu { get => V<double>("TimeQu"); set => V("TimeQu", value); }
        public bool TimeQu_isEmpty() => E("TimeQu");
        public double UP { get => V<double>("UP"); set => V("UP", value); }
        public bool UP_isEmpty() => E("UP");
        public double UPAvg { get => V<double>("UPAvg"); set => V("UPAvg", value); }
        public bool UPAvg_isEmpty() => E("UPAvg");
        public string UPBkdn { get => V<string>("UPBkdn"); set => V("UPBkdn", value); }
        public bool UPBkdn_isEmpty() => E("UPBkdn");
        public double UPComp1 { get => V<double>("UPComp1"); set => V("UPComp1", value); }
        public bool UPComp1_isEmpty() => E("UPComp1");
        public double UPComp2 { get => V<double>("UPComp2"); set => V("UPComp2", value); }
        public bool UPComp2_isEmpty() => E("UPComp2");
        public double UPComp3 { get => V<double>("UPComp3"); set => V("UPComp3", value); }
        public bool UPComp3_isEmpty() => E("UPComp3");
        public double UPComp4 { get => V<double>("UPComp4"); set => V("UPComp4", value); }
        public bool UPComp4_isEmpty() => E("UPComp4");
        public double UPComp5 { get => V<double>("UPComp5"); set => V("UPComp5", value); }
        public bool UPComp5_isEmpty() => E("UPComp5");
        public double UPComp6 { get => V<double>("UPComp6"); set => V("UPComp6", value); }
        public bool UPComp6_isEmpty() => E("UPComp6");
        public double UPFrom { get => V<double>("UPFrom"); set => V("UPFrom", value); }
        public bool UPFrom_isEmpty() => E("UPFrom");
        public double UPTo { get => V<double>("UPTo"); set => V("UPTo", value); }
        public bool UPTo_isEmpty() => E("UPTo");
        public double UseDur { get => V<double>("UseDur"); set => V("UseDur", value); }
        public bool UseDur_isEmpty() => E("UseDur");
        public double VAT { get => V<double>("VAT"); set => V("VAT", value); }
        public bool VAT_isEmpty() => E("VAT");
    }
    public partial class GX_ItemQD : G_Object
    {
        public string att_ID { get => A("ID"); set => A("ID", value); }
        public string att_RNoIndex { get => A("RNoIndex"); set => A("RNoIndex", value); }
        public string att_RNoPart { get => A("RNoPart"); set => A("RNoPart", value); }
        public GX_QtyDeterm QtyDeterm() => C<GX_QtyDeterm>("QtyDeterm");
        public GX_QtyDeterm create_QtyDeterm() => N<GX_QtyDeterm>("QtyDeterm");
    }
    public partial class GX_Itemlist : G_Object
    {
        public GX_Item Item() => C<GX_Item>("Item");
        public GX_Item create_Item() => N<GX_Item>("Item");
    }
    public partial class GX_ItemlistQD : G_Object
    {
        public GX_ItemQD create_Item() => N<GX_ItemQD>("Item");
    }
    public partial class GX_LblUpComp : G_Object
    {
        public string att_Type { get => A("Type"); set => A("Type", value); }
    }
    public partial class GX_MLText : G_Object
    {
        
    }
    public partial class GX_OWN : G_Object
    {
        public GX_Address create_Address() => N<GX_Address>("Address");
    }
    public partial class GX_OutlTxt : G_Object
    {
        public GX_MLText TextOutlTxt() => C<GX_MLText>("TextOutlTxt");
    }
    public partial class GX_OutlineText : G_Object
    {
        public GX_OutlTxt OutlTxt() => C<GX_OutlTxt>("OutlTxt");
    }
    public partial class GX_PaymentMade : G_Object
    {
        public double DiscountAmt { get => V<double>("DiscountAmt"); set => V("DiscountAmt", value); }
        public bool DiscountAmt_isEmpty() => E("DiscountAmt");
        public double DiscountVATAmt { get => V<double>("DiscountVATAmt"); set => V("DiscountVATAmt", value); }
        public bool DiscountVATAmt_isEmpty() => E("DiscountVATAmt");
        public string InvoiceNo { get => V<string>("InvoiceNo"); set => V("InvoiceNo", value); }
        public bool InvoiceNo_isEmpty() => E("InvoiceNo");
        public string InvoiceType { get => V<string>("InvoiceType"); set => V("InvoiceType", value); }
        public bool InvoiceType_isEmpty() => E("InvoiceType");
        public string PaymentDate { get => V<string>("PaymentDate"); set => V("PaymentDate", value); }
        public bool PaymentDate_isEmpty() => E("PaymentDate");
        public string PaymentNo { get => V<string>("PaymentNo"); set => V("PaymentNo", value); }
        public bool PaymentNo_isEmpty() => E("PaymentNo");
        public string PaymentNote { get => V<string>("PaymentNote"); set => V("PaymentNote", value); }
        public bool PaymentNote_isEmpty() => E("PaymentNote");
        public double Total { get => V<double>("Total"); set => V("Total", value); }
        public bool Total_isEmpty() => E("Total");
        public double TotalVAT { get => V<double>("TotalVAT"); set => V("TotalVAT", value); }
        public bool TotalVAT_isEmpty() => E("TotalVAT");
    }
    public partial class GX_PerfDescr : G_Object
    {
        public string att_ID { get => A("ID"); set => A("ID", value); }
        public uint CONo { get => V<uint>("CONo"); set => V("CONo", value); }
        public bool CONo_isEmpty() => E("CONo");
        public GX_Description Description() => C<GX_Description>("Description");
        public string PerfLbl { get => V<string>("PerfLbl"); set => V("PerfLbl", value); }
        public bool PerfLbl_isEmpty() => E("PerfLbl");
        public uint PerfNo { get => V<uint>("PerfNo"); set => V("PerfNo", value); }
        public bool PerfNo_isEmpty() => E("PerfNo");
    }
    public partial class GX_PrjInfo : G_Object
    {
        public string Cur { get => V<string>("Cur"); set => V("Cur", value); }
        public bool Cur_isEmpty() => E("Cur");
        public string CurLbl { get => V<string>("CurLbl"); set => V("CurLbl", value); }
        public bool CurLbl_isEmpty() => E("CurLbl");
        public string LblPrj { get => V<string>("LblPrj"); set => V("LblPrj", value); }
        public bool LblPrj_isEmpty() => E("LblPrj");
        public string NamePrj { get => V<string>("NamePrj"); set => V("NamePrj", value); }
        public bool NamePrj_isEmpty() => E("NamePrj");
        public string PrjID { get => V<string>("PrjID"); set => V("PrjID", value); }
        public bool PrjID_isEmpty() => E("PrjID");
    }
    public partial class GX_QDetermItem : G_Object
    {
        public GX_QTakeoff QTakeoff() => C<GX_QTakeoff>("QTakeoff");
        public GX_QTakeoff create_QTakeoff() => N<GX_QTakeoff>("QTakeoff");
    }
    public partial class GX_QTakeoff : G_Object
    {
        public string att_Row { get => A("Row"); set => A("Row", value); }
    }
    public partial class GX_QtyDeterm : G_Object
    {
        public GX_QDetermItem create_QDetermItem() => N<GX_QDetermItem>("QDetermItem");
    }
    public partial class GX_QtyDetermInfo : G_Object
    {
        public GX_Address Creator() => C<GX_Address>("Creator");
        public GX_Address create_Creator() => N<GX_Address>("Creator");
        public string MethodDescription { get => V<string>("MethodDescription"); set => V("MethodDescription", value); }
        public bool MethodDescription_isEmpty() => E("MethodDescription");
        public string OrdDescr { get => V<string>("OrdDescr"); set => V("OrdDescr", value); }
        public bool OrdDescr_isEmpty() => E("OrdDescr");
        public GX_Address Profiler() => C<GX_Address>("Profiler");
        public GX_Address create_Profiler() => N<GX_Address>("Profiler");
        public string ProjDescr { get => V<string>("ProjDescr"); set => V("ProjDescr", value); }
        public bool ProjDescr_isEmpty() => E("ProjDescr");
    }
    public partial class GX_QtyDetermination : GX_QtyDeterm
    {
        public GX_BoQQD BoQ() => C<GX_BoQQD>("BoQ");
        public GX_BoQQD create_BoQ() => N<GX_BoQQD>("BoQ");
        public string DP { get => V<string>("DP"); set => V("DP", value); }
        public bool DP_isEmpty() => E("DP");
        public GX_OWN OWN() => C<GX_OWN>("OWN");
        public GX_QtyDetermInfo QtyDetermInfo() => C<GX_QtyDetermInfo>("QtyDetermInfo");
        public GX_QtyDetermInfo create_QtyDetermInfo() => N<GX_QtyDetermInfo>("QtyDetermInfo");
    }
    public partial class GX_QtySplit : G_Object
    {
        public GX_CtlgAssign create_CtlgAssign() => N<GX_CtlgAssign>("CtlgAssign");
        public double Qty { get => V<double>("Qty"); set => V("Qty", value); }
        public bool Qty_isEmpty() => E("Qty");
        public double QtyPcnt { get => V<double>("QtyPcnt"); set => V("QtyPcnt", value); }
        public bool QtyPcnt_isEmpty() => E("QtyPcnt");
    }
    public partial class GX_RefItem : G_Object
    {
        public string att_IDRef { get => A("IDRef"); set => A("IDRef", value); }
    }
    public partial class GX_Remark : G_Object
    {
        public string att_ID { get => A("ID"); set => A("ID", value); }
        public uint CONo { get => V<uint>("CONo"); set => V("CONo", value); }
        public bool CONo_isEmpty() => E("CONo");
        public GX_Description Description() => C<GX_Description>("Description");
        public GX_Description create_Description() => N<GX_Description>("Description");
    }
    public partial class GX_STLBBau : G_Object
    {
        public GX_STLBBauCtlg STLBBauCtlg() => C<GX_STLBBauCtlg>("STLBBauCtlg");
        public GX_STLBBauCtlg create_STLBBauCtlg() => N<GX_STLBBauCtlg>("STLBBauCtlg");
        public GX_STLBBauID create_STLBBauID() => N<GX_STLBBauID>("STLBBauID");
    }
    public partial class GX_STLBBauCtlg : G_Object
    {
        public string CostGrp { get => V<string>("CostGrp"); set => V("CostGrp", value); }
        public bool CostGrp_isEmpty() => E("CostGrp");
        public string CtlgName { get => V<string>("CtlgName"); set => V("CtlgName", value); }
        public bool CtlgName_isEmpty() => E("CtlgName");
        public int Group { get => V<int>("Group"); set => V("Group", value); }
        public bool Group_isEmpty() => E("Group");
        public string VersDate { get => V<string>("VersDate"); set => V("VersDate", value); }
        public bool VersDate_isEmpty() => E("VersDate");
        public string WCtg { get => V<string>("WCtg"); set => V("WCtg", value); }
        public bool WCtg_isEmpty() => E("WCtg");
    }
    public partial class GX_STLBBauID : G_Object
    {
        public int ArtChIdx { get => V<int>("ArtChIdx"); set => V("ArtChIdx", value); }
        public bool ArtChIdx_isEmpty() => E("ArtChIdx");
        public int ArtChrIdent { get => V<int>("ArtChrIdent"); set => V("ArtChrIdent", value); }
        public bool ArtChrIdent_isEmpty() => E("ArtChrIdent");
        public int ChVIdent { get => V<int>("ChVIdent"); set => V("ChVIdent", value); }
        public bool ChVIdent_isEmpty() => E("ChVIdent");
        public string OutlTextPart { get => V<string>("OutlTextPart"); set => V("OutlTextPart", value); }
        public bool OutlTextPart_isEmpty() => E("OutlTextPart");
    }
    public partial class GX_SubDescr : G_Object
    {
        public GX_Description Description() => C<GX_Description>("Description");
        public GX_Description create_Description() => N<GX_Description>("Description");
        public double Qty { get => V<double>("Qty"); set => V("Qty", value); }
        public string QU { get => V<string>("QU"); set => V("QU", value); }
        public uint SubDNo { get => V<uint>("SubDNo"); set => V("SubDNo", value); }
        public bool SubDNo_isEmpty() => E("SubDNo");
        public double UP { get => V<double>("UP"); set => V("UP", value); }
        public bool UP_isEmpty() => E("UP");
    }
    public partial class GX_TextComplement : G_Object
    {
        public string att_Kind { get => A("Kind"); set => A("Kind", value); }
        public string att_MarkLbl { get => A("MarkLbl"); set => A("MarkLbl", value); }
        public GX_MLText ComplBody() => C<GX_MLText>("ComplBody");
        public GX_MLText ComplCaption() => C<GX_MLText>("ComplCaption");
        public GX_MLText ComplTail() => C<GX_MLText>("ComplTail");
    }
    public partial class GX_Totals : G_Object
    {
        public double DiscountAmt { get => V<double>("DiscountAmt"); set => V("DiscountAmt", value); }
        public bool DiscountAmt_isEmpty() => E("DiscountAmt");
        public double DiscountPcnt { get => V<double>("DiscountPcnt"); set => V("DiscountPcnt", value); }
        public bool DiscountPcnt_isEmpty() => E("DiscountPcnt");
        public double TotAfterDisc { get => V<double>("TotAfterDisc"); set => V("TotAfterDisc", value); }
        public bool TotAfterDisc_isEmpty() => E("TotAfterDisc");
        public double Total { get => V<double>("Total"); set => V("Total", value); }
        public bool Total_isEmpty() => E("Total");
        public double TotalGross { get => V<double>("TotalGross"); set => V("TotalGross", value); }
        public bool TotalGross_isEmpty() => E("TotalGross");
        public double TotalLSUM { get => V<double>("TotalLSUM"); set => V("TotalLSUM", value); }
        public bool TotalLSUM_isEmpty() => E("TotalLSUM");
        public double TotalNet { get => V<double>("TotalNet"); set => V("TotalNet", value); }
        public bool TotalNet_isEmpty() => E("TotalNet");
        public GX_TotalNetUpComp TotalNetUpComp() => C<GX_TotalNetUpComp>("TotalNetUpComp");
        public double VAT { get => V<double>("VAT"); set => V("VAT", value); }
        public bool VAT_isEmpty() => E("VAT");
        public double VATAmount { get => V<double>("VATAmount"); set => V("VATAmount", value); }
        public bool VATAmount_isEmpty() => E("VATAmount");
        public GX_VATPart VATPart() => C<GX_VATPart>("VATPart");
    }
    public partial class GX_Article : G_Object { }
    public partial class GX_COInfo : G_Object { }
    public partial class GX_CPVCode : G_Object { }
    public partial class GX_CheckNote : G_Object { }
    public partial class GX_CnstSite : G_Object { }
    public partial class GX_Communication : G_Object { }
    public partial class GX_ComplBodyDec : G_Object { }
    public partial class GX_ComplBodyInt : G_Object { }
    public partial class GX_ContrValCode : G_Object { }
    public partial class GX_DeliveryPlaceInfo : G_Object { }
    public partial class GX_Dimension : G_Object { }
    public partial class GX_ISOCur : G_Object { }
    public partial class GX_Image : G_Object { }
    public partial class GX_InsAs : G_Object { }
    public partial class GX_InvoiceInfo : G_Object { }
    public partial class GX_InvoiceMadeOut : G_Object { }
    public partial class GX_Kind : G_Object { }
    public partial class GX_LotGrp : G_Object { }
    public partial class GX_MaintInfo : G_Object { }
    public partial class GX_MarkupItem : G_Object { }
    public partial class GX_MarkupSubQty : G_Object { }
    public partial class GX_MastAgrInfo : G_Object { }
    public partial class GX_NotifSite : G_Object { }
    public partial class GX_Order : G_Object { }
    public partial class GX_OrderInfo : G_Object { }
    public partial class GX_OrderItem : G_Object { }
    public partial class GX_OrderItemKindOfDate : G_Object { }
    public partial class GX_OrderRefItem : G_Object { }
    public partial class GX_PlannerInfo : G_Object { }
    public partial class GX_PriceModification : G_Object { }
    public partial class GX_PriceModificationType : G_Object { }
    public partial class GX_Product : G_Object { }
    public partial class GX_Quotation : G_Object { }
    public partial class GX_RefBoQ : G_Object { }
    public partial class GX_RefBoQCtgy : G_Object { }
    public partial class GX_RefLotGrp : G_Object { }
    public partial class GX_RefQuotation : G_Object { }
    public partial class GX_Requester : G_Object { }
    public partial class GX_SupplierInfo : G_Object { }
    public partial class GX_TotalNetUpComp : G_Object { }
    public partial class GX_UserValue : G_Object { }
    public partial class GX_VATPart : G_Object { }
    public partial class GX_WgChange : G_Object { }
    public partial class GX_br : G_Object { }
    public partial class GX_div : G_Object { }
    public partial class GX_li : G_Object { }
    public partial class GX_ol : G_Object { }
    public partial class GX_p : G_Object { }
    public partial class GX_pMLText : G_Object { }
    public partial class GX_page : G_Object { }
    public partial class GX_span : G_Object { }
    public partial class GX_table : G_Object { }
    public partial class GX_td : G_Object { }
    public partial class GX_th : G_Object { }
    public partial class GX_tr : G_Object { }
    public partial class GX_ul : G_Object { }
}
