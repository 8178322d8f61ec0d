/*
 * Pairs an Ordnung string with a reference id; both start as null, and Clear sets them to empty
 * strings.
 */
namespace JalnoNix
{
	/// <summary>
	/// RefDescr
	/// </summary>
	internal class RefDescr
	{
		private string sG_Ordnung;
		private string sG_RefID;

		#region properties

		public string Ordnung
		{
			get { return sG_Ordnung; }
			set { sG_Ordnung = value; }
		}
		public string RefID
		{
			get { return sG_RefID; }
			set { sG_RefID = value; }
		}

		#endregion properties

		#region public functions

		public void Clear()
		{
			sG_Ordnung = "";
			sG_RefID = "";
		}

		#endregion public functions
	} // endclass RefDescr
}
