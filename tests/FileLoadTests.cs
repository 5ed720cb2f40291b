/*
 * Writes ECG records to disk or serves them over HTTP, then feeds them to the ECG file load
 * dialog. It checks the samples, sample rate, lead mapping and log text that the dialog leaves on
 * the main form. File dialogs and message boxes opened by a click are answered by timers set up
 * before that click. The PhysioNet tests start a Python server in the unit folder and route web
 * requests to it through http_proxy.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MECG;
using Xunit;

public class FileLoadTests
{
    // Writes a PhysioNet record (header and data) whose signal s has the value sample(s, i) at sample i.
    static string Record(string dir, string name, int format, int rate, int n, Func<int, int, int> sample, params string[] labels)
    {
        Directory.CreateDirectory(dir);
        // The first header line gives the record name, the number of signals, the sample rate and
        // the number of samples per signal.
        StringBuilder hea = new StringBuilder(string.Format("{0} {1} {2} {3}\n", name, labels.Length, rate, n));
        // Each signal line sets a gain of 200 units per mV with baseline 0, so 100 units read as
        // 0.5 mV.
        foreach (string label in labels) hea.AppendFormat("{0}.dat {1} 200(0)/mV 12 0 0 0 0 {2}\n", name, format, label);
        File.WriteAllText(Path.Combine(dir, name + ".hea"), hea.ToString());
        MemoryStream dat = new MemoryStream();
        // Signals are interleaved frame by frame: all[k] holds signal k % count at sample k /
        // count.
        int[] all = Enumerable.Range(0, n * labels.Length).Select(k => sample(k % labels.Length, k / labels.Length)).ToArray();
        // Format 212 packs two samples into three bytes. These are the low byte of the first
        // sample, then a byte whose low nibble is bits 8-11 of the first and whose high nibble is
        // bits 8-11 of the second, then the low byte of the second. Because the loop steps by two,
        // the total sample count must be even. Any other format writes each sample as two
        // little-endian bytes.
        for (int k = 0; k < all.Length; k += format == 212 ? 2 : 1)
            if (format == 212)
                dat.Write(new[] { (byte)all[k], (byte)(((all[k] >> 8) & 15) | ((all[k + 1] >> 4) & 240)), (byte)all[k + 1] }, 0, 3);
            else
                dat.Write(new[] { (byte)all[k], (byte)(all[k] >> 8) }, 0, 2);
        File.WriteAllBytes(Path.Combine(dir, name + ".dat"), dat.ToArray());
        return Path.Combine(dir, name + ".hea");
    }

    /// <summary>
    /// The dialog is shown non-modally, so tests can click its buttons directly instead of
    /// answering it from a timer.
    /// </summary>
    static ECGFileLoad Dialog(MainECGForm mf)
    {
        ECGFileLoad dialog = new ECGFileLoad { MF = mf };
        dialog.Show();
        return dialog;
    }

    static DataGridView Mapping(ECGFileLoad dialog) { return Unit.Get<DataGridView>(dialog, "LeadMapping"); }

    static string Log(ECGFileLoad dialog) { return Unit.Get<TextBox>(dialog, "LoadMessage").Text; }

    /// <summary>
    /// The file dialog answer is queued before the click, because LoadECGFile opens that dialog
    /// modally.
    /// </summary>
    static void OpenRecord(ECGFileLoad dialog, string hea)
    {
        Unit.OpenFile(hea);
        Unit.Click(dialog, "LoadECGFile");
    }

    [Fact]
    public void ImportsAFormat212RecordScaledCentredAndRanged()
    {
        using (Unit unit = new Unit())
        {
            MainECGForm mf = Unit.Start();
            ECGFileLoad dialog = Dialog(mf);
            // MLII alternates 300 and 100 around a mean of 200, V1 alternates -400 and -398 around
            // -399, and V2 alternates ±1200. After centring and dividing by 200, MLII reads ±0.5
            // and V1 starts at -0.005. V2's ±6 mV is limited to ±5.
            OpenRecord(dialog, Record(unit.Dir, "r212", 212, 360, 720, (s, i) => s == 0 ? 200 + (i % 360 < 180 ? 100 : -100) : s == 1 ? -400 + i % 2 * 2 : (i % 2 * 2 - 1) * 1200, "MLII", "V1", "V2"));
            // Rows are flattened into pairs of input label and output lead: MLII maps to II, and
            // the V leads map to themselves.
            Assert.Equal(new[] { "MLII", "II", "V1", "V1", "V2", "V2" }, Mapping(dialog).Rows.Cast<DataGridViewRow>().SelectMany(r => new[] { r.Cells[0].Value, r.Cells[1].Value }));
            Unit.Click(dialog, "AcceptLeads");
            Assert.Equal(360, mf.ECGSR);
            Assert.Equal(720, mf.ECGSN);
            // Array rows hold the leads in the order I, II, V1, V2, so MLII lands in row 1.
            Assert.Equal(0.5, mf.ECGArray[1, 0], 6);
            Assert.Equal(-0.5, mf.ECGArray[1, 200], 6);
            Assert.Equal(-0.005, mf.ECGArray[2, 0], 6);
            Assert.Equal(new[] { -5.0, 5 }, new[] { mf.ECGArray[3, 0], mf.ECGArray[3, 1] });
            Assert.Contains("!! V2 exceeds full range, values limited to +5.00mV", Log(dialog));
            Assert.Equal(5, mf.Range);
            Assert.True(mf.ECGDataReady);
            Assert.Contains("Format: 212", Log(dialog));
            Assert.EndsWith("Import Complete\r\n", Log(dialog));
        }
    }

    [Fact]
    public void ImportsAFormat16RecordAndFillsLeadIIFromIIIAndI()
    {
        using (Unit unit = new Unit())
        {
            MainECGForm mf = Unit.Start();
            ECGFileLoad dialog = Dialog(mf);
            OpenRecord(dialog, Record(unit.Dir, "r16", 16, 500, 1000, (s, i) => s == 0 ? (i % 100 < 50 ? 400 : 0) : (i % 20 < 10 ? -600 : 600), "i", "iii from the left leg to the left arm"));
            // Only the first word of a long signal label is shown as its input name, and that name
            // is mapped to III.
            Assert.Equal(new[] { "iii", "III" }, new[] { Mapping(dialog)[0, 1].Value, Mapping(dialog)[1, 1].Value });
            Unit.Click(dialog, "AcceptLeads");
            Assert.Contains("Populating Lead II  = Lead III + Lead I", Log(dialog));
            for (int i = 0; i < 1000; i += 7)
                Assert.Equal(mf.ECGArray[0, i] + (i % 20 < 10 ? -3 : 3), mf.ECGArray[1, i], 6);
            Assert.Equal(5, mf.Range);
        }
    }

    [Fact]
    public void RefusesRepeatedOutputLeadsOtherFormatsAndHeadersWithoutData()
    {
        using (Unit unit = new Unit())
        {
            MainECGForm mf = Unit.Start();
            ECGFileLoad dialog = Dialog(mf);
            OpenRecord(dialog, Record(unit.Dir, "twice", 16, 500, 10, (s, i) => 0, "I", "II"));
            Mapping(dialog)[1, 1].Value = "I";
            Unit.Click(dialog, "AcceptLeads");
            Assert.Contains("Output leads must be exclusive.", Log(dialog));
            Assert.False(mf.ECGDataReady);

            // Format 8 is refused as soon as the record is opened, before any leads can be
            // accepted.
            OpenRecord(dialog, Record(unit.Dir, "f8", 8, 500, 10, (s, i) => 0, "I"));
            Assert.EndsWith("Format 8 is not recognized by MECG. Please convert to either Format 16 or Format 212.\r\n", Log(dialog));

            // With the data file deleted, opening the header again must bring up a window, which
            // the next callback answers. No data may be left ready.
            File.Delete(Path.Combine(unit.Dir, "f8.dat"));
            bool told = false;
            Unit.OpenFile(Path.Combine(unit.Dir, "f8.hea"), f => { told = true; f.Close(); });
            Unit.Click(dialog, "LoadECGFile");
            Unit.Wait(() => told);
            Assert.False(mf.ECGDataReady);
        }
    }

    // Serves a mitdb record through the PhysioNet stand-in and chooses it in the dialog.
    static Process ChooseServedRecord(Unit unit, string name, int samples, out MainECGForm mf, out ECGFileLoad dialog)
    {
        // The record is written under server/files/mitdb/1.0.0 in the unit folder, which is where
        // the server starts. Both signals repeatedly count from 0 to 99.
        Record(Path.Combine(unit.Dir, "server/files/mitdb/1.0.0"), name, 212, 360, samples, (s, i) => i % 100, "MLII", "V5");
        Process proxy = Process.Start(new ProcessStartInfo("python3", "\"" + Unit.Root + "/stubs/physionet/physionet.py\" server --port 8765")
        { WorkingDirectory = unit.Dir, UseShellExecute = false });
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:8765"); // Mono keeps the first proxy that it reads
        mf = Unit.Start();
        dialog = Dialog(mf);
        // Choosing database 0 and then the record name makes the dialog request data from the
        // server. The 500 ms pump gives those requests time to finish.
        Unit.Get<ListBox>(dialog, "PNetDatabases").SelectedIndex = 0;
        Unit.Get<ListBox>(dialog, "PNetWave").SelectedItem = name;
        Unit.Pump(500);
        return proxy;
    }

    [Fact]
    public void DownloadsARecordFromPhysionetThenReadsItFromDisk()
    {
        using (Unit unit = new Unit())
        {
            MainECGForm mf;
            ECGFileLoad dialog;
            Process proxy = ChooseServedRecord(unit, "100", 3600, out mf, out dialog);
            try
            {
                Assert.Equal(48, Unit.Get<ListBox>(dialog, "PNetWave").Items.Count);
                Unit.Click(dialog, "PNetDownLoad");
                // The download is asynchronous, so the test waits for AcceptLeads to appear before
                // it checks the log and the copied data file.
                Unit.Wait(() => Unit.Get<Button>(dialog, "AcceptLeads").Visible);
                Assert.Contains("Downloading data file from the internet: 100%", Log(dialog));
                // The relative server path resolves against the unit folder, which Unit made the
                // current directory.
                Assert.Equal(File.ReadAllBytes("server/files/mitdb/1.0.0/100.dat"), File.ReadAllBytes("c:\\Physionet\\100.dat"));
                Unit.Click(dialog, "AcceptLeads");
                Assert.Equal(3600, mf.ECGSN);
                Assert.Equal("V5", Mapping(dialog)[1, 1].Value);

                // With the server killed, a second download of the same record must succeed from
                // the local copies alone. The later Kill in finally then throws
                // InvalidOperationException, which the catch absorbs.
                proxy.Kill();
                Unit.Click(dialog, "PNetDownLoad");
                Assert.Contains("Header file already found on local PC\r\nData file already found on local PC", Log(dialog));
                Assert.True(Unit.Get<Button>(dialog, "AcceptLeads").Visible);

                // Record 102 was never written and the server is down, so this download fails and
                // the dialog deletes the header it began.
                Unit.Get<ListBox>(dialog, "PNetWave").SelectedItem = "102";
                Unit.Click(dialog, "PNetDownLoad");
                Unit.Wait(() => Log(dialog).Contains("Deleting header file"));
                Assert.False(File.Exists("c:\\Physionet\\102.hea"));
            }
            finally { try { proxy.Kill(); } catch (InvalidOperationException) { } }
        }
    }

    [Fact]
    public void CancelDownloadDeletesThePartialFiles()
    {
        using (Unit unit = new Unit())
        {
            MainECGForm mf;
            ECGFileLoad dialog;
            // 500000 samples make the data file large enough for a progress event to arrive before
            // the download completes.
            Process proxy = ChooseServedRecord(unit, "101", 500000, out mf, out dialog);
            try
            {
                Button cancel = Unit.Get<Button>(dialog, "CancelWebDownload");
                // Presses Cancel on the first progress event; the Enabled check stops later events
                // from pressing it again.
                Unit.Get<System.Net.WebClient>(dialog, "client").DownloadProgressChanged += (o, e) => { if (cancel.Enabled) cancel.PerformClick(); };
                bool told = false, cancelled = false;
                Unit.Get<System.Net.WebClient>(dialog, "client").DownloadFileCompleted += (o, e) => cancelled = e.Cancelled;
                // Disposing the returned timer after the wait stops it from answering any later
                // window. told staying false shows that no window appeared during the cancel.
                using (Unit.Answer(f => { told = true; f.Close(); }))
                {
                    Unit.Click(dialog, "PNetDownLoad");
                    Unit.Wait(() => cancelled);
                }
                Assert.False(told);
                Assert.False(cancel.Enabled);
                Assert.Contains("Deleting header file", Log(dialog));
                Assert.False(File.Exists("c:\\Physionet\\101.hea"));
                Assert.False(File.Exists("c:\\Physionet\\101.dat"));
            }
            finally { try { proxy.Kill(); } catch (InvalidOperationException) { } }
        }
    }

    [Fact]
    public void ImportsAnAHARecordAndWritesItsAnnotations()
    {
        using (Unit unit = new Unit())
        {
            // Writes 2,700,000 records of five bytes, each carrying the same two sample values.
            // Only record 250 is marked N and record 500 V; all the others hold '.'.
            byte[] ecg = new byte[2700000 * 5];
            for (int k = 0; k < 2700000; k++)
            {
                ecg[k * 5] = 100;
                ecg[k * 5 + 2] = 206; ecg[k * 5 + 3] = 255;
                ecg[k * 5 + 4] = (byte)(k == 250 ? 'N' : k == 500 ? 'V' : '.');
            }
            string path = Path.Combine(unit.Dir, "aha1.ecg");
            File.WriteAllBytes(path, ecg);
            MainECGForm mf = Unit.Start();
            ECGFileLoad dialog = Dialog(mf);
            // A small record is loaded and accepted first, so the AHA import runs on a dialog that
            // has already completed one import.
            OpenRecord(dialog, Record(unit.Dir, "r212", 212, 360, 10, (s, i) => 0, "MLII", "V1"));
            Unit.Click(dialog, "AcceptLeads");
            Unit.OpenFile(path);
            Unit.Click(dialog, "OpenAHAFile");
            Assert.Equal(new[] { 0.1, -0.05 }, new[] { mf.ECGArray[0, 123456], mf.ECGArray[1, 2699999] });
            // Only the two marked records appear in the CSV written beside the .ecg file, and they
            // appear in record order.
            Assert.Equal(new[] { "N,-8999.000", "V,-8998.000" }, File.ReadAllLines(Path.Combine(unit.Dir, "aha1.csv")));
            Assert.True(mf.AHA);
            Assert.Equal("aha1.ecg", mf.ECGFileName.Text);
        }
    }

    [Fact]
    public void ImportsACSERecordAndShowsItAfterTheDialogCloses()
    {
        using (Unit unit = new Unit())
        {
            // The file is a 3000-byte header, with 1000 written as text at offset 36, followed by
            // four blocks of 6000 bytes. Each block interleaves three leads of 1000 big-endian
            // 16-bit samples.
            byte[] dcd = new byte[3000 + 1000 * 24];
            Encoding.ASCII.GetBytes("1000").CopyTo(dcd, 36);
            for (int lead = 0; lead < 12; lead++)
                for (int j = 0; j < 1000; j++)
                {
                    // Sample j of lead L holds (L-5)*100 + j%10. At j = 5, lead 0 is -495, lead 6
                    // is 105 and lead 11 is 605. The asserts below expect these values divided by
                    // 1000 in array rows 0, 2 and 7.
                    int n = 3000 + (lead / 3) * 6000 + j * 6 + (lead % 3) * 2, value = (lead - 5) * 100 + j % 10;
                    dcd[n] = (byte)(value >> 8); dcd[n + 1] = (byte)value;
                }
            string path = Path.Combine(unit.Dir, "MO1_001.DCD");
            File.WriteAllBytes(path, dcd);
            MainECGForm mf = Unit.Start();
            // GetECG shows the dialog modally, so it is driven from this answer. After CSELoad the
            // dialog must have closed itself, and the V1 graph must show the new data.
            Unit.Answer(f =>
            {
                OpenRecord((ECGFileLoad)f, Record(unit.Dir, "r212", 212, 360, 10, (s, i) => 0, "MLII", "V1"));
                Unit.Click(f, "AcceptLeads");
                mf.AHA = true;
                Unit.OpenFile(path);
                Unit.Click(f, "CSELoad");
            });
            Unit.Click(mf, "GetECG");
            Assert.Empty(Application.OpenForms.OfType<ECGFileLoad>());
            Assert.Equal(new[] { -0.495, -0.395, 0.105, 0.605 }, new[] { mf.ECGArray[0, 5], mf.ECGArray[1, 5], mf.ECGArray[2, 5], mf.ECGArray[7, 5] });
            ZedGraph.CurveItem V1 = mf.ECGGraphs[6].GraphPane.CurveList[0];
            Assert.Equal(1000, V1.Points.Count);
            Assert.Equal(0.105, V1.Points[5].Y, 4);
        }
    }
}
