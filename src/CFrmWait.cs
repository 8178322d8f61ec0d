using System.Windows.Forms;
using JalnoNix;
using Gaeb;
using System.Data.Odbc;


namespace JalnoNix
{
    /// <summary>
    /// Holds one wait window shared by Show and Hide. Calling Show again closes the previous
    /// window first.
    /// </summary>
    class CFrmWait
    {
        static FrmWait clFrmWait;

        /// <summary>
        /// FrmWait anzeigen
        /// </summary>
        public static void Show()
        {
            if (clFrmWait != null)
                clFrmWait.Close();
            clFrmWait = new FrmWait();
            clFrmWait.Show();
            clFrmWait.BringToFront();
        }

        /// <summary>
        /// Close FrmWait
        /// </summary>
        public static void Hide()
        {
            clFrmWait.Close();
        }
    }
}
