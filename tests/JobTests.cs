/*
 * Drives the game scene through each job a player meets and checks the outcome on screen, in
 * PlayerPrefs and in the text log. Tests press named buttons with Press, move simulated time on
 * with host.Wait, host.Shake and host.Swipe, and read state through the game and can fields.
 * PlayerPrefs are written before Load so that the scene starts from a chosen save, and host.Quit
 * before Load checks what a quit keeps. Calls to ads, analytics, platform and share services are
 * checked as text in Log, and Count gives how often a fragment appears.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job of the game, driven as the host drives the scene.</summary>
public class JobTests : SceneTest
{
    [Fact]
    public void StartTheGame()
    {
        // On an empty save, start-up has already written Hit as 0 and the legacy keys birdbought0
        // (owned) and birdbought31, and only the first shop object is unlocked.
        Assert.Equal(0, PlayerPrefs.GetInt("Hit", -1));
        Assert.Equal(1, PlayerPrefs.GetInt("birdbought0"));
        Assert.True(PlayerPrefs.HasKey("birdbought31"));
        Assert.Equal(50, game.m_levels.Count);
        Assert.Equal(4, game.m_shopObjects.Count);
        Assert.False(game.m_shopObjects[0].lockObject.activeSelf);
        Assert.True(game.m_shopObjects[1].lockObject.activeSelf);
        Assert.Equal("VANILLA", game.m_gameModeText.text);
        foreach (string manager in new[] { "ZAudioMgr", "ZAdsMgr", "ZIAPMgr", "ZPlatformCenterMgr", "ZNotificationMgr" })
            Assert.True(Find(manager).activeInHierarchy);

        // Saved Mode 2 loads as ENDURANCE, and one item already bought moves the price from 100 to
        // the next step of 250. The analytics line carries mode 2, a 0, and the stored attempt
        // count 7.
        PlayerPrefs.SetInt("Coins", 150);
        PlayerPrefs.SetInt("Items Purchased", 1);
        PlayerPrefs.SetInt("Saved Mode", 2);
        PlayerPrefs.SetInt("RED_CAN Locked", 0);
        PlayerPrefs.SetString("Equipped Skin", "RED_CAN");
        PlayerPrefs.SetInt("attempts", 7);
        Load();
        Assert.Equal(150, game.m_coins);
        Assert.Equal(250, game.m_coinsNeeded);
        Assert.Equal("ENDURANCE", game.m_gameModeText.text);
        Assert.Equal("RED_CAN", can.GetComponent<Image>().sprite.name);
        Assert.False(game.m_shopObjects[1].lockObject.activeSelf);
        Assert.Contains("ZAnalytics.SendLevelStart mode2 0 7", Log);

        // 150 coins plus 40 gives 190. The next mode after ENDURANCE is ALL NIGHT LONG, and both
        // values survive the quit and the reload.
        game.AddCoinsPerCan(40);
        Press("GameScene", "NextGameMode");
        host.Quit();
        Load();
        Assert.Equal(190, game.m_coins);
        Assert.Equal("ALL NIGHT LONG", game.m_gameModeText.text);

        // A saved mode of 9 lies past the last mode, LEVEL 1 at 8, and loads as VANILLA.
        PlayerPrefs.SetInt("Saved Mode", 9);
        Load();
        Assert.Equal("VANILLA", game.m_gameModeText.text);
    }

    [Fact]
    public void IntroAndTutorial()
    {
        Assert.True(game.m_tutorialScreen.activeSelf);
        Assert.True(game.m_blackScreen.activeSelf);
        Assert.Contains("ZAdsMgr.ShowBanner BOTTOM_BANNER", Log);
        Assert.Contains("ZPlatformCenterMgr.Login", Log);

        // The hand moves down over the first part of its cycle with the down sprite. At 0.7 s it
        // sits at (3, 8) with the up sprite, and by 1.5 s it is low again with the down sprite.
        var hand = Get<TutorialHandAnimator>();
        host.Wait(0.3f);
        Assert.InRange(hand.transform.position.y, 1, 7);
        Assert.Same(hand.m_spriteDown, hand.GetComponent<SpriteRenderer>().sprite);
        host.Wait(0.4f);
        Assert.Equal(new Vector3(3, 8, 0), hand.transform.position);
        Assert.Same(hand.m_spriteUp, hand.GetComponent<SpriteRenderer>().sprite);
        host.Wait(0.8f);
        Assert.InRange(hand.transform.position.y, 0, 3);
        Assert.Same(hand.m_spriteDown, hand.GetComponent<SpriteRenderer>().sprite);

        Press("GameScene", "HideTutorial");
        Assert.False(game.m_tutorialScreen.activeSelf);
        Assert.False(game.m_blackScreen.activeSelf);
        // With Removeads set, a reload shows no second banner and no tutorial, but the platform
        // login runs again, once for each load.
        PlayerPrefs.SetInt("Removeads", 1);
        Load();
        Assert.False(game.m_tutorialScreen.activeSelf);
        Assert.Equal(1, Count("ShowBanner"));
        Assert.Equal(2, Count("ZPlatformCenterMgr.Login"));
    }

    [Fact]
    public void ChooseAGameMode()
    {
        // Choosing ENDURANCE shows its stored high score of 12 and paints the text and the camera
        // in that mode's bgColor. The time text reads "?+", and the can needs 50 shakes to fill.
        PlayerPrefs.SetInt("HighScoreEndurance", 12);
        Press("GameScene", "NextGameMode");
        Assert.Equal("ENDURANCE", game.m_gameModeText.text);
        Assert.Equal(game.m_modes[2].bgColor, game.m_gameModeText.color);
        Assert.Equal(game.m_modes[2].bgColor, Camera.main.backgroundColor);
        Assert.Equal("12", game.m_textScore.text);
        Assert.Equal("+7", game.m_coinsPerCanText.text);
        Assert.Equal("?+", game.m_Timetext.text);
        Assert.Equal(50, can.maxShake);

        // Going back from ENDURANCE runs VANILLA (1), QUICK (0), then wraps to LEVEL 1 (8). Going
        // forward from LEVEL 1 wraps to QUICK.
        foreach (string name in new[] { "VANILLA", "QUICK", "LEVEL 1" })
        {
            Press("GameScene", "PrevGameMode");
            Assert.Equal(name, game.m_gameModeText.text);
        }
        Press("GameScene", "NextGameMode");
        Assert.Equal("QUICK", game.m_gameModeText.text);

        // With 100 coins, enough for the first item, changing mode shows the Item Available notice
        // at once and opens the shop only about two seconds later.
        game.AddCoinsPerCan(100);
        Press("GameScene", "NextGameMode");
        Assert.True(game.m_itemAvailableText.activeSelf);
        Assert.False(game.m_shopUI.activeSelf);
        host.Wait(2.1f);
        Assert.True(game.m_shopUI.activeSelf);
    }

    [Fact]
    public void PlayATimedRound()
    {
        Press("GameScene", "StartGame");
        var seen = new List<string>();
        // Each countdown text is recorded once, in order, while the timer object is shown, so a
        // stage that lasts several frames counts once.
        for (int frame = 0; frame < 120; frame++)
        {
            host.Wait(Host.Frame);
            string text = game.m_countdownTimer.text;
            if (game.m_countdownTimer.gameObject.activeSelf && (seen.Count == 0 || seen[seen.Count - 1] != text))
                seen.Add(text);
        }
        Assert.Equal(new[] { "Okay!", "READY?", "SET...", "SHAKE!!" }, seen);
        Assert.False(can.locked);

        // Vanilla pays 3 coins per filled can, so coins are exactly three times the score. For
        // example, a score of 4 gives 12 coins.
        host.Shake(60);
        int score = game.m_currentScore;
        Assert.InRange(score, 2, 10);
        Assert.Equal(3 * score, game.m_coins);

        // When time is up the replay button waits about three seconds. The first score in a fresh
        // save beats the empty high score, so it is saved and posted to the vanilla leaderboard.
        WaitUntil(() => game.m_timesUp.activeSelf);
        Assert.Equal("0", game.m_Timetext.text);
        Assert.False(game.m_replayButton.activeSelf);
        host.Wait(3.1f);
        Assert.True(game.m_replayButton.activeSelf);
        Assert.True(game.m_newHighScoreLabel.activeSelf);
        Assert.Equal(score, PlayerPrefs.GetInt("HighScoreVanilla"));
        Assert.Contains("ZPlatformCenterMgr.PostScore " + score + " leaderboard_vanilla", Log);
    }

    [Fact]
    public void SwipeToShake()
    {
        StartRound();
        host.Swipe(40);
        Assert.True(game.m_currentScore >= 1);
    }

    // An overfull can counts as full at once, whatever the shaking.
    void FillCan()
    {
        // currShake above maxShake takes effect on the next frame, so the can scores without any
        // shake input.
        can.currShake = can.maxShake + 1;
        host.Wait(Host.Frame);
    }

    [Fact]
    public void TimeBonusAndTimeReset()
    {
        // In ENDURANCE the time text shows "?". Each full can adds between 0.04 and 0.05 to the
        // time bar, and 12 more fills push it to its cap of 1.
        Press("GameScene", "NextGameMode");
        StartRound();
        Assert.Equal("?", game.m_Timetext.text);
        float before = game.m_Timebar.localScale.x;
        FillCan();
        Assert.InRange(game.m_Timebar.localScale.x - before, 0.04f, 0.05f);
        for (int i = 0; i < 12; i++)
            FillCan();
        Assert.InRange(game.m_Timebar.localScale.x, 0.99f, 1);

        // In mode 5 the bar has drained to between 0.7 and 0.85 after 5 s, and a single full can
        // resets it to full instead of adding a step.
        game.SetGameMode(5);
        StartRound();
        host.Wait(5);
        Assert.InRange(game.m_Timebar.localScale.x, 0.7f, 0.85f);
        FillCan();
        Assert.InRange(game.m_Timebar.localScale.x, 0.99f, 1);
    }

    [Fact]
    public void ConsistentShaking()
    {
        // Mode 6 uses a danger band up to 0.15 s and a safe band up to 0.5 s. Forty quick host
        // shakes fall in the danger band, so the multiplier is -1 and nothing scores.
        game.SetGameMode(6);
        Assert.Equal(0.15f, can.dangerZone.localScale.x);
        Assert.Equal(0.5f, can.safeZone.localScale.x);
        Assert.Equal(Color.red, can.dangerZone.GetComponent<Image>().color);
        StartRound();
        Assert.True(game.m_shakeBar.activeSelf);
        host.Shake(40);
        Assert.Equal(-1, can.shakeMultiplier);
        Assert.Equal(0, game.m_currentScore);

        // Mode 7 reverses the bands, with danger at 0.125 and the colours swapped, so the same
        // quick shaking now counts with multiplier 1 and scores.
        game.SetGameMode(7);
        Assert.Equal(0.125f, can.dangerZone.localScale.x);
        Assert.Equal(Color.green, can.dangerZone.GetComponent<Image>().color);
        Assert.Equal(Color.red, can.safeZone.GetComponent<Image>().color);
        StartRound();
        host.Shake(60);
        Assert.Equal(1, can.shakeMultiplier);
        Assert.True(game.m_currentScore >= 1);

        // The test passes only if UpdateShakeBar runs without throwing when both zone transforms
        // are null.
        can.dangerZone = can.safeZone = null;
        can.UpdateShakeBar();
    }

    [Fact]
    public void AllNightLong()
    {
        // ALL NIGHT LONG starts with no countdown and no timer, and the can is unlocked at once.
        // Shaking in small bursts stops at the first full can, which needs 350 shakes and pays 7.
        game.SetGameMode(3);
        Press("GameScene", "StartGame");
        Assert.False(game.m_countdownTimer.gameObject.activeSelf);
        Assert.False(game.m_TimerObject.gameObject.activeSelf);
        Assert.False(can.locked);
        for (int i = 0; i < 20 && game.m_currentScore == 0; i++)
            host.Shake(10);
        Assert.Equal(350, can.maxShake);
        Assert.Equal("+7", game.m_coinsPerCanText.text);
        Assert.Equal(1, PlayerPrefs.GetInt("HighScoreAll Night Long"));

        // The fill belongs to this mode: switching to mode 1 empties the can and switching back
        // restores it. A quit stores it under "All Night Long Worth", and a reload restores it to
        // within 0.1.
        host.Shake(10);
        float fill = can.currShake;
        Assert.True(fill > 0);
        game.SetGameMode(1);
        Assert.Equal(0, can.currShake);
        game.SetGameMode(3);
        Assert.Equal(fill, can.currShake);
        host.Shake(4);
        host.Quit();
        fill = can.currShake;
        Assert.Equal(fill, PlayerPrefs.GetFloat("All Night Long Worth"));
        Load();
        Assert.Equal(fill, can.currShake, 0.1f);
    }

    [Fact]
    public void LevelMode()
    {
        // In level mode the score text counts down what is left of the quota: 5 for LEVEL 1 and 0
        // once won. The saved Current Level of 1 then loads as LEVEL 2 with a quota of 9.
        game.SetGameMode(8);
        Assert.Equal("LEVEL 1", game.m_gameModeText.text);
        Assert.Equal("5", game.m_textScore.text);
        StartRound();
        for (int i = 0; i < 50 && !game.m_levelWon.activeSelf; i++)
            host.Shake(2);
        Assert.Equal("0", game.m_textScore.text);
        host.Wait(3.1f);
        Assert.True(game.m_nextLevelButton.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Current Level"));
        game.SetGameMode(8);
        Assert.Equal("LEVEL 2", game.m_gameModeText.text);
        Assert.Equal("9", game.m_textScore.text);
    }

    [Fact]
    public void Combo()
    {
        StartRound();
        // Combo is switched on through a button that passes "true". After 120 shakes the
        // multiplier reaches x5 in yellow. Coins still grow by 3 per can, so coins / 3 counts the
        // cans, and a score more than 8 above that shows that the combo raises score, not coins.
        Press("Shakeable", "UseCombo", "true");
        host.Shake(120);
        Assert.Equal(5, can.comboMult);
        Assert.Equal("x5", can.comboText.text);
        Assert.Equal(Color.yellow, can.comboText.color);
        Assert.True(game.m_currentScore > game.m_coins / 3 + 8);
        // Half a second without shaking drops the combo back to x1.
        host.Wait(0.5f);
        Assert.Equal(1, can.comboMult);
        Assert.Equal("x1", can.comboText.text);
    }

    [Fact]
    public void ResetARound()
    {
        // The timer sound is already playing 20 s into mode 6's 30 s round. ResetScreen stops it,
        // brings back the ready state and keeps the mode, and the time text shows the full 30
        // again.
        game.SetGameMode(6);
        StartRound();
        host.Wait(20);
        var audio = ZSingleton<ZAudioMgr>.Instance;
        Assert.True(audio.IsAudioPlaying(game.m_audioTimer));
        Press("GameScene", "ResetScreen");
        Assert.False(audio.IsAudioPlaying(game.m_audioTimer));
        Assert.False(game.m_shakeBar.activeSelf);
        Assert.False(game.m_resetButton.activeSelf);
        Assert.True(game.m_readyButton.activeSelf);
        Assert.Equal("ON THE EDGE", game.m_gameModeText.text);
        host.Wait(2);
        Assert.Equal("30", game.m_Timetext.text);
    }

    [Fact]
    public void CoinsBarAndShopButton()
    {
        // The first item costs 100. At 120 coins the text shows 120/100 but the bar stops at scale
        // 1, and the three glow animations start.
        Assert.Equal("0/100", game.m_coinsText.text);
        game.AddCoinsPerCan(120);
        host.Wait(Host.Frame);
        Assert.Equal("120/100", game.m_coinsText.text);
        Assert.Equal(1, game.m_coinBar.localScale.x);
        Assert.Equal("Item Available", game.m_shopButton.GetComponent<Animator>().state);
        Assert.Equal("Money Bar Glow", game.m_coinBar.GetComponent<Animator>().state);
        Assert.Equal("Coin Amount Glow", game.m_coinsText.GetComponent<Animator>().state);

        // Unlocking RED_CAN takes 100 of the 120 coins and moves the price to 250, which gives
        // 20/250. The animations return to idle.
        Press("ShopObject:RED_CAN", "Unlock");
        host.Wait(Host.Frame);
        Assert.Equal("20/250", game.m_coinsText.text);
        Assert.Equal("Shop Button Normal", game.m_shopButton.GetComponent<Animator>().state);
        Assert.Equal("Money Bar Idle", game.m_coinBar.GetComponent<Animator>().state);
        Assert.Equal("Coin Amount Idle", game.m_coinsText.GetComponent<Animator>().state);
    }

    [Fact]
    public void BuyASkin()
    {
        // From 300 coins the unlock pays 100, saves the skin as unlocked and equipped, and starts
        // the vending animation. The lock stays on the entry until the Unlocker press that
        // follows.
        PlayerPrefs.SetInt("Coins", 300);
        Load();
        ShopObject entry = game.m_shopObjects[1];
        Press("ShopObject:RED_CAN", "Unlock");
        Assert.Equal(200, game.m_coins);
        Assert.Equal(250, game.m_coinsNeeded);
        Assert.Equal(0, PlayerPrefs.GetInt("RED_CAN Locked", 1));
        Assert.Equal("RED_CAN", PlayerPrefs.GetString("Equipped Skin"));
        Assert.Equal("Purchase Can", game.m_vendingMachineUI.GetComponent<Animator>().state);
        Assert.True(entry.lockObject.activeSelf);

        Press("Unlocker", "Unlock");
        Assert.False(entry.lockObject.activeSelf);
        Assert.Equal(new Color(0.25f, 1, 0.75f), entry.shopObjBackground.color);
        Assert.Equal("250", entry.price.text);
        Assert.True(game.m_objectParticleUnlock.GetComponent<ParticleSystem>().isPlaying);
        Assert.True(ZSingleton<ZAudioMgr>.Instance.IsAudioPlaying(game.m_audioScore));

        // BLUE_CAN costs 250 but only 200 coins remain, so the lock stays, no coins are taken and
        // no key is written.
        Press("ShopLock:BLUE_CAN", "Unlock");
        Assert.True(Get<ShopLock>("lock BLUE_CAN").gameObject.activeSelf);
        Assert.Equal(200, game.m_coins);
        Assert.False(PlayerPrefs.HasKey("BLUE_CAN Locked"));
    }

    [Fact]
    public void EquipASkin()
    {
        // Equipping BLUE_CAN doubles coins per can from 3 to 6, shows x2 in green, sets a shake
        // modifier of 0.75 and closes the shop.
        Press("GameScene", "ShowShop");
        Press("SkinButton:BLUE_CAN", "ChangeSkin");
        Assert.Equal("BLUE_CAN", can.GetComponent<Image>().sprite.name);
        Assert.Equal("BLUE_CAN", PlayerPrefs.GetString("Equipped Skin"));
        Assert.Equal("x2", game.m_coinModText.text);
        Assert.Equal(Color.green, game.m_coinModText.color);
        Assert.Equal("+6", game.m_coinsPerCanText.text);
        Assert.Equal(0.75f, can.statsFromSkin.shakeModifier);
        Assert.False(game.m_shopUI.activeSelf);

        Press("ShopObject:GOLD_BOTTLE", "ChangeSkin");
        Assert.Equal("45", game.m_Timetext.text);
        Assert.False(game.m_scoreParticles.activeSelf);
        // ChangeSkin by index and ChangeSkinTest only change the sprite: the saved skin stays
        // GOLD_BOTTLE.
        game.ChangeSkin(1);
        Assert.Equal("RED_CAN", can.GetComponent<Image>().sprite.name);
        game.ChangeSkinTest();
        Assert.Equal("DEFAULT_CAN", can.GetComponent<Image>().sprite.name);
        Assert.Equal("GOLD_BOTTLE", PlayerPrefs.GetString("Equipped Skin"));
    }

    [Fact]
    public void OpenAndCloseTheShop()
    {
        // Closing the shop during a round returns to the ready state with the can locked.
        StartRound();
        Press("GameScene", "ShowShop");
        Assert.True(game.m_shopUI.activeSelf);
        Press("GameScene", "CloseShop");
        Assert.False(game.m_shopUI.activeSelf);
        Assert.True(game.m_readyButton.activeSelf);
        Assert.True(can.locked);
    }

    [Fact]
    public void UpgradeTheCoinMultiplier()
    {
        // With no coins the upgrade does nothing and writes no multiplier key. With 150 it pays
        // 100, which leaves 50, stores multiplier 2, shows the next price of 250, and turns 3
        // coins per can into 6, also after a reload.
        Press("GameScene", "UpgradeMode");
        Assert.Equal(1, game.m_coinMultiplier);
        Assert.False(PlayerPrefs.HasKey("Coin Multiplier"));

        PlayerPrefs.SetInt("Coins", 150);
        Load();
        Press("GameScene", "UpgradeMode");
        Assert.Equal(50, game.m_coins);
        Assert.Equal(2, PlayerPrefs.GetInt("Coin Multiplier"));
        Assert.Equal("250", game.m_upgradePrice.text);
        Assert.Equal("+6", game.m_coinsPerCanText.text);
        Load();
        Assert.Equal("+6", game.m_coinsPerCanText.text);

        // UnlockAll marks every skin in m_shakeSkins unlocked and records 5 items purchased.
        Press("GameScene", "UnlockAll");
        foreach (ShakeSkin skin in game.m_shakeSkins)
            Assert.Equal(0, PlayerPrefs.GetInt(skin.id + " Locked", 1));
        Assert.Equal(5, PlayerPrefs.GetInt("Items Purchased"));
    }

    [Fact]
    public void SocialAndPlatformButtons()
    {
        Press("GameScene", "OpenLeaderboard");
        Assert.Contains("ZPlatformCenterMgr.ShowLeaderboardUI leaderboard_vanilla", Log);
        Press("GameScene", "OpenAchievements");
        Assert.Contains("ZPlatformCenterMgr.OpenAchievements", Log);
        foreach (string button in new[] { "FollowUs", "LikeUs", "RateUs", "MoreGames" })
            Press("GameScene", button);
        foreach (string url in new[] { ZGameMgr.instance.FOLLOWUS_URL_ANDROID, ZGameMgr.instance.LIKEUS_URL_ANDROID, ZGameMgr.instance.RATEUS_URL_ANDROID, ZGameMgr.instance.MOREGAMES_URL_ANDROID })
            Assert.Contains("Application.OpenURL " + url, Log);

        // The first share asks for storage permission before sharing, and the second shares
        // without asking again.
        Press("GameScene", "SharePhoto");
        Assert.True(Log.IndexOf("Permission asked: WRITE_EXTERNAL_STORAGE") < Log.IndexOf("ZFollowUsMgr.Share"));
        Press("GameScene", "SharePhoto");
        Assert.Equal(1, Count("Permission asked"));
        Assert.Equal(2, Count("ZFollowUsMgr.Share"));

        // The screenshot file exists after one frame, but the share activity starts only about a
        // second later, carrying the given text, and starts once.
        Press("GameScene", "ShareScreenshotWithText", "Look at my cans");
        host.Wait(Host.Frame);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, game.ScreenshotName)));
        Assert.DoesNotContain("startActivity", Log);
        host.Wait(1);
        Assert.Contains("EXTRA_TEXT, Look at my cans)", Log);
        Assert.Equal(1, Count("startActivity"));
    }

    [Fact]
    public void AdsAndPurchases()
    {
        // Setting the result to Skipped makes the next rewarded video start a new level only
        // between 0.9 s and 1.1 s later.
        Press("GameScene", "ShowRewardedVideo");
        Assert.Contains("ZAnalytics.SendSkipComplete", Log);
        Advertisement.result = ShowResult.Skipped;
        int setups = Count("SendLevelStart");
        Press("GameScene", "ShowRewardedVideo");
        host.Wait(0.9f);
        Assert.Equal(setups, Count("SendLevelStart"));
        host.Wait(0.2f);
        Assert.Equal(setups + 1, Count("SendLevelStart"));

        // Answering yes to the ad popup shows the third rewarded video. Answering no to the
        // rewarded popup still starts a new level about a second later.
        Press("GameScene", "ShowAdPopup", "Free coins", "Watch a video?");
        Assert.True(host.Answer(true));
        Assert.Equal(3, Count("Advertisement.Show rewardedVideo"));
        Press("GameScene", "ShowRewardedAdPopup", "Continue?", "Watch an ad");
        Assert.True(host.Answer(false));
        host.Wait(1.1f);
        Assert.Equal(setups + 2, Count("SendLevelStart"));

        // An unpaid coin purchase and the remove-ads press leave Removeads at 0 and the coins at
        // 0.
        Press("GameScene", "RemoveAds");
        Press("GameScene", "BuyCoins", "1000");
        Assert.Contains("ZIAPMgr.PurchaseCoins COIN_1000: not paid", Log);
        Assert.Equal(0, PlayerPrefs.GetInt("Removeads"));
        Assert.Equal(0, game.m_coins);

        // The first ended round shows no interstitial. After 100 s of waiting, the next ended
        // round shows one.
        game.SetGameMode(0);
        StartRound();
        WaitUntil(() => game.m_replayButton.activeSelf);
        Assert.DoesNotContain("ShowInsterstitial", Log);
        host.Wait(100);
        Press("GameScene", "ResetScreen");
        StartRound();
        WaitUntil(() => game.m_replayButton.activeSelf);
        Assert.Contains("ZAdsMgr.ShowInsterstitial", Log);
    }

    [Fact]
    public void LegacyShopAndMenu()
    {
        // ShowIAP moves the shop by animation, hence the 1.1 s waits. At start it ends at y 0;
        // after a round it ends at -900 and then at 13 on a second press.
        Transform shop = game.m_objectShop.transform;
        Press("GameScene", "ShowIAP");
        host.Wait(1.1f);
        Assert.Equal(0, shop.localPosition.y);
        game.SetGameMode(0);
        StartRound();
        WaitUntil(() => game.m_replayButton.activeSelf);
        Press("GameScene", "ShowIAP");
        host.Wait(1.1f);
        Assert.Equal(-900, shop.localPosition.y);
        Press("GameScene", "ShowIAP");
        host.Wait(1.1f);
        Assert.Equal(13, shop.localPosition.y);

        // Bird 1 cannot be bought with 0 Hit. Key A adds 10000 Hit, then bird 1 costs 100 and ball
        // 2 costs 250, which leaves 9650.
        Press("GameScene", "BuyBird", "1");
        Assert.Equal(0, PlayerPrefs.GetInt("birdbought1"));
        host.Key(KeyCode.A);
        Assert.Equal(10000, PlayerPrefs.GetInt("Hit"));
        Press("GameScene", "BuyBird", "1");
        Assert.Equal(1, PlayerPrefs.GetInt("birdbought1"));
        Assert.Equal(9900, PlayerPrefs.GetInt("Hit"));
        Press("GameScene", "BuyBall", "2");
        Assert.Equal(1, PlayerPrefs.GetInt("ballbought2"));
        Assert.Equal(9650, PlayerPrefs.GetInt("Hit"));
        Press("GameScene", "UseBird", "1");
        Assert.False(game.m_objectShop.activeSelf);

        // While paused, key A adds nothing; after Resume it adds 10000 again.
        ZGameMgr.instance.isPause = true;
        host.Key(KeyCode.A);
        Assert.Equal(9650, PlayerPrefs.GetInt("Hit"));
        Press("GameScene", "Resume");
        host.Key(KeyCode.A);
        Assert.Equal(19650, PlayerPrefs.GetInt("Hit"));

        // ChangeMode steps the mode from 0 through 8 and wraps back to 0, saving each value under
        // Mode.
        for (int mode = 1; mode <= 9; mode++)
        {
            Press("GameScene", "ChangeMode");
            Assert.Equal(mode % 9, game.GetMode());
            Assert.Equal(mode % 9, PlayerPrefs.GetInt("Mode"));
        }
    }

    [Fact]
    public void RockingDecoration()
    {
        // The decoration swings to about +30 degrees at 1 s, to -30 at 2 s and back to +30 at 3 s.
        Transform decoration = Get<Rotator>().transform;
        host.Wait(1.05f);
        Assert.InRange(decoration.localEulerAngles.z, 29, 30);
        host.Wait(1);
        Assert.InRange(decoration.localEulerAngles.z, -30, -29);
        host.Wait(1);
        Assert.InRange(decoration.localEulerAngles.z, 29, 30);
    }
}
