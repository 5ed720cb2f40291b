/*
 * A sequence-test window that steps MF through the CTS files in order and logs timestamped events.
 * Starting sets CTSFileNumber to -1 and calls MF's next handler. AutoPlay then runs at the end of
 * each file and either advances or stops. MF must be assigned first.
 */
using System;
using System.Windows.Forms;

namespace MECG
{
    public partial class TempusInterface : Form
    {
        public MainECGForm MF;
        public bool SequenceTestInProgress = false;

        public TempusInterface()
        {
            InitializeComponent();
        }

        public void AutoPlay(string Source)
        {
            LogBox.AppendText(DateTime.Now.ToLongTimeString() + " " + Source + ": end of " + MF.ECGFileName.Text + "\r\n");
            // With five files, finishing number 4 (Length - 1) ends the test instead of advancing.
            if (MF.CTSFileNumber >= MF.CTSFileList.Length - 1)
            {
                StopSequence_Click(this, null);
                return;
            }
            MF.CYCNextButton_Click(this, null);
        }

        void StartSequence_Click(object sender, EventArgs e)
        {
            LogBox.AppendText(DateTime.Now.ToLongTimeString() + " Sequence test started\r\n");
            SequenceTestInProgress = true;
            MF.CTSFileNumber = -1;
            MF.CYCNextButton_Click(this, null);
        }

        void StopSequence_Click(object sender, EventArgs e)
        {
            // Closing the window after a stop does nothing more, so MF isn't stopped twice and the
            // end isn't logged twice.
            if (!SequenceTestInProgress) return;
            SequenceTestInProgress = false;
            MF.StopECG_Click(this, null);
            LogBox.AppendText(DateTime.Now.ToLongTimeString() + " Sequence test ended\r\n");
        }

        void TempusInterface_FormClosing(object sender, FormClosingEventArgs e)
        {
            StopSequence_Click(this, null);
        }
    }
}
