/*
 * Read-only record of a reference id, an unsigned number and a label, fixed when it is
 * constructed.
 */
namespace JalnoNix
{
	/// <summary>
	/// Summary description for PerfDescr.
	/// </summary>
	internal class PerfDescr
	{

		private string	sG_PerfLbl;
		private string  sG_RefID;
		private uint	nG_PerfNo;

		public PerfDescr(string sP_RefID, uint nP_PerfNo, string sP_PerfLbl)
		{
			// Values are stored as given, with no length or null checks.
			nG_PerfNo  = nP_PerfNo;
			sG_PerfLbl = sP_PerfLbl;
			sG_RefID   = sP_RefID;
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
}
