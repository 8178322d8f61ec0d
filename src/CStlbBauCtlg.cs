/*
 * Holds STLB-Bau catalog data and a list of ID entries, and renders them as the STLBBauCtlg and
 * STLBBauID XML fragments that CStlb wraps in STLBBau.
 */
namespace JalnoNix
{
    using System.Collections.Generic;

    internal class CStlbBauCtlg
    {
        public List<CStlbBauID> clArrStlbBauID = new List<CStlbBauID>();

        /// <summary>
        /// Not run on construction; until it is called, the string properties are null.
        /// </summary>
        public void Init()
        {
            this.CtlgName = "";
            this.VersDate = "";
            this.Wctg = "";
            this.CostGrp = "";
            this.Group = 0;
        }

        public string CtlgName { get; set; }

        public string VersDate { get; set; }

        public string Wctg { get; set; }

        public string CostGrp { get; set; }

        public int Group { get; set; }

        public string CreateElementCtlg()
        {
            string sC = "<STLBBauCtlg>";
            // CtlgName and WCtg are always written, escaped with SecurityElement.Escape. VersDate
            // appears only when non-empty and Group only when non-zero; CostGrp is never written.
            sC = sC + string.Format("<CtlgName>{0}</CtlgName >", System.Security.SecurityElement.Escape(this.CtlgName));
            if (!string.IsNullOrEmpty(this.VersDate))
            {
                sC = sC + string.Format("<VersDate>{0}</VersDate>", this.VersDate);
            }
            sC = sC + string.Format("<WCtg>{0}</WCtg>", System.Security.SecurityElement.Escape(this.Wctg));
            if (this.Group != 0)
            {
                sC = sC + string.Format("<Group>{0}</Group>", this.Group);
            }
            return (sC + "</STLBBauCtlg>");
        }

        /// <summary>
        /// Emits one STLBBauID block per list entry in list order, or an empty string for an empty
        /// list. OutlTextPart is written only when non-empty.
        /// </summary>
        public string CreateElementID()
        {
            string sID = "";
            foreach (CStlbBauID clStlbBauID in this.clArrStlbBauID)
            {
                sID = sID + "<STLBBauID>";
                sID = sID + string.Format("<ArtChrIdent>{0}</ArtChrIdent >", clStlbBauID.ArtChrIdent);
                sID = sID + string.Format("<ArtChIdx>{0}</ArtChIdx>", clStlbBauID.ArtChIdx);
                sID = sID + string.Format("<ChVIdent>{0}</ChVIdent>", clStlbBauID.ChVIdent);
                if (!string.IsNullOrEmpty(clStlbBauID.OutlTextPart))
                {
                    sID = sID + string.Format("<OutlTextPart>{0}</OutlTextPart>", System.Security.SecurityElement.Escape(clStlbBauID.OutlTextPart));
                }
                sID = sID + "</STLBBauID>";
            }
            return sID;
        }
    }
}
