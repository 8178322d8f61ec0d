using System.Drawing;
using System.Windows.Forms;

namespace JalnoNix
{
    /// <summary>
    /// Wartefenster mit einer Statuszeile. Das zuletzt erzeugte, noch offene Fenster liefert
    /// getInstance; ohne Fenster ist es null.
    /// </summary>
    public class FrmWait : Form
    {
        private static FrmWait clG_Instance = null;
        private Label lblStatus = new Label();

        public FrmWait()
        {
            Text = "JalnoNix";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            TopMost = true;
            ClientSize = new Size(360, 80);
            lblStatus.Dock = DockStyle.Fill;
            lblStatus.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(lblStatus);
            clG_Instance = this;
            FormClosed += (sender, e) => { if (clG_Instance == this) clG_Instance = null; };
        }

        public static FrmWait getInstance()
        {
            return clG_Instance;
        }

        /// <summary>
        /// Statustext; wird sofort gezeichnet, weil stille Läufe keine Nachrichtenschleife haben.
        /// </summary>
        public string SetStatus
        {
            get { return lblStatus.Text; }
            set
            {
                lblStatus.Text = value;
                lblStatus.Refresh();
            }
        }
    }
}
