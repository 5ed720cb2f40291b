namespace MECG
{
    partial class TempusInterface
    {
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.TextBox LogBox;
        private System.Windows.Forms.Button StartSequence;
        private System.Windows.Forms.Button StopSequence;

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
            this.LogBox = new System.Windows.Forms.TextBox();
            this.StartSequence = new System.Windows.Forms.Button();
            this.StopSequence = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // StartSequence
            // 
            this.StartSequence.Location = new System.Drawing.Point(12, 12);
            this.StartSequence.Name = "StartSequence";
            this.StartSequence.Size = new System.Drawing.Size(120, 23);
            this.StartSequence.TabIndex = 0;
            this.StartSequence.Text = "Start sequence test";
            this.StartSequence.UseVisualStyleBackColor = true;
            this.StartSequence.Click += new System.EventHandler(this.StartSequence_Click);
            // 
            // StopSequence
            // 
            this.StopSequence.Location = new System.Drawing.Point(140, 12);
            this.StopSequence.Name = "StopSequence";
            this.StopSequence.Size = new System.Drawing.Size(120, 23);
            this.StopSequence.TabIndex = 1;
            this.StopSequence.Text = "Stop sequence test";
            this.StopSequence.UseVisualStyleBackColor = true;
            this.StopSequence.Click += new System.EventHandler(this.StopSequence_Click);
            // 
            // LogBox
            // 
            this.LogBox.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LogBox.Location = new System.Drawing.Point(12, 45);
            this.LogBox.Multiline = true;
            this.LogBox.Name = "LogBox";
            this.LogBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.LogBox.Size = new System.Drawing.Size(460, 300);
            this.LogBox.TabIndex = 2;
            // 
            // TempusInterface
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(484, 357);
            this.Controls.Add(this.StartSequence);
            this.Controls.Add(this.StopSequence);
            this.Controls.Add(this.LogBox);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "TempusInterface";
            this.Text = "Sequence test";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TempusInterface_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
