/*
 * Wraps a flat, single-button ToolBar so that pressing the button drops down a context menu. A
 * mouse-down over the button, with a menu assigned and the button not yet pushed, marks it pushed
 * and shows the menu just below it. The control's Paint handler clears Pushed, so the pressed look
 * lasts only until the next repaint, which the mouse-down handler requests with Invalidate. The
 * public properties forward to the inner toolbar and button, apart from the menu, which is kept in
 * a field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using OBTEDOR.SyvaLio.Simulator;

namespace OBTEDOR.SyvaLio.VREngine
{
    /// <summary>
    /// A toolbar button that shows a context menu when it is pressed.
    /// </summary>
    public class ToolbarDropDownButton : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Inner toolbar and its only button; the button is 24x20 while the toolbar is 240 pixels
        /// wide.
        /// </summary>
        private System.Windows.Forms.ToolBar w_toolBar;
        private System.Windows.Forms.ToolBarButton w_toolBarButton;
        private System.Windows.Forms.ContextMenu m_contextMenu;

        public ToolbarDropDownButton()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.w_toolBar = new System.Windows.Forms.ToolBar();
            this.w_toolBarButton = new System.Windows.Forms.ToolBarButton();
            this.SuspendLayout();
            // 
            // w_toolBar
            // 
            this.w_toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.w_toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.w_toolBarButton});
            this.w_toolBar.ButtonSize = new System.Drawing.Size(24, 20);
            this.w_toolBar.DropDownArrows = true;
            this.w_toolBar.Location = new System.Drawing.Point(0, 0);
            this.w_toolBar.Name = "w_toolBar";
            this.w_toolBar.ShowToolTips = true;
            this.w_toolBar.Size = new System.Drawing.Size(240, 28);
            this.w_toolBar.TabIndex = 12;
            this.w_toolBar.Wrappable = false;
            this.w_toolBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.On_toolBar_MouseDown);
            // 
            // w_toolBarButton
            // 
            this.w_toolBarButton.ImageIndex = 0;
            this.w_toolBarButton.Name = "w_toolBarButton";
            this.w_toolBarButton.ToolTipText = "Test ing";
            // 
            // ToolbarDropDownButton
            // 
            this.Controls.Add(this.w_toolBar);
            this.Name = "ToolbarDropDownButton";
            this.Size = new System.Drawing.Size(240, 48);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.On_ToolbarDropDownButton_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


        /// <summary>
        /// Gets or sets the toolbar context menu.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ContextMenu ToolBarContextMenu
        {
            get{ return m_contextMenu; }
            set{ m_contextMenu = value; }
        }

        /// <summary>
        /// Forwarded to the inner toolbar; ToolBarImageIndex picks from this list and defaults to
        /// 0.
        /// </summary>
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
        public ImageList ToolBarImageList
        {
            get{ return w_toolBar.ImageList; }
            set{ w_toolBar.ImageList = value; }
        }

        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
        public int ToolBarImageIndex
        {
            get{ return w_toolBarButton.ImageIndex; }
            set{ w_toolBarButton.ImageIndex = value; }
        }

        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
        public string ToolBarToolTipText
        {
            get{ return this.w_toolBarButton.ToolTipText; }
            set{ this.w_toolBarButton.ToolTipText = value; }
        }

        /// <summary>
        /// Read-only, so callers can change other settings of the inner button but cannot replace
        /// it.
        /// </summary>
        public ToolBarButton ToolBarButton
        {
            get{ return this.w_toolBarButton; }
        }

        /*
         * Event
         * Display context menu
         */
        private void On_toolBar_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // With no menu assigned, a click neither pushes the button nor shows anything.
            if( m_contextMenu == null )
                return;

            // The event comes from the toolbar, so e.X and e.Y are in the same coordinates as the
            // button rectangle; clicks on the empty rest of the 240-pixel strip are ignored.
            if( !w_toolBarButton.Rectangle.Contains(new System.Drawing.Point( e.X, e.Y )) )
                return;

            // If the button is already pushed, a second click before the next repaint shows no
            // second menu.
            if( !w_toolBarButton.Pushed )
            {
                w_toolBarButton.Pushed = true;
                // The menu opens 22 pixels below the toolbar's top-left corner, just under the
                // 20-pixel-high button.
                ToolBarContextMenu.Show(w_toolBar,new System.Drawing.Point(0, 22));
                // Requests the repaint whose Paint handler resets Pushed.
                this.Invalidate();
            }
        }

        /*
         * Event
         * Unpush toolbarbutton
         */
        private void On_ToolbarDropDownButton_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Runs on every repaint of the control, so Pushed never outlasts one.
            w_toolBarButton.Pushed = false;
        }
    }//End Class ToolbarDropDownButton
}//End Namespace OBTEDOR.SyvaLio.VREngine
