namespace VALDEZO.Windows.Controls.Graphic2D.Forms
{
    partial class frmVALDEZOViewEdit2D
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ToolStripContainer1.ContentPanel.SuspendLayout();
            this.ToolStripContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ViewBox)).BeginInit();
            this.SuspendLayout();
            // 
            // ToolStripContainer1
            // 
            // 
            // ToolStripContainer1.ContentPanel
            // 
            this.ToolStripContainer1.ContentPanel.Size = new System.Drawing.Size(810, 511);
            // 
            // ViewBox
            // 
            this.ViewBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            // 
            // frmVALDEZOViewEdit2D
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(810, 583);
            this.Name = "frmVALDEZOViewEdit2D";
            this.Text = "frmVALDEZOViewEdit2D";
            this.Load += new System.EventHandler(this.frmVALDEZOViewEdit2D_Load);
            this.ToolStripContainer1.ContentPanel.ResumeLayout(false);
            this.ToolStripContainer1.ResumeLayout(false);
            this.ToolStripContainer1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ViewBox)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
