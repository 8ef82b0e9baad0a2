namespace TallaRo
{
    partial class IconSelectDialog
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
            this.button2 = new System.Windows.Forms.Button();
            this.m_xButton1 = new System.Windows.Forms.Button();
            this.m_xButton2 = new System.Windows.Forms.Button();
            this.m_xButton3 = new System.Windows.Forms.Button();
            this.m_xButton4 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(106, 70);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 1;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // m_xButton1
            // 
            this.m_xButton1.Location = new System.Drawing.Point(12, 12);
            this.m_xButton1.Name = "m_xButton1";
            this.m_xButton1.Size = new System.Drawing.Size(30, 30);
            this.m_xButton1.TabIndex = 2;
            this.m_xButton1.UseVisualStyleBackColor = true;
            this.m_xButton1.Click += new System.EventHandler(this.m_xButton1_Click);
            // 
            // m_xButton2
            // 
            this.m_xButton2.Location = new System.Drawing.Point(48, 12);
            this.m_xButton2.Name = "m_xButton2";
            this.m_xButton2.Size = new System.Drawing.Size(30, 30);
            this.m_xButton2.TabIndex = 3;
            this.m_xButton2.UseVisualStyleBackColor = true;
            this.m_xButton2.Click += new System.EventHandler(this.m_xButton2_Click);
            // 
            // m_xButton3
            // 
            this.m_xButton3.Location = new System.Drawing.Point(84, 12);
            this.m_xButton3.Name = "m_xButton3";
            this.m_xButton3.Size = new System.Drawing.Size(30, 30);
            this.m_xButton3.TabIndex = 4;
            this.m_xButton3.UseVisualStyleBackColor = true;
            this.m_xButton3.Click += new System.EventHandler(this.m_xButton3_Click);
            // 
            // m_xButton4
            // 
            this.m_xButton4.Location = new System.Drawing.Point(120, 12);
            this.m_xButton4.Name = "m_xButton4";
            this.m_xButton4.Size = new System.Drawing.Size(30, 30);
            this.m_xButton4.TabIndex = 5;
            this.m_xButton4.UseVisualStyleBackColor = true;
            this.m_xButton4.Click += new System.EventHandler(this.m_xButton4_Click);
            // 
            // IconSelectDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(286, 105);
            this.Controls.Add(this.m_xButton4);
            this.Controls.Add(this.m_xButton3);
            this.Controls.Add(this.m_xButton2);
            this.Controls.Add(this.m_xButton1);
            this.Controls.Add(this.button2);
            this.Name = "IconSelectDialog";
            this.Text = "IconSelectDialog";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button m_xButton1;
        private System.Windows.Forms.Button m_xButton2;
        private System.Windows.Forms.Button m_xButton3;
        private System.Windows.Forms.Button m_xButton4;
    }
}
