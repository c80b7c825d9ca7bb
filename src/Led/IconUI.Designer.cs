namespace Galrovel.Common.Led
{
    partial class IconUI
    {
        #region "Windows Form Designer generated code"

        //IconUI overrides dispose to clean up the component list.

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        //Required by the Windows Form Designer

        private System.ComponentModel.IContainer components;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.

        private void InitializeComponent()
        {
            label1 = new System.Windows.Forms.Label();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            SuspendLayout();
            //
            //label1
            //
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(0, 61);
            label1.MaximumSize = new System.Drawing.Size(74, 0);
            label1.MinimumSize = new System.Drawing.Size(74, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(74, 13);
            label1.TabIndex = 1;
            label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            label1.MouseDown += new System.Windows.Forms.MouseEventHandler(pictureBox1_MouseDown);
            label1.Resize += new System.EventHandler(label1_Resize);
            //
            //pictureBox1
            //
            pictureBox1.Location = new System.Drawing.Point(10, 0);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(58, 58);
            pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            pictureBox1.TabIndex = 0;
            pictureBox1.TabStop = false;
            pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(pictureBox1_MouseDown);
            //
            //IconUI
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            Controls.Add(label1);
            Controls.Add(pictureBox1);
            Name = "IconUI";
            Size = new System.Drawing.Size(79, 77);
            Layout += new System.Windows.Forms.LayoutEventHandler(IconUI_Layout);
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
