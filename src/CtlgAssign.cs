/*
 * Links a catalog id to a code and a GAEB 90 value, cutting the id to 20 and the other two to 100
 * characters.
 */
namespace JalnoNix
{
	/// <summary>
	/// Summary description for CtlgAssign.
	/// </summary>
	internal class CtlgAssign
	{
		private string sG_CtlgID;
		private string sG_CtlgCode;
		private string sG_GAEB90;

		public CtlgAssign(string sP_CtlgID, string sP_CtlgCode, string sP_GAEB90)
		{
			CtlgID    = sP_CtlgID;
			CtlgCode  = sP_CtlgCode;
			GAEB90    = sP_GAEB90;
		}

		public string CtlgID
		{
			get { return sG_CtlgID; }
			// Example: a 25-character id keeps its first 20. All three setters read Length, so a
			// null value throws, even from the constructor.
			set { if (value.Length > 20) sG_CtlgID   = value.Substring(0, 20); else sG_CtlgID   = value;}
		}
		public string CtlgCode
		{
			get { return sG_CtlgCode; }
			set { if (value.Length > 100) sG_CtlgCode   = value.Substring(0, 100); else sG_CtlgCode   = value;}
		}
		public string GAEB90
		{
			get { return sG_GAEB90; }
			set { if (value.Length > 100) sG_GAEB90   = value.Substring(0, 100); else sG_GAEB90   = value;}
		}
	}
}
