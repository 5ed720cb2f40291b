/*
 * Drives a serial-port ECG test unit from a Windows form. It loads or generates eight channels of
 * millivolt samples into ECGArray, plots twelve leads derived from them, and streams them to the
 * unit as 12-bit DAC codes. The constructor probes the serial ports, reads the unit's range and
 * serial number, then loads a per-serial DAC compensation table. Playback begins in
 * StartECG_Click, which sends the rate and range bytes and the first packet. After that,
 * USBPollTimer_Tick sends one more packet for each 'N' reply, so the unit sets the pace. A debug
 * panel opened by Ctrl+Shift+D sweeps every DAC code to build and save compensation tables.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using System.Linq;
using System.Diagnostics;
using System.Reflection;

namespace MECG
{
    public partial class MainECGForm : Form
    {
        public double[,] ECGArray;
        /// <summary>
        /// Current output full scale in mV. C_mVDAC maps +Range to code 4048 and -Range to code 48.
        /// It is chosen by UpdateRange as a quarter, half or all of FullRange.
        /// </summary>
        public double Range;

        private string SoftwareVersion = "V2.0.2.5";

        /// <summary>
        /// Twelve plot controls, one per name in ECGNames at the same index. Each holds exactly one
        /// curve, which UpdateGraph reaches as CurveList[0].
        /// </summary>
        public ZedGraph.ZedGraphControl[] ECGGraphs = new ZedGraph.ZedGraphControl[12];
        private string[] ECGNames = { "Lead I", "Lead II", "Lead III", "aVR", "aVL", "aVF", "V1", "V2", "V3", "V4", "V5", "V6" };
        public double ECGSR; // Sampling rate
        /// <summary>
        /// Number of valid samples per channel. ECGSC wraps to 0 when it reaches this value, so
        /// playback loops the buffer.
        /// </summary>
        public int ECGSN; // Sample Number

        /// <summary>
        /// ConnectToUSB sets this to 5, 7.5 or 10 from the fourth character of the unit's reply.
        /// Otherwise it stays at 5.
        /// </summary>
        public double FullRange = 5; // Full Range it is set according to USB port return message that identifies the Test Unit
        /// <summary>
        /// Set once a buffer has been filled. StartECG_Click does nothing while this is false, and
        /// UpdateGraph only replots when it is true.
        /// </summary>
        public bool ECGDataReady = false;

        private System.Windows.Forms.Timer ScreenUpdate;

        public bool ECGGoing = false;
        /// <summary>
        /// Byte counter stamped into every 64-byte block. It wraps at 256 and is reset to 0 at each
        /// start, so blocks carry consecutive values.
        /// </summary>
        byte SeqCheck = 0;
        /// <summary>
        /// Keeps OldSequenceErrorHandling from stopping playback and showing its message more than
        /// once until the next 'N' reply clears it.
        /// </summary>
        bool SeqErrorOccured = false;

        /// <summary>
        /// Raised by the DAC converters when a sample is clipped. ScreenUpdate_Tick reports it at
        /// time OverRangeSC / ECGSR and then clears it.
        /// </summary>
        bool OverRange = false;
        /// <summary>
        /// Loop indices shared by SendNextPacket, OldRoutineWithDACComp and SendStaticValue. These
        /// methods must not run at the same time.
        /// </summary>
        private int M, Q, X, Y, Z;
        private char USBC;
        private int USBL;

        /// <summary>
        /// One transfer is 50 blocks of 64 bytes. Each block is 4 header bytes plus 5 samples of 12
        /// bit-plane bytes (4 + 5 × 12 = 64), so one packet carries 250 samples per channel.
        /// </summary>
        private byte[] Packet = new byte[3200];
        private int PacketCounter = 0;
        private int Offset = 0;
        /// <summary>
        /// Index of the next sample to send. It is also used as the over-range position.
        /// </summary>
        private int ECGSC = 0;
        /// <summary>
        /// The eight channel DAC codes for the sample being packed. Each is expected to be in
        /// 0..4095 so the 12 bit planes hold it.
        /// </summary>
        int[] D = new int[8];

        /// <summary>
        /// Noise in µV, added per sample as NoiseData[NSC] / 1000 mV. NSC steps once per sample and
        /// wraps at NDL (10000).
        /// </summary>
        public int[] NoiseData = new int[10000];
        public bool NoiseOn = false;
        int NSC = 0;
        int NDL = 10000;

        int OverRangeSC = 0;
        /// <summary>
        /// Accumulates characters read by USBPollTimer_Tick. Each handler removes only the bytes of
        /// the message it consumed, leaving the rest for the next tick.
        /// </summary>
        private string USBRxData = "";
        /// <summary>
        /// SW1 times the whole play session. SW2 is restarted each time the buffer wraps, so adding
        /// SW2Offset seconds gives the position within the file.
        /// </summary>
        private Stopwatch SW1, SW2;
        private int SW2Offset = 0;

        /// <summary>
        /// Next DAC code in the calibration sweep, from 0 to 4095.
        /// </summary>
        int StaticValue = 0;

        /// <summary>
        /// When true, only channels 0 and 1 are converted and plotted, and the other six codes in D
        /// keep their previous values.
        /// </summary>
        public bool AHA = false;

        private Icon DORVORIX;
        private bool ReversedTerminals = false;

        /// <summary>
        /// Sized for at most 119 names. GetCTSFileList then trims it to the number of lines
        /// actually read.
        /// </summary>
        public string[] CTSFileList = new string[119];
        private string[] CTSNoiseList = new string[14];
        private TempusInterface TI;
        /// <summary>
        /// Starts at -1 so that the first CYCNextButton_Click loads entry 0.
        /// </summary>
        public int CTSFileNumber = -1;
        public bool StopAtEnd = false;

        /// <summary>
        /// Set when the buffer wraps while TI exists. It forces the remaining samples of that
        /// packet to 0 mV, and SendNextPacket checks it before building the next packet.
        /// </summary>
        bool EndOfFile = false;

        /// <summary>
        /// Added to the peak signal when CYCNextButton_Click picks a range, so added noise is not
        /// clipped.
        /// </summary>
        private double NoiseMax = 0;
        private bool Wilson = false; // for Wilson lead systems
        /// <summary>
        /// Added to each chest channel in the Wilson path. It is one third of (Lead I + Lead II)
        /// for the current sample and is kept between calls.
        /// </summary>
        double mid = 0;
        /// <summary>
        /// Scale applied to the chest channels after mid is added. It stays 1 unless ConnectToUSB
        /// sets another value.
        /// </summary>
        double F = 1;

        /// <summary>
        /// 0 means no serial number was read. UpdateRange and GetDACCompensationData both branch on
        /// it.
        /// </summary>
        private int SerialNo = 0;
        /// <summary>
        /// Integer table [channel, code]. When loaded from a resource it maps a wanted code to the
        /// code to send. During a sweep it maps a measured reading back to the code that produced
        /// it.
        /// </summary>
        private int[,] error = new int[8, 4096];
        /// <summary>
        /// Measured reading [channel, code] for each code sent during the sweep.
        /// SaveErrorData_Click smooths it into the MECG_DAC file.
        /// </summary>
        private int[,] RawError = new int[8, 4096];
        /// <summary>
        /// Averaged readback [channel, code] loaded from the MECG_DAC file. NewC_mVDAC uses it to
        /// pre-distort each code.
        /// </summary>
        private double[,] NewError = new double[8, 4096];
        /// <summary>
        /// Levels in mV stepped through by CALTimer_Tick, one per tick, then back to the start.
        /// </summary>
        private double[] CalTestValues = {0, 0.2, 1, 2, 5, -0.2, -1, -2, -5};
        private int CalTestValue = 0;
        private bool DACDataExists = false;
        private bool NewDACDataExists = false;

        /// <summary>
        /// Order matters here. ConnectToUSB sets SerialNo, USB.IsOpen, FullRange and F before
        /// GetDACCompensationData uses them, and SetUpTimers clears error before that method may
        /// fill it.
        /// </summary>
        public MainECGForm()
        {
            InitializeComponent();

            Font f = CTSGet.Font;//Set font of whole form (not working in menu stripes)
            foreach (Control c in this.Controls) c.Font = f;
            // Lets the DataReceived handler, which runs off the UI thread, write to form controls
            // directly.
            CheckForIllegalCrossThreadCalls = false;

            AddGraphs();

            ConnectToUSB();

            SetUpTimers();

            GetCTSFileLists();

            GetDACCompensationData();

            // Sends the same single command byte that StopECG_Click sends. If the port is closed,
            // USBWrite ignores it.
            byte[] mBuf = new byte[1]; mBuf[0] = 0x53; 
            USBWrite(mBuf);

            DORVORIX = this.Icon;
            // KeyPreview makes the form get the shortcut keys below before the focused control
            // does.
            this.KeyPreview = true;
            this.KeyDown += new KeyEventHandler(MainECGForm_KeyDown);

            if (Multichannel_ECG.Properties.Settings.Default.ChineseVersion)
                SetDisplayZenreroTek();
        }

        private void MainECGForm_KeyDown(object sender, KeyEventArgs e) //triggers the chinese version of the software
        {
            // Each shortcut is matched on the KeyData text, so Ctrl+Shift+C gives "C, Shift,
            // Control". The two display shortcuts persist their choice in user settings.
            if (e.KeyData.ToString() == "C, Shift, Control")
            {
                Multichannel_ECG.Properties.Settings.Default.ChineseVersion = true;
                Multichannel_ECG.Properties.Settings.Default.Save();
                SetDisplayZenreroTek();
            }
            if (e.KeyData.ToString() == "E, Shift, Control")
            {
                Multichannel_ECG.Properties.Settings.Default.ChineseVersion = false;
                Multichannel_ECG.Properties.Settings.Default.Save();
                this.Text = "Multichannel ECG simulator      " + SoftwareVersion;
                this.Icon = DORVORIX;
            }
            // Opens a TempusInterface dialog modally and hands it this form. TI stays non-null
            // afterwards, which changes how start, wrap and end-of-file behave.
            if (e.KeyData.ToString() == "T, Shift, Control")
            {
                TI = new TempusInterface();
                TI.MF = this;
                TI.ShowDialog();
            }
            if (e.KeyData.ToString() == "D, Shift, Control")
            {
                // Shows the debug panel and fills its serial box, which SaveErrorData_Click uses
                // later to name its output file.
                DebugPanel.Visible = true;
                MECGSerialNoInput.Text = SerialNo.ToString();
            }
        }

        /// <summary>
        /// Replaces the window title and loads the icon from an embedded resource. The resource
        /// name must match exactly, or the stream is null and the Icon constructor fails.
        /// </summary>
        private void SetDisplayZenreroTek()
        {
            this.Text = "心电信号模拟器 Quanofen E510 V1.0.0";
            this.Icon = new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("Multichannel_ECG.ZenreroTek.ico"));
        }

        private void GetDACCompensationData() //(latest DAC compensation values in one file)
        {
            int K = 0;
            // The title is written again below once a serial number is known. Only the simulation
            // suffix depends on the port state.
            this.Text = "DORVORIX Multichannel ECG Simulator " + SoftwareVersion + (USB.IsOpen ? "" : "   *** Simulation Mode ***");
            string Dash="";

            // Formats serials above 2000000 as four digits, a dash, then three digits, so 2012345
            // gives "2012-345".
            if (SerialNo > 2000000) Dash = SerialNo.ToString().Substring(0, 4) + "-" + SerialNo.ToString().Substring(4, 3);

            // A MECG_DAC<serial>.txt file on disk takes priority and fills NewError. Otherwise an
            // embedded SN<serial>.dat resource fills error. With no serial and no file, neither
            // table is loaded.
            if (File.Exists(@"c:\DORVORIX\MECG_DAC" + SerialNo.ToString() + ".txt"))
            {
                string RawInput = File.ReadAllText(@"c:\DORVORIX\MECG_DAC" + SerialNo.ToString() + ".txt");
                // The file must hold 4096 rows of 8 comma-separated values. It is read row by row,
                // with one row per code and one column per channel, matching what
                // SaveErrorData_Click writes.
                string[] Data = RawInput.Split(new string[] { ",", "\r\n" }, StringSplitOptions.None);
                for (int I = 0; I < 4096; I++)
                    for (int J = 0; J < 8; J++) NewError[J, I] = Convert.ToDouble(Data[K++]);
                NewDACDataExists = true;
                this.Text = "DORVORIX Multichannel ECG Simulator " + SoftwareVersion +"       Serial No. " + Dash + " connected (with DAC Compensation)";
            }
            else
                if (SerialNo != 0)
            {
                // A missing resource or a bad number lands in the catch. That leaves DACDataExists
                // false and marks the title "without DAC Compensation".
                try
                {
                    StreamReader sr = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("Multichannel_ECG.SN" + SerialNo.ToString() + ".dat"));
                    string RawInput = sr.ReadToEnd();
                    sr.Close();
                    string[] Data = RawInput.Split(new string[] { ",", "\r\n" }, StringSplitOptions.None);
                    for (int I = 0; I < 4096; I++)
                        for (int J = 0; J < 8; J++) error[J, I] = Convert.ToInt32(Data[K++]);
                    DACDataExists = true;
                    this.Text = "DORVORIX Multichannel ECG Simulator " + SoftwareVersion + "       Serial No. " + Dash + " connected (with DAC Compensation)";
                
                }
                catch
                { this.Text = "DORVORIX Multichannel ECG Simulator " + SoftwareVersion + "       Serial No. " + Dash + " connected (without DAC Compensation)"; }
            }
        }

        /// <summary>
        /// Loads the names of the embedded CTS cycle files and noise files used by CTS_Form and
        /// CYCNextButton_Click.
        /// </summary>
        private void GetCTSFileLists()
        {
            StreamReader sr = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("Multichannel_ECG.CTSCYCFileList.txt"));
            int I = 0;
            while (!sr.EndOfStream) CTSFileList[I++] = sr.ReadLine();
            sr.Close();
            Array.Resize(ref CTSFileList, I);

            sr = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("Multichannel_ECG.CTSN10FileList.txt"));
            I = 0;
            while (!sr.EndOfStream) CTSNoiseList[I++] = sr.ReadLine();
            sr.Close();
            Array.Resize(ref CTSNoiseList, I);
        }

        private void SetUpTimers()
        {
            ScreenUpdate = new System.Windows.Forms.Timer();
            ScreenUpdate.Stop();
            // Updates the play-time display twice a second once started. The timer is only started
            // by StartECG_Click.
            ScreenUpdate.Interval = 500; //Update delays 0.5 periods

            for (int J = 0; J < 8; J++)
                for (int I = 0; I < 4096; I++) error[J, I] = 0;

            SW1 = new Stopwatch();
            SW2 = new Stopwatch();

            ScreenUpdate.Tick+=new EventHandler(ScreenUpdate_Tick);
        }

        /// <summary>
        /// Tries each candidate port until one answers like a test unit. It leaves the first such
        /// port open with polling started; otherwise it warns and stays in simulation mode.
        /// </summary>
        private void ConnectToUSB()
        {
            string[] PortNames;
            string StringFromUSB;
            // A port name in MECG_COMPORT.txt replaces the full port scan.
            if (File.Exists(@"c:\DORVORIX\MECG_COMPORT.txt"))
                PortNames = new string[] { File.ReadAllText(@"c:\DORVORIX\MECG_COMPORT.txt").Trim() };
            else
                PortNames = SerialPort.GetPortNames();

            foreach (string s in PortNames)
            {
                USB.PortName = s;
                try
                {
                    USB.Open();
                    if (USB.IsOpen)
                    {
                        byte[] mBuf = new byte[1];

                        // Probe: send one command byte, wait 100 ms, then read whatever has
                        // arrived. The reply must be more than 4 characters and start with "ME".
                        mBuf[0] = 0xAA; USBWrite(mBuf);
                        Thread.Sleep(100);
                        StringFromUSB = USB.ReadExisting();
                        if (StringFromUSB != null)
                            if (StringFromUSB.Length > 4)
                                if (StringFromUSB.Substring(0, 2) == "ME")
                                {
                                    // The fourth character selects FullRange. For example, "MER7…"
                                    // sets reversed terminals and 7.5 mV. Other characters leave
                                    // FullRange at 5.
                                    if (StringFromUSB.Substring(3, 1) == "G") FullRange = 5;
                                    if (StringFromUSB.Substring(3, 1) == "5") FullRange = 5;
                                    if (StringFromUSB.Substring(3, 1) == "7") FullRange = 7.5;
                                    if (StringFromUSB.Substring(3, 1) == "1") FullRange = 10;

                                    // The third character sets the terminal order. "S" and "20"
                                    // also enable the Wilson path, set F, and request a serial
                                    // number.
                                    if (StringFromUSB.Substring(2, 1) == "R") ReversedTerminals = true;
                                    if (StringFromUSB.Substring(2, 1) == "E") ReversedTerminals = true;

                                    if (StringFromUSB.Substring(2, 1) == "S")
                                    {
                                        ReversedTerminals = true;
                                        Wilson = true;
                                        F = 0.589041095890411;
                                        mBuf[0] = 0x06; USBWrite(mBuf);
                                        Thread.Sleep(100);
                                        // Takes the first 7 characters of the second reply as the
                                        // serial number. A short or non-numeric reply throws, the
                                        // port is closed, and the scan moves to the next port.
                                        SerialNo = Convert.ToInt32(USB.ReadExisting().Substring(0, 7));
                                    }

                                    // With "20" the fourth character is '0', so FullRange keeps
                                    // its previous value.
                                    if (StringFromUSB.Substring(2, 2) == "20")
                                    {
                                        ReversedTerminals = true;
                                        Wilson = true;
                                        F = 0.6;
                                        mBuf[0] = 0x06; USBWrite(mBuf);
                                        Thread.Sleep(100);
                                        SerialNo = Convert.ToInt32(USB.ReadExisting().Substring(0, 7));
                                        if (SerialNo == 2013001) F = 0.592731022038923;
                                        if (SerialNo >= 2013002)
                                            F = 0.592731022038923;
                                        if (SerialNo == 2012005) F = 0.592731022038923;
                                    }
                                    
                                    // Success returns with the port still open. From here on, all
                                    // traffic goes through USBWrite and USBPollTimer_Tick.
                                    USBPollTimer.Start();
                                    return;
                                }
                    }
                    // A port that opened but gave no matching reply is closed before the next
                    // candidate is tried.
                    if (USB.IsOpen) USB.Close();
                }
                catch
                {
                    if (USB.IsOpen) USB.Close();
                }
            }

            // Reached only when no port matched. The port stays closed, so USBWrite drops all
            // sends.
            if (Multichannel_ECG.Properties.Settings.Default.ChineseVersion)
                MessageBox.Show("Unable to find Multi-channel ECG Test Unit" +
                                " \n \n   Software will now run simulation mode" +
                                " \n \n   If the Test Unit is connected to a USB port:" +
                                " \n   - close the software" +
                                "\n   - disconnect the Test Unit from the USB port" +
                                "\n   - reconnect the Test Unit to the USB port" +
                                "\n     (if it is a new USB port, allow the PC time to recognize)" +
                                "\n   - then restart software " +
                                "\n \nIf the problem remains please contact Zenrero-Tek", "Warning");
            else
                MessageBox.Show("Unable to find DORVORIX's Multi-channel ECG Test Unit" +
                                " \n \n   Software will now run simulation mode" +
                                " \n \n   If the Test Unit is connected to a USB port:" +
                                " \n   - close DORVORIX software" +
                                "\n   - disconnect the Test Unit from the USB port" +
                                "\n   - reconnect the Test Unit to the USB port" +
                                "\n     (if it is a new USB port, allow the PC time to recognize)" +
                                "\n   - then restart DORVORIX software " +
                                "\n \nIf the problem remains please email equipment@vendor.example", "Warning");
            this.Text = this.Text + "   *** Simulation Mode ***";
        }

        /// <summary>
        /// Starts playback as if this form clicked Play. ECGSC is therefore kept unless TI exists.
        /// </summary>
        public void RemoteStart()
        {
            StartECG_Click(this, null);
        }

        /// <summary>
        /// Handles both Play and Play (Graph). The sender decides where playback starts. The
        /// buttons switch state even when the port is closed, but only an open port starts timers
        /// and sending.
        /// </summary>
        private void StartECG_Click(object sender, EventArgs e)
        {
            if (!ECGDataReady) return;
            StartECG.Enabled = false;
            PlayFromGraph.Enabled = false;
            StopECG.Enabled = true;
            double tmpF;
            byte High, Low;
            // Timer reload value for the sample rate. At 1000 Hz it is 65536 − 6000 + 12 = 59548,
            // so High is 232 and Low is 156. At 360 Hz it is 48881, giving 190 and 241.
            tmpF = 65536 - 6000000 / ECGSR + 12;
            High = this.High(tmpF);
            Low = this.Low(tmpF);
            if (USB.IsOpen)
            {
                SeqErrorLog.AppendText("New play started at " + DateTime.Now.ToShortTimeString() + "\r\n");

                SeqCheck = 0;
                PacketCounter = 0;
                for (Z = 0; Z < 8; Z++) D[Z] = 0;
                // Start command: byte 0 is 0, then the reload high and low bytes, then a range
                // byte. Range/FullRange × 5 + 0.01 gives 1, 2 or 5 for a quarter, half or full
                // range.
                byte[] mBuf = new byte[4]; mBuf[1] = High; mBuf[2] = Low; mBuf[3] = (byte)(Range / FullRange * 5.0 + 0.01); USBWrite(mBuf);
                ECGGoing = true;
                SW1.Reset(); SW2.Reset();
                NSC = 0;
                // Play starts at sample 0. Play (Graph) starts at GraphStart seconds, so 5 s at
                // 1000 Hz gives ECGSC 5000, and SW2Offset shifts the displayed position to match.
                if (sender == StartECG) { ECGSC = 0; SW2Offset = 0; }
                if (TI != null) { ECGSC = 0; SW2Offset = 0; }
                if (sender == PlayFromGraph) { SW2Offset = (int)GraphStart.Value; ECGSC = (int)(ECGSR * (double)GraphStart.Value); }

                ScreenUpdate.Start(); SW1.Start(); SW2.Start();
                // Only the first packet is sent here. Each later one is sent from
                // USBPollTimer_Tick when the unit replies 'N'.
                SendNextPacket();
            }
        }

        /// <summary>
        /// Builds and sends 250 samples per channel from ECGSC onward. It advances ECGSC, wraps at
        /// ECGSN and steps the noise index as it goes.
        /// </summary>
        private void SendNextPacket()
        {
            // After a wrap with TI present, if TI.SequenceTestInProgress is true, control passes
            // to TI.AutoPlay and no packet is sent. Otherwise the flag is cleared and streaming
            // continues from sample 0.
            if (TI != null)
                if (EndOfFile)
                {
                    EndOfFile = false;
                    if (TI.SequenceTestInProgress)
                    {
                        TI.AutoPlay("MECG");
                        return;
                    }
                }

            for (X = 0; X < 50; X++)
            {
                Offset = X * 64;
                Packet[Offset] = 0x01;
                // Byte 1 of each block carries the running counter. The unit can use it to spot a
                // skipped block.
                Packet[1 + Offset] = SeqCheck++;
                Packet[2 + Offset] = 0x00;
                Packet[3 + Offset] = 0x00;
                for (Y = 0; Y < 5; Y++)
                {
                    if (AHA)
                    {
                        D[0] = C_mVDAC(ECGArray[0, ECGSC]);
                        D[1] = C_mVDAC(ECGArray[1, ECGSC]);
                    }
                    else
                        if (NewDACDataExists)
                        {
                            // When the MECG_DAC table is loaded, the chest channels always use the
                            // reversed order and the Wilson offset, whatever the unit reported.
                            D[0] = NewC_mVDAC(ECGArray[0, ECGSC], 0);
                            D[1] = NewC_mVDAC(ECGArray[1, ECGSC], 1);
                            mid = 0.333333 * (ECGArray[0, ECGSC] + ECGArray[1, ECGSC]);
                            // Reversed order: D[2] takes channel 7 (V6) and D[7] takes channel 2
                            // (V1).
                            for (Z = 2; Z < 8; Z++) D[Z] = NewC_mVDAC((ECGArray[9 - Z, ECGSC] + mid) * F, Z);
                        }
                        else
                            OldRoutineWithDACComp();

                    // Bit-plane packing: byte Z of the sample holds bit 11−Z of every channel,
                    // with channel Q in bit Q. For example, codes of 2048 on all channels give
                    // 0xFF in the first byte and 0 in the other eleven.
                    for (Z = 0; Z < 12; Z++)
                    {
                        M = 4 + Offset + Y * 12 + Z;
                        Packet[M] = 0;
                        for (Q = 0; Q < 8; Q++) Packet[M] = (byte)(Packet[M] | ((D[Q] >> (11 - Z)) & 1) << Q);
                    }
                    ECGSC++;
                    // End of buffer: playback loops to sample 0 and the file-position stopwatch
                    // restarts. EndOfFile is set only when TI exists and the file name is not
                    // "ANE20000".
                    if (ECGSC == ECGSN)
                    {
                        ECGSC = 0;
                        SW2.Reset(); SW2.Start();
                        if (TI != null)
                            if (ECGFileName.Text != "ANE20000") EndOfFile = true;
                    }
                    NSC++;
                    if (NSC == NDL) NSC = 0;
                }
            }
            // Overwrites byte 2 of the sixth block (320 + 2) after the blocks are filled, so that
            // block's header differs from the rest.
            Packet[322] = 0x45; // 'E'
            USBWrite(Packet);
        }

        /// <summary>
        /// Conversion used when no MECG_DAC table is loaded. It applies the unit's terminal order
        /// and Wilson settings, then optionally the integer error table.
        /// </summary>
        private void OldRoutineWithDACComp()
        {
            D[0] = C_mVDAC(ECGArray[0, ECGSC]);
            D[1] = C_mVDAC(ECGArray[1, ECGSC]);
            // Without Wilson, mid keeps its last value, which stays 0 unless the NewDACDataExists
            // path has set it.
            if (Wilson) mid = 0.333333 * (ECGArray[0, ECGSC] + ECGArray[1, ECGSC]);
            if (!ReversedTerminals)
                for (Z = 2; Z < 8; Z++) D[Z] = C_mVDAC((ECGArray[Z, ECGSC] + mid) * F);

            // Reversed terminals feed V6 to D[2] through V1 to D[7], as in the other path.
            if (ReversedTerminals)
                for (Z = 2; Z < 8; Z++) D[Z] = C_mVDAC((ECGArray[9 - Z, ECGSC] + mid) * F);

            if (NewDACDataExists)
                for (Z = 0; Z < 8; Z++)
                     D[Z] = D[Z] - (int)NewError[Z, D[Z]];

            // The table is used as a lookup, replacing each code with error[channel, code]. It
            // applies only on the 2.5 mV range or for the listed serial numbers.
            if (DACDataExists)
            {
                if (Range == 2.5)
                    for (Z = 0; Z < 8; Z++) D[Z] = error[Z, D[Z]];
                if (SerialNo == 2013018)
                    for (Z = 0; Z < 8; Z++) D[Z] = error[Z, D[Z]];
                if (SerialNo >= 2013020)
                    for (Z = 0; Z < 8; Z++) D[Z] = error[Z, D[Z]];
                if (SerialNo == 2012005)
                    for (Z = 0; Z < 8; Z++) D[Z] = error[Z, D[Z]];
            }
        }

        /// <summary>
        /// Stops playback, and also stops any calibration cycle, resetting its index so the next
        /// AUTOCAL starts at 0 mV.
        /// </summary>
        public void StopECG_Click(object sender, EventArgs e)
        {
            // The stop command is sent only while streaming, so repeated calls do not resend it.
            if (ECGGoing)
            {
                byte[] mBuf = new byte[1];
                mBuf[0] = 0x53;
                USBWrite(mBuf);
            }
            ECGGoing = false;
            StartECG.Enabled = true;
            PlayFromGraph.Enabled = true;
            StopECG.Enabled = false;
            SW1.Stop();
            SW2.Stop();
            CALTimer.Stop();
            ScreenUpdate.Stop();
            CalTestValue = 0;
        }

        /// <summary>
        /// Maps mV to a 12-bit code around 2048. With Range 2.5, 1 mV gives 1 / 2.5 × 2000 + 2048 =
        /// 2848. Values outside ±Range are clipped to 4048 or 48 and flagged.
        /// </summary>
        private int C_mVDAC(double V)
        {
            if (NoiseOn)
                if (NoiseOnCheck.Checked) V += NoiseData[NSC] / 1000.0;

            if (V > Range) {V = Range; OverRange = true; OverRangeSC = ECGSC;}
            if (V < -Range) {V = -Range; OverRange = true; OverRangeSC = ECGSC;}

            // Once EndOfFile is set, every remaining sample in the packet becomes 0 mV, which is
            // code 2048.
            if (EndOfFile) V = 0;

            return (int)(V / Range * 2000 + 2048);
        }

        /// <summary>
        /// Same scaling as C_mVDAC, then pre-distorts by the averaged readback. If code 2848 read
        /// back as 2850, it sends 2 × 2848 − 2850 = 2846.
        /// </summary>
        private int NewC_mVDAC(double V, int Ch)
        {
            if (NoiseOn)
                if (NoiseOnCheck.Checked) V += NoiseData[NSC] / 1000.0;

            if (V > Range) { V = Range; OverRange = true; OverRangeSC = ECGSC; }
            if (V < -Range) { V = -Range; OverRange = true; OverRangeSC = ECGSC; }

            if (EndOfFile) V = 0;

            V = V / Range * 2000 + 2048;
            V = 2 * V - NewError[Ch, (int)V];

            return (int)V;
        }

        /// <summary>
        /// Picks the smallest range that holds |max|. With FullRange 5, 1 gives 1.25, 2 gives 2.5,
        /// and 3 gives 5. A known serial number raises the minimum to half range, and some serial
        /// numbers force full range.
        /// </summary>
        public void UpdateRange(double max)
        {
            max = Math.Abs(max);
            Range=0.25*FullRange;
            Range1.Checked = true;
            if (SerialNo != 0) { Range = 0.5 * FullRange; Range2.Checked = true; }
            if (max > 0.25*FullRange) { Range = 0.5 * FullRange; Range2.Checked = true; }
            if (max > 0.5*FullRange) { Range = FullRange; Range5.Checked = true; }

            if (SerialNo == 2013018) { Range = FullRange; Range5.Checked = true; }
            if (SerialNo >= 2013020) { Range = FullRange; Range5.Checked = true; }
            if (SerialNo == 2012005) { Range = FullRange; Range5.Checked = true; }
        }

        /// <summary>
        /// Stops playback, lets ECGFileLoad fill the buffer through MF, then replots.
        /// </summary>
        public void GetECG_Click(object sender, EventArgs e)
        {
            StopECG_Click(this, null);
            ECGFileLoad frm1 = new ECGFileLoad();
            frm1.MF = this;
            frm1.ShowDialog();
            frm1.Close();
            UpdateGraph();
        }

        /// <summary>
        /// Generates a 10 s test waveform on all eight channels at 360 Hz (3600 samples), sets the
        /// range, and marks the data ready.
        /// </summary>
        private void Load_Click(object sender, EventArgs e)
        {
            StopECG_Click(this, null);


            double Freq = (double)this.Freq.Value, Amp = (double)Amplitude.Value;

            ECGSR = 360; //Sampling rate for othwefunctions

            // This local deliberately shares its name with the field, which is only updated from
            // it at the end.
            int ECGSN = (int)ECGSR * 10;

            // Calibration mode swings from 0 to Amp, so its full amplitude sets the range. The
            // other shapes swing ±Amp/2.
            if (CalMode.Checked)
                UpdateRange(Amp);
            else
                UpdateRange(Amp/2);

            ECGArray = new double[8, ECGSN];

            for (int I = 0; I < ECGSN; I++)
            {
                double TempValue = 0;
                double CurrentTime = I / ECGSR;
                double TempWaveLength = 1 / Freq;
                // Time within the current period. At 1 Hz, t = 2.3 s gives PlotTime 0.3 s.
                double PlotTime = CurrentTime - Math.Truncate(CurrentTime / TempWaveLength) * TempWaveLength;

                if (Sine.Checked)
                    TempValue = 0.5 * Amp * Math.Sin(2 * Math.PI * PlotTime * Freq);

                // The rising slope 2·Amp/T peaks at +Amp/2 at T/4 and falls to −Amp/2 at 3T/4, so
                // Amp is the peak-to-peak value.
                if (Triangle.Checked)
                {
                    double g = 2 * Amp / TempWaveLength;
                    if (PlotTime < 0.25 * TempWaveLength) TempValue = PlotTime * g;
                    else
                        if (PlotTime < 0.75 * TempWaveLength) TempValue = -PlotTime * g + Amp;
                    else
                                TempValue = PlotTime * g - 2 * Amp;
                }

                if (Pulse100ms.Checked)
                {
                    // High for the first 100 ms of every period, whatever the frequency.
                    if (PlotTime <= 0.1) TempValue = Amp / 2; else TempValue = -Amp / 2;
                }
                
                // CalMode shares a group with the shape buttons, so no shape is selected. The
                // first half-period stays 0 and the second half is Amp, giving one 10 s cycle at
                // 0.1 Hz.
                if (CalMode.Checked)
                {
                    if (PlotTime > 0.5*TempWaveLength) TempValue = Amp;
                }

                for (int J = 0; J < 8; J++) ECGArray[J, I] = TempValue;
            }
            if (Sine.Checked) ECGFileName.Text = "Sine ";
            if (Triangle.Checked) ECGFileName.Text = "Triange ";
            if (Pulse100ms.Checked) ECGFileName.Text = "Pulse100ms";
            if (CalMode.Checked) ECGFileName.Text = "CalMode (0.1Hz square)";
            this.ECGSN = ECGSN;
            AHA = false;
            ECGDataReady = true;
            UpdateGraph();
        }

        /// <summary>
        /// Clears AHA before the dialog, which fills the buffer through MF, and then replots.
        /// </summary>
        private void CTSGet_Click(object sender, EventArgs e)
        {
            AHA = false;
            StopECG_Click(this, null);
            CTS_Form frm1 = new CTS_Form(CTSFileList, CTSNoiseList);
            frm1.MF = this;
            frm1.ShowDialog();
            frm1.Close();
            UpdateGraph();
        }

        /// <summary>
        /// Runs on both check and uncheck, so leaving calibration mode also regenerates the
        /// waveform with the current shape.
        /// </summary>
        private void CalMode_CheckedChanged(object sender, EventArgs e)
        {
            if (CalMode.Checked) Freq.Value = (decimal)0.1;
            Load_Click(this,null);
        }

        /// <summary>
        /// Loads the next embedded CTS cycle, repeats it 10 times, picks the range and starts
        /// playback. At the last file, the index stays on that file.
        /// </summary>
        public void CYCNextButton_Click(object sender, EventArgs e)
        {
            StopECG_Click(this, null);
            CTSFileNumber = Math.Min(CTSFileList.Length - 1, CTSFileNumber + 1);

            string path = CTSFileList[CTSFileNumber];
            StreamReader sr = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("Multichannel_ECG." + path));
            string R = sr.ReadLine();
            // Header layout: characters 0–5 hold the line count and characters 12–17 hold the
            // sample rate. Each data line then holds eight 6-character fields, one per channel,
            // divided by 1000 on load.
            int NumberOfLines = Convert.ToInt32(R.Substring(0, 6));
            string SampleRate = R.Substring(12, 6);
            string[] Data = new string[NumberOfLines];
            int J = 0;
            while (!sr.EndOfStream)
                Data[J++] = sr.ReadLine();
            sr.Close();

            int X = 1;

            // 500 Hz files are doubled to 1000 Hz by using each line twice (Data[I / 2]). For
            // example, 1000 lines become 2000 samples.
            if (Convert.ToInt32(SampleRate) == 500) { X = 2; NumberOfLines *= 2; }

            ECGSR = 1000; //CTS files are 1000Hz ESR
            ECGArray = new double[8, NumberOfLines * 10];

            for (int I = 0; I < NumberOfLines; I++)
                for (J = 0; J < 8; J++)
                {
                    double tmpValue = Convert.ToDouble(Data[I / X].Substring(J * 6, 6)) / 1000;
                    if (path == "PCTH035.CYC" && J == 3) tmpValue = tmpValue + 0.5;
                    // Writes the same cycle into 10 consecutive copies. 2000 samples therefore
                    // make a 20000-sample buffer that loops.
                    for (int K = 0; K < 10; K++)  ECGArray[J, I + K * NumberOfLines] = tmpValue;
                }

            // Only the first copy is scanned, since the other nine are identical.
            double MaxSignal = 0;
            for (int I = 0; I < NumberOfLines; I++)
                for (J = 0; J < 8; J++)
                    if (Math.Abs(ECGArray[J, I]) > MaxSignal) MaxSignal = Math.Abs(ECGArray[J, I]);

            UpdateRange(MaxSignal + NoiseMax);

            ECGFileName.Text = "CTS File: " + path;
            AHA = false;
            ECGDataReady = true;
            ECGSN = NumberOfLines * 10;
            UpdateGraph();
            // StartECG_Click resets the position only when the sender is Play or TI exists. These
            // resets make sure the new file plays from its first sample.
            ECGSC = 0;
            SW2Offset = 0;

            StartECG_Click(this, null);
        }

        private void ScreenUpdate_Tick(object sender, EventArgs e)
        {
            PlayTime.Text = "Play Time:          " + SW1.Elapsed.Hours + "h " + SW1.Elapsed.Minutes + "m " + SW1.Elapsed.Seconds + " s";

            TimeSpan ts2 = SW2.Elapsed;
            // Adds SW2Offset seconds to the time since the last wrap, so Play (Graph) shows the
            // real file position.
            TimeSpan ts3 = new TimeSpan(0, 0, SW2Offset);
            TimeSpan ts4 = ts2.Add(ts3);

            FilePlayPos.Text = "Current Position: " + ts4.Hours + "h " + ts4.Minutes + "m " + ts4.Seconds + " s";
            // Only the latest over-range sample is reported per tick, as time = OverRangeSC /
            // ECGSR.
            if (OverRange)
            {
                MECGMessageBox.AppendText("Overrange at " + (OverRangeSC / ECGSR).ToString("0.00") + "s");
                OverRange = false;
            }
        }

        /// <summary>
        /// Runs every 10 ms while connected. It drains the port into USBRxData, then handles one
        /// message by its first character. An exception from a half-arrived message is swallowed,
        /// and the text waits for the next tick.
        /// </summary>
        private void USBPollTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                while (USB.BytesToRead != 0) USBRxData += (char)USB.ReadChar();
                // Only the first message is handled per tick. Any further replies already buffered
                // wait for later ticks.
                if (USBRxData != "")
                {
                    USBC = USBRxData[0];
                    USBL = USBRxData.Length;

                    // 'X' messages are 3 characters and carry a delay report.
                    if (USBC == 'X')
                        if (USBL > 2)
                        {
                            NewSequenceErrorHandling();
                        }

                    // 'S' messages are 15 characters and stop playback.
                    if (USBC == 'S')
                        if (USBL > 14) OldSequenceErrorHandling();
                  
                    // 'N' acknowledges a packet. Two characters are consumed and the next packet
                    // is sent while streaming. If only the 'N' has arrived, Substring throws and
                    // the next tick retries.
                    if (USBC == 'N')
                    {
                        USBRxData = USBRxData.Substring(2, USBRxData.Length - 2);
                        SeqErrorOccured = false;
                        if (PacketCounter == 5)
                            Thread.Sleep(280); //Allows buffer to empty
                        if (ECGGoing) SendNextPacket();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Logs a delay report from the unit, then drops its 3 characters. A zero delay is dropped
        /// silently.
        /// </summary>
        private void NewSequenceErrorHandling()//Commands not respected by Test Unit's CPU, typically that the unit took longer then 300ms
        {
           // The two characters after 'X' are used as numbers. Values 1 and 20 give (100 + 20) × 5
           // = 600 ms.
           int delayIndex=(USBRxData[1]*100+USBRxData[2])*5;
           if(delayIndex==0)
           {
            USBRemoveData(3);
            return;
            }
            SeqErrorLabel.Visible = true; SeqErrorShowLog.Visible = true;
            SeqErrorLog.AppendText(SW1.Elapsed.Hours + "h " + SW1.Elapsed.Minutes + "m " + SW1.Elapsed.Seconds +
                                                   "." + SW1.Elapsed.Milliseconds + " s: PC delay of " + delayIndex +
                                                   "ms detected " + "(" + ECGFileName.Text + ")\r\n");
                if (TI != null) TI.LogBox.AppendText(SW1.Elapsed.Hours + "h " + SW1.Elapsed.Minutes + "m " + SW1.Elapsed.Seconds + "." +
                                                         SW1.Elapsed.Milliseconds + " s: PC delay of " +delayIndex+
                                                         "ms detected, ");
         USBRemoveData(3);

        }

        /// <summary>
        /// Drops the 15-character message, and on its first occurrence stops local playback and
        /// warns the user.
        /// </summary>
        private void OldSequenceErrorHandling()/////Error messages for FPGA logic, typically not used
        {
            USBRemoveData(15);
            if (!SeqErrorOccured)
            {
                SeqErrorOccured = true;

                ECGGoing = false;
                StartECG.Enabled = true;
                PlayFromGraph.Enabled = true;
                StopECG.Enabled = false;
                SW1.Stop();
                SW2.Stop();
                ScreenUpdate.Stop();

                MessageBox.Show("This means Test Unit detected a loss of streaming data " +
                                "\n\nDORVORIX's software streams the data via USB in 300ms packets.  " +
                                "\nEach packet contains a counters to ensure no data is lost. " +
                                "\nIf the test unit detects the wrong counter value, this error  " +
                                "\nwill be shown. This may occur if the host PC is multitasking and " +
                                "\nanother task takes longer then 300ms. To avoid this error use a  " +
                                "\nPC that is not overloaded with multiple tasks.", "Warning: Sequence Error");
            }
        }

        /// <summary>
        /// Removes the first L characters. USBRxData must already hold at least L characters, which
        /// the length checks in USBPollTimer_Tick ensure.
        /// </summary>
        private void USBRemoveData(int L)
        {
            USBRxData = USBRxData.Substring(L, USBRxData.Length - L);
        }

        /// <summary>
        /// Called from Dispose. It stops, sends a final command byte and waits 300 ms for it to go
        /// out before clearing the buffers and closing the port.
        /// </summary>
        private void CloseMultiECGUnit()
        {
            StopECG_Click(this, null);
            byte[] mBuf = new byte[1];
            mBuf[0] = 0x43;
            USBWrite(mBuf);
            Thread.Sleep(300);
            try
            {
                USB.DiscardInBuffer();
                USB.DiscardOutBuffer();
                USB.Close();
            }
            catch { }
        }

        /// <summary>
        /// Returns the upper 8 bits of a 16-bit value, for example 59548 / 256 = 232. Values
        /// outside 0..65535 show a message and return 0.
        /// </summary>
        public byte High(double D)
        {
            byte B = 0;
            if (D < 65536 && D >= 0)
                B = Convert.ToByte((int)D / 256);
            else
                MessageBox.Show("Overflow in high byte conversion");
            return B;
        }

        /// <summary>
        /// Returns the lower 8 bits, for example 59548 &amp; 0xFF = 156. Convert.ToByte cannot
        /// overflow because of the mask.
        /// </summary>
        public byte Low(double D)
        {
            return Convert.ToByte((int)D & 0xFF);
        }

        /// <summary>
        /// Every send goes through here. A closed port drops the bytes, and write exceptions are
        /// swallowed, which lets the form run with no unit.
        /// </summary>
        private void USBWrite(byte[] B)
        {
            if (USB.IsOpen)
            {
                try
                {
                    USB.Write(B, 0, B.Length);
                }
                catch { }
            }
        }

        private void ShowSequenceErrors_Click(object sender, EventArgs e)
        {
            SeqErrorDelayListPanel.Visible = true;
        }

        private void SeqErrorShowClose_Click(object sender, EventArgs e)
        {
            SeqErrorDelayListPanel.Visible = false;
        }

        private void SeqErrorReset_Click(object sender, EventArgs e)
        {
            SeqErrorLog.Clear(); SeqErrorLabel.Visible = false; SeqErrorShowLog.Visible = false;
        }

        /// <summary>
        /// Creates the twelve plots with one empty blue curve each. It then lays them out for the
        /// current DisplayedWaves value and draws them once.
        /// </summary>
        private void AddGraphs()
        {
            for (int I = 0; I < ECGGraphs.Length; I++)
            {
                ECGGraphs[I] = new ZedGraph.ZedGraphControl();
                this.Controls.Add(this.ECGGraphs[I]);
                var graph = ECGGraphs[I];
                graph.ScrollGrace = 0;
                graph.ScrollMaxX = 0;
                graph.ScrollMaxY = 0;
                graph.ScrollMaxY2 = 0;
                graph.ScrollMinX = 0;
                graph.ScrollMinY = 0;
                graph.ScrollMinY2 = 0;

                ZedGraph.GraphPane pane = graph.GraphPane;
                ZedGraph.LineItem curve = pane.AddCurve("", new ZedGraph.PointPairList(), Color.Blue, ZedGraph.SymbolType.None);
                pane.Title.Text = ECGNames[I];
                pane.YAxis.Title.Text = "mV";
                pane.XAxis.Title.Text = "Time (s)";
                pane.XAxis.Scale.Format = "0";
            }
            DisplayedWaves_SelectedIndexChanged(this, null);
            UpdateGraph();
        }

        /// <summary>
        /// Replots the visible window from ECGArray and resets the axes. The axes are reset even
        /// when no data is loaded.
        /// </summary>
        public void UpdateGraph()
        {
            if (ECGDataReady)
            {
                for (int I = 0; I < ECGGraphs.Length; I++)
                {
                    ECGGraphs[I].GraphPane.CurveList[0].Clear();
                }

                double ScanRate = 1 / ECGSR;

                // Converts the window to sample indices. With 1000 Hz, start 5 s and duration 5 s,
                // it gives GS 5000 and GF 10000.
                int GS = (int)((double)GraphStart.Value * ECGSR);
                int GF = (int)((double)GraphDuration.Value * ECGSR + GS);
                int K = 1;

                // Clamps the end to the buffer and the start to at most one second before the end.
                // With ECGSN 10000 and a 20 s start, GS becomes 9000.
                if (GF > ECGSN) GF = ECGSN;
                if (GS > ECGSN - ECGSR) GS = ECGSN - (int)ECGSR;
                for (int I = GS; I < GF; I += K)
                {
                    double T = I * ScanRate;
                    double L1 = ECGArray[0, I];
                    double L2 = ECGArray[1, I];
                    double L3 = L2 - L1;
                    double aVR = -0.5 * (L1 + L2);
                    double aVL = 0.5 * (L1 - L3);
                    double aVF = 0.5 * (L2 + L3);

                    ECGGraphs[0].GraphPane.CurveList[0].AddPoint(T, L1);
                    ECGGraphs[1].GraphPane.CurveList[0].AddPoint(T, L2);
                    if (!AHA)
                    {
                        ECGGraphs[2].GraphPane.CurveList[0].AddPoint(T, L3);
                        ECGGraphs[3].GraphPane.CurveList[0].AddPoint(T, aVR);
                        ECGGraphs[4].GraphPane.CurveList[0].AddPoint(T, aVL);
                        ECGGraphs[5].GraphPane.CurveList[0].AddPoint(T, aVF);

                        ECGGraphs[6].GraphPane.CurveList[0].AddPoint(T, ECGArray[2, I]);
                        ECGGraphs[7].GraphPane.CurveList[0].AddPoint(T, ECGArray[3, I]);
                        ECGGraphs[8].GraphPane.CurveList[0].AddPoint(T, ECGArray[4, I]);
                        ECGGraphs[9].GraphPane.CurveList[0].AddPoint(T, ECGArray[5, I]);
                        ECGGraphs[10].GraphPane.CurveList[0].AddPoint(T, ECGArray[6, I]);
                        ECGGraphs[11].GraphPane.CurveList[0].AddPoint(T, ECGArray[7, I]);
                    }
                }
            }

            // The X axis spans GraphStart to GraphStart + duration. Minor grid lines are shown
            // only for windows under 10 s.
            double min = (double)GraphStart.Value;
            double max = (double)GraphDuration.Value + min;
            double ECGRange = (double)YScale.Value;

            for (int I = 0; I < ECGGraphs.Length; I++)
            {
                ZedGraph.Axis axis = ECGGraphs[I].GraphPane.XAxis;
                axis.Scale.Min = min;
                axis.Scale.Max = max;
                axis.Scale.MajorStep = 1; axis.Scale.MinorStep = 0.2;
                axis.MinorGrid.IsVisible = (max - min) < 10; axis.MinorGrid.DashOff = 1; axis.MinorGrid.DashOn = 5; axis.MinorGrid.Color = Color.Pink;
                axis.MajorGrid.IsVisible = true; axis.MajorGrid.DashOff = 0; axis.MajorGrid.DashOn = 10; axis.MajorGrid.Color = Color.Pink;

                ZedGraph.Axis axis2 = ECGGraphs[I].GraphPane.YAxis;
                axis2.Scale.Max = ECGRange; axis2.Scale.Min = -ECGRange; axis2.Scale.MajorStep = 1; axis2.Scale.MinorStep = 0.5;
                axis2.MinorGrid.IsVisible = true; axis2.MajorGrid.IsVisible = true;
                axis2.MinorGrid.Color = Color.Pink; axis2.MajorGrid.Color = Color.Pink;
                axis2.MinorGrid.DashOff = 1; axis2.MinorGrid.DashOn = 5; axis2.MajorGrid.DashOff = 0; axis2.MajorGrid.DashOn = 10;

                ECGGraphs[I].Invalidate();
            }
        }

        private void YScale_ValueChanged(object sender, EventArgs e)
        {
            UpdateGraph();
        }

        private void XScale_ValueChanged(object sender, EventArgs e)
        {
            UpdateGraph();
        }

        /// <summary>
        /// Positions the first N plots (1, 3, 6 or 12) from x = 200. Plots past XSplit go into a
        /// second column, so 6 plots give two columns of 3, each 400 by 240 pixels.
        /// </summary>
        private void DisplayedWaves_SelectedIndexChanged(object sender, EventArgs e)
        {
            int HeightWaveForm = 300;
            int LengthWaveForm = 800;
            int XLocation;
            int YLocation;
            int XSplit = 12;
            int XOffset = 200;
            int YOffset = 3;
            int ME = Convert.ToInt32(DisplayedWaves.Text);
            for (int I = 0; I < ECGGraphs.Length; I++) ECGGraphs[I].Visible = false;
            if (ME == 3) HeightWaveForm = 220;
            if (ME == 6)
            {
                HeightWaveForm = 240;
                LengthWaveForm = 400;
                XSplit = 3;
            }
            if (ME == 12)
            {
                HeightWaveForm = 120;
                LengthWaveForm = 400;
                XSplit = 6;
            }

            for (int I = 0; I < ME; I++)
            {
                ZedGraph.ZedGraphControl tmpG = ECGGraphs[I];

                tmpG.Visible = true;
                if (I < XSplit)
                {
                    XLocation = XOffset;
                    YLocation = YOffset + I * HeightWaveForm;
                }
                else
                {
                    XLocation = XOffset + LengthWaveForm + 5;
                    YLocation = YOffset + (I - XSplit) * HeightWaveForm;
                }
                tmpG.Location = new Point(XLocation, YLocation);
                tmpG.Size = new Size(LengthWaveForm, HeightWaveForm);
            }
        }

        /// <summary>
        /// Toggles the DAC sweep. Starting it pauses polling, hooks DataReceived and sends code 0.
        /// Stopping it unhooks the handler and resumes polling.
        /// </summary>
        private void StartDACReadButton_Click(object sender, EventArgs e)
        {
            if (USBPollTimer.Enabled == true) 
            { USBPollTimer.Stop();
                USB.DataReceived += new SerialDataReceivedEventHandler(ADC64_DataReceived);
            StaticValue = 0;
            SendStaticValue(StaticValue);
        }
        else { USB.DataReceived -= new SerialDataReceivedEventHandler(ADC64_DataReceived); USBPollTimer.Start(); }
        }

        /// <summary>
        /// Runs on the port's event thread for each reading. It stores eight readings for
        /// StaticValue, then sends the next code. At 4096 it saves the tables and restarts polling
        /// through BeginInvoke on the UI thread.
        /// </summary>
        private void ADC64_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                int LowByte = 0;
                int HighByte = 0;
                int[] Ch = new int[8];
                for (int I = 0; I < 8; I++)
                {
                    LowByte = USB.ReadByte();
                    HighByte = USB.ReadByte();
                    // The first byte of each pair is taken as the high byte, so bytes 8 and 0 give
                    // 2048.
                    HighByte = LowByte * 256 + HighByte;
                    // The reading must be below 4096 to index error. If several codes give the
                    // same reading, the last one wins.
                    error[I, HighByte] = StaticValue;
                    RawError[I, StaticValue] = HighByte;
                    Ch[I] = HighByte;
                }
                // Logs every 50th code with its eight readings so progress can be followed.
                if (StaticValue % 50 == 0)
                {
                    MECGMessageBox.AppendText(StaticValue.ToString() + " ");
                    for (int I = 0; I < 8; I++) MECGMessageBox.AppendText(Ch[I] + " ");
                    MECGMessageBox.AppendText("\r\n");
                }
                StaticValue++;
                 if (StaticValue < 4096) 
                    SendStaticValue(StaticValue);
                else
                {
                    SaveErrorData_Click(this, null);
                    USB.DataReceived -= new SerialDataReceivedEventHandler(ADC64_DataReceived); 
                    BeginInvoke(new MethodInvoker(USBPollTimer.Start));
                 }
            }
            catch {}
        }

        /// <summary>
        /// Sends one 64-byte packet that sets all eight channels to code I. It uses the same
        /// bit-plane layout as SendNextPacket, with byte 1 taken from the range check box.
        /// </summary>
        private void SendStaticValue(int I)
        {
            byte[] Packet = new byte[64];
            Packet[0] = 0x09;
            if (checkBox2.Checked) Packet[1] = 0x01; else Packet[1] = 0x00; //Full/Half range

            Packet[2] = 0x00;
            Packet[3] = 0x00;
                // Writes D, Z, Q and M, which the playback code also uses, so it must not run
                // while streaming.
                for (Z = 0; Z < 8; Z++) D[Z] = I;
                for (Z = 0; Z < 12; Z++)
                {
                    M = 4 + Z;
                    Packet[M] = 0;
                    for (Q = 0; Q < 8; Q++) Packet[M] = (byte)(Packet[M] | ((D[Q] >> (11 - Z)) & 1) << Q);
                }
            USBWrite(Packet);
        }

        /// <summary>
        /// Writes the sweep results. The first file holds the gap-filled reverse table, and the
        /// second holds the smoothed readback per code that GetDACCompensationData loads.
        /// </summary>
        private void SaveErrorData_Click(object sender, EventArgs e)
        {
            for (int I = 0; I < 8; I++)
            {
                // A reading never produced stays 0 and is filled as previous + 1. For example, 50
                // followed by 0 becomes 50, 51.
                for (int J = 1; J < 4096; J++)
                    if (error[I, J] == 0) error[I, J] = error[I, J - 1] + 1;
            }

            string[] Row = new string[4096];
            for (int I = 0; I < 4096; I++)
            {
                string Line = "";
                for (int J = 0; J < 8; J++)
                    Line += error[J, I] + ",";
                Row[I] = Line.Substring(0, Line.Length - 1);
            }
            File.WriteAllLines(@"c:\DORVORIX\SN20130XX.dat", Row);

            for (int I = 0; I < 4096; I++)
            {
                string Line = "";
                for (int J = 0; J < 8; J++)
                {
                    double X = RawError[J, I];
                    // Codes 6 to 4089 use a five-point average, so readings 100, 101, 103, 104 and
                    // 107 give 103.0. The ends keep their raw values.
                    if (I > 5 && I < 4090) X = (RawError[J, I - 2] + RawError[J, I - 1] + RawError[J, I] + RawError[J, I + 1] + RawError[J, I + 2]) / 5.0;
                    Line = Line + X.ToString("0.0") + ",";
                }
                Row[I] = Line.Substring(0, Line.Length - 1);
            }
            // The file name comes from the serial box text, so it must match SerialNo for
            // GetDACCompensationData to find it.
            File.WriteAllLines(@"c:\DORVORIX\MECG_DAC" + MECGSerialNoInput.Text + ".txt", Row);
        }

        /// <summary>
        /// Sets all channels to one code, then averages 64 readings per channel with integer
        /// division. It prints them as one CSV line and resumes polling only if it was running
        /// before.
        /// </summary>
        private void RawDACNumber_Changed(object sender, EventArgs e)
        {
            bool Polling = USBPollTimer.Enabled;
            USBPollTimer.Stop();
            int I = (int)RawDACNumber.Value;
            SendStaticValue(I);
                Thread.Sleep(100);
                int[] Ch = new int[8];
                int LowByte, HighByte;
                 // Each reading is requested with a command byte. The two ReadByte calls per
                 // channel wait for the reply.
                 for (int J = 0; J < 64; J++) 
                  {
                     byte[] Packet = new byte[1]; Packet[0] = 0x05; USBWrite(Packet);
                    Thread.Sleep(2);
                    for (int K = 0; K < 8; K++) 
                      {
                          LowByte = USB.ReadByte();
                          HighByte = USB.ReadByte();
                          Ch[K] = Ch[K] + LowByte * 256 + HighByte;
                       }
                  }
                 for (int K = 0; K < 8; K++) Ch[K] = Ch[K] / 64;

            for (int K = 0; K < 8; K++)
            {
                MECGMessageBox.AppendText(Ch[K].ToString());
                if(K<7)
                MECGMessageBox.AppendText(",");
            }
            MECGMessageBox.AppendText("\r\n");
            if (Polling) USBPollTimer.Start();
        }

        private void DebugButton_Click(object sender, EventArgs e)
        {
        }

        private void SendADC_Click(object sender, EventArgs e)
        {
            RawDACNumber_Changed(this, null);
        }

        /// <summary>
        /// Rebuilds every embedded .dat table and writes each one to disk. This leaves error
        /// holding the last table processed, which playback may then use.
        /// </summary>
        private void ReProcessDACData_Click(object sender, EventArgs e) //reprocess old DAC Data with updated code
        {
            string[] LF = Assembly.GetExecutingAssembly().GetManifestResourceNames();
            foreach (string s in LF)
            {
                int K = 0;
                if (!s.Contains(".dat")) continue;
                StreamReader sr = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(s));
                string RawInput = sr.ReadToEnd();
                sr.Close();
                string[] Data =RawInput.Split(new string[]{",","\r\n"}, StringSplitOptions.None);
                
               for (int I = 0; I < 4096; I++)
                    for (int J = 0; J < 8; J++) error[J, I] = Convert.ToInt32(Data[K++]);  

                // Between codes 10 and 4089, a value that falls or jumps by more than 2 becomes
                // the mean of its neighbours. For example, 100, 101, 90, 102 changes 90 to 101.
                for (int J = 0; J < 8; J++)
                    for (int I = 10; I < 4090; I++) //Flip any bad data
                        if (Math.Abs(error[J, I] - error[J, I - 1]) > 2
                            || error[J, I] < error[J, I - 1])
                            error[J, I] = (error[J, I + 1] + error[J, I - 1]) / 2;


                string[] Row = new string[4096];
                for (int I = 0; I < 4096; I++)
                {
                    string Line = "";
                    for (int J = 0; J < 8; J++)
                        Line += error[J, I] + ",";
                    Row[I] = Line.Substring(0, Line.Length - 1);
                }

                // The output name is "SN" followed by the last 11 characters of the resource name.
                string s2 = s.Substring(s.Length - 11, 11);

                File.WriteAllLines(@"c:\DORVORIX\SN" + s2, Row);
            }
        }

        /// <summary>
        /// Every 5 s, fills the buffer with the next calibration level and sends a new range with
        /// the 1000 Hz reload bytes. Playback is started only if it is not already running.
        /// </summary>
        private void CALTimer_Tick(object sender, EventArgs e)
        {
            double DACMeasure=CalTestValues[CalTestValue];
       
            // Writes the buffer in place, so packets already streaming pick up the new level
            // without a restart.
            for(int I=0; I<8; I++)
                for (int J = 0; J < 10000; J++) ECGArray[I, J]=DACMeasure;
            UpdateRange(DACMeasure);

             byte[] mBuf = new byte[4];
             // These are High and Low of the reload value for 1000 Hz (59548). The tick must match
             // the ECGSR that AUTOCAL_Click sets.
             mBuf[1] = 232;
             mBuf[2] = 156;
             mBuf[3] = (byte)(Range / FullRange * 5.0 + 0.01);
             USBWrite(mBuf); //Must change the Tester unit range

            CalTestValue++;
            if (CalTestValue == CalTestValues.Length) CalTestValue = 0;

            if(!ECGGoing)
                StartECG_Click(this, null);
        }

        /// <summary>
        /// Sets up a 10 s, 1000 Hz buffer for the calibration cycle. It calls the tick at once so
        /// the first level does not wait 5 s.
        /// </summary>
        private void AUTOCAL_Click(object sender, EventArgs e)
        {
            CalTestValue = 0;
            ECGArray = new double[8, 10000];
            ECGSR = 1000;
            ECGSN = 10000;
            ECGDataReady = true;
            CALTimer.Start();
            CALTimer_Tick(this, null);
        }

    }//End of class
}//End of namespace
