/*
 * Produces a one-item GAEB XML document as a single string. The constructor fills the header
 * properties with fixed defaults and today's local date. A caller then sets tgItem to an item
 * fragment. ToString normalises that fragment through TrimItem and inserts it, with the other
 * values, into a fixed template.
 */
using System;
using System.Windows.Forms;
using GaebToolBoxV330;

namespace JalnoNix
{
    class CStlb
    {

        public CStlb()
        {
            // Version	Versionsnummer Stan-dardformat
            // VersDate	Versionsdatum Standardformat
            // CD-ROMId	OPTIONAL: CD-ROM-Nummer des CD-ROM-Aussstellers
            // Date	Tagesdatum des Datenträgerherstellers
            // ProjId	Projekt-Identifikation
            // Name1	Projektbezeichnung
            // Cur CW-Währung Standardformat 
            // Label	Zeitpunktbezeichnung
            // DP	Ausschreibungspunkt
            // Bold		
            //Italic		
            Version = "3.1";
            VersDate = "2009-12";
            Date = DateTime.Now.ToString("yyyy-MM-dd");
            Name = "DBDV2LV";
            Cur = "EUR";
            DP = "81";
            BoQId = "BoQID1";
            LblBoQ = "STLB-Bau XML V2";
            tgItem = "";

        }

        #region Eigenschaften
        public string Version { get; set; }
        public string VersDate { get; set; }
        public string Date { get; set; }
        public string Name { get; set; }
        public string Cur { get; set; }
        public string DP { get; set; }
        public string BoQId { get; set; }
        public string LblBoQ { get; set; }
        public string tgItem { get; set; }
        #endregion


        /// <summary>
        /// Rewrites tgItem in place so it starts with one fixed Item tag, and drops anything before
        /// the first &lt;Qty. For example, &lt;Item
        /// RNoPart="5"&gt;&lt;Qty&gt;2&lt;/Qty&gt;&lt;/Item&gt; becomes that tag plus
        /// &lt;Qty&gt;2&lt;/Qty&gt;&lt;/Item&gt;. A fragment that starts with &lt;Qty also gets a
        /// closing &lt;/Item&gt;. A fragment without &lt;Qty stays unchanged. A second call cuts at
        /// the same &lt;Qty, so calling ToString again gives the same text.
        /// </summary>
        private string TrimItem()
        {
            string sQty = "<Qty";
            if (!tgItem.StartsWith(sQty))
            {
                int i = tgItem.IndexOf(sQty);
                if (i >= 0) tgItem = "<Item RNoPart = \"1\" ID = \"ID000001\" >" + tgItem.Substring(i);
            }
            else tgItem = "<Item RNoPart = \"1\" ID = \"ID000001\" >" + tgItem + "</Item>";
            return tgItem;
        }

        public override string ToString()
        {
            string strString = string.Format("<GAEB xmlns=\"http://www.gaeb.de/GAEB_DA_XML/200407\"><GAEBInfo><Version>{0}</Version><VersDate>{1}</VersDate><Date>{2}</Date></GAEBInfo><PrjInfo><NamePrj>{3}</NamePrj><Cur>{4}</Cur></PrjInfo><Award><DP>{5}</DP><BoQ ID=\"{6}\" > <BoQInfo><Name>{3}</Name><LblBoQ>{7}</LblBoQ><OutlCompl>AllTxt</OutlCompl><BoQBkdn><Type>Item</Type><Length>1</Length><Num>Yes</Num></BoQBkdn></BoQInfo><BoQBody><Itemlist>{8}</Itemlist></BoQBody></BoQ></Award></GAEB>", 
                Version, VersDate, Date, Name, Cur, DP, BoQId, LblBoQ, TrimItem());
            // Line breaks anywhere become spaces, including those inside the item text, so the
            // result is one line.
            strString = strString.Replace('\r', ' ');
            strString = strString.Replace('\n', ' ');
            return strString;
        }

    }
}
