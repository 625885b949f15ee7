namespace Stencil
{
    partial class StencilBox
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

            if (titleFont != null)
                titleFont.Dispose();

            if (redraw_delay != null)
                redraw_delay.Dispose();

            base.Dispose(disposing);
        }
        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // StencilBox
            // 
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(4000, 3000);
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Font = new System.Drawing.Font("Arial", 100F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(14, 13, 14, 13);
            this.Name = "StencilBox";
            this.Size = new System.Drawing.Size(183, 83);
            this.ResumeLayout(false);
            this.PagePadding = new System.Windows.Forms.Padding(3);
        }
        #endregion

    }
}
