namespace BELTETRA.Organizer.Slideshow
{
    partial class EditSlideShowForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSlideShowForm));
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip = new _3rdParty.ToolStripEx();
            this.toolStripClose = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparatorClose = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparatorSave = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripAddPicture = new System.Windows.Forms.ToolStripButton();
            this.toolStripRemove = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripZoomIn = new System.Windows.Forms.ToolStripButton();
            this.toolStripZoomOut = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripPreview = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripProperties = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMore = new System.Windows.Forms.ToolStripDropDownButton();
            this.exportToFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.locateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.notesReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.slideShowControl = new BELTETRA.Organizer.Slideshow.SlideShowControl();
            this.statusStrip.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel,
            this.toolStripProgressBar});
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.Name = "statusStrip";
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            resources.ApplyResources(this.toolStripStatusLabel, "toolStripStatusLabel");
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            resources.ApplyResources(this.toolStripProgressBar, "toolStripProgressBar");
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.propertiesToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            resources.ApplyResources(this.propertiesToolStripMenuItem, "propertiesToolStripMenuItem");
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripClose,
            this.toolStripSeparatorClose,
            this.toolStripSave,
            this.toolStripSeparatorSave,
            this.toolStripAddPicture,
            this.toolStripRemove,
            this.toolStripSeparator3,
            this.toolStripZoomIn,
            this.toolStripZoomOut,
            this.toolStripSeparator4,
            this.toolStripPreview,
            this.toolStripSeparator6,
            this.toolStripProperties,
            this.toolStripSeparator1,
            this.toolStripMore});
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.Name = "toolStrip";
            // 
            // toolStripClose
            // 
            resources.ApplyResources(this.toolStripClose, "toolStripClose");
            this.toolStripClose.Name = "toolStripClose";
            this.toolStripClose.Click += new System.EventHandler(this.toolStripClose_Click);
            // 
            // toolStripSeparatorClose
            // 
            this.toolStripSeparatorClose.Name = "toolStripSeparatorClose";
            resources.ApplyResources(this.toolStripSeparatorClose, "toolStripSeparatorClose");
            // 
            // toolStripSave
            // 
            resources.ApplyResources(this.toolStripSave, "toolStripSave");
            this.toolStripSave.Name = "toolStripSave";
            this.toolStripSave.Click += new System.EventHandler(this.toolStripSave_Click);
            // 
            // toolStripSeparatorSave
            // 
            this.toolStripSeparatorSave.Name = "toolStripSeparatorSave";
            resources.ApplyResources(this.toolStripSeparatorSave, "toolStripSeparatorSave");
            // 
            // toolStripAddPicture
            // 
            resources.ApplyResources(this.toolStripAddPicture, "toolStripAddPicture");
            this.toolStripAddPicture.Name = "toolStripAddPicture";
            this.toolStripAddPicture.Click += new System.EventHandler(this.toolStripAddPicture_Click);
            // 
            // toolStripRemove
            // 
            this.toolStripRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.toolStripRemove, "toolStripRemove");
            this.toolStripRemove.Name = "toolStripRemove";
            this.toolStripRemove.Click += new System.EventHandler(this.toolStripRemove_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // toolStripZoomIn
            // 
            this.toolStripZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripZoomIn, "toolStripZoomIn");
            this.toolStripZoomIn.Name = "toolStripZoomIn";
            this.toolStripZoomIn.Click += new System.EventHandler(this.toolStripZoomIn_Click);
            // 
            // toolStripZoomOut
            // 
            this.toolStripZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripZoomOut, "toolStripZoomOut");
            this.toolStripZoomOut.Name = "toolStripZoomOut";
            this.toolStripZoomOut.Click += new System.EventHandler(this.toolStripZoomOut_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // toolStripPreview
            // 
            resources.ApplyResources(this.toolStripPreview, "toolStripPreview");
            this.toolStripPreview.Name = "toolStripPreview";
            this.toolStripPreview.Click += new System.EventHandler(this.toolStripPreview_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // toolStripProperties
            // 
            resources.ApplyResources(this.toolStripProperties, "toolStripProperties");
            this.toolStripProperties.Name = "toolStripProperties";
            this.toolStripProperties.Click += new System.EventHandler(this.toolStripProperties_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripMore
            // 
            this.toolStripMore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripMore.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportToFolderToolStripMenuItem,
            this.locateToolStripMenuItem,
            this.notesReportToolStripMenuItem});
            resources.ApplyResources(this.toolStripMore, "toolStripMore");
            this.toolStripMore.Name = "toolStripMore";
            // 
            // exportToFolderToolStripMenuItem
            // 
            resources.ApplyResources(this.exportToFolderToolStripMenuItem, "exportToFolderToolStripMenuItem");
            this.exportToFolderToolStripMenuItem.Name = "exportToFolderToolStripMenuItem";
            this.exportToFolderToolStripMenuItem.Click += new System.EventHandler(this.exportToFolderToolStripMenuItem_Click);
            // 
            // locateToolStripMenuItem
            // 
            resources.ApplyResources(this.locateToolStripMenuItem, "locateToolStripMenuItem");
            this.locateToolStripMenuItem.Name = "locateToolStripMenuItem";
            this.locateToolStripMenuItem.Click += new System.EventHandler(this.locateToolStripMenuItem_Click);
            // 
            // notesReportToolStripMenuItem
            // 
            this.notesReportToolStripMenuItem.Name = "notesReportToolStripMenuItem";
            resources.ApplyResources(this.notesReportToolStripMenuItem, "notesReportToolStripMenuItem");
            this.notesReportToolStripMenuItem.Click += new System.EventHandler(this.notesReportToolStripMenuItem_Click);
            // 
            // slideShowControl
            // 
            this.slideShowControl.AllowDrop = true;
            this.slideShowControl.BackColor = System.Drawing.Color.White;
            this.slideShowControl.ContextMenuStrip = this.contextMenuStrip;
            resources.ApplyResources(this.slideShowControl, "slideShowControl");
            this.slideShowControl.Name = "slideShowControl";
            this.slideShowControl.DragDrop += new System.Windows.Forms.DragEventHandler(this.slideShowControl_DragDrop);
            this.slideShowControl.DoubleClick += new System.EventHandler(this.slideShowControl_DoubleClick);
            this.slideShowControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.slideShowControl_KeyDown);
            // 
            // EditSlideShowForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.slideShowControl);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.toolStrip);
            this.Name = "EditSlideShowForm";
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.contextMenuStrip.ResumeLayout(false);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private _3rdParty.ToolStripEx toolStrip;
        private System.Windows.Forms.ToolStripButton toolStripClose;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorClose;
        private System.Windows.Forms.ToolStripButton toolStripSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorSave;
        private System.Windows.Forms.ToolStripButton toolStripAddPicture;
        private System.Windows.Forms.ToolStripButton toolStripRemove;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripZoomIn;
        private System.Windows.Forms.ToolStripButton toolStripZoomOut;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolStripPreview;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton toolStripProperties;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
        private SlideShowControl slideShowControl;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem propertiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton toolStripMore;
        private System.Windows.Forms.ToolStripMenuItem exportToFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem locateToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem notesReportToolStripMenuItem;
    }
}
