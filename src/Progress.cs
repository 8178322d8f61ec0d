/*
 * Shows GaebToolBox progress on a toolbar progress bar fixed to the range 0 to 100.
 */
namespace JalnoNix
{
    using GaebToolBoxV330;
    using System;
    using System.Windows.Forms;

    internal class Progress : G_Progress
    {
        private ToolStripProgressBar clProgressbar;

        public Progress(ToolStripProgressBar clP_Progressbar)
        {
            this.clProgressbar = clP_Progressbar;
            this.clProgressbar.Minimum = 0;
            this.clProgressbar.Maximum = 100;
        }

        public override void setPos(int v)
        {
            this.clProgressbar.Value = v;
            // DoEvents lets the bar repaint while the caller keeps the UI thread busy.
            Application.DoEvents();
        }
    }
}
