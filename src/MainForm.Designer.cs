namespace Stencil {
    partial class MainForm {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pageSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stencilBox = new Stencil.StencilBox();
            this.settingsPanel = new System.Windows.Forms.Panel();
            this.fontLabel = new System.Windows.Forms.Label();
            this.fontBox = new Stencil.comboDownUpBox();
            this.wordWrapCheckBox = new System.Windows.Forms.CheckBox();
            this.autoAngleCheckBox = new System.Windows.Forms.CheckBox();
            this.zoomLabel = new System.Windows.Forms.Label();
            this.zoomUpDown = new System.Windows.Forms.NumericUpDown();
            this.horizontalLabel = new System.Windows.Forms.Label();
            this.horizontalComboBox = new System.Windows.Forms.ComboBox();
            this.verticalLabel = new System.Windows.Forms.Label();
            this.verticalComboBox = new System.Windows.Forms.ComboBox();
            this.gridUnitLabel = new System.Windows.Forms.Label();
            this.gridUnitComboBox = new System.Windows.Forms.ComboBox();
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.printDocument = new System.Drawing.Printing.PrintDocument();
            this.pageSetupDialog = new System.Windows.Forms.PageSetupDialog();
            this.printDialog = new System.Windows.Forms.PrintDialog();
            this.menuStrip.SuspendLayout();
            this.settingsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zoomUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip.Name = "menuStrip";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pageSetupToolStripMenuItem,
            this.printToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Text = "&File";
            this.pageSetupToolStripMenuItem.Text = "Page Set&up...";
            this.pageSetupToolStripMenuItem.Click += new System.EventHandler(this.pageSetupToolStripMenuItem_Click);
            this.printToolStripMenuItem.Text = "&Print...";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Text = "&Help";
            this.aboutToolStripMenuItem.Text = "&About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // stencilBox
            // 
            this.stencilBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.stencilBox.Name = "stencilBox";
            // 
            // settingsPanel
            // 
            this.settingsPanel.Controls.Add(this.fontLabel);
            this.settingsPanel.Controls.Add(this.fontBox);
            this.settingsPanel.Controls.Add(this.wordWrapCheckBox);
            this.settingsPanel.Controls.Add(this.autoAngleCheckBox);
            this.settingsPanel.Controls.Add(this.zoomLabel);
            this.settingsPanel.Controls.Add(this.zoomUpDown);
            this.settingsPanel.Controls.Add(this.horizontalLabel);
            this.settingsPanel.Controls.Add(this.horizontalComboBox);
            this.settingsPanel.Controls.Add(this.verticalLabel);
            this.settingsPanel.Controls.Add(this.verticalComboBox);
            this.settingsPanel.Controls.Add(this.gridUnitLabel);
            this.settingsPanel.Controls.Add(this.gridUnitComboBox);
            this.settingsPanel.Controls.Add(this.propertyGrid);
            this.settingsPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.settingsPanel.Name = "settingsPanel";
            this.settingsPanel.Size = new System.Drawing.Size(260, 626);
            // 
            // fontLabel
            // 
            this.fontLabel.AutoSize = true;
            this.fontLabel.Location = new System.Drawing.Point(6, 9);
            this.fontLabel.Name = "fontLabel";
            this.fontLabel.Text = "Font";
            // 
            // fontBox
            // 
            this.fontBox.Location = new System.Drawing.Point(70, 6);
            this.fontBox.Name = "fontBox";
            this.fontBox.Size = new System.Drawing.Size(184, 21);
            // 
            // wordWrapCheckBox
            // 
            this.wordWrapCheckBox.AutoSize = true;
            this.wordWrapCheckBox.Location = new System.Drawing.Point(9, 33);
            this.wordWrapCheckBox.Name = "wordWrapCheckBox";
            this.wordWrapCheckBox.Text = "Word wrap";
            // 
            // autoAngleCheckBox
            // 
            this.autoAngleCheckBox.AutoSize = true;
            this.autoAngleCheckBox.Location = new System.Drawing.Point(130, 33);
            this.autoAngleCheckBox.Name = "autoAngleCheckBox";
            this.autoAngleCheckBox.Text = "Auto angle";
            // 
            // zoomLabel
            // 
            this.zoomLabel.AutoSize = true;
            this.zoomLabel.Location = new System.Drawing.Point(6, 62);
            this.zoomLabel.Name = "zoomLabel";
            this.zoomLabel.Text = "Zoom";
            // 
            // zoomUpDown
            // 
            this.zoomUpDown.DecimalPlaces = 1;
            this.zoomUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.zoomUpDown.Location = new System.Drawing.Point(70, 60);
            this.zoomUpDown.Maximum = new decimal(new int[] { 2, 0, 0, 0 });
            this.zoomUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
            this.zoomUpDown.Name = "zoomUpDown";
            this.zoomUpDown.Size = new System.Drawing.Size(60, 20);
            this.zoomUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // horizontalLabel
            // 
            this.horizontalLabel.AutoSize = true;
            this.horizontalLabel.Location = new System.Drawing.Point(6, 89);
            this.horizontalLabel.Name = "horizontalLabel";
            this.horizontalLabel.Text = "Horizontal";
            // 
            // horizontalComboBox
            // 
            this.horizontalComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.horizontalComboBox.Location = new System.Drawing.Point(70, 86);
            this.horizontalComboBox.Name = "horizontalComboBox";
            this.horizontalComboBox.Size = new System.Drawing.Size(184, 21);
            // 
            // verticalLabel
            // 
            this.verticalLabel.AutoSize = true;
            this.verticalLabel.Location = new System.Drawing.Point(6, 116);
            this.verticalLabel.Name = "verticalLabel";
            this.verticalLabel.Text = "Vertical";
            // 
            // verticalComboBox
            // 
            this.verticalComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.verticalComboBox.Location = new System.Drawing.Point(70, 113);
            this.verticalComboBox.Name = "verticalComboBox";
            this.verticalComboBox.Size = new System.Drawing.Size(184, 21);
            // 
            // gridUnitLabel
            // 
            this.gridUnitLabel.AutoSize = true;
            this.gridUnitLabel.Location = new System.Drawing.Point(6, 143);
            this.gridUnitLabel.Name = "gridUnitLabel";
            this.gridUnitLabel.Text = "Grid unit";
            // 
            // gridUnitComboBox
            // 
            this.gridUnitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.gridUnitComboBox.Location = new System.Drawing.Point(70, 140);
            this.gridUnitComboBox.Name = "gridUnitComboBox";
            this.gridUnitComboBox.Size = new System.Drawing.Size(184, 21);
            // 
            // propertyGrid
            // 
            this.propertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyGrid.Location = new System.Drawing.Point(0, 167);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.Size = new System.Drawing.Size(260, 459);
            this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
            // 
            // printDocument
            // 
            this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument_PrintPage);
            // 
            // pageSetupDialog
            // 
            this.pageSetupDialog.Document = this.printDocument;
            // 
            // printDialog
            // 
            this.printDialog.Document = this.printDocument;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 650);
            this.Controls.Add(this.stencilBox);
            this.Controls.Add(this.settingsPanel);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.Text = "Stencil";
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.settingsPanel.ResumeLayout(false);
            this.settingsPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zoomUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pageSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private Stencil.StencilBox stencilBox;
        private System.Windows.Forms.Panel settingsPanel;
        private System.Windows.Forms.Label fontLabel;
        private Stencil.comboDownUpBox fontBox;
        private System.Windows.Forms.CheckBox wordWrapCheckBox;
        private System.Windows.Forms.CheckBox autoAngleCheckBox;
        private System.Windows.Forms.Label zoomLabel;
        private System.Windows.Forms.NumericUpDown zoomUpDown;
        private System.Windows.Forms.Label horizontalLabel;
        private System.Windows.Forms.ComboBox horizontalComboBox;
        private System.Windows.Forms.Label verticalLabel;
        private System.Windows.Forms.ComboBox verticalComboBox;
        private System.Windows.Forms.Label gridUnitLabel;
        private System.Windows.Forms.ComboBox gridUnitComboBox;
        private System.Windows.Forms.PropertyGrid propertyGrid;
        private System.Drawing.Printing.PrintDocument printDocument;
        private System.Windows.Forms.PageSetupDialog pageSetupDialog;
        private System.Windows.Forms.PrintDialog printDialog;
    }
}
