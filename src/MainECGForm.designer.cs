using System;
using System.Drawing;

namespace MECG
{
    partial class MainECGForm
    {
        private System.Windows.Forms.Timer USBPollTimer;
        private System.Windows.Forms.Timer CALTimer;
        private System.Windows.Forms.Button GetECG;
        private System.Windows.Forms.NumericUpDown YScale;
        private System.Windows.Forms.NumericUpDown GraphDuration;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox DisplayedWaves;
        private System.Windows.Forms.Label label3;
        private System.IO.Ports.SerialPort USB;
        private System.Windows.Forms.Button StartECG;
        private System.Windows.Forms.RadioButton Range5;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton Range2;
        private System.Windows.Forms.RadioButton Range1;
        private System.Windows.Forms.Button LoadOtherFunction;
        private System.Windows.Forms.Button StopECG;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.RadioButton Triangle;
        private System.Windows.Forms.RadioButton Sine;
        private System.Windows.Forms.NumericUpDown Amplitude;
        private System.Windows.Forms.NumericUpDown Freq;
        private System.Windows.Forms.RadioButton Pulse100ms;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button CTSGet;
        private System.Windows.Forms.RadioButton CalMode;
        private System.Windows.Forms.TextBox MECGMessageBox;
        private System.Windows.Forms.Label FilePlayPos;
        public System.Windows.Forms.Label ECGFileName;
        public System.Windows.Forms.Label ECGDuration;
        private System.Windows.Forms.NumericUpDown GraphStart;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button PlayFromGraph;
        public System.Windows.Forms.Label NoiseLabel;
        private System.Windows.Forms.Button DebugButton;
        private System.Windows.Forms.TextBox SeqErrorLog;
        private System.Windows.Forms.Button SeqErrorShowLog;
        private System.Windows.Forms.Label SeqErrorLabel;
        private System.Windows.Forms.Panel SeqErrorDelayListPanel;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button SeqErrorReset;
        private System.Windows.Forms.Button CYCNextButton;
        private System.Windows.Forms.Button SeqErrorShowClose;
        private System.Windows.Forms.CheckBox NoiseOnCheck;
        private System.Windows.Forms.NumericUpDown RawDACNumber;
        private System.Windows.Forms.Button StartDACReadButton;
        private System.Windows.Forms.Panel DebugPanel;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.Button SendADC;
        private System.Windows.Forms.Button AUTOCAL;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox MECGSerialNoInput;

