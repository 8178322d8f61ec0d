/*
 * Adapts the toolbox's progress callback to a status-strip progress bar fixed to the range 0 to
 * 100.
 */
using System;
using System.Windows.Forms;

namespace JalnoNix
{
    class Progress : GaebToolBoxV330.G_Progress
    {
        #region Variablen
        private ToolStripProgressBar clProgressbar;
        #endregion
        #region G_Progress - Methoden die überschrieben werden können
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="clP_Progressbar"></param>
        public Progress(ToolStripProgressBar clP_Progressbar)
        {
            clProgressbar = clP_Progressbar;
            clProgressbar.Minimum = 0;
            clProgressbar.Maximum = 100;
        }

        public override void setPos(int v)
        {
            // Values outside 0 to 100 throw. DoEvents lets the bar repaint while the caller keeps
            // the UI thread busy.
            clProgressbar.Value = v;
            Application.DoEvents();
        }

        #endregion
    }
}
