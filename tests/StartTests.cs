/*
 * Each of the two xUnit facts builds a Unit from an identification string, starts the main form
 * through it, and checks the fields read by name through Unit.Get, plus the window title.
 */
using MECG;
using Xunit;

public class StartTests
{
    [Fact]
    public void ConnectsAndTakesRangeAndTerminalsFromTheIdentification()
    {
        using (Unit unit = new Unit("MER7"))
        {
            MainECGForm mf = Unit.Start();
            Assert.Equal(7.5, mf.FullRange);
            Assert.True(Unit.Get<bool>(mf, "ReversedTerminals"));
            Assert.Equal(0, Unit.Get<int>(mf, "SerialNo"));
            Assert.DoesNotContain("Simulation", mf.Text);
            // Waits until unit.Has reports "stop" before the using block disposes the unit.
            Unit.Wait(() => unit.Has("stop"));
        }
    }

    [Fact]
    public void ReadsTheSerialNumberOfAWilsonUnit()
    {
        using (Unit unit = new Unit("ME20", "2013020"))
        {
            MainECGForm mf = Unit.Start();
            Assert.Equal(2013020, Unit.Get<int>(mf, "SerialNo"));
            Assert.True(Unit.Get<bool>(mf, "Wilson"));
            Assert.Equal(0.592731022038923, Unit.Get<double>(mf, "F"));
            // The expected title shows serial 2013020 split as 2013-020.
            Assert.Contains("Serial No. 2013-020 connected (without DAC Compensation)", mf.Text);
        }
    }
}
