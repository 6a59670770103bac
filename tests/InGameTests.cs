/*
 * Plays InGame levels through drags and taps, then checks the board text, the move count, sounds,
 * the finish popup, saved stars and ad decisions. Host.BoardRows gives the board as six
 * six-character rows, top row first. drag takes a start cell, then a column and a row offset: drag
 * 0 2 2 0 moves level 1's boat at column 0, row 2 two columns right. Pieces are reached through
 * Manager.board, indexed [column, row], and the VikingSpot's On object.
 */
using System.IO;
using System.Linq;
using System.Xml;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class InGameTests
{
	readonly Game game = new Game();

	[Fact]
	public void OpeningALevelLaysOutItsBoardAndRunsTheClock()
	{
		game.Start("--scene", "InGame", "--level", "1");
		game.Run("wait 0.2");
		// The 36 spots under Panel are the 6×6 grid behind the six board rows.
		Assert.Equal(36, Engine.Objects.Count(o => o.name == "Spot" && o.transform.parent.name == "Panel"));
		Assert.Equal("......\n......\nB1..V.\n......\n......\n......", Game.Board());
		Assert.Equal("1", Game.Find<UILabel>("Level").text);
		game.Run("wait 65");
		// After 65.2 s the clock shows minutes and seconds, 01:05.
		Assert.Equal("01:05", Game.Find<UILabel>("Time").text);
	}

	[Fact]
	public void ABoatSlidesAlongEitherAxisButNotThroughAFullCellOrOffTheBoard()
	{
		game.Start("--scene", "InGame", "--level", "5");
		game.Run("wait 0.2");
		Assert.Equal("...1BV\n......\n.B1...\n......\n......\n......", Game.Board());
		// The piece at columns 3–4 of row 0 cannot move right into the V at column 5, so the row
		// stays unchanged.
		game.Run("drag 3 0 2 0");
		Assert.Equal("...1BV", Host.BoardRows()[0]);
		// A downward drag of 9 stops at row 5, and a left drag of 3 from column 1 stops at column
		// 0. The three drags count as three moves, the blocked one included.
		game.Run("drag 3 0 0 9", "drag 1 2 -3 0");
		Assert.Equal(".....V\n......\nB1....\n......\n......\n...1B.", Game.Board());
		Assert.Equal(3, Game.Manager.currentMove);
		// The boat moved to column 3, row 5 played the sliding loop and ended on the placement
		// sound.
		AudioSource sound = Game.Manager.board[3, 5].GetComponent<VikingSpot>().On.GetComponent<AudioSource>();
		Assert.Contains("Vikings_3bi_BoatSlidingLoop", sound.played);
		Assert.Equal("Vikings_3bii_BoatPlacement", sound.played.Last());
		GameObject pressed = Game.Manager.board[0, 2].GetComponent<VikingSpot>().On;
		// After the press, row 2 no longer shows the boat.
		pressed.SendMessage("OnPress", true);
		Assert.Equal("......", Host.BoardRows()[2]);
	}

	[Fact]
	public void ABoatStopsAtOnceWhereAFreeSeatMeetsAVikingAndTheVikingBoards()
	{
		game.Start("--scene", "InGame", "--level", "1");
		// A drag of 4 stops after 2 columns, where the seat meets the viking. That counts as one
		// move, and the boat is full with one viking in Seat1.
		game.Run("wait 0.2", "drag 0 2 4 0");
		Assert.Equal("..BB..", Host.BoardRows()[2]);
		Assert.Equal(1, Game.Manager.currentMove);
		GameObject boat = Game.Manager.board[2, 2].GetComponent<VikingSpot>().On;
		Assert.True(boat.GetComponent<Boat>().isFull);
		Assert.Equal(1, boat.transform.FindChild("Seat1").childCount);
		// The rising animation runs on a separate clone, while the seated viking gets a falling
		// animation that plays once.
		Assert.StartsWith("yukselme", GameObject.Find("Animation(Clone)").GetComponent<UISprite>().spriteName);
		UISpriteAnimation drop = boat.transform.FindChild("Seat1").GetChild(0).FindChild("Animation").GetComponent<UISpriteAnimation>();
		Assert.Equal("dusme0", drop.namePrefix);
		Assert.False(drop.loop);
		// After 1.5 s the clone is gone, the seated viking's animation component has been removed
		// and it rests at y 22. The downward drag leaves row 2 as it was.
		game.Run("wait 1.5", "drag 2 2 0 2");
		Assert.Equal("..BB..", Host.BoardRows()[2]);
		Assert.Null(GameObject.Find("Animation(Clone)"));
		Transform viking = boat.transform.FindChild("Seat1").GetChild(0).FindChild("Animation");
		Assert.Null(viking.GetComponent<UISpriteAnimation>());
		Assert.Equal(22f, viking.localPosition.y);
	}

	[Fact]
	public void VikingsReachingTheSameKindOfSeatHoverUntilOneIsTapped()
	{
		game.Start("--scene", "InGame", "--level", "2");
		// Both vikings in row 3 reach a free seat, so two Circle markers show and neither boards
		// until the tap on column 3, row 3. The boarding counts as one move and clears the
		// circles.
		game.Run("wait 0.2", "drag 2 0 0 2");
		Assert.Equal(".V1V..", Host.BoardRows()[3]);
		Assert.Equal(2, Engine.Objects.Count(o => o.name == "Circle" && o.activeInHierarchy));
		game.Run("wait 0.5", "tap 3 3");
		Assert.Equal(".VB...", Host.BoardRows()[3]);
		Assert.Equal(1, Game.Manager.currentMove);
		Assert.Equal(0, Engine.Objects.Count(o => o.name == "Circle" && o.activeInHierarchy));
	}

	[Fact]
	public void BothSeatsOfATwoSeatBoatMeetingVikingsCountOneMove()
	{
		game.Start("--scene", "InGame", "--level", "30");
		// One drag fills both seats of the level 30 boat. Rows 2–4 show the result, and the move
		// count is 1.
		game.Run("wait 0.2", "drag 1 2 1 0");
		Assert.Equal("B.B...\n1.B...\n2.B...", string.Join("\n", Host.BoardRows().Skip(2).Take(3)));
		Assert.Equal(1, Game.Manager.currentMove);
	}

	[Fact]
	public void FinishingALevelShowsThePopupSavesItsStarsAndOpensTheNextLevel()
	{
		game.Start("--scene", "InGame", "--level", "1");
		// Without ad prefs no interstitial runs. Level 1 finished in one move gives 30 points,
		// saves 1,3,1 and sets LastPlayedLevel to 2.
		string output = game.Run("wait 0.2", "drag 0 2 2 0", "wait 1.5");
		Assert.DoesNotContain("interstitial", output);
		Assert.Single(Game.Find<AudioSource>("Background").played);
		Assert.Equal("FinishPopup", Game.Find<Animator>("FinishPopup").state);
		Assert.Equal("TIME", Game.Find<UILabel>("FinishTimeLabel").text);
		Assert.Equal("1", Game.Find<UILabel>("Move").text);
		Assert.Equal("30", Game.Find<UILabel>("Point").text);
		XmlDocument save = new XmlDocument();
		save.Load(Path.Combine(game.Data, "viking_levelState.xml"));
		Assert.Equal("1,3,1", save.DocumentElement.ChildNodes[0].InnerText);
		Assert.Equal(2, PlayerPrefs.GetInt("LastPlayedLevel"));
	}

	[Fact]
	public void AnInterstitialAllowedAtTheStartShowsBeforeTheTurkishPopup()
	{
		// With FirstDegreeAds at 3 an interstitial shows on finishing level 1 and closes before
		// the popup. The background sound does not play, and a LastPlayedLevel of 5 is kept rather
		// than set to 2.
		game.Prefs("FirstDegreeAds=3\nLastPlayedLevel=5\n");
		game.Start("--scene", "InGame", "--level", "1", "--lang", "Turkish");
		string output = game.Run("wait 0.2", "drag 0 2 2 0", "wait 1.5");
		Assert.Contains("ads: interstitial closed", output);
		Assert.Empty(Game.Find<AudioSource>("Background").played);
		Assert.Equal("FinishPopup", Game.Find<Animator>("FinishPopup").state);
		Assert.Equal("SÜRE", Game.Find<UILabel>("FinishTimeLabel").text);
		Assert.Equal(5, PlayerPrefs.GetInt("LastPlayedLevel"));
	}

	[Fact]
	public void AnInterstitialThatFailsToLoadLeavesThePopupToFollow()
	{
		game.Prefs("FirstDegreeAds=3\n");
		// noFill is static, so finally resets it for the tests that follow. While it is set no
		// interstitial shows, and the usual popup follows.
		InterstitialAd.noFill = true;
		try
		{
			game.Start("--scene", "InGame", "--level", "1");
			string output = game.Run("wait 0.2", "drag 0 2 2 0", "wait 1.5");
			Assert.DoesNotContain("interstitial shown", output);
			Assert.Single(Game.Find<AudioSource>("Background").played);
			Assert.Equal("FinishPopup", Game.Find<Animator>("FinishPopup").state);
		}
		finally
		{
			InterstitialAd.noFill = false;
		}
	}

	[Theory]
	[InlineData(1, 20, "1,3,1", "30")]
	[InlineData(1, 41, "1,1,1", "10")]
	[InlineData(13, 41, "1,2,1", "40")]
	[InlineData(13, 81, "1,1,1", "20")]
	[InlineData(34, 60, "1,3,1", "90")]
	[InlineData(34, 119, "1,2,1", "60")]
	public void StarsAndPointsFollowTheTimeAndTheLevelsTier(int level, int seconds, string state, string points)
	{
		game.Start("--scene", "InGame", "--level", level.ToString());
		// About seconds − 0.4 s pass before the popup is forced. Worked cases: level 1 at 19.6 s
		// earns 3 stars and 30 points, and at 40.6 s one star and 10. Level 13 earns 20 points a
		// star and level 34 earns 30, so two stars there give 40 and 60.
		game.Run("wait 0.1", "wait " + (seconds - 0.5), "send Main showFinishPopup");
		Assert.Equal(state, MainScript.Instance.vikingStarState);
		// starCount is static and matches the middle field of the saved state.
		Assert.Equal(int.Parse(state.Split(',')[1]), FinishPopupEndEvent.starCount);
		Assert.Equal(points, Game.Find<UILabel>("Point").text);
	}

	[Theory]
	[InlineData(12, "FirstDegreeAds", 2, false)]
	[InlineData(12, "FirstDegreeAds", 3, true)]
	[InlineData(13, "SecondDegreeAds", 1, true)]
	[InlineData(33, "SecondDegreeAds", 2, false)]
	[InlineData(34, "ThirdDegreeAds", 0, true)]
	public void AdsShowByTheLevelsTierAndItsCounter(int level, string counter, int before, bool shown)
	{
		game.Start("--scene", "InGame", "--level", level.ToString());
		// The counter is set after Start so that evaluateAds reads it. Each call raises it by one,
		// whether or not an ad is due.
		PlayerPrefs.SetInt(counter, before);
		// Levels 12, 13–33 and 34 use the first, second and third counters. The first is due at 3
		// but not at 2, the second at 1 but not at 2, and the third at 0.
		Assert.Equal(shown, Game.Manager.evaluateAds());
		Assert.Equal(before + 1, PlayerPrefs.GetInt(counter));
	}
}
