namespace Pro.Login
{
    partial class formValidateCode
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formValidateCode));
            this.pbValdiate = new System.Windows.Forms.PictureBox();
            this.tbValidate = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pbValdiate)).BeginInit();
            this.SuspendLayout();
            // 
            // pbValdiate
            // 
            this.pbValdiate.Location = new System.Drawing.Point(12, 12);
            this.pbValdiate.Name = "pbValdiate";
            this.pbValdiate.Size = new System.Drawing.Size(179, 53);
            this.pbValdiate.TabIndex = 0;
            this.pbValdiate.TabStop = false;
            // 
            // tbValidate
            // 
            this.tbValidate.Location = new System.Drawing.Point(12, 82);
            this.tbValidate.Name = "tbValidate";
            this.tbValidate.Size = new System.Drawing.Size(100, 21);
            this.tbValidate.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(118, 82);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "确认";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // formValidateCode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(203, 120);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tbValidate);
            this.Controls.Add(this.pbValdiate);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "formValidateCode";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "输入验证码";
            ((System.ComponentModel.ISupportInitialize)(this.pbValdiate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pbValdiate;
        private System.Windows.Forms.TextBox tbValidate;
        private System.Windows.Forms.Button btnOK;
    }
}
