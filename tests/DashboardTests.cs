/*
 * Checks the Dashboard scene: level-select pages with their stars and lock states, paging limits,
 * the promotion popup and its slot, banner sizes, reminders, camera size, and full rounds into
 * level 1 and back. Saves and preferences are written into the Game's data folder before Start, so
 * the scene reads them on load. Most assertions read UI components by path, while ad, logging and
 * url events are read from the text the commands print.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DashboardTests
{
	readonly Game game = new Game();

	/// <summary>
	/// Builds the path to slot n of the visible page, counted from 1. The level a slot holds
	/// depends on the page: slot 1 shows 10 on page two and 82 on page ten.
	/// </summary>
	static string Level(int n, string child) { return "LevelPages/LevelPage/Level_" + n + "/" + child; }

	static bool On(int n, string image) { return Game.Find<Image>(Level(n, image)).enabled; }

	[Fact]
	public void LevelSelectShowsThePageOfTheLastPlayedLevelWithItsStarsAndLocks()
	{
		// A LastPlayedLevel of 11 falls on the page for levels 10–18, which opens first. Only
		// level 10 is saved with stars.
		game.Prefs("LastPlayedLevel=11\n");
		game.Save(n => n == 10 ? "1,2,1" : "0,0,0");
		game.Start();
		game.Run("wait 0.6");
		Assert.Equal("10", Game.Find<Text>(Level(1, "Number")).text);
		// The middle field of a saved state is the star count, so 1,2,1 lights Star_1 and Star_2
		// but not Star_3.
		Assert.True(On(1, "Star_1") && On(1, "Star_2") && !On(1, "Star_3") && !On(1, "Lock"));
		// Level 11 is open because level 10 has a star. Level 12 follows a starless level, so it
		// shows the lock and no star backs.
		Assert.False(On(2, "Lock"));
		Assert.True(On(3, "Lock") && !On(3, "StarBack_1"));
		// isLocked reads 1 for this unreached level, 2 for an open one and 0 for one past 45, as
		// the other tests here show.
		Assert.Equal(1, Game.Find<StartLevel>(Level(3, "Back")).isLocked);
		Assert.Null(Game.Find<Animator>("AdsPopup").state);
	}

	[Fact]
	public void PagingRunsFromPageOneToTenAndLocksLevelsPast45()
	{
		game.Start();
		// Twelve clicks stop at page ten, which holds levels 9 × 9 + 1 = 82 through 90. Twelve
		// back clicks stop at page one.
		game.Run(Enumerable.Repeat("click NextLevels", 12).ToArray());
		Assert.Equal("82", Game.Find<Text>(Level(1, "Number")).text);
		Assert.Equal("90", Game.Find<Text>(Level(9, "Number")).text);
		Assert.Equal(0, Game.Find<StartLevel>(Level(1, "Back")).isLocked);
		game.Run(Enumerable.Repeat("click PreviousLevels", 12).ToArray());
		Assert.Equal("1", Game.Find<Text>(Level(1, "Number")).text);
		Assert.Equal(2, Game.Find<StartLevel>(Level(1, "Back")).isLocked);
	}

	[Theory]
	[InlineData("LastPlayedLevel=10\n", "OpenAds")]
	[InlineData("LastPlayedLevel=12\n", null)]
	public void ThePromotionOpensHalfASecondInWhenTheLastLevelOpensAPage(string prefs, string state)
	{
		// Pages start at 1, 10, 19 and so on. A last-played 10 opens a page and shows the
		// promotion between 0.4 and 0.6 s; 12 does not.
		game.Prefs(prefs);
		game.Start();
		game.Run("wait 0.4");
		Assert.Null(Game.Find<Animator>("AdsPopup").state);
		game.Run("wait 0.2");
		Assert.Equal(state, Game.Find<Animator>("AdsPopup").state);
	}

	[Theory]
	[InlineData("1024x768", -470f)]
	[InlineData("1080x720", -490f)]
	[InlineData("1280x720", -520f)]
	public void TheAdsSlotMovesOnFourToThreeAndThreeToTwoScreens(string screen, float x)
	{
		// 1024x768 (4:3) gives -470, 1080x720 (3:2) gives -490 and 1280x720 gives -520.
		game.Start("--screen", screen);
		Assert.Equal(x, GameObject.Find("AdsSlot").GetComponent<RectTransform>().anchoredPosition.x);
	}

	[Fact]
	public void AnOpenLevelLeavesTheDashboardForThatLevel()
	{
		game.Start();
		// The click destroys the banner and logs the level before the scene changes. 0.2 s later,
		// InGame holds level 1's board.
		string output = game.Run("click " + Level(1, "Back"));
		Assert.Contains("ads: banner destroyed\ntapjoy: Levels Level Index 1\n", output);
		game.Run("wait 0.2");
		Assert.Equal("InGame", Application.loadedLevelName);
		Assert.Equal("B1..V.", Host.BoardRows()[2]);
	}

	[Theory]
	[InlineData("English", "You can play this level when you get at least 1 star from all previous levels")]
	[InlineData("Turkish", "Bu bölümü oynayabilmeniz için önceki bölümlerden en az 1 yıldız almanız gerekli")]
	public void ALevelNotReachedAsksForThePreviousOnes(string language, string message)
	{
		game.Start("--lang", language);
		// With no save, level 2 is not reached. Slot 2 opens the popup, and the scene stays
		// Dashboard after it closes.
		game.Run("click " + Level(2, "Back"));
		Assert.Equal("PlayPrevious", Game.Find<Animator>("PlayPreviousPopup").state);
		Assert.Equal(message, Game.Find<Text>("PlayPreviousPopup/Message").text);
		game.Run("click PlayPreviousPopup/Close");
		Assert.Equal("ClosePlayPrevious", Game.Find<Animator>("PlayPreviousPopup").state);
		Assert.Equal("Dashboard", Application.loadedLevelName);
	}

	[Fact]
	public void ALevelPast45OpensThePromotion()
	{
		game.Start();
		// Five clicks reach page six, whose slot 1 is level 46. The promotion opens and the banner
		// hides, without the Open Ad line that the slot prints.
		string output = game.Run(Enumerable.Repeat("click NextLevels", 5).Append("click " + Level(1, "Back")).ToArray());
		Assert.Equal("OpenAds", Game.Find<Animator>("AdsPopup").state);
		Assert.Contains("ads: banner hidden", output);
		Assert.DoesNotContain("Open Ad", output);
	}

	[Fact]
	public void ThePromotionOpensFromItsSlotAndLinksToTheStore()
	{
		game.Start();
		string output = game.Run("click AdsSlot");
		Assert.Contains("tapjoy: Open Ad 0\nads: banner hidden\n", output);
		// Opening the popup plays one sound on it.
		Assert.Single(Game.Find<AudioSource>("AdsPopup").played);
		Assert.Equal("OpenAds", Game.Find<Animator>("AdsPopup").state);
		// Download logs and opens the store link. Back then shows the banner again, plays one
		// sound on its own source and sets the closing state.
		output = game.Run("click AdsPopup/Download", "click AdsPopup/Back");
		Assert.Contains("tapjoy: Download Sinaptik\nurl: market://details?id=com.example.sinaptik.us\nads: banner shown\n", output);
		Assert.Equal("CloseAds", Game.Find<Animator>("AdsPopup").state);
		Assert.Single(Game.Find<AudioSource>("AdsPopup/Back").played);
	}

	[Theory]
	[InlineData("Turkish", "İNDİR", "Ads1 Ads2 Ads3")]
	[InlineData("English", "DOWNLOAD", "Ads1 Ads2 Ads4")]
	public void ThePromotionSpeaksTheLanguageAndPicksABanner(string language, string download, string banners)
	{
		// Twenty starts give the random banner pick room to vary. Each pick must come from the
		// chosen language's set.
		for (int i = 0; i < 20; i++)
		{
			game.Start("--lang", language);
			Assert.Equal(download, Game.Find<Text>("AdsPopup/Download/Text").text);
			Assert.Contains(Game.Find<Image>("AdsSlot").sprite.name, banners.Split(' '));
		}
	}

	[Theory]
	[InlineData("Dashboard", "1280x720", "632x99 at Top")]
	[InlineData("InGame", "1280x720", "464x86 at TopLeft")]
	[InlineData("InGame", "1024x768", "301x82 at TopLeft")]
	public void BannersAreSizedFromTheScreenInInches(string scene, string screen, string banner)
	{
		// The sizes are read from Start's output, where the banner size line directly precedes the
		// loaded line.
		Assert.Contains("ads: banner " + banner + "\nads: banner loaded", game.Start("--scene", scene, "--screen", screen));
	}

	[Fact]
	public void EachStartSchedulesThreeRemindersAndCancelsThePreviousThree()
	{
		// pending is static and outlives each Game, so it is cleared first. Each Start cancels the
		// previous ids and adds the next three: 2–4, then 5–7, then 8–10.
		LocalNotification.pending.Clear();
		for (int start = 0; start < 3; start++)
		{
			game.Start();
			Assert.Equal(new[] { 2, 3, 4 }.Select(id => id + 3 * start), LocalNotification.pending.Keys);
		}
		Assert.All(LocalNotification.pending.Values, v => Assert.StartsWith("Come and Save Vikings: Vikings wait", v));
	}

	[Theory]
	[InlineData("1280x720", 0.96f, 1.8f)]
	[InlineData("1024x768", 1.065f, 1.99f)]
	[InlineData("1000x1000", 1f, 1f)]
	public void TheCameraSizeFollowsTheAspect(string screen, float size, float otherSize)
	{
		game.Start("--screen", screen);
		// This is the default size for the screen. A first start also writes GameCount as 0.
		Assert.Equal(size, Camera.allCameras[0].orthographicSize);
		Assert.Equal("0", PlayerPrefs.All["GameCount"]);
		// setCameraSize 1 gives the other size. The square screen keeps 1 in both cases.
		game.Run("send LevelSelect setCameraSize 1");
		Assert.Equal(otherSize, Camera.allCameras[0].orthographicSize);
		// InGame uses the same default size as the Dashboard for a given screen.
		game.Start("--screen", screen, "--scene", "InGame");
		Assert.Equal(size, Camera.allCameras[0].orthographicSize);
	}

	[Fact]
	public void RoundsFromTheDashboardThroughLevelOneShowItsStarsAndOpenLevelTwo()
	{
		game.Start();
		// A full round: open level 1, solve it with the same drag as the InGame tests, wait, then
		// go Home.
		game.Run("click " + Level(1, "Back"), "wait 0.2", "drag 0 2 2 0", "wait 1.63");
		string output = game.Run("click FinishPopup/Home", "wait 0.5");
		Assert.Contains("ads: banner destroyed", output);
		Assert.Equal("Dashboard", Application.loadedLevelName);
		Assert.True(On(1, "Star_1") && On(1, "Star_2") && On(1, "Star_3"));
		Assert.False(On(2, "Lock"));
		Assert.Equal(2, Game.Find<StartLevel>(Level(2, "Back")).isLocked);
		// A second round replays level 1. The output of both rounds must contain no error line.
		output += game.Run("click " + Level(1, "Back"), "wait 0.2", "drag 0 2 2 0", "wait 1.63", "click FinishPopup/Home", "wait 0.5");
		Assert.Equal("Dashboard", Application.loadedLevelName);
		Assert.DoesNotContain("error:", output);
	}
}
