using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace MECG
{
    partial class ECGFileLoad
    {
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
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ECGFileLoad));
            this.LoadMessage = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.LoadECGFile = new System.Windows.Forms.Button();
            this.CloseECGLoadForm = new System.Windows.Forms.Button();
            this.PNetDownLoad = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.WebBioImport = new System.Windows.Forms.Button();
            this.CancelWebDownload = new System.Windows.Forms.Button();
            this.PNetWave = new System.Windows.Forms.ListBox();
            this.PNetDatabases = new System.Windows.Forms.ListBox();
            this.label3 = new System.Windows.Forms.Label();
            this.LeadMapping = new System.Windows.Forms.DataGridView();
            this.SLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MLead = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.label4 = new System.Windows.Forms.Label();
            this.AcceptLeads = new System.Windows.Forms.Button();
            this.OpenAHAFile = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.CSELoad = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LeadMapping)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // LoadMessage
            // 
            this.LoadMessage.AcceptsReturn = true;
            this.LoadMessage.AcceptsTab = true;
            this.LoadMessage.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LoadMessage.Location = new System.Drawing.Point(332, 23);
            this.LoadMessage.Multiline = true;
            this.LoadMessage.Name = "LoadMessage";
            this.LoadMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.LoadMessage.Size = new System.Drawing.Size(379, 321);
            this.LoadMessage.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(329, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(104, 14);
            this.label1.TabIndex = 1;
            this.label1.Text = "Import Message Log";
            // 
            // LoadECGFile
            // 
            this.LoadECGFile.Location = new System.Drawing.Point(5, 23);
            this.LoadECGFile.Name = "LoadECGFile";
            this.LoadECGFile.Size = new System.Drawing.Size(104, 23);
            this.LoadECGFile.TabIndex = 2;
            this.LoadECGFile.Text = "Physionet (*.hea)";
            this.LoadECGFile.UseVisualStyleBackColor = true;
            this.LoadECGFile.Click += new System.EventHandler(this.ECGFileImportPart1);
            // 
            // CloseECGLoadForm
            // 
            this.CloseECGLoadForm.Location = new System.Drawing.Point(12, 325);
            this.CloseECGLoadForm.Name = "CloseECGLoadForm";
            this.CloseECGLoadForm.Size = new System.Drawing.Size(75, 23);
            this.CloseECGLoadForm.TabIndex = 3;
            this.CloseECGLoadForm.Text = "Close";
            this.CloseECGLoadForm.UseVisualStyleBackColor = true;
            this.CloseECGLoadForm.Click += new System.EventHandler(this.CloseECGLoadForm_Click);
            // 
            // PNetDownLoad
            // 
            this.PNetDownLoad.Enabled = false;
            this.PNetDownLoad.Location = new System.Drawing.Point(208, 228);
            this.PNetDownLoad.Name = "PNetDownLoad";
            this.PNetDownLoad.Size = new System.Drawing.Size(101, 23);
            this.PNetDownLoad.TabIndex = 4;
            this.PNetDownLoad.Text = "Download/Read";
            this.PNetDownLoad.UseVisualStyleBackColor = true;
            this.PNetDownLoad.Click += new System.EventHandler(this.PNetDownLoad_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 125);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 14);
            this.label2.TabIndex = 1;
            this.label2.Text = "Waveform";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.WebBioImport);
            this.panel1.Controls.Add(this.CancelWebDownload);
            this.panel1.Controls.Add(this.PNetWave);
            this.panel1.Controls.Add(this.PNetDatabases);
            this.panel1.Controls.Add(this.PNetDownLoad);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Location = new System.Drawing.Point(2, 57);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(324, 258);
            this.panel1.TabIndex = 6;
            // 
            // WebBioImport
            // 
            this.WebBioImport.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.WebBioImport.Location = new System.Drawing.Point(5, 162);
            this.WebBioImport.Name = "WebBioImport";
            this.WebBioImport.Size = new System.Drawing.Size(73, 23);
            this.WebBioImport.TabIndex = 9;
            this.WebBioImport.Text = "Web BIO";
            this.WebBioImport.UseVisualStyleBackColor = true;
            this.WebBioImport.Visible = false;
            this.WebBioImport.Click += new System.EventHandler(this.WebBioImport_Click);
            // 
            // CancelWebDownload
            // 
            this.CancelWebDownload.Enabled = false;
            this.CancelWebDownload.Location = new System.Drawing.Point(95, 228);
            this.CancelWebDownload.Name = "CancelWebDownload";
            this.CancelWebDownload.Size = new System.Drawing.Size(107, 23);
            this.CancelWebDownload.TabIndex = 9;
            this.CancelWebDownload.Text = "Cancel Download";
            this.CancelWebDownload.UseVisualStyleBackColor = true;
            this.CancelWebDownload.Click += new System.EventHandler(this.CancelWebDownload_Click);
            // 
            // PNetWave
            // 
            this.PNetWave.FormattingEnabled = true;
            this.PNetWave.ItemHeight = 14;
            this.PNetWave.Location = new System.Drawing.Point(95, 125);
            this.PNetWave.Name = "PNetWave";
            this.PNetWave.Size = new System.Drawing.Size(214, 88);
            this.PNetWave.TabIndex = 8;
            this.PNetWave.SelectedIndexChanged += new System.EventHandler(this.PNetWave_SelectedIndexChanged);
            // 
            // PNetDatabases
            // 
            this.PNetDatabases.FormattingEnabled = true;
            this.PNetDatabases.ItemHeight = 14;
            this.PNetDatabases.Location = new System.Drawing.Point(3, 20);
            this.PNetDatabases.Name = "PNetDatabases";
            this.PNetDatabases.Size = new System.Drawing.Size(318, 88);
            this.PNetDatabases.TabIndex = 7;
            this.PNetDatabases.SelectedIndexChanged += new System.EventHandler(this.PNetDatabases_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 4);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(133, 14);
            this.label3.TabIndex = 1;
            this.label3.Text = "Download From Physionet";
            // 
            // LeadMapping
            // 
            this.LeadMapping.AllowUserToAddRows = false;
            this.LeadMapping.AllowUserToDeleteRows = false;
            this.LeadMapping.AllowUserToResizeColumns = false;
            this.LeadMapping.AllowUserToResizeRows = false;
            this.LeadMapping.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.LeadMapping.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SLabel,
            this.MLead});
            this.LeadMapping.Location = new System.Drawing.Point(717, 23);
            this.LeadMapping.Name = "LeadMapping";
            this.LeadMapping.RowHeadersVisible = false;
            this.LeadMapping.Size = new System.Drawing.Size(206, 321);
            this.LeadMapping.TabIndex = 7;
            // 
            // SLabel
            // 
            this.SLabel.HeaderText = "Source Label";
            this.SLabel.Name = "SLabel";
            this.SLabel.ReadOnly = true;
            this.SLabel.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.SLabel.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // MLead
            // 
            this.MLead.HeaderText = "MECG Lead";
            this.MLead.Items.AddRange(new object[] {
            "I",
            "II",
            "III",
            "V1",
            "V2",
            "V3",
            "V4",
            "V5",
            "V6",
            "None"});
            this.MLead.Name = "MLead";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(714, 7);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(115, 14);
            this.label4.TabIndex = 1;
            this.label4.Text = "Label to Lead mapping";
            // 
            // AcceptLeads
            // 
            this.AcceptLeads.Location = new System.Drawing.Point(569, 312);
            this.AcceptLeads.Name = "AcceptLeads";
            this.AcceptLeads.Size = new System.Drawing.Size(115, 23);
            this.AcceptLeads.TabIndex = 8;
            this.AcceptLeads.Text = "Accept Leads";
            this.AcceptLeads.UseVisualStyleBackColor = true;
            this.AcceptLeads.Visible = false;
            this.AcceptLeads.Click += new System.EventHandler(this.AcceptLeads_Click);
            // 
            // OpenAHAFile
            // 
            this.OpenAHAFile.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OpenAHAFile.Location = new System.Drawing.Point(126, 23);
            this.OpenAHAFile.Name = "OpenAHAFile";
            this.OpenAHAFile.Size = new System.Drawing.Size(92, 23);
            this.OpenAHAFile.TabIndex = 9;
            this.OpenAHAFile.Text = "AHA (*.ecg)";
            this.OpenAHAFile.UseVisualStyleBackColor = true;
            this.OpenAHAFile.Click += new System.EventHandler(this.OpenAHAFile_Click);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.CSELoad);
            this.panel2.Controls.Add(this.OpenAHAFile);
            this.panel2.Controls.Add(this.LoadECGFile);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Location = new System.Drawing.Point(3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(323, 51);
            this.panel2.TabIndex = 10;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(5, 4);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(140, 14);
            this.label5.TabIndex = 1;
            this.label5.Text = "Open file stored on local PC";
            // 
            // CSELoad
            // 
            this.CSELoad.Location = new System.Drawing.Point(232, 23);
            this.CSELoad.Name = "CSELoad";
            this.CSELoad.Size = new System.Drawing.Size(76, 23);
            this.CSELoad.TabIndex = 10;
            this.CSELoad.Text = "CSE (*.DCD)";
            this.CSELoad.UseVisualStyleBackColor = true;
            this.CSELoad.Click += new System.EventHandler(this.CSELoad_Click);
            // 
            // ECGFileLoad
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(935, 360);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.AcceptLeads);
            this.Controls.Add(this.LeadMapping);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.CloseECGLoadForm);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.LoadMessage);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ECGFileLoad";
            this.Text = "ECG File Load";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LeadMapping)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
