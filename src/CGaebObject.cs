/*
 * Fills GAEB toolbox objects from application data and reads some of them back. InvAdress checks
 * the required address columns of a DataRow and writes their truncated values into an address
 * created under an invoice creator or recipient. Create_GX_Total creates a totals object under BoQ
 * info or a BoQ category and hands it to CTotals.GetData. Both report failure by returning false
 * with a message in Error, and they log exceptions through the log captured at construction.
 * CTotals and its nested holders use nullable values so that only present fields are copied, and
 * CInvoiceHeader reads an invoice header, passing its dates through CTime.Fkt_ToGermanDate.
 */
using System;
using System.Data;
using GaebToolBoxV330;


namespace JalnoNix
{
    class CGaebObject
    {
        /// <summary>
        /// Taken from CGlobal.clLog in the constructor, so it is the log object CGlobal held when
        /// this instance was created.
        /// </summary>
        CLog clLog = null;
        string sG_Error;

        public CGaebObject()
        {
            clLog = CGlobal.clLog;
        }

        /// <summary>
        /// Holds the last failure message; neither method clears it on entry, so after a true
        /// result it may still show an earlier call's message.
        /// </summary>
        public string Error
        {
            get { return sG_Error; }
            set { sG_Error = value; }
        }

        /// <summary>
        /// Returns true only when the object is an invoice creator or recipient and all required
        /// columns (name1, strasse, plz, ort, and steuerid when bP_TaxId is true) are non-empty;
        /// otherwise Error is set and none of the address fields is written.
        /// </summary>
        public bool InvAdress(DataRow hL_InvAdress, G_Object clP_Object, bool bP_TaxId)
        {
            bool bRetVal = true;
            try
            {
                GX_Address clInvAddress = null;
                // Any other class ID leaves clInvAddress null and leads to the error branch below.
                if (clP_Object.gGetClassID() == G_Object.ClassID_InvoiceCreator)
                {
                    clInvAddress = ((GX_InvoiceCreator)clP_Object).create_Address();
                }
                else if (clP_Object.gGetClassID() == G_Object.ClassID_InvoiceRecipient)
                {
                    clInvAddress = ((GX_InvoiceRecipient)clP_Object).create_Address();
                }
                if (clInvAddress != null)
                {

                    // A database NULL comes back from the DataRow indexer as DBNull.Value, whose
                    // ToString is empty, so IsNullOrEmpty catches it; a column missing from the
                    // row's table throws and ends in the catch block.
                    if (hL_InvAdress["c_adr_name1"] == null || string.IsNullOrEmpty(hL_InvAdress["c_adr_name1"].ToString()))
                    {
                        // Each failed check overwrites Error, so with several missing columns only
                        // the last one is named: if both name1 and ort are empty, Error names Ort.
                        Error = "InvAdress: Es konnten keine Daten für den Inv_Creator.Name ermittelt werden";
                        bRetVal = false;
                    }

                    if (hL_InvAdress["c_adr_strasse"] == null || string.IsNullOrEmpty(hL_InvAdress["c_adr_strasse"].ToString()))
                    {
                        Error = "InvAdress: Es konnten keine Daten für den Inv_Creator.Strasse ermittelt werden";
                        bRetVal = false;
                    }

                    if (hL_InvAdress["c_adr_plz"] == null || string.IsNullOrEmpty(hL_InvAdress["c_adr_plz"].ToString()))
                    {
                        Error = "InvAdress: Es konnten keine Daten für den Inv_Creator.PLZ ermittelt werden";
                        bRetVal = false;
                    }

                    if (hL_InvAdress["c_adr_ort"] == null || string.IsNullOrEmpty(hL_InvAdress["c_adr_ort"].ToString()))
                    {
                        Error = "InvAdress: Es konnten keine Daten für den Inv_Creator.Ort ermittelt werden";
                        bRetVal = false;
                    }

                    // The tax id is required only when bP_TaxId is true; otherwise its column is
                    // not read at all.
                    if (bP_TaxId)
                    {
                        if (hL_InvAdress["c_adr_steuerid"] == null || string.IsNullOrEmpty(hL_InvAdress["c_adr_steuerid"].ToString()))
                        {
                            Error = "InvAdress: Es konnten keine Daten für den Inv_Creator.SteuerId ermittelt werden";
                            bRetVal = false;
                        }
                    }

                    // Reached only when every required check passed; values are cut by
                    // CGlobal.Fkt_CutString to the length given by the CKonstante constant for
                    // each field.
                    if (bRetVal)
                    {

                        clInvAddress.Name1 = CGlobal.Fkt_CutString(hL_InvAdress["c_adr_name1"].ToString(), CKonstante.tgNormalizedString40);

                        // Strasse
                        clInvAddress.Street = CGlobal.Fkt_CutString(hL_InvAdress["c_adr_strasse"].ToString(), CKonstante.tgNormalizedString40);

                        // PLZ
                        clInvAddress.PCode = CGlobal.Fkt_CutString(hL_InvAdress["c_adr_plz"].ToString(), CKonstante.tgNormalizedString20);

                        // Ort
                        clInvAddress.City = CGlobal.Fkt_CutString(hL_InvAdress["c_adr_ort"].ToString(), CKonstante.tgNormalizedString40);

                        // Optional fields are assigned only when the column holds text, so an
                        // empty or NULL column leaves that address property unassigned, although
                        // each column must still exist in the row.
                        if ((hL_InvAdress["c_adr_name2"] != null) && (!string.IsNullOrEmpty(hL_InvAdress["c_adr_name2"].ToString())))
                            clInvAddress.Name2 = CGlobal.Fkt_CutString(hL_InvAdress["c_adr_name2"].ToString(), CKonstante.tgNormalizedString40);


                        if ((hL_InvAdress["c_adr_tel1"] != null) && (!string.IsNullOrEmpty(hL_InvAdress["c_adr_tel1"].ToString())))
                            clInvAddress.Phone = CGlobal.Fkt_CutString(hL_InvAdress["c_adr_tel1"].ToString(), CKonstante.tgNormalizedString20);


                        if ((hL_InvAdress["c_adr_btx"] != null) && (!string.IsNullOrEmpty(hL_InvAdress["c_adr_btx"].ToString())))
                            clInvAddress.Email = CGlobal.Fkt_CutString(hL_InvAdress["c_adr_btx"].ToString(), CKonstante.tgNormalizedString256);


                        if ((hL_InvAdress["c_adr_fax"] != null) && (!string.IsNullOrEmpty(hL_InvAdress["c_adr_fax"].ToString())))
                            clInvAddress.Fax = CGlobal.Fkt_CutString(hL_InvAdress["c_adr_fax"].ToString(), CKonstante.tgNormalizedString80);

                        if ((hL_InvAdress["c_adr_btx"] != null) && (!string.IsNullOrEmpty(hL_InvAdress["c_adr_btx"].ToString())))
                            clInvAddress.Email = CGlobal.Fkt_CutString(hL_InvAdress["c_adr_btx"].ToString(), CKonstante.tgNormalizedString256);

                        if ((hL_InvAdress["c_adr_ustidnr"] != null) && (!string.IsNullOrEmpty(hL_InvAdress["c_adr_ustidnr"].ToString())))
                            clInvAddress.VATID = CGlobal.Fkt_CutString(hL_InvAdress["c_adr_ustidnr"].ToString(), CKonstante.tgNormalizedString80);

                        if ((hL_InvAdress["Ansprechpartner"] != null) && (!string.IsNullOrEmpty(hL_InvAdress["Ansprechpartner"].ToString())))
                            clInvAddress.Contact = CGlobal.Fkt_CutString(hL_InvAdress["Ansprechpartner"].ToString(), CKonstante.tgNormalizedString40);
                    }
                }
                else
                {
                    // Reached when the object is neither an invoice creator nor an invoice
                    // recipient.
                    Error = "InvAdress: clInvAddress konnte nicht erzeugt werden";
                    bRetVal = false;
                }
            }
            catch (Exception myEx)
            {
                // The method name comes from reflection, and Error joins it to the exception
                // message with no separator, e.g. "InvAdress" followed directly by the message.
                clLog.WriteException(System.Reflection.MethodInfo.GetCurrentMethod().Name, myEx, string.Format("Exception {0} {1}", myEx.Message, myEx.StackTrace));
                bRetVal = false;
                Error = System.Reflection.MethodInfo.GetCurrentMethod().Name + myEx.Message;
            }
            return bRetVal;
        }