        public System.Windows.Forms.Label PlayTime;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                CloseMultiECGUnit();
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainECGForm));
            this.GetECG = new System.Windows.Forms.Button();
            this.YScale = new System.Windows.Forms.NumericUpDown();
            this.GraphDuration = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.DisplayedWaves = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.USB = new System.IO.Ports.SerialPort(this.components);
            this.StartECG = new System.Windows.Forms.Button();
            this.Range5 = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.Range1 = new System.Windows.Forms.RadioButton();
            this.Range2 = new System.Windows.Forms.RadioButton();
            this.LoadOtherFunction = new System.Windows.Forms.Button();
            this.StopECG = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.GraphStart = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.NoiseOnCheck = new System.Windows.Forms.CheckBox();
            this.CYCNextButton = new System.Windows.Forms.Button();
            this.FilePlayPos = new System.Windows.Forms.Label();
            this.ECGDuration = new System.Windows.Forms.Label();
            this.NoiseLabel = new System.Windows.Forms.Label();
            this.ECGFileName = new System.Windows.Forms.Label();
            this.PlayTime = new System.Windows.Forms.Label();
            this.PlayFromGraph = new System.Windows.Forms.Button();
            this.RawDACNumber = new System.Windows.Forms.NumericUpDown();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.CTSGet = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.AUTOCAL = new System.Windows.Forms.Button();
            this.CalMode = new System.Windows.Forms.RadioButton();
            this.Amplitude = new System.Windows.Forms.NumericUpDown();
            this.Freq = new System.Windows.Forms.NumericUpDown();
            this.Pulse100ms = new System.Windows.Forms.RadioButton();
            this.Triangle = new System.Windows.Forms.RadioButton();
            this.Sine = new System.Windows.Forms.RadioButton();
            this.label8 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.DebugButton = new System.Windows.Forms.Button();
            this.MECGMessageBox = new System.Windows.Forms.TextBox();
            this.USBPollTimer = new System.Windows.Forms.Timer(this.components);
            this.SeqErrorLog = new System.Windows.Forms.TextBox();
            this.SeqErrorShowLog = new System.Windows.Forms.Button();
            this.SeqErrorLabel = new System.Windows.Forms.Label();
            this.SeqErrorDelayListPanel = new System.Windows.Forms.Panel();
            this.SeqErrorShowClose = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.SeqErrorReset = new System.Windows.Forms.Button();
            this.DebugPanel = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.MECGSerialNoInput = new System.Windows.Forms.TextBox();
            this.StartDACReadButton = new System.Windows.Forms.Button();
            this.SendADC = new System.Windows.Forms.Button();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.CALTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.YScale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GraphDuration)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GraphStart)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RawDACNumber)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Amplitude)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Freq)).BeginInit();
            this.SeqErrorDelayListPanel.SuspendLayout();
            this.DebugPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // GetECG
            // 
            this.GetECG.Location = new System.Drawing.Point(9, 52);
            this.GetECG.Name = "GetECG";
            this.GetECG.Size = new System.Drawing.Size(146, 27);
            this.GetECG.TabIndex = 0;
            this.GetECG.Text = "Get ECG source from file";
            this.GetECG.UseVisualStyleBackColor = true;
            this.GetECG.Click += new System.EventHandler(this.GetECG_Click);
            // 
            // YScale
            // 
            this.YScale.DecimalPlaces = 2;
            this.YScale.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.YScale.Location = new System.Drawing.Point(106, 14);
            this.YScale.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.YScale.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.YScale.Name = "YScale";
            this.YScale.Size = new System.Drawing.Size(51, 20);
            this.YScale.TabIndex = 19;
            this.YScale.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.YScale.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.YScale.ValueChanged += new System.EventHandler(this.YScale_ValueChanged);
            // 
            // GraphDuration
            // 
            this.GraphDuration.Location = new System.Drawing.Point(106, 64);
            this.GraphDuration.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.GraphDuration.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.GraphDuration.Name = "GraphDuration";
            this.GraphDuration.Size = new System.Drawing.Size(51, 20);
            this.GraphDuration.TabIndex = 20;
            this.GraphDuration.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.GraphDuration.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.GraphDuration.ValueChanged += new System.EventHandler(this.XScale_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(94, 14);
            this.label1.TabIndex = 21;
            this.label1.Text = "Amplitude (+/-mV)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(39, 66);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 14);
            this.label2.TabIndex = 21;
            this.label2.Text = "Duration (s)";
            // 
            // DisplayedWaves
            // 
            this.DisplayedWaves.FormattingEnabled = true;
            this.DisplayedWaves.Items.AddRange(new object[] {
            "1",
            "3",
            "6",
            "12"});
            this.DisplayedWaves.Location = new System.Drawing.Point(106, 90);
            this.DisplayedWaves.Name = "DisplayedWaves";
            this.DisplayedWaves.Size = new System.Drawing.Size(51, 22);
            this.DisplayedWaves.TabIndex = 22;
            this.DisplayedWaves.Text = "12";
            this.DisplayedWaves.SelectedIndexChanged += new System.EventHandler(this.DisplayedWaves_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(39, 93);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(63, 14);
            this.label3.TabIndex = 21;
            this.label3.Text = "Waveforms";
            // 
            // USB
            // 
            this.USB.PortName = "COM6";
            this.USB.WriteBufferSize = 200000;
            // 
            // StartECG
            // 
            this.StartECG.Location = new System.Drawing.Point(12, 19);
            this.StartECG.Name = "StartECG";
            this.StartECG.Size = new System.Drawing.Size(80, 26);
            this.StartECG.TabIndex = 28;
            this.StartECG.Text = "Play";
            this.StartECG.UseVisualStyleBackColor = true;
            this.StartECG.Click += new System.EventHandler(this.StartECG_Click);
            // 
            // Range5
            // 
            this.Range5.AutoSize = true;
            this.Range5.Checked = true;
            this.Range5.Location = new System.Drawing.Point(5, 16);
            this.Range5.Name = "Range5";
            this.Range5.Size = new System.Drawing.Size(37, 18);
            this.Range5.TabIndex = 29;
            this.Range5.TabStop = true;
            this.Range5.Text = "±5";
            this.Range5.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.Range1);
            this.groupBox1.Controls.Add(this.Range2);
            this.groupBox1.Controls.Add(this.Range5);
            this.groupBox1.Enabled = false;
            this.groupBox1.Location = new System.Drawing.Point(8, 161);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(158, 45);
            this.groupBox1.TabIndex = 30;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Output Range (mV)";
            // 
            // Range1
            // 
            this.Range1.AutoSize = true;
            this.Range1.Location = new System.Drawing.Point(100, 16);
            this.Range1.Name = "Range1";
            this.Range1.Size = new System.Drawing.Size(52, 18);
            this.Range1.TabIndex = 31;
            this.Range1.Text = "±1.25";
            this.Range1.UseVisualStyleBackColor = true;
            // 
            // Range2
            // 
            this.Range2.AutoSize = true;
            this.Range2.Location = new System.Drawing.Point(48, 16);
            this.Range2.Name = "Range2";
            this.Range2.Size = new System.Drawing.Size(46, 18);
            this.Range2.TabIndex = 30;
            this.Range2.Text = "±2.5";
            this.Range2.UseVisualStyleBackColor = true;
            // 
            // LoadOtherFunction
            // 
            this.LoadOtherFunction.Location = new System.Drawing.Point(79, 19);
            this.LoadOtherFunction.Name = "LoadOtherFunction";
            this.LoadOtherFunction.Size = new System.Drawing.Size(73, 21);
            this.LoadOtherFunction.TabIndex = 31;
            this.LoadOtherFunction.Text = "Load";
            this.LoadOtherFunction.UseVisualStyleBackColor = true;
            this.LoadOtherFunction.Click += new System.EventHandler(this.Load_Click);
            // 
            // StopECG
            // 
            this.StopECG.Enabled = false;
            this.StopECG.Location = new System.Drawing.Point(98, 19);
            this.StopECG.Name = "StopECG";
            this.StopECG.Size = new System.Drawing.Size(59, 26);
            this.StopECG.TabIndex = 33;
            this.StopECG.Text = "Stop";
            this.StopECG.UseVisualStyleBackColor = true;
            this.StopECG.Click += new System.EventHandler(this.StopECG_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.YScale);
            this.groupBox2.Controls.Add(this.GraphStart);
            this.groupBox2.Controls.Add(this.GraphDuration);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.DisplayedWaves);
            this.groupBox2.Location = new System.Drawing.Point(12, 110);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(172, 118);
            this.groupBox2.TabIndex = 34;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "PC Display Parameters";
            // 
            // GraphStart
            // 
            this.GraphStart.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.GraphStart.Location = new System.Drawing.Point(106, 38);
            this.GraphStart.Maximum = new decimal(new int[] {
            10800,
            0,
            0,
            0});
            this.GraphStart.Name = "GraphStart";
            this.GraphStart.Size = new System.Drawing.Size(51, 20);
            this.GraphStart.TabIndex = 20;
            this.GraphStart.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.GraphStart.ValueChanged += new System.EventHandler(this.XScale_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(27, 40);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 14);
            this.label4.TabIndex = 21;
            this.label4.Text = "Graph Start (s)";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.NoiseOnCheck);
            this.groupBox3.Controls.Add(this.CYCNextButton);
            this.groupBox3.Controls.Add(this.FilePlayPos);
            this.groupBox3.Controls.Add(this.ECGDuration);
            this.groupBox3.Controls.Add(this.NoiseLabel);
            this.groupBox3.Controls.Add(this.ECGFileName);
            this.groupBox3.Controls.Add(this.PlayTime);
            this.groupBox3.Controls.Add(this.PlayFromGraph);
            this.groupBox3.Controls.Add(this.StartECG);
            this.groupBox3.Controls.Add(this.StopECG);
            this.groupBox3.Controls.Add(this.groupBox1);
            this.groupBox3.Location = new System.Drawing.Point(12, 234);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(172, 213);
            this.groupBox3.TabIndex = 34;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Output";
            // 
            // NoiseOnCheck
            // 
            this.NoiseOnCheck.AutoSize = true;
            this.NoiseOnCheck.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NoiseOnCheck.Location = new System.Drawing.Point(108, 96);
            this.NoiseOnCheck.Name = "NoiseOnCheck";
            this.NoiseOnCheck.Size = new System.Drawing.Size(62, 16);
            this.NoiseOnCheck.TabIndex = 36;
            this.NoiseOnCheck.Text = "Noise On";
            this.NoiseOnCheck.UseVisualStyleBackColor = true;
            // 
            // CYCNextButton
            // 
            this.CYCNextButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CYCNextButton.Location = new System.Drawing.Point(98, 51);
            this.CYCNextButton.Name = "CYCNextButton";
            this.CYCNextButton.Size = new System.Drawing.Size(59, 26);
            this.CYCNextButton.TabIndex = 35;
            this.CYCNextButton.Text = "Next CTS";
            this.CYCNextButton.UseVisualStyleBackColor = true;
            this.CYCNextButton.Click += new System.EventHandler(this.CYCNextButton_Click);
            // 
            // FilePlayPos
            // 
            this.FilePlayPos.AutoSize = true;
            this.FilePlayPos.Location = new System.Drawing.Point(10, 145);
            this.FilePlayPos.Name = "FilePlayPos";
            this.FilePlayPos.Size = new System.Drawing.Size(89, 14);
            this.FilePlayPos.TabIndex = 34;
            this.FilePlayPos.Text = "Current position: ";
            // 
            // ECGDuration
            // 
            this.ECGDuration.AutoSize = true;
            this.ECGDuration.Location = new System.Drawing.Point(10, 115);
            this.ECGDuration.Name = "ECGDuration";
            this.ECGDuration.Size = new System.Drawing.Size(53, 14);
            this.ECGDuration.TabIndex = 34;
            this.ECGDuration.Text = "Duration: ";
            // 
            // NoiseLabel
            // 
            this.NoiseLabel.AutoSize = true;
            this.NoiseLabel.Location = new System.Drawing.Point(9, 96);
            this.NoiseLabel.Name = "NoiseLabel";
            this.NoiseLabel.Size = new System.Drawing.Size(65, 14);
            this.NoiseLabel.TabIndex = 34;
            this.NoiseLabel.Text = "Noise: None";
            // 
            // ECGFileName
            // 
            this.ECGFileName.AutoSize = true;
            this.ECGFileName.Location = new System.Drawing.Point(9, 80);
            this.ECGFileName.Name = "ECGFileName";
            this.ECGFileName.Size = new System.Drawing.Size(77, 14);
            this.ECGFileName.TabIndex = 34;
            this.ECGFileName.Text = "ECGFileName: ";
            // 
            // PlayTime
            // 
            this.PlayTime.AutoSize = true;
            this.PlayTime.Location = new System.Drawing.Point(10, 130);
            this.PlayTime.Name = "PlayTime";
            this.PlayTime.Size = new System.Drawing.Size(58, 14);
            this.PlayTime.TabIndex = 34;
            this.PlayTime.Text = "Play Time: ";
            // 
            // PlayFromGraph
            // 
            this.PlayFromGraph.Location = new System.Drawing.Point(13, 51);
            this.PlayFromGraph.Name = "PlayFromGraph";
            this.PlayFromGraph.Size = new System.Drawing.Size(79, 26);
            this.PlayFromGraph.TabIndex = 28;
            this.PlayFromGraph.Text = "Play (Graph)";
            this.PlayFromGraph.UseVisualStyleBackColor = true;
            this.PlayFromGraph.Click += new System.EventHandler(this.StartECG_Click);
            // 
            // RawDACNumber
            // 
            this.RawDACNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RawDACNumber.ForeColor = System.Drawing.Color.Red;
            this.RawDACNumber.Location = new System.Drawing.Point(3, 209);
            this.RawDACNumber.Maximum = new decimal(new int[] {
            4095,
            0,
            0,
            0});
            this.RawDACNumber.Name = "RawDACNumber";
            this.RawDACNumber.Size = new System.Drawing.Size(168, 62);
            this.RawDACNumber.TabIndex = 46;
            this.RawDACNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.RawDACNumber.ValueChanged += new System.EventHandler(this.RawDACNumber_Changed);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.CTSGet);
            this.groupBox4.Controls.Add(this.GetECG);
            this.groupBox4.Location = new System.Drawing.Point(12, 12);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(171, 92);
            this.groupBox4.TabIndex = 35;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Input file";
            // 
            // CTSGet
            // 
            this.CTSGet.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CTSGet.Location = new System.Drawing.Point(9, 19);
            this.CTSGet.Name = "CTSGet";
            this.CTSGet.Size = new System.Drawing.Size(146, 27);
            this.CTSGet.TabIndex = 27;
            this.CTSGet.Text = "CTS/CSE Database";
            this.CTSGet.UseVisualStyleBackColor = true;
            this.CTSGet.Click += new System.EventHandler(this.CTSGet_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.AUTOCAL);
            this.groupBox5.Controls.Add(this.CalMode);
            this.groupBox5.Controls.Add(this.Amplitude);
            this.groupBox5.Controls.Add(this.Freq);
            this.groupBox5.Controls.Add(this.Pulse100ms);
            this.groupBox5.Controls.Add(this.Triangle);
            this.groupBox5.Controls.Add(this.Sine);
            this.groupBox5.Controls.Add(this.LoadOtherFunction);
            this.groupBox5.Controls.Add(this.label8);
            this.groupBox5.Controls.Add(this.label5);
            this.groupBox5.Location = new System.Drawing.Point(12, 453);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(172, 179);
            this.groupBox5.TabIndex = 36;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Other functions";
            // 
            // AUTOCAL
            // 
            this.AUTOCAL.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AUTOCAL.Location = new System.Drawing.Point(92, 89);
            this.AUTOCAL.Name = "AUTOCAL";
            this.AUTOCAL.Size = new System.Drawing.Size(68, 35);
            this.AUTOCAL.TabIndex = 33;
            this.AUTOCAL.Text = "Automatic values";
            this.AUTOCAL.UseVisualStyleBackColor = true;
            this.AUTOCAL.Click += new System.EventHandler(this.AUTOCAL_Click);
            // 
            // CalMode
            // 
            this.CalMode.AutoSize = true;
            this.CalMode.Location = new System.Drawing.Point(6, 89);
            this.CalMode.Name = "CalMode";
            this.CalMode.Size = new System.Drawing.Size(78, 32);
            this.CalMode.TabIndex = 32;
            this.CalMode.TabStop = true;
            this.CalMode.Text = "Calibration \r\nMode";
            this.CalMode.UseVisualStyleBackColor = true;
            this.CalMode.CheckedChanged += new System.EventHandler(this.CalMode_CheckedChanged);
            // 
            // Amplitude
            // 
            this.Amplitude.DecimalPlaces = 3;
            this.Amplitude.Location = new System.Drawing.Point(103, 152);
            this.Amplitude.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.Amplitude.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            -2147483648});
            this.Amplitude.Name = "Amplitude";
            this.Amplitude.Size = new System.Drawing.Size(60, 20);
            this.Amplitude.TabIndex = 22;
            this.Amplitude.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Amplitude.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // Freq
            // 
            this.Freq.DecimalPlaces = 1;
            this.Freq.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.Freq.Location = new System.Drawing.Point(103, 131);
            this.Freq.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.Freq.Name = "Freq";
            this.Freq.Size = new System.Drawing.Size(60, 20);
            this.Freq.TabIndex = 22;
            this.Freq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Freq.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // Pulse100ms
            // 
            this.Pulse100ms.AutoSize = true;
            this.Pulse100ms.Location = new System.Drawing.Point(6, 65);
            this.Pulse100ms.Name = "Pulse100ms";
            this.Pulse100ms.Size = new System.Drawing.Size(86, 18);
            this.Pulse100ms.TabIndex = 3;
            this.Pulse100ms.Text = "100ms pulse";
            this.Pulse100ms.UseVisualStyleBackColor = true;
            // 
            // Triangle
            // 
            this.Triangle.AutoSize = true;
            this.Triangle.Location = new System.Drawing.Point(6, 42);
            this.Triangle.Name = "Triangle";
            this.Triangle.Size = new System.Drawing.Size(63, 18);
            this.Triangle.TabIndex = 1;
            this.Triangle.Text = "Triangle";
            this.Triangle.UseVisualStyleBackColor = true;
            // 
            // Sine
            // 
            this.Sine.AutoSize = true;
            this.Sine.Checked = true;
            this.Sine.Location = new System.Drawing.Point(6, 19);
            this.Sine.Name = "Sine";
            this.Sine.Size = new System.Drawing.Size(46, 18);
            this.Sine.TabIndex = 0;
            this.Sine.TabStop = true;
            this.Sine.Text = "Sine";
            this.Sine.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 154);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(93, 14);
            this.label8.TabIndex = 21;
            this.label8.Text = "Amplitude (mVpp)";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 133);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(83, 14);
            this.label5.TabIndex = 21;
            this.label5.Text = "Frequency (Hz)";
            // 
            // DebugButton
            // 
            this.DebugButton.Location = new System.Drawing.Point(189, 261);
            this.DebugButton.Name = "DebugButton";
            this.DebugButton.Size = new System.Drawing.Size(56, 23);
            this.DebugButton.TabIndex = 40;
            this.DebugButton.Text = "Debug";
            this.DebugButton.UseVisualStyleBackColor = true;
            this.DebugButton.Click += new System.EventHandler(this.DebugButton_Click);
            // 
            // MECGMessageBox
            // 
            this.MECGMessageBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MECGMessageBox.Location = new System.Drawing.Point(3, 65);
            this.MECGMessageBox.Multiline = true;
            this.MECGMessageBox.Name = "MECGMessageBox";
            this.MECGMessageBox.Size = new System.Drawing.Size(358, 106);
            this.MECGMessageBox.TabIndex = 39;
            // 
            // USBPollTimer
            // 
            this.USBPollTimer.Interval = 10;
            this.USBPollTimer.Tick += new System.EventHandler(this.USBPollTimer_Tick);
            // 
            // SeqErrorLog
            // 
            this.SeqErrorLog.Location = new System.Drawing.Point(10, 39);
            this.SeqErrorLog.Multiline = true;
            this.SeqErrorLog.Name = "SeqErrorLog";
            this.SeqErrorLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.SeqErrorLog.Size = new System.Drawing.Size(271, 202);
            this.SeqErrorLog.TabIndex = 41;
            // 
            // SeqErrorShowLog
            // 
            this.SeqErrorShowLog.Location = new System.Drawing.Point(10, 651);
            this.SeqErrorShowLog.Name = "SeqErrorShowLog";
            this.SeqErrorShowLog.Size = new System.Drawing.Size(109, 23);
            this.SeqErrorShowLog.TabIndex = 42;
            this.SeqErrorShowLog.Text = "Show PC Delays";
            this.SeqErrorShowLog.UseVisualStyleBackColor = true;
            this.SeqErrorShowLog.Visible = false;
            this.SeqErrorShowLog.Click += new System.EventHandler(this.ShowSequenceErrors_Click);
            // 
            // SeqErrorLabel
            // 
            this.SeqErrorLabel.AutoSize = true;
            this.SeqErrorLabel.ForeColor = System.Drawing.Color.Red;
            this.SeqErrorLabel.Location = new System.Drawing.Point(12, 635);
            this.SeqErrorLabel.Name = "SeqErrorLabel";
            this.SeqErrorLabel.Size = new System.Drawing.Size(108, 14);
            this.SeqErrorLabel.TabIndex = 43;
            this.SeqErrorLabel.Text = "PC delay(s) detected";
            this.SeqErrorLabel.Visible = false;
            // 
            // SeqErrorDelayListPanel
            // 
            this.SeqErrorDelayListPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SeqErrorDelayListPanel.Controls.Add(this.SeqErrorShowClose);
            this.SeqErrorDelayListPanel.Controls.Add(this.label7);
            this.SeqErrorDelayListPanel.Controls.Add(this.SeqErrorReset);
            this.SeqErrorDelayListPanel.Controls.Add(this.SeqErrorLog);
            this.SeqErrorDelayListPanel.Location = new System.Drawing.Point(305, 218);
            this.SeqErrorDelayListPanel.Name = "SeqErrorDelayListPanel";
            this.SeqErrorDelayListPanel.Size = new System.Drawing.Size(298, 280);
            this.SeqErrorDelayListPanel.TabIndex = 44;
            this.SeqErrorDelayListPanel.Visible = false;
            // 
            // SeqErrorShowClose
            // 
            this.SeqErrorShowClose.Location = new System.Drawing.Point(206, 247);
            this.SeqErrorShowClose.Name = "SeqErrorShowClose";
            this.SeqErrorShowClose.Size = new System.Drawing.Size(75, 23);
            this.SeqErrorShowClose.TabIndex = 44;
            this.SeqErrorShowClose.Text = "Close";
            this.SeqErrorShowClose.UseVisualStyleBackColor = true;
            this.SeqErrorShowClose.Click += new System.EventHandler(this.SeqErrorShowClose_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(10, 16);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(117, 14);
            this.label7.TabIndex = 43;
            this.label7.Text = "List of delays detected";
            // 
            // SeqErrorReset
            // 
            this.SeqErrorReset.Location = new System.Drawing.Point(10, 247);
            this.SeqErrorReset.Name = "SeqErrorReset";
            this.SeqErrorReset.Size = new System.Drawing.Size(75, 23);
            this.SeqErrorReset.TabIndex = 42;
            this.SeqErrorReset.Text = "Reset";
            this.SeqErrorReset.UseVisualStyleBackColor = true;
            this.SeqErrorReset.Click += new System.EventHandler(this.SeqErrorReset_Click);
            // 
            // DebugPanel
            // 
            this.DebugPanel.Controls.Add(this.label6);
            this.DebugPanel.Controls.Add(this.MECGSerialNoInput);
            this.DebugPanel.Controls.Add(this.StartDACReadButton);
            this.DebugPanel.Controls.Add(this.SendADC);
            this.DebugPanel.Controls.Add(this.checkBox2);
            this.DebugPanel.Controls.Add(this.RawDACNumber);
            this.DebugPanel.Controls.Add(this.DebugButton);
            this.DebugPanel.Controls.Add(this.MECGMessageBox);
            this.DebugPanel.Location = new System.Drawing.Point(609, 31);
            this.DebugPanel.Name = "DebugPanel";
            this.DebugPanel.Size = new System.Drawing.Size(364, 313);
            this.DebugPanel.TabIndex = 46;
            this.DebugPanel.Visible = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(222, 10);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(74, 14);
            this.label6.TabIndex = 51;
            this.label6.Text = "Serial Number";
            // 
            // MECGSerialNoInput
            // 
            this.MECGSerialNoInput.Location = new System.Drawing.Point(222, 28);
            this.MECGSerialNoInput.Name = "MECGSerialNoInput";
            this.MECGSerialNoInput.Size = new System.Drawing.Size(100, 20);
            this.MECGSerialNoInput.TabIndex = 50;
            // 
            // StartDACReadButton
            // 
            this.StartDACReadButton.Location = new System.Drawing.Point(189, 188);
            this.StartDACReadButton.Name = "StartDACReadButton";
            this.StartDACReadButton.Size = new System.Drawing.Size(99, 23);
            this.StartDACReadButton.TabIndex = 48;
            this.StartDACReadButton.Text = "Start DAC Read";
            this.StartDACReadButton.UseVisualStyleBackColor = true;
            this.StartDACReadButton.Click += new System.EventHandler(this.StartDACReadButton_Click);
            // 
            // SendADC
            // 
            this.SendADC.Location = new System.Drawing.Point(189, 229);
            this.SendADC.Name = "SendADC";
            this.SendADC.Size = new System.Drawing.Size(75, 23);
            this.SendADC.TabIndex = 47;
            this.SendADC.Text = "Send";
            this.SendADC.UseVisualStyleBackColor = true;
            this.SendADC.Click += new System.EventHandler(this.SendADC_Click);
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Checked = true;
            this.checkBox2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox2.Location = new System.Drawing.Point(3, 184);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(116, 18);
            this.checkBox2.TabIndex = 47;
            this.checkBox2.Text = "Range (On = 5mV)";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // CALTimer
            // 
            this.CALTimer.Interval = 5000;
            this.CALTimer.Tick += new System.EventHandler(this.CALTimer_Tick);
            // 
            // MainECGForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1016, 741);
            this.Controls.Add(this.DebugPanel);
            this.Controls.Add(this.SeqErrorDelayListPanel);
            this.Controls.Add(this.SeqErrorLabel);
            this.Controls.Add(this.SeqErrorShowLog);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainECGForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Multichannel ECG simulator ";
            ((System.ComponentModel.ISupportInitialize)(this.YScale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GraphDuration)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GraphStart)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RawDACNumber)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Amplitude)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Freq)).EndInit();
            this.SeqErrorDelayListPanel.ResumeLayout(false);
            this.SeqErrorDelayListPanel.PerformLayout();
            this.DebugPanel.ResumeLayout(false);
            this.DebugPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
