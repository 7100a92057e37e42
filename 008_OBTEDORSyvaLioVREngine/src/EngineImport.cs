/*
 * Lets the user pick an engine data file: a FolderViewCtrl does the browsing and parsing, and this
 * form only reacts to its two events, which are wired in InitializeComponent. A filter change
 * swaps the picture shown beside the browser. A successful parse copies the power, speed and
 * torque series and the correction into the public fields, sets bOpenClicked and hides the form.
 * Hiding does not dispose it, so those fields stay readable on this instance afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using OBTEDOR.SyvaLio.Simulator;

namespace OBTEDOR.SyvaLio.VREngine
{
    public class EngineImport :Form
    {
        #region Fields

        /// <summary>
        /// Filled only by DataParsedHandler after a successful parse, and null until then; the
        /// three lists are set together from the same event.
        /// </summary>
        public ArrayList speedData;
        public ArrayList torqueData;
        public ArrayList powerData;

        /// <summary>
        /// To indicate wether "Open" was clicked, need to distinquish between Open
        /// buttons being clicked and dialog being closed in other manner.
        /// </summary>
        public bool bOpenClicked = false;

        /// <summary>
        /// Correction from the last successful parse; unset if no parse succeeded.
        /// </summary>
        public PowerCorrection powerFactor;

        #endregion Fields

        #region constructor

        public EngineImport()
        {
            InitializeComponent();
        } 
        #endregion constructor

        /// <summary>
        /// Only the event's image is used; its filter string is ignored here.
        /// </summary>
        private void FilterChangedHandler(object source, FilterChangedEventArgs e)
        {
            fileFilterImage.Image = e.newImage;
        }

        private void DataParsedHandler(object source, DataParsedEventArgs e)
        {
            // A failed parse changes nothing: earlier data and bOpenClicked stay as they were and
            // the form remains visible.
            if(e.ParseSuccess == true)
            {
                // ArrayList(ICollection) copies the array's elements, so these lists do not track
                // later changes to the event's arrays.
                this.powerData = new ArrayList(e.powerData);
                this.speedData = new ArrayList(e.speedData);
                this.torqueData = new ArrayList(e.torqueData);
                this.powerFactor = e.pcf;

                // The flag is set before hiding, so any code watching for the hide can tell a
                // successful open from the window being closed another way.
                this.bOpenClicked = true;
                this.Hide();
            }
        }

        #region inside stuff

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Designer components are released only on an explicit Dispose, not from the finalizer
            // path.
            if( disposing )
            {
        		if(components != null)
        		{
                    components.Dispose();
        		}
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.folderViewCtrl1 = new OBTEDOR.SyvaLio.VREngine.FolderViewCtrl();
            this.fileFilterImage = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.fileFilterImage)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.fileFilterImage.BackgroundImage = global::OBTEDOR.SyvaLio.VREngine.Properties.Resources.panel_tile;
            this.fileFilterImage.Location = new System.Drawing.Point(12, 12);
            this.fileFilterImage.Name = "pictureBox1";
            this.fileFilterImage.Size = new System.Drawing.Size(210, 279);
            this.fileFilterImage.TabIndex = 1;
            this.fileFilterImage.TabStop = false;
            // 
            // folderViewCtrl1
            // 
            this.folderViewCtrl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.folderViewCtrl1.BackColor = System.Drawing.SystemColors.Control;
            this.folderViewCtrl1.BackgroundImage = global::OBTEDOR.SyvaLio.VREngine.Properties.Resources.panel_tile;
            this.folderViewCtrl1.Cursor = System.Windows.Forms.Cursors.Default;
            this.folderViewCtrl1.ForeColor = System.Drawing.Color.White;
            this.folderViewCtrl1.Location = new System.Drawing.Point(239, 12);
            this.folderViewCtrl1.MinimumSize = new System.Drawing.Size(463, 279);
            this.folderViewCtrl1.Name = "folderViewCtrl1";
            this.folderViewCtrl1.Size = new System.Drawing.Size(463, 279);
            this.folderViewCtrl1.TabIndex = 0;
            this.folderViewCtrl1.filter += new System.EventHandler<OBTEDOR.SyvaLio.VREngine.FilterChangedEventArgs>(this.FilterChangedHandler);
            this.folderViewCtrl1.parsed += new System.EventHandler<OBTEDOR.SyvaLio.VREngine.DataParsedEventArgs>(this.DataParsedHandler);
            //
            // EngineImport
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::OBTEDOR.SyvaLio.VREngine.Properties.Resources.panel_tile;
            this.ClientSize = new System.Drawing.Size(717, 299);
            this.Controls.Add(this.fileFilterImage);
            this.Controls.Add(this.folderViewCtrl1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EngineImport";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Open an Engine Data File.";
            ((System.ComponentModel.ISupportInitialize)(this.fileFilterImage)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion Windows Form Designer generated code

        #region components

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// ctrl that holds 2 file-browsers, the power,speed,torque and correctionfactors 
        /// import from file
        /// </summary>
        private FolderViewCtrl folderViewCtrl1;

        /// <summary>
        /// Image that shows wich fileformat is associated with the current filter
        /// </summary>
        private System.Windows.Forms.PictureBox fileFilterImage;

        #endregion components
        #endregion inside stuff
    }//End Class EngineImport
}//End Namespace OBTEDOR.SyvaLio.VREngine
