/*
 * Edits the shared sPid option: Load copies it into txtPID, Change writes the text back and
 * returns OK, and Close returns Cancel without writing.
 */
using System;
using System.Windows.Forms;
using JalnoNix.Properties;

namespace JalnoNix
{
    public partial class Dlg_Parameter : Form
    {
        public Dlg_Parameter()
        {
            InitializeComponent();
        }

        private void Dlg_Parameter_FormClosed(object sender, FormClosedEventArgs e)
        {

        }

        private void pbClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void pb_Change_Click(object sender, EventArgs e)
        {
            // Stored exactly as typed, empty text included.
            COptionen.stcG_Optionen.sPid = txtPID.Text;
            DialogResult = DialogResult.OK;
        }

        private void Dlg_Parameter_Load(object sender, EventArgs e)
        {
            txtPID.Text = COptionen.stcG_Optionen.sPid;
        }
    }
}
