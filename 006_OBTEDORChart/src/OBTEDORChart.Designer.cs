namespace OBTEDOR.Chart
{
    partial class OBTEDORChart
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OBTEDORChart));
            this.cmdEndZoom = new System.Windows.Forms.Button();
            this.timerTip = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // cmdEndZoom
            // 
            this.cmdEndZoom.BackColor = System.Drawing.Color.Transparent;
            this.cmdEndZoom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.cmdEndZoom.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.cmdEndZoom.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.cmdEndZoom.FlatAppearance.BorderSize = 0;
            this.cmdEndZoom.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.cmdEndZoom.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.cmdEndZoom.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdEndZoom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.cmdEndZoom.Image = ((System.Drawing.Image)(resources.GetObject("cmdEndZoom.Image")));
            this.cmdEndZoom.Location = new System.Drawing.Point(-1, -1);
            this.cmdEndZoom.Margin = new System.Windows.Forms.Padding(1);
            this.cmdEndZoom.Name = "cmdEndZoom";
            this.cmdEndZoom.Size = new System.Drawing.Size(20, 20);
            this.cmdEndZoom.TabIndex = 0;
            this.cmdEndZoom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cmdEndZoom.UseVisualStyleBackColor = false;
            this.cmdEndZoom.Visible = false;
            this.cmdEndZoom.Click += new System.EventHandler(this.cmdEndZoom_Click);
            // 
            // timerTip
            // 
            this.timerTip.Interval = 2000;
            this.timerTip.Tick += new System.EventHandler(this.timerTip_Tick);
            // 
            // OBTEDORChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.cmdEndZoom);
            this.Cursor = System.Windows.Forms.Cursors.Cross;
            this.DoubleBuffered = true;
            this.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.Name = "OBTEDORChart";
            this.Size = new System.Drawing.Size(503, 238);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OBTEDORChart_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OBTEDORChart_MouseMove);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OBTEDORChart_MouseClick);
            this.Resize += new System.EventHandler(this.OBTEDORChart_Resize);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OBTEDORChart_Paint);
            this.MouseLeave += new System.EventHandler(this.OBTEDORChart_MouseLeave);
            this.MouseHover += new System.EventHandler(this.OBTEDORChart_MouseHover);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OBTEDORChart_MouseUp);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button cmdEndZoom;
        private System.Windows.Forms.Timer timerTip;
        

    }
}
