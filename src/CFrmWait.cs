using System.Windows.Forms;
using JalnoNix;
using Gaeb;
using System.Data.Odbc;


namespace JalnoNix
{
    /// <summary>
    /// Holds one wait window shared by Show and Hide. Calling Show again replaces the reference to
    /// the previous window.
    /// </summary>
    class CFrmWait
    {
        static FrmWait clFrmWait;

        /// <summary>
        /// FrmWait anzeigen
        /// </summary>
        public static void Show()
        {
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
            return;
        }
    }
}
