/*
 * Catalog entry with an id, a type and a name; the setters cut the id to 20 and the name to 80
 * characters, and turn a null type into an empty string.
 */
namespace JalnoNix
{
	/// <summary>
	/// Summary description for CtgCtlg.
	/// </summary>
	internal class CtgCtlg
	{
		private string	sG_CtlgID;
		private string	sG_CtlgType;
		private string	sG_CtlgName;

		public CtgCtlg(string sP_CtlgID, string sP_CtlgType, string sP_CtlgName)
		{
			CtlgID	  = sP_CtlgID;
			CtlgType  = sP_CtlgType;
			CtlgName  = sP_CtlgName;
		}
		public string CtlgID
		{
			get { return sG_CtlgID; }
			// The id and the name must not be null, since Length is read; a null here throws, even
			// from the constructor.
			set { if (value.Length > 20) sG_CtlgID   = value.Substring(0, 20); else sG_CtlgID   = value;}
		}
		public string CtlgType
		{
			get { return sG_CtlgType; }
			set { sG_CtlgType   = (value==null)?"":value;}
		}
		public string CtlgName
		{
			get { return sG_CtlgName; }
			set { if (value.Length > 80) sG_CtlgName   = value.Substring(0, 80); else sG_CtlgName   = value;}

		}
	}
}
