namespace OBTEDOR.SyvaLio
{
    partial class DragStrip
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
            this.SuspendLayout();
            // 
            // DragStrip
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.DoubleBuffered = true;
            this.Name = "DragStrip";
            this.Size = new System.Drawing.Size(710, 125);
            this.Load += new System.EventHandler(this.DragStrip_Load);
            this.Resize += new System.EventHandler(this.DragStrip_Resize);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DragStrip_Paint);
            this.ResumeLayout(false);
        }
    }
}
