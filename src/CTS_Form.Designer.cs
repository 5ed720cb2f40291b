namespace MECG
{
    partial class CTS_Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListBox CTSFiles;
        private System.Windows.Forms.ListBox NoiseFiles;
        private System.Windows.Forms.Button CloseCTSForm;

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
            this.label2 = new System.Windows.Forms.Label();
            this.CTSFiles = new System.Windows.Forms.ListBox();
            this.NoiseFiles = new System.Windows.Forms.ListBox();
            this.CloseCTSForm = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 7);
            this.label1.Name = "label1";
            this.label1.Text = "CTS cycle files";
            // 
            // CTSFiles
            // 
            this.CTSFiles.Location = new System.Drawing.Point(12, 25);
            this.CTSFiles.Name = "CTSFiles";
            this.CTSFiles.Size = new System.Drawing.Size(160, 220);
            this.CTSFiles.TabIndex = 0;
            this.CTSFiles.SelectedIndexChanged += new System.EventHandler(this.CTSFiles_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(185, 7);
            this.label2.Name = "label2";
            this.label2.Text = "Noise files";
            // 
            // NoiseFiles
            // 
            this.NoiseFiles.Location = new System.Drawing.Point(188, 25);
            this.NoiseFiles.Name = "NoiseFiles";
            this.NoiseFiles.Size = new System.Drawing.Size(160, 220);
            this.NoiseFiles.TabIndex = 1;
            this.NoiseFiles.SelectedIndexChanged += new System.EventHandler(this.NoiseFiles_SelectedIndexChanged);
            // 
            // CloseCTSForm
            // 
            this.CloseCTSForm.Location = new System.Drawing.Point(12, 255);
            this.CloseCTSForm.Name = "CloseCTSForm";
            this.CloseCTSForm.Size = new System.Drawing.Size(75, 23);
            this.CloseCTSForm.TabIndex = 2;
            this.CloseCTSForm.Text = "Close";
            this.CloseCTSForm.UseVisualStyleBackColor = true;
            this.CloseCTSForm.Click += new System.EventHandler(this.CloseCTSForm_Click);
            // 
            // CTS_Form
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(360, 290);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.CTSFiles);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.NoiseFiles);
            this.Controls.Add(this.CloseCTSForm);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "CTS_Form";
            this.Text = "CTS/CSE Database";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
