/*
 * Exercises the main window against the test unit: built-in waveforms, cycle files, lead graphs,
 * streaming, late and out-of-sequence packets, Ctrl+Shift keys, the debug panel and closing. Each
 * test reads back the unit's row file and event log. Rows are compared with DAC of the form's
 * sample array, whose rows 0 to 7 hold I, II and V1 to V6, and each unit row carries eight output
 * channels.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MECG;
using Xunit;

public class MainWindowTests
{
    /// <summary>
    /// For example, DAC(0.2, 1.25) = 0.2/1.25*2000+2048 = 2368.
    /// </summary>
    static int DAC(double mV, double range) { return (int)(mV / range * 2000 + 2048); }

    /// <summary>
    /// Sets Amplitude to 2 and loads the chosen built-in waveform without playing it.
    /// </summary>
    static MainECGForm LoadFunction(string waveform)
    {
        MainECGForm mf = Unit.Start();
        mf.AHA = true; // as after an AHA record: a new waveform is played on all leads
        Unit.Get<NumericUpDown>(mf, "Amplitude").Value = 2;
        Unit.Get<RadioButton>(mf, waveform).Checked = true;
        Unit.Click(mf, "LoadOtherFunction");
        return mf;
    }

    /// <summary>
    /// Each case names a sample where the waveform, at Amplitude 2, has a known value. It also
    /// gives the exact label text, trailing space included, and the range the form is expected to
    /// pick.
    /// </summary>
    [Theory]
    [InlineData("Sine", 90, 1.0, "Sine ", 1.25)]
    [InlineData("Triangle", 45, 0.5, "Triange ", 1.25)]
    [InlineData("Pulse100ms", 90, -1.0, "Pulse100ms", 1.25)]
    [InlineData("CalMode", 2160, 2.0, "CalMode (0.1Hz square)", 2.5)]
    public void LoadMakesTheChosenWaveformOnAllLeads(string waveform, int sample, double mV, string label, double range)
    {
        using (new Unit())
        {
            MainECGForm mf = LoadFunction(waveform);
            Assert.Equal(3600, mf.ECGSN);
            // All eight stored leads must carry the same value.
            for (int lead = 0; lead < 8; lead++) Assert.Equal(mV, mf.ECGArray[lead, sample], 6);
            Assert.Equal(label, mf.ECGFileName.Text);
            Assert.Equal(range, mf.Range);
        }
    }

    [Fact]
    public void AutomaticValuesPlaysTheTestValuesInTurn()
    {
        using (Unit unit = new Unit())
        {
            MainECGForm mf = Unit.Start();
            // AUTOCAL starts streaming by itself. The first row must be all 2048 (0 mV), and
            // within 8 s some row must reach 0.2 mV on every channel at range 1.25.
            Unit.Click(mf, "AUTOCAL");
            Assert.True(mf.ECGGoing);
            Unit.Wait(() => unit.Rows().Count > 0 && unit.Rows()[0][0] == 2048);
            Unit.Wait(() => unit.Rows().Any(r => r.All(d => d == DAC(0.2, 1.25))), 8000);
            Assert.Contains("start 1000 1", unit.Events);
        }
    }

    [Fact]
    public void DisplayLaysOutTheGraphsAndDerivesTheLimbLeads()
    {
        using (new Unit())
        {
            MainECGForm mf = Unit.Start();
            mf.AHA = true;
            // With AHA set, the first Next CTS press loads the cycle file that the graphs below
            // read.
            Unit.Click(mf, "CYCNextButton");
            // Display choice 1 shows three graphs, each 800 by 220.
            Unit.Get<ComboBox>(mf, "DisplayedWaves").SelectedIndex = 1;
            Assert.Equal(3, mf.ECGGraphs.Count(g => g.Visible));
            Assert.Equal(new Size(800, 220), mf.ECGGraphs[2].Size);
            // A start of 1 s and a duration of 1 s give an x axis from 1 to 2 and 1000 points, so
            // point i is array sample 1000 + i. YScale 3 sets the y axis to ±3.
            Unit.Get<NumericUpDown>(mf, "GraphStart").Value = 1;
            Unit.Get<NumericUpDown>(mf, "GraphDuration").Value = 1;
            Unit.Get<NumericUpDown>(mf, "YScale").Value = 3;
            ZedGraph.GraphPane III = mf.ECGGraphs[2].GraphPane, aVR = mf.ECGGraphs[3].GraphPane, V6 = mf.ECGGraphs[11].GraphPane;
            Assert.Equal(new[] { 1.0, 2, -3, 3 }, new[] { III.XAxis.Scale.Min, III.XAxis.Scale.Max, III.YAxis.Scale.Min, III.YAxis.Scale.Max });
            Assert.Equal(1000, III.CurveList[0].Points.Count);
            for (int i = 0; i < 1000; i += 7)
            {
                double I = mf.ECGArray[0, 1000 + i], II = mf.ECGArray[1, 1000 + i];
                Assert.Equal(II - I, III.CurveList[0].Points[i].Y, 4);
                Assert.Equal(-0.5 * (I + II), aVR.CurveList[0].Points[i].Y, 4);
                Assert.Equal(mf.ECGArray[7, 1000 + i], V6.CurveList[0].Points[i].Y, 4);
            }
        }
    }

    [Fact]
    public void PlayStreamsTheLoadedSamplesUntilStop()
    {
        using (Unit unit = new Unit())
        {
            MainECGForm mf = LoadFunction("Sine");
            Unit.Click(mf, "StartECG");
            // Rows must match the array in order from sample 0 on all eight channels.
            Unit.Wait(() => unit.Rows().Count >= 750);
            var rows = unit.Rows();
            for (int i = 0; i < 750; i++)
                for (int q = 0; q < 8; q++) Assert.Equal(DAC(mf.ECGArray[q, i], mf.Range), rows[i][q]);
            Unit.Wait(() => mf.PlayTime.Text.Contains("0h 0m 2 s"));
            Assert.Matches("Current Position: 0h 0m [1-2] s", Unit.Get<Label>(mf, "FilePlayPos").Text);
            Unit.Click(mf, "StopECG");
            Unit.Wait(() => unit.Events.Last() == "stop");
            int n = unit.Rows().Count;
            // After the unit logs stop, 1.5 s without new rows shows that the stream has really
            // ended.
            Unit.Pump(1500);
            Assert.Equal(n, unit.Rows().Count);
        }
    }

    [Fact]
    public void PlayGraphStartsAtGraphStartOnReversedTerminals()
    {
        // The unit starts with id MER5, the case in which the test expects the chest channels in
        // reverse order.
        using (Unit unit = new Unit("MER5"))
        {
            MainECGForm mf = Unit.Start();
            // Next CTS starts a stream, which is stopped here so that only PlayFromGraph's rows
            // follow row n.
            Unit.Click(mf, "CYCNextButton");
            Unit.Click(mf, "StopECG");
            Unit.Wait(() => unit.Events.Last() == "stop");
            int n = unit.Rows().Count;
            Unit.Get<NumericUpDown>(mf, "GraphStart").Value = 1;
            Unit.Click(mf, "PlayFromGraph");
            Unit.Wait(() => unit.Rows().Count >= n + 250);
            var rows = unit.Rows();
            for (int i = 0; i < 250; i++)
            {
                int[] row = rows[n + i];
                Assert.Equal(DAC(mf.ECGArray[0, 1000 + i], mf.Range), row[0]);
                // Column 1 is not checked. Columns 2 to 7 carry array row 9 - z, so column 2 holds
                // V6 (row 7) and column 7 holds V1 (row 2).
                for (int z = 2; z < 8; z++) Assert.Equal(DAC(mf.ECGArray[9 - z, 1000 + i], mf.Range), row[z]);
            }
        }
    }

    [Fact]
    public void LatePacketsAreListedAsPCDelays()
    {
        using (Unit unit = new Unit())
        {
            MainECGForm mf = LoadFunction("Sine");
            Unit.Click(mf, "StartECG");
            Unit.Wait(() => unit.Rows().Count >= 500);
            // Sleeping blocks this thread, which also runs the form's message loop. The stream
            // falls behind, and the delay is logged with the name of the loaded waveform.
            Thread.Sleep(2500);
            Unit.Wait(() => Unit.Get<Label>(mf, "SeqErrorLabel").Visible);
            Assert.Matches("PC delay of [1-9][0-9]*ms detected \\(Sine \\)", Unit.Get<TextBox>(mf, "SeqErrorLog").Text);
            Unit.Click(mf, "SeqErrorShowLog");
            Assert.True(Unit.Get<Panel>(mf, "SeqErrorDelayListPanel").Visible);
            Unit.Click(mf, "SeqErrorReset");
            Assert.Equal("", Unit.Get<TextBox>(mf, "SeqErrorLog").Text);
            Assert.False(Unit.Get<Label>(mf, "SeqErrorLabel").Visible);
            Unit.Click(mf, "SeqErrorShowClose");
            Assert.False(Unit.Get<Panel>(mf, "SeqErrorDelayListPanel").Visible);
        }
    }

    [Fact]
    public void ACounterGapStopsThePlayWithTheSequenceWarning()
    {
        using (Unit unit = new Unit())
        {
            MainECGForm mf = LoadFunction("Sine");
            Unit.Click(mf, "StartECG");
            Unit.Wait(() => unit.Rows().Count >= 250);
            byte[] skipped = new byte[3200];
            // Writes 50 blocks of 64 bytes straight to the unit while it plays. Each block starts
            // with 1 and has a second byte running from 100 to 149. The warning box is answered
            // from a timer set up before the write.
            for (int b = 0; b < 50; b++) { skipped[b * 64] = 1; skipped[b * 64 + 1] = (byte)(b + 100); }
            string caption = null;
            Unit.Answer(f => { caption = f.Text; f.Close(); });
            Unit.Call(mf, "USBWrite", skipped);
            Unit.Wait(() => caption != null);
            Assert.Equal("Warning: Sequence Error", caption);
            Assert.False(mf.ECGGoing);
        }
    }

    [Fact]
    public void NextCTSLoadsTheListedCycleFilesAndStaysOnTheLast()
    {
        using (Unit unit = new Unit())
        {
            MainECGForm mf = Unit.Start();
            Unit.Click(mf, "CYCNextButton");
            Assert.Equal("CTS File: SYN10001.CYC", mf.ECGFileName.Text);
            Assert.Equal(2500, mf.ECGSN);
            // SYN10001 holds ten 250-sample cycles, and lead II must read 1.499 mV at sample 115
            // of each cycle.
            for (int cycle = 0; cycle < 10; cycle++) Assert.Equal(1.499, mf.ECGArray[1, 115 + cycle * 250]);
            Assert.Equal(2.5, mf.Range);
            Unit.Click(mf, "CYCNextButton");
            Assert.Equal(2000, mf.ECGSN);
            Assert.Equal(mf.ECGArray[0, 20], mf.ECGArray[0, 21]);
            Assert.Equal(1.25, mf.Range);
            // The third and fourth presses both land on SYN05002. The list holds three files, and
            // at the last one Next CTS stays put, leaving CTSFileNumber at 2.
            Unit.Click(mf, "CYCNextButton");
            Unit.Click(mf, "CYCNextButton");
            Assert.Equal("CTS File: SYN05002.CYC", mf.ECGFileName.Text);
            Assert.Equal(2, mf.CTSFileNumber);
            Assert.Equal(5, mf.Range);
            // The file streams after loading: some row must reach 3 mV at range 5, which is code
            // 3248.
            Unit.Wait(() => unit.Rows().Any(r => r[0] == DAC(3, 5)));
        }
    }

    [Fact]
    public void ControlShiftKeysSwitchTheVersionAndShowTheDebugPanel()
    {
        using (new Unit())
        {
            MainECGForm mf = Unit.Start();
            Icon dorvorix = mf.Icon;
            Unit.Call(mf, "OnKeyDown", new KeyEventArgs(Keys.C | Keys.Shift | Keys.Control));
            Assert.Equal("心电信号模拟器 Quanofen E510 V1.0.0", mf.Text);
            Assert.NotSame(dorvorix, mf.Icon);
            // Reload rereads the stored settings, so the asserts check that the switch was saved
            // and not only set in memory.
            Multichannel_ECG.Properties.Settings.Default.Reload();
            Assert.True(Multichannel_ECG.Properties.Settings.Default.ChineseVersion);
            Unit.Call(mf, "OnKeyDown", new KeyEventArgs(Keys.E | Keys.Shift | Keys.Control));
            Assert.Equal("Multichannel ECG simulator      V2.0.2.5", mf.Text);
            Assert.Same(dorvorix, mf.Icon);
            Multichannel_ECG.Properties.Settings.Default.Reload();
            Assert.False(Multichannel_ECG.Properties.Settings.Default.ChineseVersion);
            // Ctrl+Shift+D shows the debug panel, with the serial number box reading 0.
            Unit.Call(mf, "OnKeyDown", new KeyEventArgs(Keys.D | Keys.Shift | Keys.Control));
            Assert.True(Unit.Get<Panel>(mf, "DebugPanel").Visible);
            Assert.Equal("0", Unit.Get<TextBox>(mf, "MECGSerialNoInput").Text);
        }
    }

    [Fact]
    public void DebugPanelSendsAStaticValueAndReadsTheUnitBack()
    {
        using (Unit unit = new Unit())
        {
            MainECGForm mf = Unit.Start();
            Unit.Call(mf, "OnKeyDown", new KeyEventArgs(Keys.D | Keys.Shift | Keys.Control));
            Unit.Get<NumericUpDown>(mf, "RawDACNumber").Value = 1000;
            Unit.Click(mf, "SendADC");
            // SendADC sends the raw value on all eight channels. The unit logs it, and the two
            // readback lines appear in the message box.
            Assert.Contains("static 1000 1000 1000 1000 1000 1000 1000 1000", unit.Events);
            Assert.Equal("1000,1000,1000,1000,1000,1000,1000,1000\r\n1000,1000,1000,1000,1000,1000,1000,1000\r\n",
                Unit.Get<TextBox>(mf, "MECGMessageBox").Text);
        }
    }

    [Fact]
    public void ClosingTheWindowStopsTheStreamAndTellsTheUnit()
    {
        using (Unit unit = new Unit())
        {
            MainECGForm mf = LoadFunction("Sine");
            Unit.Click(mf, "StartECG");
            Unit.Wait(() => unit.Rows().Count >= 250);
            mf.Close();
            Unit.Wait(() => unit.Has("close"));
            Assert.False(mf.ECGGoing);
            // Closing while streaming must send stop before close, so stop is the second-last
            // event.
            Assert.Equal("stop", unit.Events[unit.Events.Length - 2]);
        }
    }
}
