/*
 * Imports ECG recordings into the main form's shared sample array MF.ECGArray from PhysioNet WFDB
 * header/data pairs (local or downloaded), AHA .ecg files, CSE .DCD files and .dat2 files. The
 * WFDB path has two stages. ECGFileImportPart1 parses the header and proposes a label-to-lead
 * mapping in the grid. AcceptLeads_Click then checks that mapping, and ECGFileImportPart2 decodes
 * format 212 or 16 samples, derives a missing limb lead, centers, clamps and reports. Downloads
 * chain through the WebClient events (header, then data, then that same import), and fields such
 * as WData, TA, WFN, WFS and k carry state between stages, so Part2 relies on Part1 having
 * succeeded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Reflection;
using System.Net;

namespace MECG
{
    public partial class ECGFileLoad : Form
    {
        /// <summary>
        /// One WebClient is shared by the header and data downloads; its progress and completion
        /// handlers are attached once, in the constructor.
        /// </summary>
        WebClient client = new WebClient();
        /// <summary>
        /// Each import writes its samples, rate, count, labels and flags into this form, so it must
        /// be set before any import button is used.
        /// </summary>
        public MainECGForm MF;
        /// <summary>
        /// Base URL taken from the first line of the selected database resource; the waveform name
        /// and extension are appended to it.
        /// </summary>
        string PNetWeb = "";
        /// <summary>
        /// Local cache folder; a record's files are stored as PNetLocal + WaveLocal + ".hea" or
        /// ".dat".
        /// </summary>
        string PNetLocal = "c:\\Physionet\\";
        string Wave = "";
        string WaveLocal = "";
        string hea = ".hea";
        string dat = ".dat";
        /// <summary>
        /// True only while the header download is pending, so the completion handler knows to start
        /// the data download next.
        /// </summary>
        bool PNetHeaDownLoad = false;
        /// <summary>
        /// Row 0 holds source labels and row 1 their replacement names, paired by column; only the
        /// first 102 columns are filled and searched.
        /// </summary>
        String[,] LeadMatrix;
        /// <summary>
        /// Threshold and modulus used by Read2sCompliment; each import resets them to match its
        /// sample width (32767/65536 for 16-bit, 2047/4096 for 12-bit).
        /// </summary>
        public int A2CL = 32767;
        public int A2CS = 65536;
        /// <summary>
        /// Shared loop counter: Part1, Part2 and OpenAHAFile loop on this field, and
        /// ShowPercentComplete reads it to report progress.
        /// </summary>
        int k;
        String ECGDatFile;
        /// <summary>
        /// Row 0 holds the header's record line and rows 1 and up hold one signal line each;
        /// columns are the space-separated fields, with column 13 holding text found in
        /// parentheses.
        /// </summary>
        String[,] WData = new String[20, 20];       //initially only 20 leads
        /// <summary>
        /// WFL is the data file size in bytes, WFN the signal count, WFLR the number of byte groups
        /// to read, WFS samples per lead, WFSR the sample rate, and WFC/WFSC the current channel
        /// and sample index while decoding.
        /// </summary>
        int WFL, WFN, X, WaveFormat, WFLR, WFS, WFSR, WFC, WFSC;
        double DT;
        int HT, MT;
        String ST;
        String PlayTime;
        String MITFile = "";
        /// <summary>
        /// Batch list walked by the end of ECGFileImportPart2 whenever MITFile is not empty.
        /// </summary>
        String[] MITFileList;
        int MITFileListCounter;
        /// <summary>
        /// Names for ECGArray rows 0 to 8, in the same order that FindECGLead returns.
        /// </summary>
        String[] ECG8Array = { "I", "II", "V1", "V2", "V3", "V4", "V5", "V6", "III" };
        /// <summary>
        /// Target ECGArray row for each signal, 0 to 8, or 9 to ignore that signal.
        /// </summary>
        int[] TA;
        private TextBox LoadMessage;
        private Label label1;
        private Button LoadECGFile;
        private Button CloseECGLoadForm;
        private Button PNetDownLoad;
        private Label label2;
        private Panel panel1;
        private Label label3;
        private ListBox PNetDatabases;
        private ListBox PNetWave;
        private Button CancelWebDownload;
        private DataGridView LeadMapping;
        private Label label4;
        private Button AcceptLeads;
        private Button OpenAHAFile;
        private DataGridViewTextBoxColumn SLabel;
        private DataGridViewComboBoxColumn MLead;
        private Panel panel2;
        private Label label5;
        private Button WebBioImport;
        private Button CSELoad;
        private IContainer components = null;

        public ECGFileLoad()
        {
            InitializeComponent();
            if (Multichannel_ECG.Properties.Settings.Default.ChineseVersion) this.Icon = new Icon(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Multichannel_ECG.FendaZa.ico"));
            // The database list resource is read into a 12-entry buffer, so it may hold at most 12
            // lines.
            StreamReader MLIn = new StreamReader(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Multichannel_ECG.PhysionetDatabases.DatabaseList.txt"));
            String[] Ltemp = new String[12];
            int m = 0;
            while (!MLIn.EndOfStream)
            {
                Ltemp[m++] = MLIn.ReadLine();
            }
            MLIn.Close();
            for (int n = 0; n < m; n++) PNetDatabases.Items.Add(Ltemp[n]);
            // Registered once here; every later download reuses these two handlers.
            client.DownloadProgressChanged += client_DownloadProgressChanged;
            client.DownloadFileCompleted += client_DownloadFileCompleted;
            LeadMatrix = new String[2, 110];
            // The first 102 lines are source labels and the next 102 their mapped names, matched
            // by position.
            MLIn = new StreamReader(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Multichannel_ECG.PhysionetDatabases.LeadMatrix.txt"));
            for (int n = 0; n < 102; n++) LeadMatrix[0, n] = MLIn.ReadLine();
            for (int n = 0; n < 102; n++) LeadMatrix[1, n] = MLIn.ReadLine();
            MLIn.Close();
        }

        /// <summary>
        /// Picks the header file in one of three ways: the current batch entry, a dialog when the
        /// Physionet button sent the event, or the cached download path otherwise. It stops after
        /// proposing a mapping; decoding resumes only after AcceptLeads is clicked.
        /// </summary>
        void ECGFileImportPart1(object sender, EventArgs e)
        {
            OpenFileDialog MLoad = new OpenFileDialog();
            if (MITFile != "") MLoad.FileName = MITFile;
            else
            {
                MLoad.Multiselect = false;
                MLoad.FileName = "*.hea";
                if (sender == LoadECGFile) MLoad.ShowDialog();
                else MLoad.FileName = PNetLocal + WaveLocal + hea;
            }
            StreamReader InFile;
            // A cancelled dialog leaves FileName as "*.hea", which does not exist, so the method
            // ends here.
            if (File.Exists(MLoad.FileName)) InFile = new StreamReader(MLoad.FileName);
            else { MessageBox.Show("No file selected"); return; }
            k = 0;
            // A result under 2 means no signal line was read, or ReadHeaderFileIntoArray returned
            // 0 because there were too many fields or lines.
            k = ReadHeaderFileIntoArray(InFile, WData, k);
            InFile.Close();
            if (k < 2)
            {
                AddLine("Trouble reading the header file (*.hea). Please inspect file using Notepad or a similar program to ensure typical format.");
                return;
            }
            // Swaps the last four characters for ".dat", e.g. "100.hea" becomes "100.dat", so the
            // data file must sit beside the header under the same name.
            ECGDatFile = MLoad.FileName.Substring(0, MLoad.FileName.Length - 4) + ".dat";
            if (File.Exists(ECGDatFile)) InFile = new StreamReader(ECGDatFile);
            else { MessageBox.Show("No *.dat file found for this header file"); return; }
            // Only the byte length is used here; the samples are read later in Part2.
            WFL = (int)InFile.BaseStream.Length;
            InFile.Close();
            // The signal count is the second field of the record line.
            WFN = Convert.ToInt32(WData[0, 1]);
            // Find number of duplicate leads
            X = 0;
            // Counts signal lines whose file field differs from that of the first signal and drops
            // them from WFN; e.g. 3 signals with the third in another file gives X = 1 and WFN =
            // 2, and only rows 1..WFN are used afterwards.
            for (k = 1; k < WFN + 1; k++)
                if (WData[1, 0] != WData[k, 0]) X++;
            WFN -= X;
            // A format field that is not numeric becomes 0 and is rejected just below.
            try
            {
                WaveFormat = Convert.ToInt32(WData[1, 1]);
            }
            catch
            {
                WaveFormat = 0;
            }
            if ((WaveFormat != 212) & (WaveFormat != 16))
            {
                AddLine("Format " + WData[1, 1] + " is not recognized by MECG. Please convert to either Format 16 or Format 212.");
                return;
            }
            WFLR = 0;
            WFS = 0;
            WFSR = Convert.ToInt32(WData[0, 2]);
            // Format 212 packs two samples into 3 bytes and format 16 puts one sample in 2 bytes;
            // e.g. 3000 bytes with 2 signals gives WFLR = 1000 and WFS = 1000, and 4000 bytes in
            // format 16 gives WFLR = 2000 and WFS = 1000.
            if (WaveFormat == 212)
            {
                WFLR = WFL / 3;
                WFS = WFLR * 2 / WFN;
            }
            if (WaveFormat == 16)
            {
                WFLR = WFL / 2;
                WFS = WFLR / WFN;
            }
            AddLine("Waveform Name: " + WData[0, 0]);
            MF.ECGFileName.Text = "ECGFileName: " + WData[0, 0];
            AddLine("Format: " + WaveFormat.ToString());
            AddLine("Sample Rate:" + WFSR.ToString());
            AddLine("Samples:    " + WFS.ToString());
            // Caps each lead at 2,000,000 samples and recomputes WFLR so the read loop stops at
            // that point; e.g. format 212 with 2 signals gives WFLR = 2,000,000 groups.
            if (WFS > 2000000)
            {
                WFS = 2000000;
                AddLine("Number of samples is too large for general importing to 8 channels");
                AddLine("Samples will be limited to 2,000,000 samples");
                if (WaveFormat == 212) WFLR = WFS * WFN / 2;
                if (WaveFormat == 16) WFLR = WFS * WFN;
            }
            if (WaveFormat == 16)
            {
                A2CL = 32767;
                A2CS = 65536;
            }
            if (WaveFormat == 212)
            {
                A2CL = 2047;
                A2CS = 4096;
            }
            MF.ECGSR = WFSR;
            // Splits the duration into h/m/s; e.g. 1,000,000 samples at 360 Hz is 2777.78 s, which
            // gives 0 h, 46 m and "17.8" s.
            DT = (double)WFS / (double)WFSR;
            HT = (int)Math.Truncate(DT / 3600);
            DT -= HT * 3600;
            MT = (int)Math.Truncate(DT / 60);
            ST = (DT - MT * 60).ToString("0.0");
            PlayTime = "Duration:  " + HT + "h " + MT + "m " + ST + "s";
            AddLine(PlayTime);
            MF.ECGDuration.Text = PlayTime;
            MF.ECGSN = WFS;
            AddLine();
            WFC = 0;
            WFSC = 0;
            String[] LeadNames = { "I", "II", "V1", "V2", "V3", "V4", "V5", "V6", "III" };
            AddLine("Leads found and proposed mapping:");
            // One TA entry and one grid row per signal; column 8 of a signal line is its label
            // field.
            TA = new int[WFN];
            LeadMapping.Rows.Clear();
            for (k = 0; k < WFN; k++)
            {
                TA[k] = FindECGLead(WData[k + 1, 8]);
                if (TA[k] < 9)
                {
                    AddLine("  " + WData[k + 1, 8] + " mapped to Lead " + LeadNames[TA[k]]);
                    LeadMapping.Rows.Add();
                    LeadMapping[0, k].Value = WData[k + 1, 8];
                    LeadMapping[1, k].Value = LeadNames[TA[k]];
                }
                else
                {
                    AddLine("  " + WData[k + 1, 8] + " data ignored");
                    LeadMapping.Rows.Add();
                    LeadMapping[0, k].Value = WData[k + 1, 8];
                    LeadMapping[1, k].Value = "None";
                }
            }

            AddLine();
            // Nothing is decoded until the user confirms this mapping with AcceptLeads.
            AddLine("Please review the mapping of the labels from the source file to the output leads for the Multichannel ECG (MECG). You can adjust these provided each output lead is exclusive");
            AddLine();
            AddLine();
            AcceptLeads.Visible = true;
        }

        /// <summary>
        /// Rejects the mapping when any two rows name the same output lead; any number of rows may
        /// be "None". For example, two rows both set to "V1" keep the button visible and return.
        /// </summary>
        void AcceptLeads_Click(object sender, EventArgs e)
        {
            for(int n = 0; n< TA.Length;n++)
                for (int m = 0; m < TA.Length; m++)
                    if (n != m)
                        if ((String)LeadMapping[1, m].Value != "None")
                            if ((String)LeadMapping[1, n].Value == (String)LeadMapping[1, m].Value)
                            {
                                AddLine("Output leads must be exclusive. Please review the label to lead mapping and make sure there are no duplications.");
                                AddLine();
                                AddLine();
                                return;
                            }

            AcceptLeads.Visible = false;
            ECGFileImportPart2();
        }
        /// <summary>
        /// Re-resolves TA from the grid because the user may have edited the proposed mapping after
        /// Part1 ran.
        /// </summary>
        void ECGFileImportPart2()
        {
            for (k = 0; k < TA.Length; k++)
                TA[k] = FindECGLead((String)LeadMapping[1, k].Value);
            
            StreamReader InFile = new StreamReader(ECGDatFile);
            // Nine rows indexed as in FindECGLead; rows that no signal maps to stay zero.
            MF.ECGArray = new double[9, WFS];
            // Per-row divisor taken from field 2 of each mapped signal line, with any "/unit" or
            // "(..)" part already stripped by the header reader.
            double[] N = new double[9];
            int B1;
            double[] FullMax = new double[9];
            double[] FullMin = new double[9];
            double[] FullSum = new double[9];

            for (k = 0; k < 9; k++)
            {
                // -100000 in FullMax marks a row that received no samples; later steps test it to
                // decide whether a lead is absent.
                FullMax[k] = -100000;
                FullMin[k] = 100000;
                FullSum[k] = 0;
            }
            for (k = 0; k < WFN; k++)
                if (TA[k] < 9) N[TA[k]] = Convert.ToDouble((WData[k + 1, 2]));
            // Field 4 of the first signal line is subtracted from every raw value of every signal
            // before sign conversion.
            B1 = Convert.ToInt32(WData[1, 4]);
            
            AddLine();
            AddLine("Reading data      ");
            int B;
            int B2 = 0;
            int B3 = 0;
            double S2 = 0;
            double S3 = 0;
            // Each pass reads one 3-byte group (two samples) in format 212, or one 2-byte word
            // (one sample) in format 16.
            for (k = 0; k < WFLR; k++)
            {
                if (k % 100000 == 0)
                {
                    // Removes the previous 4-character percentage (or the trailing padding of the
                    // line above on the first pass) before writing the new one.
                    Delete4Char();
                    LoadMessage.AppendText(((100 * k / WFLR).ToString() + "%    ").Substring(0, 4));
                }
                B = InFile.BaseStream.ReadByte();
                B2 = InFile.BaseStream.ReadByte();
                if (WaveFormat == 212)
                {
                    B3 = InFile.BaseStream.ReadByte();
                    // The low nibble of the middle byte forms bits 8-11 of the first sample and
                    // its high nibble bits 8-11 of the second; e.g. bytes 0x34,0x12,0x56 give
                    // 0x234 (564) and 0x156 (342).
                    S2 = Read2sCompliment(B + 256 * (B2 & 15) - B1);
                    S3 = Read2sCompliment((B2 & 240) * 16 + B3 - B1);
                }
                if (WaveFormat == 16)
                    S2 = Read2sCompliment(B + B2 * 256 - B1);
                // Samples are interleaved by signal; WFC walks the channels and WFSC advances once
                // per full frame of WFN values.
                int SPoint = TA[WFC];
                if (SPoint < 9)
                {
                    MF.ECGArray[SPoint, WFSC] = S2 / N[SPoint];
                    FullSum[SPoint] += MF.ECGArray[SPoint, WFSC];
                    if (MF.ECGArray[SPoint, WFSC] > FullMax[SPoint]) FullMax[SPoint] = MF.ECGArray[SPoint, WFSC];
                    if (MF.ECGArray[SPoint, WFSC] < FullMin[SPoint]) FullMin[SPoint] = MF.ECGArray[SPoint, WFSC];
                }
                WFC++;
                if (WFC == WFN)
                {
                    WFC = 0;
                    WFSC++;
                }
                // The second sample of a 212 group belongs to the next channel, which may already
                // be in the next frame.
                if (WaveFormat == 212)
                {
                    int SPoint2 = TA[WFC];
                    if (SPoint2 < 9)
                    {
                        MF.ECGArray[SPoint2, WFSC] = S3 / N[SPoint2];
                        FullSum[SPoint2] = FullSum[SPoint2] + MF.ECGArray[SPoint2, WFSC];
                        if (MF.ECGArray[SPoint2, WFSC] > FullMax[SPoint2])
                            FullMax[SPoint2] = MF.ECGArray[SPoint2, WFSC];
                        if (MF.ECGArray[SPoint2, WFSC] < FullMin[SPoint2])
                            FullMin[SPoint2] = MF.ECGArray[SPoint2, WFSC];
                    }
                    WFC++;
                    if (WFC == WFN)
                    {
                        WFC = 0;
                        WFSC++;
                    }
                }
            }
            // When no signal was mapped to lead III, row 8 is computed as II minus I, using zeros
            // for any of those rows that are absent.
            if (FullMax[8] == -100000) // lead III read from the file is kept for filling lead II or I below
            for (k = 0; k < WFS; k++)
                MF.ECGArray[8, k] = MF.ECGArray[1, k] - MF.ECGArray[0, k];
            InFile.Close();
            Delete4Char();
            AddLine("100%");
            AddLine();

            if (FullMax[8] != -100000)
            {
                if (FullMax[1] == -100000)
                {
                    AddLine("Populating Lead II  = Lead III + Lead I");
                    for (k = 0; k < WFS; k++)
                    {
                        MF.ECGArray[1, k] = MF.ECGArray[8, k] + MF.ECGArray[0, k];
                        FullSum[1] = FullSum[1] + MF.ECGArray[1, k];
                        if (MF.ECGArray[1, k] > FullMax[1]) FullMax[1] = MF.ECGArray[1, k];
                        if (MF.ECGArray[1, k] < FullMin[1]) FullMin[1] = MF.ECGArray[1, k];
                    }
                }
                else if (FullMax[0] == -100000)
                {
                    AddLine("Populating Lead I  = - Lead III + Lead II");
                    for (k = 0; k < WFS; k++)
                    {
                        MF.ECGArray[0, k] = -MF.ECGArray[8, k] + MF.ECGArray[1, k];
                        FullSum[0] = FullSum[0] + MF.ECGArray[0, k];
                        if (MF.ECGArray[0, k] > FullMax[0]) FullMax[0] = MF.ECGArray[0, k];
                        if (MF.ECGArray[0, k] < FullMin[0]) FullMin[0] = MF.ECGArray[0, k];
                    }
                }
            }

            // Sums become averages for rows 0 to 7 only; row 8 is left out of the reports,
            // centering and clamping below.
            for (k = 0; k < 8; k++) FullSum[k] = FullSum[k] / WFS;
            AddLine("Reporting output lead parameters (as read):");
            for (k = 0; k < 8; k++)
                if (FullMax[k] != -100000)
                    AddLine(" Lead " + ECG8Array[k] + ": Max " + FullMax[k].ToString("0.000") + ", Min " + FullMin[k].ToString("0.000") + ", Ave " + FullSum[k].ToString("0.000") + " (mV)");
            AddLine();
            AddLine("Centering data based on long term average (if range limits allow)");
            // Subtracts the average only when every value stays within 5 of it; e.g. an average of
            // 1.2 with max 3.0 and min -0.5 is shifted, while a max of 7.0 is not.
            for (k = 0; k < 8; k++)
                if (FullMax[k] != -100000)
                    if (FullMax[k] - FullSum[k] < 5)
                        if (FullMin[k] - FullSum[k] > -5)
                            for (int h = 0; h < WFS; h++) MF.ECGArray[k, h] -= FullSum[k];
            AddLine();
            AddLine("Checking for range, limiting values to maximum range");
            double NNMax = 0;
            // Clamps to ±MF.FullRange, overwriting FullMax/FullMin with 5555 as a flag for the
            // warnings below, and tracks NNMax, the largest absolute value left in rows 0 to 7.
            for (k = 0; k < 8; k++)
                if (FullMax[k] != -100000)
                for (int h = 0; h < WFS; h++)
                {
                    if (MF.ECGArray[k, h] > MF.FullRange)
                    {
                        MF.ECGArray[k, h] = MF.FullRange;
                        FullMax[k] = 5555;
                    }
                    if (MF.ECGArray[k, h] < -MF.FullRange)
                    {
                        MF.ECGArray[k, h] = -MF.FullRange;
                        FullMin[k] = 5555;
                    }
                    NNMax = Math.Max(Math.Abs(MF.ECGArray[k, h]), NNMax);
                }
            for (k = 0; k < 8; k++)
            {
                if (FullMax[k] == 5555) AddLine(" !! " + ECG8Array[k] + " exceeds full range, values limited to +" + MF.FullRange.ToString("0.00") + "mV");
                if (FullMin[k] == 5555) AddLine(" !! " + ECG8Array[k] + " exceeds full range, values limited to -" + MF.FullRange.ToString("0.00") + "mV");
            }
            AddLine();
            AddLine("Maximum absolute value found after level shifting: " + NNMax.ToString("0.000"));
            // The main form chooses its output range from NNMax; the range it settled on is
            // reported next.
            MF.UpdateRange(NNMax);
            AddLine("USB Module Range set to +/-" + MF.Range.ToString("0.0"));


            AddLine();
            AddLine("Import Complete");
            MF.ECGDataReady = true;
            MF.NoiseOn = false;
            MF.AHA = false;
            MF.NoiseLabel.Text = "Noise: None";
            // Runs only when the WebBio button is visible, which the designer sets to hidden.
            if(WebBioImport.Visible) SaveDataForSpyder();

            // In batch mode, moves to the next entry and restarts Part1, which again waits for
            // AcceptLeads; it stops after the last entry.
            if (MITFile != "")
            {
                MITFileListCounter++;
                if (MITFileListCounter == MITFileList.Length)
                    return;
                MITFile = MITFileList[MITFileListCounter];
                ECGFileImportPart1(this, null);
            }
        }

        /// <summary>
        /// Deletes the four characters just before the caret, matching the fixed 4-character
        /// percentage fields written by the progress code, such as "7%  ", "42% " or "100%".
        /// </summary>
        void Delete4Char()
        {
            LoadMessage.SelectionStart -= 4;
            LoadMessage.SelectionLength = 4;
            LoadMessage.Cut();
        }

        void AddLine(String Line)
        {
            LoadMessage.AppendText(Line + "\r\n");
        }
        void AddLine()
        {
            LoadMessage.AppendText("\r\n");
        }

        /// <summary>
        /// Splits each non-comment line on single spaces into row k of WData and returns the number
        /// of rows filled. It returns 0 when a line has more than 19 fields or the file has 20 or
        /// more such lines.
        /// </summary>
        public int ReadHeaderFileIntoArray(StreamReader F, String[,] WData, int k)
        {
            while (!F.EndOfStream)
            {
                String L = F.ReadLine();
                if (ValidLine(L))
                {
                    // Sized for a line made entirely of spaces plus the two end markers.
                    int[] Spaces = new int[L.Length + 2];
                    int LenR = FindSpaces(L, Spaces);
                    if (LenR > 19) return 0;
                    for (int q = 0; q < LenR; q++)
                    {
                        String A = L.Substring(Spaces[q] + 1, Spaces[q + 1] - Spaces[q] - 1);
                        // Drops a trailing "/unit", e.g. "200/mV" becomes "200".
                        if (!(A.LastIndexOf('/') == -1))
                            A = A.Substring(0, A.LastIndexOf('/'));
                        // Stores the text inside the last parentheses in column 13 and keeps what
                        // precedes it, e.g. "200(0)" stores "0" and keeps "200".
                        if (!(A.LastIndexOf('(') == -1))
                        {
                            int B = A.LastIndexOf("(");
                            int C = A.LastIndexOf(")");
                            WData[k, 13] = A.Substring(B + 1, C - B - 1);
                            A = A.Substring(0, A.LastIndexOf('('));
                        }
                        WData[k, q] = A;
                    }
                    k++;
                    if (k > 19) return 0;
                }
            }
            return k;
        }

        /// <summary>
        /// Records -1, every space position and the line length as boundaries and returns the field
        /// count; e.g. "100 2 360" gives -1,3,5,9 and 3. Adjacent spaces produce empty fields.
        /// </summary>
        private static int FindSpaces(string L, int[] Spaces)
        {

            Spaces[0] = -1;
            int T = 1;
            for (int q = 0; q < L.Length; q++)
                if (L[q] == ' ') Spaces[T++] = q;
            Spaces[T] = L.Length;
            return T;
        }
        /// <summary>
        /// Empty lines and lines starting with '#' are skipped and do not count as rows.
        /// </summary>
        private static bool ValidLine(string L)
        {
            return ((L.Length != 0) && (L[0] != '#'));
        }

        /// <summary>
        /// Maps unsigned values above A2CL to negatives; e.g. in 12-bit mode 4095 becomes -1 while
        /// 2047 stays 2047.
        /// </summary>
        public int Read2sCompliment(int B2)
        {
            if (B2 > A2CL) B2 -= A2CS;
            return B2;
        }

        /// <summary>
        /// Translates the label through LeadMatrix, then returns its ECGArray row. The loop does
        /// not stop at the first match, so a later pair can remap the substituted name again; any
        /// result that is not one of the nine names gives 9.
        /// </summary>
        int FindECGLead(String S)
        {
            for (int j = 0; j < 102; j++)
            {
                if (S == LeadMatrix[0, j])
                    S = LeadMatrix[1, j];
            }
            int B = 0;
            switch (S)
            {
                case "I": B = 0; break;
                case "II": B = 1; break;
                case "III": B = 8; break;
                case "V1": B = 2; break;
                case "V2": B = 3; break;
                case "V3": B = 4; break;
                case "V4": B = 5; break;
                case "V5": B = 6; break;
                case "V6": B = 7; break;
                default: B = 9; break;
            }
            return B;
        }

        void CloseECGLoadForm_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Uses the cached header if present, otherwise starts an async header download whose
        /// completion handler continues with the data file.
        /// </summary>
        void PNetDownLoad_Click(object sender, EventArgs e)
        {
            PNetHeaDownLoad = false;
            Directory.CreateDirectory("c:\\Physionet");
            if (File.Exists(PNetLocal + WaveLocal + hea))
            {
                AddLine("Header file already found on local PC");
                PNetDownLoadDat();
            }
            else
            {
                LoadMessage.AppendText("Downloading header file from the internet:   0%");
                // The remote path keeps the waveform's slashes; only the local file name has them
                // removed.
                Uri Address = new Uri(PNetWeb + Wave + hea);
                try
                {
                    client.DownloadFileAsync(Address, PNetLocal + WaveLocal + hea);
                    PNetHeaDownLoad = true;
                }
                catch (Exception e1)
                {
                    AddLine(e1.Message);
                }
            }
        }

        /// <summary>
        /// A cached data file goes straight to import; otherwise the async download's completion
        /// handler starts the import.
        /// </summary>
        void PNetDownLoadDat()
        {
            if (File.Exists(PNetLocal + WaveLocal + dat))
            {
                AddLine("Data file already found on local PC");
                ECGFileImportPart1(this, null);
                return;
            }

            Uri Address = new Uri(PNetWeb + Wave + dat);
            LoadMessage.AppendText("Downloading data file from the internet:   0%");
            CancelWebDownload.Enabled = true;
            try
            {
                client.DownloadFileAsync(Address, PNetLocal + WaveLocal + dat);
            }
            catch (Exception e1)
            {
                AddLine(e1.Message);
                CancelWebDownload.Enabled = false;
            }
        }

        /// <summary>
        /// Runs after each async download. A failure or cancel cleans up through
        /// CancelWebDownload_Click, a finished header starts the data download, and a finished data
        /// file starts the import from the cached path.
        /// </summary>
        void client_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            AddLine();
            if (e.Cancelled || e.Error != null)
            {
                if (e.Error != null) AddLine(e.Error.Message);
                PNetHeaDownLoad = false;
                CancelWebDownload_Click(this, null);
            }
            else if (PNetHeaDownLoad)
            {
                PNetHeaDownLoad = false;
                PNetDownLoadDat();
            }
            else
            {
                CancelWebDownload.Enabled = false;
                ECGFileImportPart1(this, null);
            }
        }

        /// <summary>
        /// Rewrites the 4-character percentage that ends the "Downloading ..." line.
        /// </summary>
        void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            Delete4Char();
            LoadMessage.AppendText((e.ProgressPercentage.ToString() + "%    ").Substring(0, 4));
        }

        /// <summary>
        /// Loads the selected database's waveform list; the last list entry and a cleared selection
        /// are ignored.
        /// </summary>
        void PNetDatabases_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (PNetDatabases.SelectedIndex == PNetDatabases.Items.Count - 1) return;
            if (PNetDatabases.SelectedIndex == -1) return;
            // Resource files are numbered from 1, so index 0 reads "...PhysionetDatabases.1.txt";
            // the file's first line is the base URL and the rest are waveform names, at most 600
            // lines in all.
            StreamReader MLIn = new StreamReader(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Multichannel_ECG.PhysionetDatabases." + (PNetDatabases.SelectedIndex + 1) + ".txt"));
            String[] Ltemp = new String[600];
            int m = 0;
            PNetWave.Items.Clear();
            while (!MLIn.EndOfStream)
            {
                Ltemp[m++] = MLIn.ReadLine();
            }
            MLIn.Close();
            PNetWeb = Ltemp[0];
            for (int n = 1; n < m; n++) PNetWave.Items.Add(Ltemp[n]);
            // Stays disabled until a waveform is chosen from the new list.
            PNetDownLoad.Enabled = false;
        }

        void PNetWave_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (PNetWave.SelectedIndex == -1) return;
            Wave = PNetWave.SelectedItem.ToString();
            // Local names drop slashes, e.g. "p01/s0010" is stored as "p01s0010".
            WaveLocal = Wave.Replace("/", "");
            PNetDownLoad.Enabled = true;
        }

        /// <summary>
        /// Deletes both cached files for the current waveform; a data file still held open raises
        /// IOException, and the user is asked to remove it by hand.
        /// </summary>
        void CancelWebDownload_Click(object sender, EventArgs e)
        {
            client.CancelAsync();
            CancelWebDownload.Enabled = false;
            if (File.Exists(PNetLocal + WaveLocal + hea))
            {
                AddLine("Deleting header file");
                File.Delete(PNetLocal + WaveLocal + hea);
            }
            if (File.Exists(PNetLocal + WaveLocal + dat))
            {
                try
                {
                    File.Delete(PNetLocal + WaveLocal + dat);
                    AddLine("Deleting data file (assumed to be partially downloaded only)");
                }
                catch (IOException)
                {
                    AddLine("Attempted to delete data file but system indicates it is still in use");
                    AddLine("Please delete the partial file manually");
                }
            }
        }

        /// <summary>
        /// Reads a fixed 2,700,000 records of 5 bytes each: two 16-bit little-endian samples scaled
        /// by 1/1000 and one annotation character, where '.' means no annotation.
        /// </summary>
        void OpenAHAFile_Click(object sender, EventArgs e)
        {
            int B1, B2, B3, B4, B5;
            OpenFileDialog MLoad = new OpenFileDialog();
            MLoad.Multiselect = false;
            MLoad.FileName = "*.ecg";
            MLoad.ShowDialog();
            StreamReader InFile;
            if (File.Exists(MLoad.FileName)) InFile = new StreamReader(MLoad.FileName);
            else { MessageBox.Show("No file selected"); return; }
            A2CL = 32767;
            A2CS = 65536;
            MF.ECGSR = 250;
            MF.ECGArray = new double[2, 2700000];
            // Keeps the last 8 characters of the path for the log and label, e.g. "1201.ecg".
            String ShortFile = MLoad.FileName.Substring(MLoad.FileName.Length - 8);
            AddLine("Reading file " + ShortFile + ": ");
            AddLine();
            ArrayList MAList = new ArrayList();
            for (k = 0; k < 2700000; k++)
            {
                // Relies on the field k used as this loop's counter.
                ShowPercentComplete();
                B1 = InFile.BaseStream.ReadByte();
                B2 = InFile.BaseStream.ReadByte();
                B3 = InFile.BaseStream.ReadByte();
                B4 = InFile.BaseStream.ReadByte();
                B5 = InFile.BaseStream.ReadByte();
                MF.ECGArray[0, k] = Read2sCompliment(B2 * 256 + B1) / 1000.0;
                MF.ECGArray[1, k] = Read2sCompliment(B4 * 256 + B3) / 1000.0;
                char Ann = (char)B5;
                if (Ann != '.')
                {
                    // Annotation time in seconds from k at 250 Hz, offset by 9000; e.g. k =
                    // 2,250,000 gives 0.000.
                    double TAnn = (k / 250.0) - 9000;
                    String LineAA = Ann + "," + TAnn.ToString("0.000");
                    MAList.Add(LineAA);
                }
            }
            InFile.Close();
            Delete4Char();
            LoadMessage.AppendText("100%");
            AddLine();
            String[] MA = new String[MAList.Count];
            for (int m = 0; m < MAList.Count; m++) MA[m] = (String)MAList[m];
            AddLine("Saving List of Annotations to " + ShortFile.Substring(0, ShortFile.Length - 4) + ".csv");
            // The annotation list is written beside the input as a .csv with the same base name.
            File.WriteAllLines(MLoad.FileName.Substring(0, MLoad.FileName.Length - 4) + ".csv", MA);
            AddLine("Import Complete");
            MF.ECGSR = 250;
            MF.ECGSN = 2700000;
            MF.ECGDataReady = true;
            MF.AHA = true;
            MF.ECGFileName.Text = ShortFile;
        }

        /// <summary>
        /// Writes lead II in one-minute blocks of 15,000 points, resampled to 250 Hz and scaled by
        /// 100 with an offset of 500, and split into two bytes with MF.Low at even and MF.High at
        /// odd offsets.
        /// </summary>
        void SaveDataForSpyder()
        {
            // Whole minutes only; e.g. 650,000 samples at 360 Hz is about 1805 s, giving 30
            // blocks, and the remainder is not written.
            int T = (int)((MF.ECGSN / MF.ECGSR) / 60);
            byte[] Buffer = new byte[30000];
            for (int m = 0; m < T; m++)
            {
                for (int k = 0; k < 15000; k++)
                {
                    // Picks the nearest earlier source sample; e.g. at 360 Hz point 1 reads index
                    // (int)1.44 = 1.
                    double data = MF.ECGArray[1, (int)((k + m * 15000) * MF.ECGSR / 250)] * 100 + 500;
                    Buffer[k * 2 + 1] = MF.High(data);
                    Buffer[k * 2 + 0] = MF.Low(data);
                }
                // One file per minute, named from the record name in WData[0, 0] and the two-digit
                // minute index m.
                File.WriteAllBytes("C:\\Users\\LabUser\\DORVORIX\\ECG Databases\\WEBBIO\\MIT" + WData[0, 0] + "_2013010201" + m.ToString().PadLeft(2, '0') + "00.dat2", Buffer);
            }
        }

        /// <summary>
        /// Assumes the 2,700,000-record total of the AHA reader and reads the shared field k.
        /// </summary>
        void ShowPercentComplete()
        {
            if (k % 100000 == 0)
            {
                Delete4Char();
                LoadMessage.AppendText(((100 * k / 2700000).ToString() + "%    ").Substring(0, 4));
            }
        }

        /// <summary>
        /// Reverses the .dat2 layout: 15,000 little-endian words, minus 500, divided by 100, into
        /// row 0; e.g. 600 becomes 1.0.
        /// </summary>
        void WebBioImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog MLoad = new OpenFileDialog();
            MLoad.Multiselect = false;
            MLoad.FileName = "*.dat2";
            MLoad.ShowDialog();
            if (!File.Exists(MLoad.FileName)) return;
            MF.ECGSR = 250;
            MF.ECGSN = 15000;
            MF.ECGArray = new double[2, 15000];
            byte[] DataIn = File.ReadAllBytes(MLoad.FileName);
            for (int j = 0; j < 15000; j++)
            {
                MF.ECGArray[0, j] = ((DataIn[j * 2] + (256 * DataIn[j * 2 + 1])) - 500) / 100.0;
            }
            MF.ECGDataReady = true;
            MF.AHA = true;
            MF.ECGFileName.Text = MLoad.FileName;
        }

        void CSELoad_Click(object sender, EventArgs e)
        {
            OpenFileDialog MLoad = new OpenFileDialog();
            MLoad.Multiselect = false;
            MLoad.FileName = "*.DCD";
            MLoad.ShowDialog();
            if (!File.Exists(MLoad.FileName)) return;
            MF.ECGSR = 500;
            A2CL = 32767;
            A2CS = 65536;
            byte[] DataIn = File.ReadAllBytes(MLoad.FileName);
            // The sample count is four decimal digit characters at bytes 36 to 39, e.g. "5000"
            // gives 5000.
            int Length = Convert.ToInt32(Char.ConvertFromUtf32(DataIn[36]) + Char.ConvertFromUtf32(DataIn[37]) + Char.ConvertFromUtf32(DataIn[38]) + Char.ConvertFromUtf32(DataIn[39]));
            MF.ECGSN = Length;
            MF.ECGArray = new double[8, Length];
            int j = 0, i = 0, m = 0;
            // Reads Length × 12 big-endian 16-bit values starting at byte offset 3000, each scaled
            // by 1/1000.
            for (int n = 3000; n < Length * 2 * 12 + 3000; n += 2)
            {
                int B1 = DataIn[n];
                int B2 = DataIn[n + 1];
                double R = Read2sCompliment(B1 * 256 + B2) / 1000.0;
                // Source lead numbers 0 and 1 go to rows 0 and 1, 6 to 11 go to rows 2 to 7, and 2
                // to 5 are discarded.
                switch (i + m)
                {
                    case 0: { MF.ECGArray[0, j] = R; break; }
                    case 1: { MF.ECGArray[1, j] = R; break; }
                    case 6: { MF.ECGArray[2, j] = R; break; }
                    case 7: { MF.ECGArray[3, j] = R; break; }
                    case 8: { MF.ECGArray[4, j] = R; break; }
                    case 9: { MF.ECGArray[5, j] = R; break; }
                    case 10: { MF.ECGArray[6, j] = R; break; }
                    case 11: { MF.ECGArray[7, j] = R; break; }
                }
                // Leads come in blocks of three, interleaved per sample: i walks the three leads
                // of a sample, j advances per sample, and after Length samples m moves to the next
                // block of three.
                i++;
                if (i == 3)
                {
                    i = 0; j++;
                }
                if (j == Length)
                {
                    j = 0; m += 3;
                }
            }
            MF.ECGDataReady = true;
            MF.AHA = false;
            MF.ECGFileName.Text = MLoad.FileName;
            // Unlike the other imports, this one closes the form as soon as loading ends.
            Close();

        }


    }
}
