/*
 * Checks the rules that the jobs rest on, one at a time: which accelerometer and touch input
 * counts as a shake, how the fill rate follows shake timing, the three bands of CheckShakeOk,
 * draining, level loading, the upgrade prices, the stat colours and high-score saving. Input is
 * fed through host or by setting Input fields directly frame by frame, and results are read from
 * can and game fields, or set there, as CheckShakeOk does with the average gap.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on: shake detection, fill, the shaking bands, levels, prices, results.</summary>
public class RuleTests : SceneTest
{
    [Fact]
    public void AShakeCountsOnlyWhenItsDirectionReverses()
    {
        StartRound();
        // Twenty one-frame upward spikes, each followed by five frames down, add no fill.
        for (int i = 0; i < 20; i++)
        {
            Input.acceleration = new Vector3(0, 1, 0);
            host.Wait(Host.Frame);
            Input.acceleration = new Vector3(0, -1, 0);
            host.Wait(5 * Host.Frame);
        }
        Assert.Equal(0, can.currShake);

        // One slow sweep from -1 upwards over 90 frames never turns back, so it adds nothing.
        for (int frame = 1; frame <= 90; frame++)
        {
            Input.acceleration = new Vector3(0, -1 + frame / 36f, 0);
            host.Wait(Host.Frame);
        }
        host.Wait(2);
        Assert.Equal(0, can.currShake);

        // A touch that wobbles by 0.4 pixels between frames does not count as a swipe.
        for (int frame = 0; frame < 60; frame++)
        {
            var phase = frame == 0 ? TouchPhase.Began : TouchPhase.Moved;
            Input.touches = new[] { new Touch { position = new Vector2(300, 400 + frame % 2 * 0.4f), phase = phase } };
            host.Wait(Host.Frame);
        }
        Input.touches = new Touch[0];
        Assert.Equal(0, can.currShake);

        host.Shake(20);
        Assert.True(can.currShake > 0);
    }

    [Fact]
    public void FillRateFollowsTheAverageGapOfTheLastFiveShakes()
    {
        StartRound();
        // Shakes spaced about 0.2 s apart give a fill rate near 11. Spacing them about 0.1 s apart
        // roughly triples it, and 3 s without shaking drops it to 1.
        host.Shake(10, 6);
        Assert.InRange(can.deltaTimesLastShookAverage, 0.19f, 0.21f);
        Assert.InRange(can.fillRate, 10.5f, 12);
        host.Shake(6, 3);
        Assert.InRange(can.deltaTimesLastShookAverage, 0.09f, 0.11f);
        Assert.InRange(can.fillRate, 29, 35);
        host.Wait(3);
        Assert.Equal(1, can.fillRate);
    }

    (float, float, bool) CheckShakeOk(float average)
    {
        // Sets the average gap directly so that CheckShakeOk can be read without real shaking, and
        // returns both multipliers with its answer.
        can.deltaTimesLastShookAverage = average;
        bool ok = can.CheckShakeOk();
        return (can.depletionMultiplier, can.shakeMultiplier, ok);
    }

    [Fact]
    public void CheckShakeOkHasThreeBandsAndCanBeReversed()
    {
        // With bands at 0.15 and 0.5: a 0.6 s gap is too slow (drain x2, shake x0.75), 0.3 s is
        // safe (x1, x1), and 0.1 s is in danger (drain x1.5, shake -1).
        can.UseConsistentShaking(true);
        can.SetSafeShake(0.15f, 0.5f);
        Assert.Equal((2f, 0.75f, false), CheckShakeOk(0.6f));
        Assert.Equal((1f, 1f, true), CheckShakeOk(0.3f));
        Assert.Equal((1.5f, -1f, false), CheckShakeOk(0.1f));

        // Reversed, the danger band becomes the one that passes: 0.3 s is ok with multiplier -1,
        // while 0.1 s fails even with multipliers of 1.
        can.SetSafeShake(0.125f, 1, true);
        Assert.Equal((1.5f, -1f, true), CheckShakeOk(0.3f));
        Assert.Equal((1f, 1f, false), CheckShakeOk(0.1f));
        Assert.Equal((2f, 0.75f, false), CheckShakeOk(1.2f));

        // With consistent shaking off every gap passes, but a 0.01 s gap still gets the slow-band
        // multipliers.
        can.UseConsistentShaking(false);
        Assert.Equal((2f, 0.75f, true), CheckShakeOk(0.01f));
    }

    [Fact]
    public void DrainStopsAtEmptyAndAFullCanScoresOnce()
    {
        // Shaking before the round starts adds no fill. During a round a fill of 0.01 drains to
        // exactly 0, and a can at three times full scores once and then empties.
        host.Shake(20);
        Assert.Equal(0, can.currShake);
        StartRound();
        can.currShake = 0.01f;
        host.Wait(0.5f);
        Assert.Equal(0, can.currShake);
        can.currShake = can.maxShake * 3;
        host.Wait(Host.Frame);
        Assert.Equal(1, game.m_currentScore);
        Assert.Equal(0, can.currShake);
    }

    [Fact]
    public void LoadLevelReadsTheFileThenFollowsTheFormula()
    {
        void Expect(int level, int quota, float time, float volume, int coins, bool recurring)
        {
            game.LoadLevel(level);
            Assert.Equal((quota, time, volume, coins, recurring), (game.m_currQuota, game.DEFAULT_DOWN_TIME, can.maxShake, game.m_coinsPerCan, game.m_timeResetMode));
        }

        // Up to level 49 the values follow one pattern, with 2401 coins at 49; from level 50
        // another holds, paying 353 coins, capping volume at 25 and no longer resetting time.
        Expect(4, 22, 33, 11, 16, true);
        Expect(49, 220, 74, 24, 2401, true);
        Expect(50, 225, 75, 25, 353, false);
        Expect(60, 277, 83, 25, 464, false);
    }

    [Fact]
    public void ThePriceStepsThroughTheListThenRepeatsTheLast()
    {
        PlayerPrefs.SetInt("Coins", 10000);
        Load();
        var prices = new int[6];
        for (int i = 0; i < prices.Length; i++)
        {
            Press("GameScene", "UpgradeMode");
            prices[i] = game.m_coinsNeeded;
        }
        // Six upgrades pay 100 and then the first five prices, leaving 10000 - 6850 = 3150. The
        // last price, 2500, repeats and survives a reload.
        Assert.Equal(new[] { 250, 500, 1000, 2500, 2500, 2500 }, prices);
        Assert.Equal(10000 - 100 - 250 - 500 - 1000 - 2500 - 2500, game.m_coins);
        Load();
        Assert.Equal(2500, game.m_coinsNeeded);
    }

    [Fact]
    public void UpdateStatsColoursAndHidesEachModifier()
    {
        // A higher shake or a lower drain shows green, and a higher volume or a lower time shows
        // red. In the first case the coin icon stays hidden, while a coin modifier of 0.5 shows it
        // in red. Default stats hide every icon.
        game.UpdateStats(new ShakeStats { shakeModifier = 1.5f, volumeModifier = 1.5f, drainModifier = 0.5f, timeModifier = 0.5f });
        Assert.Equal(("x1.5", Color.green), (game.m_shakeValueText.text, game.m_shakeValueText.color));
        Assert.Equal(("x1.5", Color.red), (game.m_shakeVolumeText.text, game.m_shakeVolumeText.color));
        Assert.Equal(("x0.5", Color.green), (game.m_shakeDrainText.text, game.m_shakeDrainText.color));
        Assert.Equal(("x0.5", Color.red), (game.m_timeModText.text, game.m_timeModText.color));
        Assert.False(game.m_coinModIcon.activeSelf);

        game.UpdateStats(new ShakeStats { shakeModifier = 0.5f, volumeModifier = 0.5f, drainModifier = 1.5f, timeModifier = 1.5f, coinsModifier = 0.5f });
        Assert.Equal(Color.red, game.m_shakeValueText.color);
        Assert.Equal(Color.green, game.m_shakeVolumeText.color);
        Assert.Equal(Color.red, game.m_shakeDrainText.color);
        Assert.Equal(Color.green, game.m_timeModText.color);
        Assert.Equal(("x0.5", Color.red), (game.m_coinModText.text, game.m_coinModText.color));
        Assert.True(game.m_coinModIcon.activeSelf);

        game.UpdateStats(new ShakeStats());
        foreach (GameObject icon in new[] { game.m_shakeValueIcon, game.m_shakeVolumeIcon, game.m_shakeDrainIcon, game.m_timeModIcon, game.m_coinModIcon })
            Assert.False(icon.activeSelf);
    }

    [Fact]
    public void DieSavesAHighScoreOnlyWhenItIsBeaten()
    {
        // A score below the stored 100 shows the final score only: the high score is not saved or
        // posted.
        PlayerPrefs.SetInt("HighScoreQuick", 100);
        PlayerPrefs.SetInt("Saved Mode", 0);
        Load();
        StartRound();
        host.Shake(10);
        WaitUntil(() => game.m_replayButton.activeSelf);
        Assert.True(game.m_currentScore > 0);
        Assert.True(game.m_finalScorelabel.activeSelf);
        Assert.False(game.m_newHighScoreLabel.activeSelf);
        Assert.Equal(100, PlayerPrefs.GetInt("HighScoreQuick"));
        Assert.DoesNotContain("PostScore", Log);
    }

    [Fact]
    public void TheTimerWarningStartsAtTenSecondsAndStopsAtTimesUp()
    {
        var audio = ZSingleton<ZAudioMgr>.Instance;
        StartRound();
        // The warning sound starts when the timer reads 10, not 11, keeps playing, and stops when
        // time is up.
        WaitUntil(() => game.m_Timetext.text == "11");
        Assert.False(audio.IsAudioPlaying(game.m_audioTimer));
        WaitUntil(() => game.m_Timetext.text == "10");
        Assert.True(audio.IsAudioPlaying(game.m_audioTimer));
        host.Wait(5);
        Assert.True(audio.IsAudioPlaying(game.m_audioTimer));
        WaitUntil(() => game.m_timesUp.activeSelf);
        Assert.False(audio.IsAudioPlaying(game.m_audioTimer));
    }
}