        /// <summary>
        /// Returns GetData's result when the object is BoQ info or a BoQ category; any other class
        /// ID sets Error and returns false. GetData is reached only with a non-null totals object,
        /// so on that path it returns true, and the result depends on the class ID and on
        /// exceptions.
        /// </summary>
        public bool Create_GX_Total(CTotals clTotalsValues, G_Object clP_Object)
        {
            bool bRetVal = true;
            try
            {
                GX_Totals clGX_Totals = null;
                if (clP_Object.gGetClassID() == G_Object.ClassID_BoQInfo)
                {
                    clGX_Totals = ((GX_BoQInfo)(clP_Object)).create_Totals();
                }
                else if (clP_Object.gGetClassID() == G_Object.ClassID_BoQCtgy)
                {
                    clGX_Totals = ((GX_BoQCtgy)(clP_Object)).create_Totals();
                }
                if (clGX_Totals != null)
                {
                    bRetVal = clTotalsValues.GetData(clGX_Totals);
                }
                else
                {
                    Error = "Create_GX_Total: clTotals konnte nicht erzeugt werden";
                    bRetVal = false;
                }
            }
            catch (Exception myEx)
            {
                clLog.WriteException(System.Reflection.MethodInfo.GetCurrentMethod().Name, myEx, String.Format("Exception {0} {1}", myEx.Message, myEx.StackTrace));
                bRetVal = false;
                Error = System.Reflection.MethodInfo.GetCurrentMethod().Name + myEx.Message;
            }
            return bRetVal;
        }

    }


