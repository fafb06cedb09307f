/*
 * Drives the example's menus through their GUI click commands and checks timelines, labels, saved
 * data and log lines. The tests cover pause and resume, the session end with score, record and
 * saving, sending the score by mail link and by web form, options, the character selector, and
 * loading saved data. A session end comes either from setting the run's meters, coins and runes
 * and calling onSessionEnd directly, or from letting the run go on until the Score label shows. A
 * timeline counts as played once its clone exists in the scene or in the pool, and each test ends
 * by requiring that no engine error was reported.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static GUIControllers gui { get { return GameController.Instance.guiControllers; } }

	/// <summary>The session end as the scene's PreDeathTimeline starts it, with the run's values set.</summary>
	static void sessionEnd(int meters, int coins, int runes)
	{
		// The values are set before onSessionEnd so that the score and saved data are computed
		// from them; the 60 frames then let the end screen appear.
		Game.player.meters = meters;
		Game.player.coins = coins;
		Game.player.runes = runes;
		ApplicationController.Instance.onSessionEnd();
		Game.run("frames 60");
	}

	static void toSessionEnd()
	{
		// Runs up to 50 steps of 100 frames until the Score label shows, then 60 more frames.
		for (int i = 0; i < 50 && !Game.visible("Score"); i++) Game.run("frames 100");
		Game.run("frames 60");
	}

	static void selector(params string[] methods)
	{
		foreach (string method in methods) Game.run("click CharSelectorGUI " + method);
	}

	/// <summary>True once a timeline has been played: its clone runs, or is back in the pool.</summary>
	static bool played(string timeline)
	{
		// Played timelines carry the engine's (Clone) suffix, and a finished clone is looked for
		// among the pool's children.
		string clone = timeline + "(Clone)";
		return PoolController.Instance.transform.Find(clone) != null || Host.all<Timeline>().Exists(t => t.name == clone);
	}

	[Fact]
	public void pauseFreezesTheRunAndLeadsBackToItOrToTheMainMenu()
	{
		Game.play("isTutoCompleted=1");
		// While paused for 60 more frames, the runner's z must not change.
		Game.run("click IngameGUI onPressPause", "frames 30");
		float z = Game.runner.transform.position.z;
		Game.run("frames 60");
		Assert.Equal(z, Game.runner.transform.position.z);
		Assert.True(played("PauseTimeline"));
		Assert.True(Game.visible("PauseMeters"));
		Assert.Equal(Game.player.meters.ToString(), Game.label("PauseMeters").text);
		Assert.Equal(Game.player.coins.ToString(), Game.label("PauseCoins").text);

		ActionToggleAudioTexture sound = gui.pauseGUIController.audioToggle;
		// The first pass mutes, giving volume 0, mute saved as 1 and the toggle showing tex2; the
		// second pass reverses all three. Each toggle is applied when perform runs.
		foreach (bool mute in new[] { true, false })
		{
			Game.run("click PauseGUI onToggleSound", "click PauseGUI perform");
			Assert.Equal(mute ? 0f : 1f, AudioListener.volume);
			Assert.Equal(mute ? "1" : "0", Game.saved("mute"));
			Assert.Same(mute ? sound.tex2 : sound.tex1, sound.target.mainTexture);
		}

		Game.run("click PauseGUI onResume", "frames 30");
		Assert.True(played("ResumeTimeline"));
		// Resuming moves the runner more than 5 units in 30 frames.
		Assert.True(Game.runner.transform.position.z > z + 5);

		Game.run("click IngameGUI onPressPause", "frames 10", "click PauseGUI onRestart", "frames 1");
		Assert.True(played("RestartTimeline"));
		// Restart resets meters to 0 after a single frame.
		Assert.Equal(0, Game.player.meters);

		Game.run("frames 150", "click IngameGUI onPressPause", "frames 10", "click PauseGUI onGoToMainMenu");
		// The ray's RayUp animation starts on the same call, before any frame runs.
		Assert.True(gui.mainMenuGUIController.ray.animation.IsPlaying("RayUp"));
		Game.run("frames 30");
		Assert.True(played("PauseToMainMenuTimeline"));
		Assert.True(Game.visible("PlayButton"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void theSessionEndScoresSavesAndShowsTheRunThenPlaysAgainOrGoesToTheMainMenu()
	{
		Game.play("isTutoCompleted=1\ncoinsEarned=1000");
		toSessionEnd();
		PlayerController p = Game.player;
		// The score is meters plus coins times one more than the runes. With no saved maxScore the
		// run is a record and is saved as maxScore, and the run's coins are added to the saved
		// 1000.
		Assert.Equal(p.meters + p.coins * (p.runes + 1), p.score);
		Assert.True(played("DeathTimeline"));
		Assert.True(gui.sessionEndGUIController.highScoreCongrats.active);
		Assert.Equal(p.score.ToString(), Game.saved("maxScore"));
		Assert.Equal((1000 + p.coins).ToString(), Game.saved("coinsEarned"));
		// Each value is formatted with getNumberSeparation and compared with the label in the same
		// position.
		int[] values = { p.score, p.score, p.coins, p.meters, p.runes, 1000 + p.coins };
		string[] labels = { "Score", "BestScore", "Coins", "Meters", "Runes", "TotalCoins" };
		Assert.Equal(Array.ConvertAll(values, api.getNumberSeparation), Array.ConvertAll(labels, l => Game.label(l).text));
		// With at least 1000 coins saved, the buy button is shown.
		Assert.True(Game.visible("BuyCharacterButton"));

		Game.run("click SessionEndGUI onPlay", "frames 1");
		Assert.True(played("PlayAgainTimeline"));
		Assert.True(gui.mainMenuGUIController.ray.animation.IsPlaying("RayDown"));
		Assert.False(gui.sessionEndGUIController.highScoreCongrats.active);
		Assert.Equal(0, Game.player.meters);
		toSessionEnd();
		Game.run("click SessionEndGUI onGoToMainMenu", "frames 30");
		Assert.True(played("SessionEndToMainMenuTimeline"));
		Assert.True(Game.visible("PlayButton"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void theScoreIsSentByMailInTheLanguageAndByTheWebForm()
	{
		using (RankingServer server = new RankingServer())
		{
			// The ranking address comes from RANKING_URL, which is set to the local test server
			// only around Game.play.
			Environment.SetEnvironmentVariable("RANKING_URL", server.url);
			Game.play("isTutoCompleted=1");
			Environment.SetEnvironmentVariable("RANKING_URL", null);
			sessionEnd(300, 20, 1);
			SessionEndGUIController end = gui.sessionEndGUIController;
			// sessionEnd(300, 20, 1) scores 300 + 20 × 2 = 340. The subject is the Spanish subject
			// text plus the score and the name, escaped as ASCII for a URL.
			string subject = WWW.EscapeURL(end.emailSubjectES + "340 Ann", Encoding.ASCII);
			Game.run("click NameInput OnInput Ann");
			foreach (string language in new[] { "Spanish", "English" })
			{
				Localization.instance.currentLanguage = language;
				Game.run("click SessionEndGUI onSendScore");
				string to = language == "Spanish" ? end.emailRankingES : end.emailRankingEN;
				// Both languages use that same subject, and only the address changes with the
				// language. The body is the MD5 of the escaped subject, and the mailto link is the
				// last log line.
				Assert.Equal("OpenURL: mailto:" + to + "?subject=" + subject + "&body=" + HashUtil.Md5Sum(subject), Game.log[Game.log.Count - 1]);
			}

			Game.run("click WebNameInput OnInput Ann", "click WebPhoneInput OnInput 555 0100", "click WebMailInput OnInput mum@mail.example", "click SessionEndGUI OnSendScoreWeb");
			// Steps single frames with 10 ms sleeps, up to 500 times, until a WWW log line
			// appears, which gives the local server time to answer.
			for (int i = 0; i < 500 && !Game.log.Exists(l => l.StartsWith("WWW ")); i++)
			{
				Game.run("frames 1");
				System.Threading.Thread.Sleep(10);
			}
			Assert.Contains("WWW Ok!: OK", Game.log);
			// The server must receive exactly one form, with the four fields in this order,
			// compared after URL decoding.
			NameValueCollection form = Assert.Single(server.received);
			Assert.Equal("childName=Ann&childPoints=340&parentsPhone=555 0100&parentsEmail=mum@mail.example", System.Web.HttpUtility.UrlDecode(form.ToString()));
		}
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void optionsToggleSoundAndTutorialResetTheDataOpenTheLinksAndGoBack()
	{
		Game.start("isTutoCompleted=1\nvibration=0\nmaxScore=500\ncoinsEarned=2000\ncloeUnlocked=1\nfenzyUnlocked=0");
		// Game.start without play stays in the main menu; options are entered after 300 frames.
		Game.run("frames 300", "click ApplicationController onEnterOptions", "frames 30");
		OptionsGUIController options = gui.optionsGUIController;
		Assert.True(played("OptionsTimeline"));
		Assert.Equal("RESET DATA", Game.label("ResetData").text);

		// Sound is toggled through the PauseGUI handler even here, and the options sound texture
		// follows it. mute and isTutoCompleted are written once perform runs.
		Game.run("click PauseGUI onToggleSound", "click OptionsGUI toggleTuto", "click OptionsGUI perform");
		Assert.Equal("1", Game.saved("mute"));
		Assert.Equal("0", Game.saved("isTutoCompleted"));
		Assert.Same(options.soundOff, options.sound.mainTexture);
		Assert.Same(options.actionToggleTutoTexture.tex2, options.tuto.mainTexture);

		// After the tutorial is toggled back, reset writes 0 to the five listed keys but 1 to
		// vibration and fenzyUnlocked, turns the tutorial on for the next session and shows OK.
		Game.run("click OptionsGUI toggleTuto", "click OptionsGUI perform", "click OptionsGUI onResetData");
		Assert.Equal("OK", Game.label("ResetData").text);
		foreach (string key in new[] { "isTutoCompleted", "mute", "maxScore", "coinsEarned", "cloeUnlocked" })
			Assert.Equal("0", Game.saved(key));
		Assert.Equal("1 1", Game.saved("vibration") + " " + Game.saved("fenzyUnlocked"));
		Assert.False(GameController.Instance.tutoController.isTutoCompleted);
		Assert.True(GameController.Instance.tutoController.isTutoSession);
		Assert.Same(options.actionToggleTutoTexture.tex2, options.tuto.mainTexture);

		// Every public method whose name starts with open is clicked, found by reflection; exactly
		// two http links must be opened.
		foreach (MethodInfo link in typeof(OptionsGUIController).GetMethods())
			if (link.Name.StartsWith("open")) Game.run("click OptionsGUI " + link.Name);
		Assert.Equal(2, Game.log.FindAll(l => l.StartsWith("OpenURL: http")).Count);

		Game.run("click OptionsGUI onGoToMainMenu", "frames 30");
		Assert.True(played("OptionsToMainMenuTimeline"));
		Assert.True(Game.visible("PlayButton"));
		// Entering options again shows RESET DATA again.
		Game.run("click ApplicationController onEnterOptions", "frames 30");
		Assert.Equal("RESET DATA", Game.label("ResetData").text);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void theSelectorBrowsesBuysAndSelectsTheRunnersCharacter()
	{
		Game.play("isTutoCompleted=1\ncoinsEarned=1500");
		toSessionEnd();
		// Total coins saved after the run.
		int coins = 1500 + Game.player.coins;
		CharSelectorGUIController selectorGUI = gui.charSelectorGUIController;
		CharacterSelector chars = selectorGUI.characterSelector;
		Game.run("click SessionEndGUI onPressBuyCharacter", "frames 200");
		Assert.True(played("SessionEndToCharSelector"));
		// The selector opens on CLOE.
		Assert.Equal(CharacterSelector.Position.CLOE, chars.position);
		Assert.Equal(api.getNumberSeparation(coins), Game.label("EarnedCoins").text);

		selector("selectNextCharacter");
		// Moving next starts the stand idle on the third character animation. Two more nexts end
		// on FENZY, and four previous steps from there end on MARK.
		Assert.True(chars.charAnimations[2].animation.IsPlaying("select_idle_stand"));
		selector("selectNextCharacter", "selectNextCharacter");
		Assert.Equal(CharacterSelector.Position.FENZY, chars.position);
		selector("selectPrevCharacter", "selectPrevCharacter", "selectPrevCharacter", "selectPrevCharacter");
		Assert.Equal(CharacterSelector.Position.MARK, chars.position);

		// Selecting the next character, CLOE, buys it for 1000 coins and plays an explosion and a
		// timeline. Within 60 frames the label shows the new total.
		selector("selectNextCharacter", "onSelect");
		Assert.Equal("1", Game.saved("cloeUnlocked"));
		Assert.Equal((coins - 1000).ToString(), Game.saved("coinsEarned"));
		Assert.True(selectorGUI.senExplosion.particleSystem.isPlaying);
		Assert.True(played("OnBuyCharacterTimeline"));
		Game.run("frames 60");
		Assert.Equal(api.getNumberSeparation(coins - 1000), Game.label("EarnedCoins").text);

		// The character after it cannot be bought with what is left, so it stays locked and the
		// not-enough-money notice moves to y -300.
		selector("selectNextCharacter", "onSelect");
		Assert.Equal("0", Game.saved("kietUnlocked"));
		Assert.Equal(-300f, selectorGUI.notEnoughMoney.transform.localPosition.y);

		// Selecting the now unlocked CLOE starts a run with its mesh.
		selector("selectPrevCharacter", "onSelect");
		Game.run("frames 150");
		Assert.Same(Game.runner.cloeMesh, Game.runner.currentMesh);
		Assert.True(played("GameplayStartTimeline"));
		Assert.Equal(CharController.State.RUNNING, Game.runner.state);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void savedDataIsLoadedAtTheStartAndSavedOnAChange()
	{
		// Mute and vibration off are applied at the start, and the first locked character is FENZY
		// because the others are saved as unlocked.
		Game.start("mute=1\nvibration=0\nisTutoCompleted=1\nmaxScore=700\ncoinsEarned=2500\ncloeUnlocked=1\nkietUnlocked=1\nfenzyUnlocked=0");
		Game.run("frames 300");
		Assert.Equal(0f, AudioListener.volume);
		Assert.False(Game.player.vibration);
		Assert.Same(gui.optionsGUIController.soundOff, gui.optionsGUIController.sound.mainTexture);
		Assert.Equal(CharController.CharacterType.FENZY, gui.charSelectorGUIController.characterSelector.getFirstLockedCharacter());
		Game.run("click MainMenuGUI onPlay", "frames 150");
		Assert.False(GameController.Instance.tutoController.isTutoSession);
		// The tutorial is skipped, and a 100-point run below the saved 700 keeps BestScore at 700.
		sessionEnd(100, 0, 0);
		Assert.Equal("700", Game.label("BestScore").text);
		Assert.Equal(api.getNumberSeparation(2500), Game.label("TotalCoins").text);

		Game.run("click PauseGUI onToggleSound");
		// Unmuting saves mute as 0 and leaves maxScore and fenzyUnlocked as they were loaded.
		Assert.Equal("0 700 0", Game.saved("mute") + " " + Game.saved("maxScore") + " " + Game.saved("fenzyUnlocked"));
		Assert.Empty(Host.errors);
	}

	/// <summary>
	/// Each row scores 100 + 10 × 3 = 130. It is a record only when the score is above the saved
	/// maximum and the tutorial is completed, yet maxScore always saves the larger value. Lite
	/// plays LiteEndTimeline instead of DeathTimeline.
	/// </summary>
	[Theory]
	[InlineData(100, 10, 2, 129, true, false, 130, true)]
	[InlineData(100, 10, 2, 130, true, false, 130, false)]
	[InlineData(100, 10, 2, 0, false, false, 130, false)]
	[InlineData(100, 10, 2, 0, true, true, 130, true)]
	public void theScoreIsMetersPlusCoinsTimesRunesAndARecordOnlyCountsAfterTheTutorial(int meters, int coins, int runes, int max, bool tutoCompleted, bool lite, int score, bool record)
	{
		Game.play("maxScore=" + max + "\nisTutoCompleted=" + (tutoCompleted ? 1 : 0));
		ApplicationController.Instance.isLite = lite;
		sessionEnd(meters, coins, runes);
		Assert.Equal(score, Game.player.score);
		Assert.Equal(record, gui.sessionEndGUIController.highScoreCongrats.active);
		Assert.Equal(record, GameObject.Find("NewRecord").audio.isPlaying);
		Assert.True(played(lite ? "LiteEndTimeline" : "DeathTimeline"));
		Assert.False(played(lite ? "DeathTimeline" : "LiteEndTimeline"));
		Assert.Equal(Math.Max(max, score).ToString(), Game.saved("maxScore"));
		Assert.Empty(Host.errors);
	}

	/// <summary>
	/// An address without an @, with no dot after the @, or ending in a dot shows EmailError. With
	/// a valid address, an empty name or phone shows InfoError. No request is sent in either case.
	/// </summary>
	[Theory]
	[InlineData("mum.mail.example", "Ann", "555", "EmailError")]
	[InlineData("mum@example", "Ann", "555", "EmailError")]
	[InlineData("mum@mail.", "Ann", "555", "EmailError")]
	[InlineData("mum@mail.example", "", "555", "InfoError")]
	[InlineData("mum@mail.example", "Ann", "", "InfoError")]
	public void theWebFormChecksTheEmailThenTheNameAndPhone(string mail, string name, string phone, string error)
	{
		Game.play("isTutoCompleted=1");
		sessionEnd(100, 0, 0);
		SessionEndGUIController end = gui.sessionEndGUIController;
		end.webParentMailInputField.text = mail;
		end.webNameInputField.text = name;
		end.webParentPhoneInputField.text = phone;
		Game.run("click SessionEndGUI OnSendScoreWeb", "frames 1");
		Assert.True(Game.visible(error));
		Assert.False(Game.visible(error == "EmailError" ? "InfoError" : "EmailError"));
		Assert.DoesNotContain(Game.log, l => l.StartsWith("WWW "));
		Assert.Empty(Host.errors);
	}

	/// <summary>
	/// With 999 saved coins the player cannot buy, and with 1000 the player can; with every
	/// character already unlocked the buy button is hidden. Selecting CLOE spends all 1000 when it
	/// can buy, and otherwise leaves the coins and the unlock as they were.
	/// </summary>
	[Theory]
	[InlineData(999, "", false)]
	[InlineData(1000, "", true)]
	[InlineData(1000, "cloeUnlocked=1\nkietUnlocked=1\nfenzyUnlocked=1", false)]
	public void aCharacterIsBoughtOnceTheSavedCoinsReachThePrice(int saved, string unlocked, bool canBuy)
	{
		Game.play("isTutoCompleted=1\ncoinsEarned=" + saved + "\n" + unlocked);
		sessionEnd(100, 0, 0);
		Assert.Equal(canBuy, gui.sessionEndGUIController.buyCharacterButton.active);
		selector("activate", "enter CLOE", "onSelect");
		Assert.Equal(canBuy || unlocked != "" ? "1" : "0", Game.saved("cloeUnlocked"));
		Assert.Equal((canBuy ? 0 : saved).ToString(), Game.saved("coinsEarned"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void numbersShowWithThousandsSeparators()
	{
		// Invariant culture fixes the expected thousands separator to a comma.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Game.start("coinsEarned=1234567");
		Game.run("frames 300");
		// Opening the selector on MARK shows the saved coins in EarnedCoins.
		selector("activate", "enter MARK");
		Game.run("frames 1");
		Assert.Equal("1,234,567", Game.label("EarnedCoins").text);
		Assert.Empty(Host.errors);
	}
}
