/*
 * Holds a quantity with its percentage and a growing list of CtlgAssign entries.
 */
using System.Collections;

namespace JalnoNix
{
	/// <summary>
	/// Summary description for QtySplit.
	/// </summary>
	internal class QtySplit
	{
		private decimal dG_QtyPcnt;
		private decimal dG_Qty;
		private ArrayList clG_CtlgAssign = new ArrayList();

		public QtySplit(decimal dP_QtyPcnt, decimal dP_Qty)
		{
			QtyPcnt = dP_QtyPcnt;
			Qty = dP_Qty;
		}

		public decimal QtyPcnt
		{
			get { return dG_QtyPcnt; }
			set { dG_QtyPcnt = value; }
		}

		public decimal Qty
		{
			get { return dG_Qty; }
			set { dG_Qty = value; }
		}

		public void setCtlgAssign(CtlgAssign clP_CtlgAssign)
		{
			// Appends with no duplicate check. The CtlgAssign property returns this same list, so
			// callers can change it directly.
			clG_CtlgAssign.Add(clP_CtlgAssign);
		}

		public ArrayList CtlgAssign
		{
			get { return clG_CtlgAssign; }
		}

	}
}