    /// <summary>
    /// Holds totals as nullable doubles, where null means the value was not supplied; GetData and
    /// SetData copy only the non-null or non-empty fields in their direction.
    /// </summary>
    public class CTotals
    {
        /// <summary>
        /// Both nested holders start as new instances, so SetData can call into them without a null
        /// check.
        /// </summary>
        public CTotalNetUpComp TotalNetUpComp { get; set; } = new CTotalNetUpComp();
        public CVATPart VATPart { get; set; } = new CVATPart();
        private double? dL_Total = null;
        public double? Total { get => dL_Total; set => dL_Total = value; }
        private double? dL_VAT = null;
        public double? VAT { get => dL_VAT; set => dL_VAT = value; }
        private double? dL_TotalNet = null;
        public double? TotalNet { get => dL_TotalNet; set => dL_TotalNet = value; }
        private double? dL_VATAmount = null;
        public double? VATAmount { get => dL_VATAmount; set => dL_VATAmount = value; }
        private double? dL_TotalGross = null;
        public double? TotalGross { get => dL_TotalGross; set => dL_TotalGross = value; }
        private double? dL_DiscountPcnt = null;
        public double? DiscountPcnt { get => dL_DiscountPcnt; set => dL_DiscountPcnt = value; }
        private double? dL_DiscountAmt = null;
        public double? DiscountAmt { get => dL_DiscountAmt; set => dL_DiscountAmt = value; }
        private double? dL_TotAfterDisc = null;
        public double? TotAfterDisc { get => dL_TotAfterDisc; set => dL_TotAfterDisc = value; }
        private double? dL_TotalLSUM = null;
        public double? TotalLSUM { get => dL_TotalLSUM; set => dL_TotalLSUM = value; }

        /// <summary>
        /// Writes the set values from this object into the toolbox totals and leaves the toolbox
        /// field untouched for each null one: with only TotalNet = 1000 and VAT = 19 set, just
        /// those two are assigned. Returns false only for a null argument.
        /// </summary>
        public bool GetData(GaebToolBoxV330.GX_Totals clTotals)
        {
            bool bRetVal = true;
            if (clTotals != null)
            {
                if (Total != null) clTotals.Total = (double)Total;
                if (VAT != null) clTotals.VAT = (double)VAT;
                if (TotalNet != null) clTotals.TotalNet = (double)TotalNet;
                if (VATAmount != null) clTotals.VATAmount = (double)VATAmount;
                if (TotalGross != null) clTotals.TotalGross = (double)TotalGross;
                if (DiscountPcnt != null) clTotals.DiscountPcnt = (double)DiscountPcnt;
                if (DiscountAmt != null) clTotals.DiscountAmt = (double)DiscountAmt;
                if (TotAfterDisc != null) clTotals.TotAfterDisc = (double)TotAfterDisc;
                if (TotalLSUM != null) clTotals.TotalLSUM = (double)TotalLSUM;
            }
            else
                bRetVal = false;
            return bRetVal;
        }

        /// <summary>
        /// Reads from the toolbox into this object: each field is overwritten only when the toolbox
        /// reports it non-empty, so earlier values survive otherwise. clTotals must not be null, as
        /// its members are used without a check.
        /// </summary>
        public bool SetData(GaebToolBoxV330.GX_Totals clTotals)
        {
            bool bRetVal = true;
            if (!clTotals.Total_isEmpty()) Total = clTotals.Total;
            if (!clTotals.VAT_isEmpty()) VAT = clTotals.VAT;
            if (!clTotals.TotalNet_isEmpty()) TotalNet = clTotals.TotalNet;
            if (!clTotals.VATAmount_isEmpty()) VATAmount = clTotals.VATAmount;
            if (!clTotals.TotalGross_isEmpty()) TotalGross = clTotals.TotalGross;
            if (!clTotals.DiscountPcnt_isEmpty()) DiscountPcnt = clTotals.DiscountPcnt;
            if (!clTotals.DiscountAmt_isEmpty()) DiscountAmt = clTotals.DiscountAmt;
            if (!clTotals.TotAfterDisc_isEmpty()) TotAfterDisc = clTotals.TotAfterDisc;
            if (!clTotals.TotalLSUM_isEmpty()) TotalLSUM = clTotals.TotalLSUM;
            // The nested holders receive the toolbox's net up-component and VAT-part objects;
            // their return values are ignored, and the method returns true unless something
            // throws.
            TotalNetUpComp.SetData(clTotals.TotalNetUpComp());
            VATPart.SetData(clTotals.VATPart());
            return bRetVal;
        }
        public CTotals()
        {

        }
    }

