namespace TallaRo
{
    partial class TallaRoOption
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
            this.label1 = new System.Windows.Forms.Label();
            this.m_xDataPath = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.m_xPOILoader = new System.Windows.Forms.TextBox();
            this.m_xSilent = new System.Windows.Forms.CheckBox();
            this.m_xOK = new System.Windows.Forms.Button();
            this.m_xCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "データフォルダ";
            // 
            // m_xDataPath
            // 
            this.m_xDataPath.Location = new System.Drawing.Point(110, 12);
            this.m_xDataPath.Name = "m_xDataPath";
            this.m_xDataPath.Size = new System.Drawing.Size(260, 19);
            this.m_xDataPath.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 43);
            this.label2.Name = "label2";
            this.label2.Text = "POILoaderフォルダ";
            // 
            // m_xPOILoader
            // 
            this.m_xPOILoader.Location = new System.Drawing.Point(110, 40);
            this.m_xPOILoader.Name = "m_xPOILoader";
            this.m_xPOILoader.Size = new System.Drawing.Size(260, 19);
            this.m_xPOILoader.TabIndex = 2;
            // 
            // m_xSilent
            // 
            this.m_xSilent.AutoSize = true;
            this.m_xSilent.Location = new System.Drawing.Point(110, 68);
            this.m_xSilent.Name = "m_xSilent";
            this.m_xSilent.TabIndex = 3;
            this.m_xSilent.Text = "サイレントモード";
            this.m_xSilent.UseVisualStyleBackColor = true;
            // 
            // m_xOK
            // 
            this.m_xOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_xOK.Location = new System.Drawing.Point(214, 96);
            this.m_xOK.Name = "m_xOK";
            this.m_xOK.Size = new System.Drawing.Size(75, 23);
            this.m_xOK.TabIndex = 4;
            this.m_xOK.Text = "OK";
            this.m_xOK.UseVisualStyleBackColor = true;
            // 
            // m_xCancel
            // 
            this.m_xCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_xCancel.Location = new System.Drawing.Point(295, 96);
            this.m_xCancel.Name = "m_xCancel";
            this.m_xCancel.Size = new System.Drawing.Size(75, 23);
            this.m_xCancel.TabIndex = 5;
            this.m_xCancel.Text = "Cancel";
            this.m_xCancel.UseVisualStyleBackColor = true;
            // 
            // TallaRoOption
            // 
            this.AcceptButton = this.m_xOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_xCancel;
            this.ClientSize = new System.Drawing.Size(382, 131);
            this.Controls.Add(this.m_xCancel);
            this.Controls.Add(this.m_xOK);
            this.Controls.Add(this.m_xSilent);
            this.Controls.Add(this.m_xPOILoader);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.m_xDataPath);
            this.Controls.Add(this.label1);
            this.Name = "TallaRoOption";
            this.Text = "option";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox m_xDataPath;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox m_xPOILoader;
        private System.Windows.Forms.CheckBox m_xSilent;
        private System.Windows.Forms.Button m_xOK;
        private System.Windows.Forms.Button m_xCancel;
    }
}
