/*
 * Drives the CTS/CSE file dialog and the sequence test window from the main form. Each modal
 * window is answered from a timer that is set up before the click that opens it. The tests then
 * check the form's state and the rows and events that the test unit wrote.
 */
using System.Linq;
using System.Windows.Forms;
using MECG;
using Xunit;

public class DialogTests
{
    /// <summary>
    /// Maps millivolts to the code expected in each unit row: 0 mV gives 2048, ±range gives
    /// 2048±2000, and the cast truncates toward zero. For example, DAC(3, 5) = 3/5*2000+2048 =
    /// 3248.
    /// </summary>
    static int DAC(double mV, double range) { return (int)(mV / range * 2000 + 2048); }

    [Fact]
    public void ChoosingACTSCycleFileLoadsItAndNextCTSGoesOnFromThere()
    {
        using (new Unit())
        {
            MainECGForm mf = Unit.Start();
            int listed = 0;
            // Registered before CTSGet, because that click returns only once the dialog has
            // closed. Index 1 of the three listed files is expected to be SYN05001.CYC, so Next
            // CTS must then move on to SYN05002.CYC.
            Unit.Answer(f =>
            {
                ListBox files = Unit.Get<ListBox>(f, "CTSFiles");
                listed = files.Items.Count;
                files.SelectedIndex = 1;
                Unit.Click(f, "CloseCTSForm");
            });
            Unit.Click(mf, "CTSGet");
            Assert.Equal(3, listed);
            Assert.Equal("CTS File: SYN05001.CYC", mf.ECGFileName.Text);
            Assert.Equal(1, mf.CTSFileNumber);
            Unit.Click(mf, "CYCNextButton");
            Assert.Equal("CTS File: SYN05002.CYC", mf.ECGFileName.Text);
        }
    }

    [Fact]
    public void ChosenNoiseIsPlayedOnlyWhileNoiseOnIsTicked()
    {
        using (Unit unit = new Unit())
        {
            MainECGForm mf = Unit.Start();
            Unit.Answer(f => { Unit.Get<ListBox>(f, "NoiseFiles").SelectedIndex = 0; Unit.Click(f, "CloseCTSForm"); });
            Unit.Click(mf, "CTSGet");
            Assert.Equal("Noise: MAINS50.N10", mf.NoiseLabel.Text);
            Assert.True(mf.NoiseOn);
            Assert.Equal(new[] { 100, -100 }, new[] { mf.NoiseData[9905], mf.NoiseData[9915] });

            Unit.Click(mf, "LoadOtherFunction");
            Unit.Click(mf, "StartECG");
            Unit.Wait(() => unit.Rows().Count >= 250);
            Unit.Click(mf, "StopECG");
            Unit.Wait(() => unit.Events.Last() == "stop");
            // Both plays start from sample 0. Row i of the first run and row n+i of the second are
            // therefore compared with the same ECG sample, first without noise and then with
            // NoiseData/1000 added.
            int n = unit.Rows().Count;
            Unit.Get<CheckBox>(mf, "NoiseOnCheck").Checked = true;
            Unit.Click(mf, "StartECG");
            Unit.Wait(() => unit.Rows().Count >= n + 250);
            var rows = unit.Rows();
            for (int i = 0; i < 250; i++)
            {
                Assert.Equal(DAC(mf.ECGArray[0, i], mf.Range), rows[i][0]);
                Assert.Equal(DAC(mf.ECGArray[0, i] + mf.NoiseData[i] / 1000.0, mf.Range), rows[n + i][0]);
            }
        }
    }

    [Fact]
    public void SequenceTestPlaysEachCycleFileToItsEndThenTheNext()
    {
        using (Unit unit = new Unit())
        {
            MainECGForm mf = Unit.Start();
            TempusInterface ti = null;
            Unit.Answer(f =>
            {
                ti = (TempusInterface)f;
                Unit.Click(ti, "StartSequence");
                Unit.Wait(() => !ti.SequenceTestInProgress, 30000);
                ti.Close();
            });
            // Ctrl+Shift+T opens the sequence window answered above. The log is read straight
            // after this call, so the key handler is expected to return only once that window has
            // closed.
            Unit.Call(mf, "OnKeyDown", new KeyEventArgs(Keys.T | Keys.Shift | Keys.Control));
            string[] log = ti.LogBox.Lines;
            Assert.Contains("MECG: end of CTS File: SYN10001.CYC", log[1]);
            Assert.Contains("MECG: end of CTS File: SYN05001.CYC", log[2]);
            Assert.Contains("MECG: end of CTS File: SYN05002.CYC", log[3]);
            Assert.Contains("Sequence test ended", log[4]);
            var rows = unit.Rows();
            // There is one row per sample of each file: 2500 for SYN10001 and 2000 for each of the
            // other two. Row 4500 is therefore the first sample of SYN05002.
            Assert.Equal(2500 + 2000 + 2000, rows.Count);
            Assert.Equal(DAC(3, 5), rows[4500][0]);
            Assert.False(mf.ECGGoing);
        }
    }
}