    /// <summary>
    /// Six nullable up-component amounts, each null until set.
    /// </summary>
    public class CTotalNetUpComp
    {
        private double? dL_UpComp1 = null;
        public double? UpComp1 { get => dL_UpComp1; set => dL_UpComp1 = value; }
        private double? dL_UpComp2 = null;
        public double? UpComp2 { get => dL_UpComp2; set => dL_UpComp2 = value; }
        private double? dL_UpComp3 = null;
        public double? UpComp3 { get => dL_UpComp3; set => dL_UpComp3 = value; }
        private double? dL_UpComp4 = null;
        public double? UpComp4 { get => dL_UpComp4; set => dL_UpComp4 = value; }
        private double? dL_UpComp5 = null;
        public double? UpComp5 { get => dL_UpComp5; set => dL_UpComp5 = value; }
        private double? dL_UpComp6 = null;
        public double? UpComp6 { get => dL_UpComp6; set => dL_UpComp6 = value; }

        public bool SetData(GaebToolBoxV330.GX_TotalNetUpComp clTotalNetUpComp)
        {
            bool bRetVal = true;
            return bRetVal;
        }
    }

    /// <summary>
    /// Nullable VAT percentage, net part and VAT amount, each null until set.
    /// </summary>
    public class CVATPart
    {
        private double? dL_VATPcnt = null;
        public double? VATPcnt { get => dL_VATPcnt; set => dL_VATPcnt = value; }
        private double? dL_TotalNetPart = null;
        public double? TotalNetPart { get => dL_TotalNetPart; set => dL_TotalNetPart = value; }
        private double? dL_VATAmount = null;
        public double? VATAmount { get => dL_VATAmount; set => dL_VATAmount = value; }

        public bool SetData(GaebToolBoxV330.GX_VATPart clVATPart)
        {
            bool bRetVal = true;
            return bRetVal;
        }
    }



    /// <summary>
    /// Invoice header values as strings, with SequentialNo as an int that stays 0 when the toolbox
    /// never supplies it.
    /// </summary>
    public class CInvoiceHeader
    {
        public string InvoiceNo { get; set; }
        public string InvoiceDate { get; set; }
        public string InvoiceType { get; set; }
        public string CreditNote { get; set; }
        public string SettlementType { get; set; } = null;
        public int SequentialNo { get; set; }
        public string ServiceProvisionStartDate { get; set; }
        public string ServiceProvisionEndDate { get; set; }

        /// <summary>
        /// Returns false for a null header; otherwise copies each non-empty field, passing the
        /// three dates through CTime.Fkt_ToGermanDate, and leaves fields that are empty in the
        /// toolbox at their previous value.
        /// </summary>
        public bool SetData(GaebToolBoxV330.GX_InvoiceHeader clInvoiceHeader)
        {
            bool bRetVal = true;
            if (clInvoiceHeader != null)
            {
                if (!clInvoiceHeader.InvoiceNo_isEmpty()) InvoiceNo = clInvoiceHeader.InvoiceNo;
                if (!clInvoiceHeader.InvoiceDate_isEmpty()) InvoiceDate = CTime.Fkt_ToGermanDate(clInvoiceHeader.InvoiceDate);
                if (!clInvoiceHeader.InvoiceType_isEmpty()) InvoiceType = clInvoiceHeader.InvoiceType;
                if (!clInvoiceHeader.CreditNote_isEmpty()) CreditNote = clInvoiceHeader.CreditNote;
                if (!clInvoiceHeader.SettlementType_isEmpty()) SettlementType = clInvoiceHeader.SettlementType;
                if (!clInvoiceHeader.SequentialNo_isEmpty()) SequentialNo = clInvoiceHeader.SequentialNo;
                if (!clInvoiceHeader.ServiceProvisionStartDate_isEmpty()) ServiceProvisionStartDate = CTime.Fkt_ToGermanDate(clInvoiceHeader.ServiceProvisionStartDate);
                if (!clInvoiceHeader.ServiceProvisionEndDate_isEmpty()) ServiceProvisionEndDate = CTime.Fkt_ToGermanDate(clInvoiceHeader.ServiceProvisionEndDate);
            }
            else
                bRetVal = false;
            return bRetVal;
        }
    }
}
