namespace JalnoNix
{
    partial class Dlg_Parameter
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txtPID = new System.Windows.Forms.TextBox();
            this.pbClose = new System.Windows.Forms.Button();
            this.pb_Change = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(27, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(25, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "PID";
            // 
            // txtPID
            // 
            this.txtPID.Location = new System.Drawing.Point(67, 28);
            this.txtPID.Name = "txtPID";
            this.txtPID.Size = new System.Drawing.Size(32, 20);
            this.txtPID.TabIndex = 1;
            // 
            // pbClose
            // 
            this.pbClose.Location = new System.Drawing.Point(24, 286);
            this.pbClose.Name = "pbClose";
            this.pbClose.Size = new System.Drawing.Size(75, 23);
            this.pbClose.TabIndex = 2;
            this.pbClose.Text = "Close";
            this.pbClose.UseVisualStyleBackColor = true;
            this.pbClose.Click += new System.EventHandler(this.pbClose_Click);
            // 
            // pb_Change
            // 
            this.pb_Change.Location = new System.Drawing.Point(164, 286);
            this.pb_Change.Name = "pb_Change";
            this.pb_Change.Size = new System.Drawing.Size(75, 23);
            this.pb_Change.TabIndex = 3;
            this.pb_Change.Text = "Change";
            this.pb_Change.UseVisualStyleBackColor = true;
            this.pb_Change.Click += new System.EventHandler(this.pb_Change_Click);
            // 
            // Dlg_Parameter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(268, 331);
            this.Controls.Add(this.pb_Change);
            this.Controls.Add(this.pbClose);
            this.Controls.Add(this.txtPID);
            this.Controls.Add(this.label1);
            this.Name = "Dlg_Parameter";
            this.Text = "Parameter";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Dlg_Parameter_FormClosed);
            this.Load += new System.EventHandler(this.Dlg_Parameter_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtPID;
        private System.Windows.Forms.Button pbClose;
        private System.Windows.Forms.Button pb_Change;
    }
}
