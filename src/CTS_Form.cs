/*
 * A picker window that drives the main form MF, which must be set before either list is used.
 * Picking a CTS file makes MF step to that file. Picking a noise resource fills MF.NoiseData and
 * switches noise on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace MECG
{
    public partial class CTS_Form : Form
    {
        public MainECGForm MF;

        public CTS_Form(string[] CTSFileList, string[] CTSNoiseList)
        {
            InitializeComponent();
            CTSFiles.Items.AddRange(CTSFileList);
            NoiseFiles.Items.AddRange(CTSNoiseList);
        }

        void CTSFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (CTSFiles.SelectedIndex == -1) return;
            // One less than the chosen index is stored before the next handler is called. The
            // sequence start does the same when it sets -1 before reaching the first file.
            MF.CTSFileNumber = CTSFiles.SelectedIndex - 1;
            MF.CYCNextButton_Click(this, null);
        }

        void NoiseFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (NoiseFiles.SelectedIndex == -1) return;
            string Name = NoiseFiles.SelectedItem.ToString();
            // GetManifestResourceStream returns null for an unknown name, and the StreamReader
            // constructor then throws.
            StreamReader sr = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("Multichannel_ECG." + Name));
            List<int> Values = new List<int>();
            while (!sr.EndOfStream && Values.Count < MF.NoiseData.Length) Values.Add(Convert.ToInt32(sr.ReadLine()));
            sr.Close();
            // Short resources repeat to fill the buffer: values a,b,c in 7 slots give
            // a,b,c,a,b,c,a. An empty resource makes Values.Count zero, so the modulo throws.
            for (int I = 0; I < MF.NoiseData.Length; I++) MF.NoiseData[I] = Values[I % Values.Count];
            MF.NoiseOn = true;
            MF.NoiseLabel.Text = "Noise: " + Name;
        }

        void CloseCTSForm_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
