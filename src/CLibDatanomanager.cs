/*
 * Turns GAEB invoice-related nodes (the GX_ node types) into plain holder objects: payments, cash
 * discounts, addresses with their bank accounts, invoice parties, invoice shares,
 * bill-of-quantities categories and items. Each holder has a SetData method that takes the
 * matching GX_ node and copies a value only when the node's _isEmpty check for that value returns
 * false, so absent values keep the holder's starting null or zero. Composite holders hand work
 * down: CInvoiceCreator and CInvoiceRecipient pass their address node to CAdress, which adds a
 * CBank for each GX_Bank child, and CBoQCtgy builds a CBoQBody and fills its CTotals. CAdress,
 * CRemark, CPerfDescr, CBoQCtgy and CItem also walk the node's Nodes collection and append a new
 * child holder for each matching type. Lists are only appended to and never cleared, so calling
 * SetData twice on one instance adds more children, while scalar fields are overwritten only where
 * the new node has a value.
 */
using System;
using System.Collections.Generic;

using GaebToolBoxV330;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace JalnoNix
{
    /// <summary>
    /// Holds the amounts, date, identifiers and note of one payment entry. It is filled from a
    /// GX_PaymentMade node through SetData and stays unchanged otherwise.
    /// </summary>
    public class CPaymentMade
    {
        //Hat die Datei noch etwas übrig (in €), so wird TotalVAT mit dem entsprechenden Wert angegeben. Siehe auch DA 81 ->  -GAEB_Anwendungshandbuch_Version_3.3-, Abschnitt 4.9.4 Beträge
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double? _TotalVAT = default(double?);     //Opt. Zahl, Default = "0"
        /// <summary>
        /// The backing field starts as null through default(double?), so TotalVAT reads null, not
        /// 0, until SetData finds a value. The DebuggerBrowsable attribute on each backing field
        /// hides it in the debugger, so only the property is shown.
        /// </summary>
        public double? TotalVAT
        {
            get
            {
                return this._TotalVAT;
            }
            set
            {
                this._TotalVAT = value;
            }
        }

        //Gesamthöhe des gewährten oder in Anspruch genommenen Nachlasses in €. Siehe auch DA 81 ->  -GAEB_Anwendungshandbuch_Version_3.3-, Abschnitt 4.9.4 Beträge
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double? _DiscountAmt = default(double?);     //Opt. Zahl, Default = "0"
        /// <summary>
        /// Like TotalVAT, this reads null until a GX_PaymentMade node supplies a non-empty
        /// DiscountAmt.
        /// </summary>
        public double? DiscountAmt
        {
            get
            {
                return this._DiscountAmt;
            }
            set
            {
                this._DiscountAmt = value;
            }
        }

        //USt-Anteil vom Nachlass in €. Siehe auch DA 81 ->  -GAEB_Anwendungshandbuch_Version_3.3-, Abschnitt 4.9.4 Beträge
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double? _DiscountVATAmt = default(double?);     //Opt. Zahl, Default = "0"
        /// <summary>
        /// Reads null until SetData copies a non-empty DiscountVATAmt. Nothing here relates it to
        /// DiscountAmt.
        /// </summary>
        public double? DiscountVATAmt
        {
            get
            {
                return this._DiscountVATAmt;
            }
            set
            {
                this._DiscountVATAmt = value;
            }
        }

        //Auftragssumme inkl. Zulagen und Nebenangebote gemäß vorliegendem Leistungsverzeichnis. In DP 81 Pflicht, wenn auch DiscountAmt angegeben wird; anderenfalls nicht zulässig. Siehe auch DA 81 ->  -GAEB_Anwendungshandbuch_Version_3.3-, Abschnitt 4.9.4 Beträge
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double? _Total = default(double?);     //Opt. Zahl, Default = "0"
        /// <summary>
        /// SetData copies Total on its own; no check ties it to DiscountAmt being present.
        /// </summary>
        public double? Total
        {
            get
            {
                return this._Total;
            }
            set
            {
                this._Total = value;
            }
        }

        //Kassenzahlungsdatum
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String _PaymentDate = null;     //Opt. Zeichen(8)
        /// <summary>
        /// Holds the converted string that CTime.Fkt_ToGermanDate returns, not the raw value from
        /// the node.
        /// </summary>
        public String PaymentDate
        {
            get
            {
                return this._PaymentDate;
            }
            set
            {
                this._PaymentDate = value;
            }
        }

        //Kennungsschlüssel des Abrechnungsdokuments,
        //1 Abschlagsrechnung
        //2 Schlussrechnung ohne Sicherheitseinhalt
        //3 Schlussrechnung mit Sicherheitseinhalt
        //4 Nebenangebotsrechnung
        //5 Hauptauftragsrechnung
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String _InvoiceType = null;     //Zeichen(1)
        /// <summary>
        /// The code is stored as given; SetData does not compare it against the listed codes.
        /// </summary>
        public String InvoiceType
        {
            get
            {
                return this._InvoiceType;
            }
            set
            {
                this._InvoiceType = value;
            }
        }

        //Object-Identifikation
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String _InvoiceNo = null;     //Zeichen(10)
        /// <summary>
        /// Kept as a string and copied verbatim when the node has one.
        /// </summary>
        public String InvoiceNo
        {
            get
            {
                return this._InvoiceNo;
            }
            set
            {
                this._InvoiceNo = value;
            }
        }

        /// <summary>
        /// Payment number as a string. Like the other string fields, it stays null until SetData
        /// finds a value.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String _PaymentNo = null;     //Zeichen(20)
        public String PaymentNo
        {
            get
            {
                return this._PaymentNo;
            }
            set
            {
                this._PaymentNo = value;
            }
        }

        //Frei formulierbare Anmerkung zum Zahlungseintrag
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String _PaymentNote = null;     //Zeichen(256)
        /// <summary>
        /// Copied verbatim when present; no length limit is applied here.
        /// </summary>
        public String PaymentNote
        {
            get
            {
                return this._PaymentNote;
            }
            set
            {
                this._PaymentNote = value;
            }
        }



        /// <summary>
        /// Each of the nine values is copied only when its _isEmpty check returns false, and other
        /// values keep what the instance already held, so a reused instance merges data instead of
        /// resetting. Example: a first call sets Total to 100 and InvoiceNo to "A1". A second call
        /// whose node has only InvoiceNo "B2" leaves Total at 100 and changes InvoiceNo to "B2".
        /// </summary>
        public Boolean SetData(GX_PaymentMade clPaymentMade)
        {
            Boolean bRet = true;

            // A null node is the only way to get false. In that case no field is touched.
            if (clPaymentMade != null)
            {

                // Each line checks and copies one value on its own, so the order of these lines
                // does not affect the result.
                if (clPaymentMade.TotalVAT_isEmpty() == false) TotalVAT = clPaymentMade.TotalVAT;
                if (clPaymentMade.DiscountAmt_isEmpty() == false) DiscountAmt = clPaymentMade.DiscountAmt;
                if (clPaymentMade.DiscountVATAmt_isEmpty() == false) DiscountVATAmt = clPaymentMade.DiscountVATAmt;
                if (clPaymentMade.Total_isEmpty() == false) Total = clPaymentMade.Total;
                // Only the date goes through a conversion. All other values are assigned directly
                // from the node.
                if (clPaymentMade.PaymentDate_isEmpty() == false) PaymentDate = CTime.Fkt_ToGermanDate(clPaymentMade.PaymentDate);
                if (clPaymentMade.InvoiceType_isEmpty() == false) InvoiceType = clPaymentMade.InvoiceType;
                if (clPaymentMade.InvoiceNo_isEmpty() == false) InvoiceNo = clPaymentMade.InvoiceNo;
                if (clPaymentMade.PaymentNo_isEmpty() == false) PaymentNo = clPaymentMade.PaymentNo;
                if (clPaymentMade.PaymentNote_isEmpty() == false) PaymentNote = clPaymentMade.PaymentNote;
            }
            else
            {
                // Signals to the caller that there was no payment node. The instance keeps its
                // earlier state.
                bRet = false;
            }
            
            // The result only tells whether a node was given, not whether any value was copied.
            return (bRet);
        }

    }

    /// <summary>
    /// Holds cash-discount terms: a percentage, the GX_CashDiscDays node as read, and a converted
    /// date. SetData does not enforce the either-or pairing described below, so both the days node
    /// and the date can be set at the same time.
    /// </summary>
    public class CCashDiscount
    {
        //Der vereinbarte prozentuale Skonto-Abzug gemäß CDDays. Notwendig wenn der Besteller eine frei verhandelbare Zahlungsfrist in Tagen gewährt (etwa bei öffentlichen Auftraggebern).
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double? _DiscountPcnt = default(double?);     //Pflicht, wenn auch die Gruppe GAEB_DP/Information/CashDiscount/ CDDays vorhanden ist; anderenfalls nicht zulässig. Zahl
        /// <summary>
        /// Reads null until SetData finds a non-empty DiscountPcnt. A percentage is kept as given,
        /// so 3 means three percent only if the source uses that scale.
        /// </summary>
        public double? DiscountPcnt
        {
            get
            {
                return this._DiscountPcnt;
            }
            set
            {
                this._DiscountPcnt = value;
            }
        }


        /// <summary>
        /// The percentage and date are guarded by _isEmpty checks, but the days node is not. It
        /// returns false only for a null node and leaves the instance unchanged in that case.
        /// </summary>
        public Boolean SetData(GX_CashDiscount clCashDiscount)
        {
            Boolean bRet = true;

            // Every assignment below depends on this check. Without it, the first call would fail
            // on a null node.
            if (clCashDiscount != null)
            {
                // Assigned with no emptiness check, so each call replaces the previous days node
                // with whatever CashDiscDays() returns. The node reference itself is kept; it is
                // not converted into a CCashDiscDays.
                CashDiscDays = clCashDiscount.CashDiscDays();
                // The date passes through CTime.Fkt_ToGermanDate, the same conversion CPaymentMade
                // uses, and the converted string is stored.
                if (clCashDiscount.CashDiscDate_isEmpty() == false) CashDiscDate = CTime.Fkt_ToGermanDate(clCashDiscount.CashDiscDate);
                // Copied after the days node, but the order makes no difference because each value
                // is independent.
                if (clCashDiscount.DiscountPcnt_isEmpty() == false) DiscountPcnt = clCashDiscount.DiscountPcnt;
            }
            else
            {
                bRet = false;
            }

            return (bRet);
        }
        
        
        //CashDiscDays und CashDiscDate sind ein xor Pärchen, sprich entweder oder

        //Nachlass bei Zahlung innerhalb der Skonto-Periode. Bei Angabe von CashDiscDays wird nur die Abzugsart CashDiscDate angegeben.
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private GX_CashDiscDays _CashDiscDays = null;     //Pflicht, wenn auch die Gruppe GAEB_DP/Information/CashDiscount/ DiscountPcnt vorhanden ist; anderenfalls nicht zulässig.
        /// <summary>
        /// Exposes the raw GX_CashDiscDays node. Callers that want plain strings can pass it to
        /// CCashDiscDays.SetData.
        /// </summary>
        public GX_CashDiscDays CashDiscDays
        {
            get
            {
                return this._CashDiscDays;
            }
            set
            {
                this._CashDiscDays = value;
            }
        }

        //Der nachgelassene prozentuale Zahlungsabzug gemäß CashDiscDate. Optional. Bei Angabe von CashDiscDays wird nur die Abzugsart CashDiscDate angegeben.
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String _CashDiscDate = null;     //Zeichen(8)
        /// <summary>
        /// Holds the result of CTime.Fkt_ToGermanDate and stays null when the node has no date.
        /// </summary>
        public String CashDiscDate
        {
            get
            {
                return this._CashDiscDate;
            }
            set
            {
                this._CashDiscDate = value;
            }
        }

    }

    //Angabe der Zahl und der Zahlungsfrist für die nachgelassenen Skontotage. Nur bei Angabe von CashDiscDays zulässig.
    public class CCashDiscDays
    {
        //Typ für die nachgelassenen Skontotage -> Art gemäß DiscDays, da wir vor allem noch keine Werte kennen.
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String _TypeOfDays = null;     //Pflicht, Zahl
        /// <summary>
        /// Kept as a string even though the note calls it a number. No parsing or range check is
        /// done here.
        /// </summary>
        public String TypeOfDays
        {
            get
            {
                return this._TypeOfDays;
            }
            set
            {
                this._TypeOfDays = value;
            }
        }


        //Anzahl der nachgelassenen Tage gemäß TypeOfDays. Beachte auch evtl. Anzahl von aufeinanderfolgenden und auszuschließenden Wochenend- und Feiertagen gemäß RemainAdd1 + RemainAdd5.
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String _Days = null;     //Pflicht, Zahl
        /// <summary>
        /// Also a string. Arithmetic on the day count needs the caller to parse it first.
        /// </summary>
        public String Days
        {
            get
            {
                return this._Days;
            }
            set
            {
                this._Days = value;
            }
        }



        /// <summary>
        /// Copies both attributes on every non-null call, with no emptiness check, so an absent
        /// attribute overwrites an earlier value with whatever the node returns. It returns false
        /// only for a null node.
        /// </summary>
        public Boolean SetData(GX_CashDiscDays clCashDiscDays)
        {
            Boolean bRet = true;

            if (clCashDiscDays != null)
            {
                // TypeOfDays and Days are read from attribute accessors rather than
                // _isEmpty-guarded properties, which is why they are always assigned.
                TypeOfDays = clCashDiscDays.att_TypeOfDays;
                Days = clCashDiscDays.att_Days;
            }
            else
            {
                bRet = false;
            }
            return (bRet);
        }

    }

    /// <summary>
    /// Holds one party's address: up to four name lines, street, postcode, city, country,
    /// identifiers, contact details, VAT ID, and any number of bank accounts.
    /// </summary>
    public class CAdress
    {
        //Adresse wird durch maximal 4 Sätze kodiert.
        //Name 1
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String _Name1 = null;     //Zeichen(70). Pflicht
        /// <summary>
        /// Name1 starts as null. Nothing here enforces the mandatory note, so an address node
        /// without Name1 leaves it null.
        /// </summary>
        public String Name1
        {
            get
            {
                return this._Name1;
            }
            set
            {
                this._Name1 = value;
            }
        }

        //Name 2
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String _Name2 = null;     //Zeichen(70). Opt.
        public String Name2
        {
            get
            {
                return this._Name2;
            }
            set
            {
                this._Name2 = value;
            }
        }

        //Name 3
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String _Name3 = null;     //Zeichen(70). Opt.
        public String Name3
        {
            get
            {
                return this._Name3;
            }
            set
            {
                this._Name3 = value;
            }
        }

        //Name 4
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String _Name4 = null;     //Zeichen(70). Opt.
        public String Name4
        {
            get
            {
                return this._Name4;
            }
            set
            {
                this._Name4 = value;
            }
        }

        //Straßenbezeichnung
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String _Street = null;     //Zeichen(40). Opt.
        public String Street
        {
            get
            {
                return this._Street;
            }
            set
            {
                this._Street = value;
            }
        }

        //Postleit- / Zustellnummer (Postcode)
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String _PCode = null;     //Zeichen(10). Opt.
        public String PCode
        {
            get
            {
                return this._PCode;
            }
            set
            {
                this._PCode = value;
            }
        }

        //Ortsbezeichnung
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String _City = null;     //Zeichen(40). Opt.
        public String City
        {
            get
            {
                return this._City;
            }
            set
            {
                this._City = value;
            }
        }

        //Landeskurzzeichen, Kfz.-Kz.
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String _Country = null;     //Zeichen(8). Opt.
        public String Country
        {
            get
            {
                return this._Country;
            }
            set
            {
                this._Country = value;
            }
        }

        //Eindeutige Globale Lieferantenidentifikationsnummer-Teilnehmernummer (ILN). Als Kennung nach RIAA-Verzeichnis §22 wird der Wert iln mitgegeben. Zulässig nur für Typ DP 81.
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String _ILN = null;     //Zeichen(13)
        /// <summary>
        /// Copied verbatim when present. Its 13-character limit is not checked.
        /// </summary>
        public String ILN
        {
            get
            {
                return this._ILN;
            }
            set
            {
                this._ILN = value;
            }
        }

                
        //Indivuduelle Zuordnung Baufirma
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private CCtlgAssign _CtlgAssign = null;     //Pflicht unter GAEB_DP/DP81/Information/Inquiry/InvoiceCreator/CtlgAssign
        /// <summary>
        /// SetData never assigns this property, so it stays null unless a caller sets it directly.
        /// </summary>
        public CCtlgAssign CtlgAssign
        {
            get
            {
                return this._CtlgAssign;
            }
            set
            {
                this._CtlgAssign = value;
            }
        }

        //Name des Ansprechpartners
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String _Contact = null;     //Zeichen(30). Opt.
        public String Contact
        {
            get
            {
                return this._Contact;
            }
            set
            {
                this._Contact = value;
            }
        }

        //Telefonauskunft. Optional.
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String _Phone = null;     //Zeichen(20)
        public String Phone
        {
            get
            {
                return this._Phone;
            }
            set
            {
                this._Phone = value;
            }
        }

        //Faxnummer. Optional.
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String _Fax = null;     //Zeichen(20)
        public String Fax
        {
            get
            {
                return this._Fax;
            }
            set
            {
                this._Fax = value;
            }
        }

        //E-Mail Adresse. Opt.
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String _Email = null;     //Zeichen(80)
        public String Email
        {
            get
            {
                return this._Email;
            }
            set
            {
                this._Email = value;
            }
        }

        //Umsatzsteuer-ID. Bei Angabe des Kostenstellenschlüssels mit UST ID Nr. wird als Name bzw. Wert BH_VATID übernommen
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String _VATID = null;     //Zeichen(25). Opt.
        /// <summary>
        /// Copied verbatim when present. No cost-centre handling happens in this class.
        /// </summary>
        public String VATID
        {
            get
            {
                return this._VATID;
            }
            set
            {
                this._VATID = value;
            }
        }

        //Liste mit beliebig vielen Bankverbindungen
        public List<CBank> clBankList = new List<CBank>();



        /// <summary>
        /// Copies the fourteen scalar values one by one, then collects bank accounts from the child
        /// nodes. Example: a first call with Name1 "A" and Street "B", then a second with only
        /// Name1 "C", leaves Name1 "C" and Street "B". If each node has two banks, clBankList ends
        /// with four entries.
        /// </summary>
        public Boolean SetData(GX_Address clAdress)
        {
            Boolean bRet = true;

            // A null node leaves every field and the bank list untouched and makes the method
            // return false.
            if (clAdress != null)
            {
                // Each _isEmpty guard keeps an absent value from overwriting one set earlier.
                if (clAdress.Name1_isEmpty() == false) Name1 = clAdress.Name1;
                if (clAdress.Name2_isEmpty() == false) Name2 = clAdress.Name2;
                if (clAdress.Name3_isEmpty() == false) Name3 = clAdress.Name3;
                if (clAdress.Name4_isEmpty() == false) Name4 = clAdress.Name4;
                if (clAdress.Street_isEmpty() == false) Street = clAdress.Street;
                if (clAdress.PCode_isEmpty() == false) PCode = clAdress.PCode;
                if (clAdress.City_isEmpty() == false) City = clAdress.City;
                if (clAdress.Country_isEmpty() == false) Country = clAdress.Country;
                if (clAdress.ILN_isEmpty() == false) ILN = clAdress.ILN;
                if (clAdress.Contact_isEmpty() == false) Contact = clAdress.Contact;
                if (clAdress.Phone_isEmpty() == false) Phone = clAdress.Phone;
                if (clAdress.Fax_isEmpty() == false) Fax = clAdress.Fax;
                if (clAdress.Email_isEmpty() == false) Email = clAdress.Email;
                if (clAdress.VATID_isEmpty() == false) VATID = clAdress.VATID;

                // Banks are found by scanning the direct children in Nodes rather than through a
                // named accessor. Children of any other type are skipped.
                foreach (G_Object q in clAdress.Nodes)
                {
                    // The type test makes the cast below safe and skips nodes that are not banks.
                    if (q is GX_Bank)
                    {
                        CBank cType = new CBank();
                        cType.SetData((GX_Bank)q);
                        // A new CBank is created for every bank node and appended in node order.
                        // The list is never cleared, so duplicates build up across repeated calls.
                        clBankList.Add(cType);
                    }
                }
            }
            else
            {
                // Only a missing address node produces false. The outcome of each CBank.SetData is
                // not checked.
                bRet = false;
            }
            
            return (bRet);
        }

    }

    /// <summary>
    /// Pairs an address with a tax number for the invoice-issuing party. CInvoiceRecipient has the
    /// same shape and the same SetData logic.
    /// </summary>
    public class CInvoiceCreator
    {
        //Adresse der Firma
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private CAdress _Address = new CAdress();     //<xs:element name="Address" minOccurs="1" maxOccurs="1" type="Address"> Pflicht.
        /// <summary>
        /// Starts as an empty CAdress so that SetData can fill it in place. If the setter has put
        /// null here, SetData throws when an address node is present.
        /// </summary>
        public CAdress Address
        {
            get
            {
                return this._Address;
            }
            set
            {
                this._Address = value;
            }
        }

        //Umsatzsteuernummer.  Die Steuernummer.
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String _TaxNo = null;     //Zeichen(20). Opt.
        /// <summary>
        /// Reads null until SetData finds a non-empty TaxNo on the node.
        /// </summary>
        public String TaxNo
        {
            get
            {
                return this._TaxNo;
            }
            set
            {
                this._TaxNo = value;
            }
        }



        /// <summary>
        /// Copies the tax number when present and hands the address node to the existing CAdress.
        /// It returns false only when clInvoiceCreator is null.
        /// </summary>
        public Boolean SetData(GX_InvoiceCreator clInvoiceCreator)
        {
            Boolean bRet = true;

            if (clInvoiceCreator != null)
            {

                // Handled before the address, but the two steps do not depend on each other.
                if (clInvoiceCreator.TaxNo_isEmpty() == false) TaxNo = clInvoiceCreator.TaxNo;

                // When Address() returns null, the current CAdress is left exactly as it is,
                // including banks collected by earlier calls.
                GX_Address clTmpAddress = clInvoiceCreator.Address();
                if (clTmpAddress != null)
                {
                    // The bool from CAdress.SetData is ignored, so the outer result reflects only
                    // whether clInvoiceCreator was null.
                    Address.SetData(clTmpAddress);
                }
            }
            else
            {
                bRet = false;
            }
            
            return (bRet);
        }

    }

    /// <summary>
    /// Holds the invoice recipient's address and tax number. It is filled the same way as
    /// CInvoiceCreator.
    /// </summary>
    public class CInvoiceRecipient
    {
        //Adresse des Leistungsempfängers
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private CAdress _Address = new CAdress();     //<xs:element name="Address" minOccurs="1" maxOccurs="1" type="Address"> Pflicht 
        /// <summary>
        /// Created empty up front for the same reason as in CInvoiceCreator: SetData fills it in
        /// place rather than replacing it.
        /// </summary>
        public CAdress Address
        {
            get
            {
                return this._Address;
            }
            set
            {
                this._Address = value;
            }
        }

        //Umsatzsteuernummer. Optional.
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String _TaxNo = null;     //Zeichen(20)
        public String TaxNo
        {
            get
            {
                return this._TaxNo;
            }
            set
            {
                this._TaxNo = value;
            }
        }



        /// <summary>
        /// Returns false only for a null recipient node. A missing address node leaves the current
        /// address unchanged and still returns true.
        /// </summary>
        public Boolean SetData(GX_InvoiceRecipient clInvoiceRecipient)
        {
            Boolean bRet = true;

            if (clInvoiceRecipient != null)
            {

                if (clInvoiceRecipient.TaxNo_isEmpty() == false) TaxNo = clInvoiceRecipient.TaxNo;

                // The address is filled only when Address() yields a node, and the inner result is
                // not checked.
                GX_Address clTmpAddress = clInvoiceRecipient.Address();
                if (clTmpAddress != null)
                {
                    Address.SetData(clTmpAddress);
                }
            }
            else
            {
                bRet = false;
            }

            return (bRet);
        }

    }

    /// <summary>
    /// Holds one bank connection. Several may hang off one CAdress through its clBankList.
    /// </summary>
    public class CBank
    {
        //Bezeichnung der Kreditinstitution. Die Bezeichnung wird üblicherweise im Adressblock, hinter der Adresse angegeben. Siehe DA 81 ->  -GAEB_Anwendungshandbuch_Version_3.3-, Abschnitt 3.1 Aufbau der Angebotsdatei in xml
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String _LblBank = null;     //Zeichen(12). Opt.
        public String LblBank
        {
            get
            {
                return this._LblBank;
            }
            set
            {
                this._LblBank = value;
            }
        }


        //Bankleitzahl. Kann entfallen bei Vorhandensein von BIC.
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String _BRNo = null;     //Zeichen(8). Opt.
        /// <summary>
        /// Copied as a string. Whether BRNo or BIC is present is not checked here.
        /// </summary>
        public String BRNo
        {
            get
            {
                return this._BRNo;
            }
            set
            {
                this._BRNo = value;
            }
        }


        //Kontonummer. Kann entfallen bei Vorhandensein von IBAN.
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String _AcctNo = null;     //Zeichen(10). Opt.
        /// <summary>
        /// Nothing here checks that either AcctNo or IBAN is present.
        /// </summary>
        public String AcctNo
        {
            get
            {
                return this._AcctNo;
            }
            set
            {
                this._AcctNo = value;
            }
        }


        //Bank Identifier Code. Optional. Siehe DA 81 ->  -GAEB_Anwendungshandbuch_Version_3.3-, Abschnitt 3.1
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String _BIC = null;     //Zeichen(11)
        public String BIC
        {
            get
            {
                return this._BIC;
            }
            set
            {
                this._BIC = value;
            }
        }


        //International Bank Account Nummer. Optional. Siehe DA 81 ->  -GAEB_Anwendungshandbuch_Version_3.3-, Abschnitt 3.1
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String _IBAN = null;     //Zeichen(34). Opt.
        public String IBAN
        {
            get
            {
                return this._IBAN;
            }
            set
            {
                this._IBAN = value;
            }
        }


        /// <summary>
        /// Copies the five bank values, each only when present. It returns false only for a null
        /// node.
        /// </summary>
        public Boolean SetData(GX_Bank clBank)
        {
            Boolean bRet = true;

            if (clBank != null)
            {
                if (clBank.LblBank_isEmpty() == false) LblBank = clBank.LblBank;
                if (clBank.BRNo_isEmpty() == false) BRNo = clBank.BRNo;
                if (clBank.AcctNo_isEmpty() == false) AcctNo = clBank.AcctNo;
                if (clBank.BIC_isEmpty() == false) BIC = clBank.BIC;
                if (clBank.IBAN_isEmpty() == false) IBAN = clBank.IBAN;
            }
            else
            {
                bRet = false;
            }

            return (bRet);
        }
    }

    /// <summary>
    /// Carries no data. Lists of CCtlgAssign elsewhere therefore record only how many GX_CtlgAssign
    /// nodes were seen, in order.
    /// </summary>
    public class CCtlgAssign
    {
        /// <summary>
        /// Reads nothing from its argument and returns true for any input, null included.
        /// </summary>
        public Boolean SetData(GX_CtlgAssign clCtlgAssign)
        {
            Boolean bRet = true;

            return (bRet);
        }
    }

    /// <summary>
    /// Holds one invoice-share line: type code, description, amount, percentage and counter-claim
    /// code, each copied from a GX_InvoiceShare node.
    /// </summary>
    public class CInvoiceShare
    {
        //Typ der LV-Anteile. Siehe auch DA 81 ->  -GAEB_Anwendungshandbuch_Version_3.3-, Abschnitt 4.9.3 Leistungsverzeichnis-Anteile.
        //01 = Aktueller  Rechnungsanteil , 02 = Abgerechneter  Rechnungsanteil , 03 = Vorangegangene  Rechnungsanteile , 04 = Zwischensumme  Rechnungsanteile 
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String _InvoiceShareType = null;     //Zeichen(2). Opt. (default = "01")
        /// <summary>
        /// Reads null when the node has no type. The "01" default in the note is not applied by
        /// this class.
        /// </summary>
        public String InvoiceShareType
        {
            get
            {
                return this._InvoiceShareType;
            }
            set
            {
                this._InvoiceShareType = value;
            }
        }


        //Frei formulierbare Bezeichnung des Leistungsverzeichnis-Anteils. Siehe auch DA 81 ->  -GAEB_Anwendungshandbuch_Version_3.3-, Abschnitt 4.9.3 Leistungsverzeichnis-Anteile.
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String _Description = null;     //Zeichen(70). Pflicht.
        public String Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                this._Description = value;
            }
        }


        //Summe aller positiven Teilrechnungsbeträge des Abrechnungszeitraums, im Fall von Abschlagsrechnungen nach Abzug des Sicherheitseinbehalts in €. Siehe auch DA 81 ->  -GAEB_Anwendungshandbuch_Version_3.3-, Abschnitt 4.9.2 LV- Summen
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double? _Total = default(double?);     //Pflicht, Zahl, wenn Checksumme im LV Position "Gesamt Netto" gleich P3; anderenfalls kann P2 mit der Startsumme im LV angegeben werden.
        /// <summary>
        /// Stored as given. This class does not recompute it from other amounts or from Percent.
        /// </summary>
        public double? Total
        {
            get
            {
                return this._Total;
            }
            set
            {
                this._Total = value;
            }
        }


        //Prozentsatz am Gesamtbetrag in "%". Zulässiges Format siehe GAEB06DA_2016-01-08.
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double? _Percent = default(double?);     //Pflicht, Zahl
        /// <summary>
        /// Kept independent of Total. No check ties the two together.
        /// </summary>
        public double? Percent
        {
            get
            {
                return this._Percent;
            }
            set
            {
                this._Percent = value;
            }
        }


        //Aufführung von Gegenforderungen -> 1 Sicherheitseinbehalt, 2 Skonto, 9 sonstige
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String _CounterClaim = null;     //Zeichen(1)
        /// <summary>
        /// The code is stored as given and not checked against the listed values.
        /// </summary>
        public String CounterClaim
        {
            get
            {
                return this._CounterClaim;
            }
            set
            {
                this._CounterClaim = value;
            }
        }



        /// <summary>
        /// Copies each of the five values only when present. It returns false only for a null node.
        /// </summary>
        public Boolean SetData(GX_InvoiceShare clInvoiceShare)
        {
            Boolean bRet = true;

            if (clInvoiceShare != null)
            {
                if (clInvoiceShare.InvoiceShareType_isEmpty() == false) InvoiceShareType = clInvoiceShare.InvoiceShareType;
                if (clInvoiceShare.Description_isEmpty() == false) Description = clInvoiceShare.Description;
                if (clInvoiceShare.Total_isEmpty() == false) Total = clInvoiceShare.Total;
                if (clInvoiceShare.Percent_isEmpty() == false) Percent = clInvoiceShare.Percent;
                if (clInvoiceShare.CounterClaim_isEmpty() == false) CounterClaim = clInvoiceShare.CounterClaim;
            }
            else
            {
                bRet = false;
            }

            return (bRet);
        }

    }

    /// <summary>
    /// Has no members and no SetData, so no data is mapped into it.
    /// </summary>
    public class CRequester
    {
        //z.b. Zuwendungsempfänger bei Zuschüssen, beauftragte Behörde bei Vergabe von Aufträgen für Dritte
    }

    /// <summary>
    /// No fields. SetData ignores the GX_OWN node and returns true for any input.
    /// </summary>
    public class COwn
    {//Auftraggeber = Bauherr = Jemand der das Projekt bezahlt
        public Boolean SetData(GX_OWN clOwn)
        {
            Boolean bRet = true;

            return (bRet);
        }

    }

    /// <summary>
    /// No fields. SetData ignores the GX_CTR node and always returns true.
    /// </summary>
    public class CCtr
    {//Auftragnehmer = Baufirma
        public Boolean SetData(GX_CTR clCtr)
        {
            Boolean bRet = true;

            return (bRet);
        }

    }

    /// <summary>
    /// No fields. SetData ignores the construction-site node and always returns true.
    /// </summary>
    public class CCnstSite
    {//Baustelle
        public Boolean SetData(GX_CnstSite clCnstSite)
        {
            Boolean bRet = true;

            return (bRet);
        }

    }

    /// <summary>
    /// No fields. SetData reads nothing from the node and always returns true.
    /// </summary>
    public class CNotifSite
    {
        public Boolean SetData(GX_NotifSite clNotifSite)
        {
            Boolean bRet = true;

            return (bRet);
        }

    }

    /// <summary>
    /// No fields. SetData reads nothing from the node and always returns true.
    /// </summary>
    public class CAddText
    {
        public Boolean SetData(GX_AddText clAddText)
        {
            Boolean bRet = true;

            return (bRet);
        }

    }

    /// <summary>
    /// No fields. SetData always returns true, so CBoQCtgy's call to it stores nothing.
    /// </summary>
    public class CCPVCode
    {
        public Boolean SetData(GX_CPVCode clCPVCode)
        {
            Boolean bRet = true;

            return (bRet);
        }

    }

    /// <summary>
    /// Holds the breakdown settings of one numbering level. Its five fields are private and have no
    /// accessors, so values stored by SetData can be read only inside this class.
    /// </summary>
    public class CBoQBkdn
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String Type = null;     //Pflicht: PosSeq (Positionsnummerierung), Option: NoPosSeq.
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String LblBoQBkdn = null;     //Optionaler Name der LV-Gliederung (z.B. "Ordnungszahl", "Elementnummer","Pos.Nr.")
        /// <summary>
        /// An int with 0 as its starting value, so a node without a length leaves it at 0.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int Length = 0;     //Optional, die Länge in Anzahl der Zeichen (inkl. einem eventuellen Bkdn-Trennzeichen) für die jeweils verwendeten Nummernkreise
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String Num = null;     //Optional, Art des vergebenen Nummernkreis
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String Alignment = null;     //Optional, die Ausrichtung des LV-Nummernkreis (L=linksbündig, R=rechtsbündig)

        /// <summary>
        /// Copies each of the five attributes when present and always returns true.
        /// </summary>
        public Boolean SetData(GX_BoQBkdn clBoQBkdn)
        {
            Boolean bRet = true;

            if (clBoQBkdn.Type_isEmpty() == false) Type = clBoQBkdn.Type;
            if (clBoQBkdn.LblBoQBkdn_isEmpty() == false) LblBoQBkdn = clBoQBkdn.LblBoQBkdn;
            // Length is cast to int before storing. The initial 0 remains when the node has no
            // length.
            if (clBoQBkdn.Length_isEmpty() == false) Length = (int)clBoQBkdn.Length;
            if (clBoQBkdn.Num_isEmpty() == false) Num = clBoQBkdn.Num;
            if (clBoQBkdn.Alignment_isEmpty() == false) Alignment = clBoQBkdn.Alignment;
            
            return (bRet);
        }

    }

    /// <summary>
    /// No fields. SetData reads nothing from the node and always returns true.
    /// </summary>
    public class CLblUPComp
    {
        public Boolean SetData(GX_LblUpComp clLblUPComp)
        {
            Boolean bRet = true;

            return (bRet);
        }

    }

    /// <summary>
    /// No fields. SetData always returns true without reading the catalog node.
    /// </summary>
    public class CCtlg
    {
        public Boolean SetData(GX_Ctlg clCtlg)
        {
            Boolean bRet = true;

            return (bRet);
        }

    }

    /// <summary>
    /// No fields. SetData always returns true.
    /// </summary>
    public class CQtyDetermInfo
    {
        public Boolean SetData(GX_QtyDetermInfo clQtyDetermInfo)
        {
            Boolean bRet = true;

            return (bRet);
        }

    }

    /// <summary>
    /// No fields. Every CDescription created by CRemark, CPerfDescr and CItem therefore stays
    /// empty.
    /// </summary>
    public class CDescription
    {
        public Boolean SetData(GX_Description clDescription)
        {
            Boolean bRet = true;

            return (bRet);
        }

    }

    /// <summary>
    /// Holds a remark's description, its CONo and its catalog assignments, filled from a GX_Remark
    /// node.
    /// </summary>
    public class CRemark
    {
        /// <summary>
        /// Created up front so SetData can call into it without a null check.
        /// </summary>
        public CDescription clDescription { get; set; } = new CDescription();
        /// <summary>
        /// Reads 0 both before SetData and when the node has no CONo, so the two cases cannot be
        /// told apart here.
        /// </summary>
        public UInt32 CONo { get; set; } = 0;
        /// <summary>
        /// Appended to on each SetData call and never cleared.
        /// </summary>
        public List<CCtlgAssign> clCtlgAssignList = new List<CCtlgAssign>();



        /// <summary>
        /// The result is always true. A null node just skips all copying.
        /// </summary>
        public Boolean SetData(GX_Remark clRemark)
        {
            Boolean bRet = true;

            // This guard also keeps Description() and Nodes from being called on a null node.
            if (clRemark != null)
            {
                // Whatever Description() returns is handed on as is. CDescription copies nothing
                // from it.
                clDescription.SetData(clRemark.Description());
                if (clRemark.CONo_isEmpty() == false) CONo = clRemark.CONo;

                // Each GX_CtlgAssign child adds one empty CCtlgAssign, so the list length matches
                // the number of such children seen across all calls.
                foreach (G_Object q in clRemark.Nodes)
                {
                    if (q is GX_CtlgAssign)
                    {
                        CCtlgAssign cType = new CCtlgAssign();
                        cType.SetData((GX_CtlgAssign)q);
                        clCtlgAssignList.Add(cType);
                    }
                }
            }

            return (bRet);
        }

    }

    /// <summary>
    /// Holds a performance description's number, label, CONo, descriptions and catalog assignments,
    /// filled from a GX_PerfDescr node.
    /// </summary>
    public class CPerfDescr
    {
        public UInt32 PerfNo { get; set; } = 0;
        public String PerfLbl { get; set; } = null;
        /// <summary>
        /// Filled from child nodes, one entry per GX_Description child, and never cleared.
        /// </summary>
        public List<CDescription> clDescriptionList = new List<CDescription>();
        public UInt32 CONo { get; set; } = 0;
        public List<CCtlgAssign> clCtlgAssignList = new List<CCtlgAssign>();




        /// <summary>
        /// Copies three scalars when present, then sorts the child nodes into two lists. It always
        /// returns true.
        /// </summary>
        public Boolean SetData(GX_PerfDescr clPerfDescr)
        {
            Boolean bRet = true;

            if (clPerfDescr != null)
            {

                if (clPerfDescr.PerfNo_isEmpty() == false) PerfNo = clPerfDescr.PerfNo;
                if (clPerfDescr.PerfLbl_isEmpty() == false) PerfLbl = clPerfDescr.PerfLbl;
                if (clPerfDescr.CONo_isEmpty() == false) CONo = clPerfDescr.CONo;

                // Two independent if tests rather than else-if, so each child is checked against
                // both types. In practice a node lands in at most one list, depending on its
                // runtime type.
                foreach (G_Object q in clPerfDescr.Nodes)
                {
                    if (q is GX_CtlgAssign)
                    {
                        CCtlgAssign cType = new CCtlgAssign();
                        cType.SetData((GX_CtlgAssign)q);
                        clCtlgAssignList.Add(cType);
                    }

                    // Descriptions come only from child nodes here, unlike CRemark and CItem,
                    // which call a Description() accessor.
                    if (q is GX_Description)
                    {
                        CDescription cType = new CDescription();
                        cType.SetData((GX_Description)q);
                        clDescriptionList.Add(cType);
                    }
                }
            }

            return (bRet);
        }

    }

    /// <summary>
    /// No fields. SetData takes a GX_MLText and always returns true.
    /// </summary>
    public class CLblTx
    {

        public Boolean SetData(GX_MLText clLblTx)
        {
            Boolean bRet = true;

            return (bRet);
        }

    }

    /// <summary>
    /// Holds one bill-of-quantities category: its number part, labels, group and serial numbers,
    /// acceptance flag, catalog assignments, nested body and totals.
    /// </summary>
    public class CBoQCtgy
    {
        /// <summary>
        /// Assigned from the attribute with no emptiness check, so every non-null SetData call
        /// replaces it.
        /// </summary>
        public String RNoPart { get; set; } = null;     //Pflicht: LV-Gliederung
        public CLblTx clLblTx { get; set; } = new CLblTx();
        public CCPVCode clCPVCode { get; set; } = new CCPVCode();
        public UInt32 ALNBGroupNo { get; set; } = 0;     //Optional
        public UInt32 ALNBSerNo { get; set; } = 0;     //Optional
        public String Accepted { get; set; } = null;     //Optional
        public List<CCtlgAssign> clCtlgAssignList = new List<CCtlgAssign>();
        /// <summary>
        /// Stays null until SetData runs on a non-null node. After that it always holds a body,
        /// even if the node had none.
        /// </summary>
        public CBoQBody clBoQBody = null;
        /// <summary>
        /// Created once with the instance and filled in place, so repeated SetData calls reuse the
        /// same CTotals.
        /// </summary>
        public CTotals clTotals = new CTotals();




        /// <summary>
        /// Fills labels, body and totals before the scalar values and catalog assignments. It
        /// returns true even for a null node, which only skips the work.
        /// </summary>
        public Boolean SetData(GX_BoQCtgy clBoQCtgy)
        {
            Boolean bRet = true;

            if (clBoQCtgy != null)
            {
                // RNoPart, the label, the CPV code, the body and the totals are all handled
                // without _isEmpty checks. Only the three optional scalars after them are guarded.
                RNoPart = clBoQCtgy.att_RNoPart;

                // The CLblTx and CCPVCode holders copy nothing, so these two calls do not change
                // this instance.
                clLblTx.SetData(clBoQCtgy.LblTx());
                clCPVCode.SetData(clBoQCtgy.CPVCode());

                // A new CBoQBody is created on each call, so a second SetData replaces the earlier
                // body instead of merging into it.
                clBoQBody = new CBoQBody();
                clBoQBody.SetData(clBoQCtgy.BoQBody());

                // Whatever Totals() returns is passed straight to CTotals.SetData, and its result
                // is not checked.
                clTotals.SetData(clBoQCtgy.Totals());

                if (clBoQCtgy.ALNBGroupNo_isEmpty() == false) ALNBGroupNo = clBoQCtgy.ALNBGroupNo;
                if (clBoQCtgy.ALNBSerNo_isEmpty() == false) ALNBSerNo = clBoQCtgy.ALNBSerNo;
                if (clBoQCtgy.Accepted_isEmpty() == false) Accepted = clBoQCtgy.Accepted;


                // Catalog assignments are appended, so they build up across calls while the body
                // is replaced.
                foreach (G_Object q in clBoQCtgy.Nodes)
                {
                    if (q is GX_CtlgAssign)
                    {
                        CCtlgAssign cType = new CCtlgAssign();
                        cType.SetData((GX_CtlgAssign)q);
                        clCtlgAssignList.Add(cType);
                    }
                }
            }

            return (bRet);
        }

    }

    /// <summary>
    /// No fields. SetData only checks its argument for null, and the result is always true.
    /// </summary>
    public class CSubDescr
    {

        public Boolean SetData(GX_SubDescr clSubDescr)
        {
            Boolean bRet = true;

            if (clSubDescr != null)
            {

            }
            
            return (bRet);
        }

    }

    /// <summary>
    /// No fields. The two single holders and the list in CItem that use it therefore carry no
    /// reference data.
    /// </summary>
    public class CRefItem
    {

        public Boolean SetData(GX_RefItem clRefItem)
        {
            Boolean bRet = true;

            if (clRefItem != null)
            {

            }

            return (bRet);
        }

    }

    /// <summary>
    /// No fields. SetData always returns true.
    /// </summary>
    public class CProduct
    {

        public Boolean SetData(GX_Product clProduct)
        {
            Boolean bRet = true;

            if (clProduct != null)
            {

            }

            return (bRet);
        }

    }

    /// <summary>
    /// No fields. SetData takes a GX_BoQCtgy and always returns true without reading it.
    /// </summary>
    public class CQtyDeterm
    {

        public Boolean SetData(GX_BoQCtgy clQtyDeterm)
        {
            Boolean bRet = true;

            if (clQtyDeterm != null)
            {

            }

            return (bRet);
        }

    }

    /// <summary>
    /// Holds one bill-of-quantities item: numbering, flags, quantity, prices and their components,
    /// tax values, descriptive text and several child lists, all filled from a GX_Item node.
    /// </summary>
    public class CItem
    {
        //Bauzeit des Bieters zur Herstellung der vertraglichen Leistung in [Arbeitstage]. Optional. Siehe DA 81 ->  -GAEB_Anwendungshandbuch_Version_3.3-, Abschnitt 4.9.3.1 DP 81 Nebenangebotstest
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double? _UseDur = default(double?);     //Zahl
        /// <summary>
        /// The backing field starts as null, so a missing duration reads null.
        /// </summary>
        public double? UseDur
        {
            get
            {
                return this._UseDur;
            }
            set
            {
                this._UseDur = value;
            }
        }


        //Abgerechneter Aufmaßanteil der Position zum angewendeten Zeitpunkt. (max., z.B. 99999999.999 (8.7x nach dem Punkt))
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double? _BillQty = default(double?);     //Opt. Zahl
        /// <summary>
        /// Also starts as null, unlike the price values further down, which start at 0.
        /// </summary>
        public double? BillQty
        {
            get
            {
                return this._BillQty;
            }
            set
            {
                this._BillQty = value;
            }
        }


        /// <summary>
        /// Assigned unconditionally from the node's attribute in SetData, together with RNoIndex.
        /// </summary>
        public String RNoPart { get; set; } = null;     //Pflicht: 6stelliges Ordnungszahl;
        /// <summary>
        /// Overwritten on every non-null SetData call, even when the node has no index.
        /// </summary>
        public String RNoIndex { get; set; } = null;     //Optional, wird nur benötigt, wenn im BoQ auch Positionsmengen mit Index vorhanden sind. (2stellig unverdichtet Ordnungszahl)
        public UInt32 ALNGroupNo { get; set; } = 0;     //Optional
        public UInt32 ALNSerno { get; set; } = 0;     //Optional
        public String Accepted { get; set; } = null;     //Optional. Siehe DA 81 ->  -GAEB_Anwendungshandbuch_Version_3.3-, Abschnitt 4.9.3.1 DP 81 Nebenangebotstest / Kennzeichen
        public String Provis { get; set; } = null;     //Optional
        public String ProvisAccpt { get; set; } = null;     //Optional
        public String LumpSumItem { get; set; } = null;     //Optional
        public String HourIT { get; set; } = null;     //Optional
        public String KeyIT { get; set; } = null;     //Optional
        public String UPBkdn { get; set; } = null;     //Optional
        public String MarkupIT { get; set; } = null;     //Optional
        public UInt32 CONo { get; set; } = 0;     //Optional. Siehe DA 81 ->  -GAEB_Anwendungshandbuch_Version_3.3-, Abschnitt 4.9.3.1 DP 81 Nebenangebotstest / Nebenangebotsindex (z.B. "1" für NA1)
        public String COStatus { get; set; } = null;     //Optional. Siehe DA 81 ->  -GAEB_Anwendungshandbuch_Version_3.3-, Abschnitt 4.9.1 DP 81 Translocation. Artikeltyp für Rechnungsbrief oder NA-Rechnung.
        public String RefDescr { get; set; } = null;     //Optional. Siehe auch DA 81 ->  -GAEB_Anwendungshandbuch_Version_3.3-, Abschnitt 4.9.3.1 DP 81 Nebenangebotstest. Bezeichnung des Referenzwertes / Referenzwert). Optionale Bezeichnung des Referenzwerts im LV-Anteil vorangegangene Rechnungen. Falls nicht angegeben wird "Ref" belegt. Die Checksumme wird über die frei formulierbare Referenzmenge PosBkDnAmtRef gebildet.
        /// <summary>
        /// clRefRNo and clRefPerfNo are single holders filled from named accessors.
        /// clRefBaseItemList collects GX_RefItem child nodes separately.
        /// </summary>
        public CRefItem clRefRNo = new CRefItem();
        public CRefItem clRefPerfNo = new CRefItem();
        /// <summary>
        /// Grows by one entry per GX_RefItem child on each call and is never cleared.
        /// </summary>
        public List<CRefItem> clRefBaseItemList = new List<CRefItem>();
        public String QU { get; set; } = null;     //Optional
        public List<CCtlgAssign> clCtlgAssignList = new List<CCtlgAssign>();
        /// <summary>
        /// These nullable values start at 0 rather than null, so an item whose node lacks UP or a
        /// component reads 0. Example: a node with RNoPart "01" and no UP leaves UP at 0.
        /// </summary>
        public double? UP { get; set; } = 0;     //Optional, Default = "0"
        public double? UPComp1 { get; set; } = 0;     //Optional, Default = "0"
        public double? UPComp2 { get; set; } = 0;     //Optional, Default = "0"
        public double? UPComp3 { get; set; } = 0;     //Optional, Default = "0"
        public double? UPComp4 { get; set; } = 0;     //Optional, Default = "0"
        public double? UPComp5 { get; set; } = 0;     //Optional, Default = "0"
        public double? UPComp6 { get; set; } = 0;     //Optional, Default = "0"
        /// <summary>
        /// Starts at 0. SetData copies any non-empty value from the node without checking it
        /// against the note.
        /// </summary>
        public double? DiscountPcnt { get; set; } = 0;     //Wenn angegeben immer = 0, Default = "0"
        public double? IT { get; set; } = 0;     //Optional, Default = "0"
        public double? VAT { get; set; } = 0;     //Optional, Default = "0"
        public String PriceInfo { get; set; } = null;     //Optional. Siehe DA 81 ->  -GAEB_Anwendungshandbuch_Version_3.3-, Abschnitt 4.9.3.1 DP 81 Nebenangebotstest / Preis
        public double? TimeQU { get; set; } = 0;     //Optional, Default = 0
        /// <summary>
        /// Filled through Description() in SetData. Because CDescription keeps no data, it stays
        /// empty.
        /// </summary>
        public CDescription clDescription = new CDescription();
        public String SumDescr { get; set; } = null;     //Optional. Siehe auch DA 81 ->  -GAEB_Anwendungshandbuch_Version_3.3-, Abschnitt 4.9.3.1 DP 81 Nebenangebotstest / Zusammenstellung
        public List<CSubDescr> clSubDescrList = new List<CSubDescr>();
        public CProduct clProduct = new CProduct();
        public List<CCheckNote> clCheckNoteList = new List<CCheckNote>();
        /// <summary>
        /// clProduct and clQtyDeterm are created here but SetData never fills them.
        /// </summary>
        public CQtyDeterm clQtyDeterm = new CQtyDeterm();



        /// <summary>
        /// Copies attributes, guarded scalars, the two reference holders, the description and the
        /// summary text, then sorts child nodes into four lists. It always returns true, and a null
        /// node skips everything.
        /// </summary>
        public Boolean SetData(GX_Item clItem)
        {
            Boolean bRet = true;

            if (clItem != null)
            {

                // The two attribute values are copied without _isEmpty checks. Every other scalar
                // below is guarded.
                RNoPart = clItem.att_RNoPart;
                RNoIndex = clItem.att_RNoIndex;

                // The node's accessor names differ in case from the properties here (HourIt to
                // HourIT, ALNSerNo to ALNSerno), so changes on either side have to keep this
                // mapping in step.
                if (clItem.ALNGroupNo_isEmpty() == false) ALNGroupNo = clItem.ALNGroupNo;
                if (clItem.ALNSerNo_isEmpty() == false) ALNSerno = clItem.ALNSerNo;
                if (clItem.Accepted_isEmpty() == false) Accepted = clItem.Accepted;
                if (clItem.Provis_isEmpty() == false) Provis = clItem.Provis;
                if (clItem.ProvisAccpt_isEmpty() == false) ProvisAccpt = clItem.ProvisAccpt;
                if (clItem.LumpSumItem_isEmpty() == false) LumpSumItem = clItem.LumpSumItem;
                if (clItem.HourIt_isEmpty() == false) HourIT = clItem.HourIt;
                if (clItem.KeyIt_isEmpty() == false) KeyIT = clItem.KeyIt;
                if (clItem.UPBkdn_isEmpty() == false) UPBkdn = clItem.UPBkdn;
                if (clItem.MarkupIt_isEmpty() == false) MarkupIT = clItem.MarkupIt;
                if (clItem.CONo_isEmpty() == false) CONo = clItem.CONo;
                if (clItem.COStatus_isEmpty() == false) COStatus = clItem.COStatus;
                if (clItem.RefDescr_isEmpty() == false) RefDescr = clItem.RefDescr;
                if (clItem.UseDur_isEmpty() == false) UseDur = clItem.UseDur;
                if (clItem.BillQty_isEmpty() == false) BillQty = clItem.BillQty;
                if (clItem.QU_isEmpty() == false) QU = clItem.QU;
                if (clItem.UP_isEmpty() == false) UP = clItem.UP;
                if (clItem.UPComp1_isEmpty() == false) UPComp1 = clItem.UPComp1;
                if (clItem.UPComp2_isEmpty() == false) UPComp2 = clItem.UPComp2;
                if (clItem.UPComp3_isEmpty() == false) UPComp3 = clItem.UPComp3;
                if (clItem.UPComp4_isEmpty() == false) UPComp4 = clItem.UPComp4;
                if (clItem.UPComp5_isEmpty() == false) UPComp5 = clItem.UPComp5;
                if (clItem.UPComp6_isEmpty() == false) UPComp6 = clItem.UPComp6;
                if (clItem.DiscountPcnt_isEmpty() == false) DiscountPcnt = clItem.DiscountPcnt;
                if (clItem.IT_isEmpty() == false) IT = clItem.IT;
                if (clItem.VAT_isEmpty() == false) VAT = clItem.VAT;
                if (clItem.PriceInfo_isEmpty() == false) PriceInfo = clItem.PriceInfo;
                if (clItem.TimeQu_isEmpty() == false) TimeQU = clItem.TimeQu;

                // clRefRNo is filled from RefBaseItem() and clRefPerfNo from RefPerfNo(). Since
                // CRefItem holds no fields, neither call changes this instance.
                clRefRNo.SetData(clItem.RefBaseItem());
                clRefPerfNo.SetData(clItem.RefPerfNo());

                // Runs before SumDescr is copied, but the two steps do not depend on each other.
                clDescription.SetData(clItem.Description());

                if (clItem.SumDescr_isEmpty() == false) SumDescr = clItem.SumDescr;


                // The else-if chain sends each child to at most one of the four lists, checked in
                // the order shown. Children of any other type are ignored.
                foreach (G_Object q in clItem.Nodes)
                {
                    if (q is GX_RefItem)
                    {
                        CRefItem cType = new CRefItem();
                        cType.SetData((GX_RefItem)q);
                        clRefBaseItemList.Add(cType);
                    }
                    else if (q is GX_CtlgAssign)
                    {
                        CCtlgAssign cType = new CCtlgAssign();
                        cType.SetData((GX_CtlgAssign)q);
                        clCtlgAssignList.Add(cType);
                    }
                    else if (q is GX_SubDescr)
                    {
                        CSubDescr cType = new CSubDescr();
                        cType.SetData((GX_SubDescr)q);
                        clSubDescrList.Add(cType);
                    }
                    else if (q is GX_CheckNote)
                    {
                        CCheckNote cType = new CCheckNote();
                        cType.SetData((GX_CheckNote)q);
                        clCheckNoteList.Add(cType);
                    }

                }
            }

            return (bRet);
        }

    }

    /// <summary>
    /// No fields. SetData checks its argument for null and always returns true.
    /// </summary>
    public class CMarkupItem
    {
        public Boolean SetData(GX_MarkupItem clMarkupItem)
        {
            Boolean bRet = true;

            if (clMarkupItem != null)
            {

            }

            return (bRet);
        }

    }
}
