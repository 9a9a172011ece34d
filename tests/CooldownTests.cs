/*
 * Drives a Cooldown by hand with Update calls to check that it counts only after Start, reports
 * remaining time and the elapsed fraction, fires its callback once per elapse, and with
 * autoRestart keeps running.
 */
using Xunit;

public class CooldownTests
{
    [Fact]
    public void CountsOnceStartedElapsesOnceAndRestartsOnlyWhenAsked()
    {
        int calls = 0;
        var cooldown = new Cooldown(1f, false, () => calls++);
        cooldown.Update(2f);
        Assert.Equal(0, calls);

        cooldown.Start();
        cooldown.Update(0.25f);
        Assert.Equal(0.75f, cooldown.RemainingTime);
        Assert.Equal(0.25f, cooldown.Normalized);
        cooldown.Update(1f);
        cooldown.Update(1f);
        Assert.Equal(1, calls);
        Assert.Equal(0f, cooldown.RemainingTime);
        Assert.Equal(1f, cooldown.Normalized);

        // With autoRestart, a Stop inside the callback is overridden.
        Cooldown auto = null;
        auto = new Cooldown(1f, true, () =>
        {
            calls++;
            auto.Stop();
        });
        auto.Start();
        auto.Update(1f);
        auto.Update(1f);
        // calls was already 1 from the first cooldown, and each 1 s update elapses the auto one,
        // giving 3.
        Assert.Equal(3, calls);
        Assert.True(auto.IsRunning);
        Assert.Equal(1f, new Cooldown(0f).Normalized);
    }
}
