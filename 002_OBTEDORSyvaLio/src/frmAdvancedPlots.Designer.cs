namespace OBTEDOR.SyvaLio {
  partial class frmAdvancedPlots {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAdvancedPlots));
      this.chartAdvancedPlots = new OBTEDOR.Chart.OBTEDORChart();
      this.cmdAcceleration = new System.Windows.Forms.Button();
      this.cmdRpmDistance = new System.Windows.Forms.Button();
      this.cmdDShaftTorque = new System.Windows.Forms.Button();
      this.cmdRpmTime = new System.Windows.Forms.Button();
      this.cmdSpeedDist = new System.Windows.Forms.Button();
      this.cmdGearProfiles = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // chartAdvancedPlots
      // 
      this.chartAdvancedPlots.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.chartAdvancedPlots.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.chartAdvancedPlots.BackColor = System.Drawing.Color.White;
      this.chartAdvancedPlots.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.chartAdvancedPlots.Cursor = System.Windows.Forms.Cursors.Cross;
      this.chartAdvancedPlots.DataSmoothing = false;
      this.chartAdvancedPlots.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.chartAdvancedPlots.LegendFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.chartAdvancedPlots.LegendVisible = false;
      this.chartAdvancedPlots.LegendWidth = 0;
      this.chartAdvancedPlots.Location = new System.Drawing.Point(7, 48);
      this.chartAdvancedPlots.Margin = new System.Windows.Forms.Padding(50, 30, 20, 30);
      this.chartAdvancedPlots.MaximumXAxis = null;
      this.chartAdvancedPlots.MaximumYAxis = null;
      this.chartAdvancedPlots.MinimumXAxis = null;
      this.chartAdvancedPlots.MinimumYAxis = null;
      this.chartAdvancedPlots.Name = "chartAdvancedPlots";
      this.chartAdvancedPlots.ScaleFont = new System.Drawing.Font("Microsoft Sans Serif", 7F);
      this.chartAdvancedPlots.ScalePoints = 5;
      this.chartAdvancedPlots.Size = new System.Drawing.Size(789, 367);
      this.chartAdvancedPlots.TabIndex = 0;
      this.chartAdvancedPlots.Title = "Advanced Plots";
      this.chartAdvancedPlots.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      // 
      // cmdAcceleration
      // 
      this.cmdAcceleration.BackColor = System.Drawing.Color.Transparent;
      this.cmdAcceleration.BackgroundImage = global::OBTEDOR.SyvaLio.Properties.Resources.button_smallBlue_search;
      this.cmdAcceleration.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.cmdAcceleration.Cursor = System.Windows.Forms.Cursors.Hand;
      this.cmdAcceleration.FlatAppearance.BorderSize = 0;
      this.cmdAcceleration.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
      this.cmdAcceleration.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
      this.cmdAcceleration.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.cmdAcceleration.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.cmdAcceleration.ForeColor = System.Drawing.Color.Black;
      this.cmdAcceleration.Location = new System.Drawing.Point(7, 12);
      this.cmdAcceleration.Name = "cmdAcceleration";
      this.cmdAcceleration.Size = new System.Drawing.Size(104, 30);
      this.cmdAcceleration.TabIndex = 5;
      this.cmdAcceleration.Text = "Acceleration";
      this.cmdAcceleration.UseVisualStyleBackColor = false;
      this.cmdAcceleration.Click += new System.EventHandler(this.cmdAcceleration_Click);
      // 
      // cmdRpmDistance
      // 
      this.cmdRpmDistance.BackColor = System.Drawing.Color.Transparent;
      this.cmdRpmDistance.BackgroundImage = global::OBTEDOR.SyvaLio.Properties.Resources.button_smallBlue_search;
      this.cmdRpmDistance.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.cmdRpmDistance.Cursor = System.Windows.Forms.Cursors.Hand;
      this.cmdRpmDistance.FlatAppearance.BorderSize = 0;
      this.cmdRpmDistance.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
      this.cmdRpmDistance.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
      this.cmdRpmDistance.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.cmdRpmDistance.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.cmdRpmDistance.ForeColor = System.Drawing.Color.Black;
      this.cmdRpmDistance.Location = new System.Drawing.Point(263, 12);
      this.cmdRpmDistance.Name = "cmdRpmDistance";
      this.cmdRpmDistance.Size = new System.Drawing.Size(142, 30);
      this.cmdRpmDistance.TabIndex = 6;
      this.cmdRpmDistance.Text = "RPM vs Distance";
      this.cmdRpmDistance.UseVisualStyleBackColor = false;
      this.cmdRpmDistance.Click += new System.EventHandler(this.cmdRpmDistance_Click);
      // 
      // cmdDShaftTorque
      // 
      this.cmdDShaftTorque.BackColor = System.Drawing.Color.Transparent;
      this.cmdDShaftTorque.BackgroundImage = global::OBTEDOR.SyvaLio.Properties.Resources.button_smallBlue_search;
      this.cmdDShaftTorque.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.cmdDShaftTorque.Cursor = System.Windows.Forms.Cursors.Hand;
      this.cmdDShaftTorque.FlatAppearance.BorderSize = 0;
      this.cmdDShaftTorque.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
      this.cmdDShaftTorque.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
      this.cmdDShaftTorque.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.cmdDShaftTorque.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.cmdDShaftTorque.ForeColor = System.Drawing.Color.Black;
      this.cmdDShaftTorque.Location = new System.Drawing.Point(530, 12);
      this.cmdDShaftTorque.Name = "cmdDShaftTorque";
      this.cmdDShaftTorque.Size = new System.Drawing.Size(149, 30);
      this.cmdDShaftTorque.TabIndex = 7;
      this.cmdDShaftTorque.Text = "Drive Shaft Torque";
      this.cmdDShaftTorque.UseVisualStyleBackColor = false;
      this.cmdDShaftTorque.Click += new System.EventHandler(this.cmdDShaftTorque_Click);
      // 
      // cmdRpmTime
      // 
      this.cmdRpmTime.BackColor = System.Drawing.Color.Transparent;
      this.cmdRpmTime.BackgroundImage = global::OBTEDOR.SyvaLio.Properties.Resources.button_smallBlue_search;
      this.cmdRpmTime.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.cmdRpmTime.Cursor = System.Windows.Forms.Cursors.Hand;
      this.cmdRpmTime.FlatAppearance.BorderSize = 0;
      this.cmdRpmTime.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
      this.cmdRpmTime.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
      this.cmdRpmTime.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.cmdRpmTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.cmdRpmTime.ForeColor = System.Drawing.Color.Black;
      this.cmdRpmTime.Location = new System.Drawing.Point(411, 12);
      this.cmdRpmTime.Name = "cmdRpmTime";
      this.cmdRpmTime.Size = new System.Drawing.Size(113, 30);
      this.cmdRpmTime.TabIndex = 8;
      this.cmdRpmTime.Text = "RPM vs Time";
      this.cmdRpmTime.UseVisualStyleBackColor = false;
      this.cmdRpmTime.Click += new System.EventHandler(this.cmdRpmTime_Click);
      // 
      // cmdSpeedDist
      // 
      this.cmdSpeedDist.BackColor = System.Drawing.Color.Transparent;
      this.cmdSpeedDist.BackgroundImage = global::OBTEDOR.SyvaLio.Properties.Resources.button_smallBlue_search;
      this.cmdSpeedDist.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.cmdSpeedDist.Cursor = System.Windows.Forms.Cursors.Hand;
      this.cmdSpeedDist.FlatAppearance.BorderSize = 0;
      this.cmdSpeedDist.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
      this.cmdSpeedDist.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
      this.cmdSpeedDist.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.cmdSpeedDist.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.cmdSpeedDist.ForeColor = System.Drawing.Color.Black;
      this.cmdSpeedDist.Location = new System.Drawing.Point(117, 12);
      this.cmdSpeedDist.Name = "cmdSpeedDist";
      this.cmdSpeedDist.Size = new System.Drawing.Size(140, 30);
      this.cmdSpeedDist.TabIndex = 9;
      this.cmdSpeedDist.Text = "Speed vs Distance";
      this.cmdSpeedDist.UseVisualStyleBackColor = false;
      this.cmdSpeedDist.Click += new System.EventHandler(this.cmdSpeedDist_Click);
      // 
      // cmdGearProfiles
      // 
      this.cmdGearProfiles.BackColor = System.Drawing.Color.Transparent;
      this.cmdGearProfiles.BackgroundImage = global::OBTEDOR.SyvaLio.Properties.Resources.button_smallBlue_search;
      this.cmdGearProfiles.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.cmdGearProfiles.Cursor = System.Windows.Forms.Cursors.Hand;
      this.cmdGearProfiles.FlatAppearance.BorderSize = 0;
      this.cmdGearProfiles.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
      this.cmdGearProfiles.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
      this.cmdGearProfiles.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.cmdGearProfiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.cmdGearProfiles.ForeColor = System.Drawing.Color.Black;
      this.cmdGearProfiles.Location = new System.Drawing.Point(685, 12);
      this.cmdGearProfiles.Name = "cmdGearProfiles";
      this.cmdGearProfiles.Size = new System.Drawing.Size(114, 30);
      this.cmdGearProfiles.TabIndex = 10;
      this.cmdGearProfiles.Text = "Gear Profiles";
      this.cmdGearProfiles.UseVisualStyleBackColor = false;
      this.cmdGearProfiles.Click += new System.EventHandler(this.cmdGearProfiles_Click);
      // 
      // frmAdvancedPlots
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackgroundImage = global::OBTEDOR.SyvaLio.Properties.Resources.PanelBG_Tile;
      this.ClientSize = new System.Drawing.Size(805, 421);
      this.Controls.Add(this.cmdGearProfiles);
      this.Controls.Add(this.cmdSpeedDist);
      this.Controls.Add(this.cmdRpmTime);
      this.Controls.Add(this.cmdDShaftTorque);
      this.Controls.Add(this.cmdRpmDistance);
      this.Controls.Add(this.chartAdvancedPlots);
      this.Controls.Add(this.cmdAcceleration);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "frmAdvancedPlots";
      this.Text = "Advanced Plots";
      this.ResumeLayout(false);

    }

    #endregion

    private OBTEDOR.Chart.OBTEDORChart chartAdvancedPlots;
    private System.Windows.Forms.Button cmdAcceleration;
    private System.Windows.Forms.Button cmdRpmDistance;
    private System.Windows.Forms.Button cmdDShaftTorque;
    private System.Windows.Forms.Button cmdRpmTime;
    private System.Windows.Forms.Button cmdSpeedDist;
    private System.Windows.Forms.Button cmdGearProfiles;
  }
}
