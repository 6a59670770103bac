/*
 * Checks the InGame menu: Skip, Restart, the finish popup's restart, the panel swap, the
 * next-level button, a key shortcut and the level menu's pages. Layout starts a level on its own
 * and keeps its rows, so a test can compare a board against a freshly opened one. Because Layout
 * calls Start, each test takes its layouts before its own Start.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	readonly Game game = new Game();

	/// <summary>The board of a level just opened, as the host shows it.</summary>
	string[] Layout(int level)
	{
		// Each call restarts the host, replacing any game started before it.
		game.Start("--scene", "InGame", "--level", level.ToString());
		game.Run("wait 0.2");
		return Host.BoardRows();
	}

	[Fact]
	public void ButtonsAreIgnoredWhileTheCountdownRunsAndSkipStopsAtLevelOne()
	{
		string[] one = Layout(1), two = Layout(2);
		game.Start("--scene", "InGame", "--level", "3");
		// The first Skip comes before any wait and is ignored. After 0.2 s, each Skip click steps
		// back one level.
		game.Run("click Skip", "wait 0.2");
		Assert.Equal(3, Game.Manager.currentLevel);
		game.Run("click Skip");
		Assert.Equal(2, Game.Manager.currentLevel);
		Assert.Equal(two, Host.BoardRows());
		// Two more clicks from level 2 end on level 1, so Skip does not go below it.
		game.Run("click Skip", "click Skip");
		Assert.Equal(1, Game.Manager.currentLevel);
		Assert.Equal(one, Host.BoardRows());
	}

	[Fact]
	public void RestartLaysTheLevelOutAgainAndKeepsTheClock()
	{
		string[] five = Layout(5);
		// Restart does not reset the clock: it reads 00:04 instead of starting over.
		game.Run("wait 3", "drag 3 0 0 3", "click Restart");
		Assert.Equal(five, Host.BoardRows());
		Assert.Equal("00:04", Game.Find<UILabel>("Time").text);
	}

	[Fact]
	public void RestartFromTheFinishPopupClosesItAndRestartsTheLevel()
	{
		string[] one = Layout(1);
		// The popup plays its closing state, the dim back is scaled to zero and the board is laid
		// out afresh.
		game.Run("drag 0 2 2 0", "wait 1.5", "click FinishPopup/RestartPopup");
		Assert.Equal("CloseFinishPopup", Game.Find<Animator>("FinishPopup").state);
		Assert.Equal(Vector3.zero, GameObject.Find("TransparentBack").transform.localScale);
		Assert.Equal(one, Host.BoardRows());
	}

	[Fact]
	public void TheMenuButtonSwapsThePanelsAndSlidesTheLevelPanelIn()
	{
		game.Start("--scene", "InGame", "--level", "1");
		// The panel swap happens at once. The level panel starts below its place and slides to the
		// origin within a second.
		game.Run("wait 0.2", "drag 0 2 2 0", "wait 3", "click FinishPopup/Next", "wait 1", "click Panel2/MainPanel/MenuButton");
		Assert.Equal(Vector3.zero, GameObject.Find("Panel2").transform.localScale);
		Assert.Equal(Vector3.one, GameObject.Find("Panel1").transform.localScale);
		Assert.True(GameObject.Find("LevelPanel").transform.localPosition.y < 0f);
		game.Run("wait 1");
		Assert.Equal(Vector3.zero, GameObject.Find("LevelPanel").transform.localPosition);
	}

	[Fact]
	public void TheNextLevelButtonPlaysTheCurrentLevelAndTurnsTheMenuPage()
	{
		string[] seventeen = Layout(17);
		game.Start("--scene", "InGame", "--level", "16");
		game.Run("wait 0.2");
		// currentLevel is set to 17 while level 16 is shown, and the button plays currentLevel
		// itself. With 16 levels a page, 17 falls on page 1, counting from 0.
		Game.Manager.currentLevel = 17;
		game.Run("click Panel2/MainPanel/NextLevelButton");
		Assert.Equal(seventeen, Host.BoardRows());
		Assert.Equal(1, Game.Manager.levelPage);
		Assert.Equal(Vector3.zero, GameObject.Find("Panel2").transform.localScale);
	}

	[Fact]
	public void KeyAJumpsToLevelFive()
	{
		string[] five = Layout(5);
		game.Start("--scene", "InGame", "--level", "1");
		// Key A loads level 5 from level 1.
		game.Run("wait 0.2", "key A");
		Assert.Equal(five, Host.BoardRows());
	}

	[Fact]
	public void TheLevelMenuPagesThroughSixteenLevelsWithTheirSavedStars()
	{
		game.Save(n => n == 45 ? "1,3,1" : n == 33 ? "1,2,1" : "0,0,0");
		game.Start("--scene", "InGame", "--level", "1");
		// Three Right clicks from page 0 stop at page 2, which starts at level 33.
		game.Run("wait 0.2", "click Panel1/LevelPanel/Right", "click Panel1/LevelPanel/Right", "click Panel1/LevelPanel/Right");
		Assert.Equal(2, Game.Manager.levelPage);
		Assert.Equal("33", Game.Find<UILabel>("LevelButton1/LevelLabel").text);
		Assert.Equal("Star_Icon Star_Icon Empty_Star_Icon", Stars(1));
		// Level 45 is on button 13, and buttons 14 onward are scaled to zero. Level 45, saved as
		// 1,3,1, shows the Active back, and 44, saved as 0,0,0, shows Unactive.
		Assert.Equal("45", Game.Find<UILabel>("LevelButton13/LevelLabel").text);
		Assert.Equal("Star_Icon Star_Icon Star_Icon", Stars(13));
		Assert.Equal("Active", Game.Find<UISprite>("LevelButton13/Bg").spriteName);
		Assert.Equal("Unactive", Game.Find<UISprite>("LevelButton12/Bg").spriteName);
		Assert.Equal(Vector3.zero, GameObject.Find("LevelButton14").transform.localScale);
		game.Run("click Panel1/LevelPanel/Left");
		// Left returns to page 1, which starts at 17 and shows all its buttons.
		Assert.Equal("17", Game.Find<UILabel>("LevelButton1/LevelLabel").text);
		Assert.Equal(Vector3.one, GameObject.Find("LevelButton14").transform.localScale);
	}

	static string Stars(int button)
	{
		// Joins the sprite names of a level button's three stars with spaces.
		return string.Join(" ", Enumerable.Range(1, 3).Select(s => Game.Find<UISprite>("LevelButton" + button + "/Stars/Star" + s).spriteName));
	}
}
