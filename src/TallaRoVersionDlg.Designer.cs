namespace TallaRo
{
    partial class TallaRoVersionDlg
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
            this.m_xProduct = new System.Windows.Forms.Label();
            this.m_xVersion = new System.Windows.Forms.Label();
            this.m_xOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_xProduct
            // 
            this.m_xProduct.AutoSize = true;
            this.m_xProduct.Location = new System.Drawing.Point(12, 12);
            this.m_xProduct.Name = "m_xProduct";
            // 
            // m_xVersion
            // 
            this.m_xVersion.AutoSize = true;
            this.m_xVersion.Location = new System.Drawing.Point(12, 36);
            this.m_xVersion.Name = "m_xVersion";
            // 
            // m_xOK
            // 
            this.m_xOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_xOK.Location = new System.Drawing.Point(115, 64);
            this.m_xOK.Name = "m_xOK";
            this.m_xOK.Size = new System.Drawing.Size(75, 23);
            this.m_xOK.TabIndex = 0;
            this.m_xOK.Text = "OK";
            this.m_xOK.UseVisualStyleBackColor = true;
            // 
            // TallaRoVersionDlg
            // 
            this.AcceptButton = this.m_xOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(202, 99);
            this.Controls.Add(this.m_xOK);
            this.Controls.Add(this.m_xVersion);
            this.Controls.Add(this.m_xProduct);
            this.Name = "TallaRoVersionDlg";
            this.Text = "バージョン情報";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label m_xProduct;
        private System.Windows.Forms.Label m_xVersion;
        private System.Windows.Forms.Button m_xOK;
    }
}
