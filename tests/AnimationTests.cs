/*
 * Drives the host through scripted waits, scrolls, swipes and messages, then checks the animated
 * parts of the game: the slide carousel under Panel 1, the keyframed BackgroundAnim, the Viking
 * fall, the blinking loading lights, the finish-popup stars and the contact button output. Each
 * test has its own Game, so each Start begins in a new data folder. Values are read straight off
 * scene objects through Game.Find and GameObject.Find once the commands have moved time on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AnimationTests
{
	readonly Game game = new Game();

	static Transform Slide(int i) { return GameObject.Find("SlidePanel_" + i).transform; }

	/// <summary>
	/// Normalized scroll of the carousel. The snapped values seen below (0, 2/7, 3/7 and 1) put
	/// each item at a multiple of 1/7.
	/// </summary>
	static float Position { get { return Game.Find<ScrollRect>("Panel 1").horizontalNormalizedPosition; } }

	[Fact]
	public void TheCarouselLaysOutItsButtonsAndRaisesTheOneInTheMiddle()
	{
		game.Start();
		// Layout values are read only after this first short wait.
		game.Run("wait 0.1");
		RectTransform content = Game.Find<RectTransform>("GameButtons");
		Assert.Equal(2140f, content.sizeDelta.x);
		Assert.Equal(770f, content.anchoredPosition.x);
		Assert.Equal(640f, Game.Find<RectTransform>("SlidePanel_2").anchoredPosition.x);
		// The middle item sits at world x -100 and is pulled forward to local z -300. At rest
		// slide 0 is that item, so of the two buttons checked only it is interactable.
		Assert.Equal(-100f, Slide(0).position.x);
		Assert.Equal(-300f, Slide(0).localPosition.z);
		Assert.True(Game.Find<Button>("SlidePanel_0").interactable);
		Assert.False(Game.Find<Button>("SlidePanel_1").interactable);
	}

	[Fact]
	public void ADragTurnsTheCollidersOffAndSnapsToTheNearestItem()
	{
		game.Start();
		game.Run("wait 0.1");
		// OnBeginDrag is called directly with null event data. It turns the colliders off until
		// the snap has ended.
		Game.Find<DragSnapper>("Panel 1").OnBeginDrag(null);
		Assert.False(Slide(3).FindChild("SlidePanel").GetComponent<BoxCollider>().enabled);
		// Worked case: 0.36 × 7 = 2.52, which rounds to item 3. After the one-second wait the
		// scroll snaps to 3/7 ≈ 0.4286, and slide 3 becomes the raised, interactable middle.
		game.Run("scroll 0.36", "wait 1");
		Assert.True(Slide(3).FindChild("SlidePanel").GetComponent<BoxCollider>().enabled);
		Assert.Equal(3f / 7f, Position, 4);
		Assert.Equal(-100f, Slide(3).position.x, 2);
		Assert.Equal(-300f, Slide(3).localPosition.z, 2);
		Assert.True(Game.Find<Button>("SlidePanel_3").interactable);
		Assert.False(Game.Find<Button>("SlidePanel_2").interactable);
		// With no wait, no snap is applied yet. At 0.3 (2.1 items) slide 2 is nearer the middle,
		// so it is pulled further forward than slide 3, with -150 separating the two.
		game.Run("scroll 0.3");
		Assert.True(Slide(2).localPosition.z < -150f);
		Assert.True(Slide(3).localPosition.z > -150f);
	}

	[Fact]
	public void AQuickSwipeFromARestingItemMovesOneItemWithinTheEnds()
	{
		game.Start();
		// Right after Start, with no wait, a swipe of -100 leaves the scroll at 0.
		game.Run("swipe -100", "wait 1");
		Assert.Equal(0f, Position, 4);
		// From a resting item a negative swipe moves one item forward and a positive one moves one
		// back. Here 0.3 snaps to 2/7, the swipe brings 3/7, then +100 returns to 2/7.
		game.Run("scroll 0.3", "wait 1", "swipe -100", "wait 1");
		Assert.Equal(3f / 7f, Position, 4);
		game.Run("swipe 100", "wait 1");
		Assert.Equal(2f / 7f, Position, 4);
		// A swipe cannot pass either end: -100 at 1 stays at 1, and +100 at 0 stays at 0.
		game.Run("scroll 1", "wait 1", "swipe -100", "wait 1");
		Assert.Equal(1f, Position, 4);
		game.Run("scroll 0", "wait 1", "swipe 100", "wait 1");
		Assert.Equal(0f, Position, 4);
	}

	[Fact]
	public void JsonAnimationsBuildTheirObjectsAndLoopThroughTheFrames()
	{
		game.Start();
		game.Run("wait 0.1");
		Transform anim = GameObject.Find("BackgroundAnim").transform;
		// The objects are built from the animation data: Cloud01 gets a 1×1 size, and the third
		// child's first child carries the Cloud sprite.
		Assert.Equal(new Vector2(1f, 1f), ((RectTransform)anim.FindChild("Cloud01")).sizeDelta);
		Assert.Equal("Cloud", anim.GetChild(2).GetChild(0).GetComponent<UISprite>().spriteName);
		List<float> seen = new List<float>();
		// Forty samples 0.03 s apart cover 1.2 s of playback.
		for (int i = 0; i < 40; i++)
		{
			game.Run("wait 0.03");
			seen.Add(anim.FindChild("Cloud01").localPosition.x);
		}
		// Only the keyframe values 0, 10 and 20 ever appear, so x jumps between frames instead of
		// easing.
		Assert.Equal(new[] { 0f, 10f, 20f }, seen.Distinct().OrderBy(x => x));
		// Each time x leaves 20 it goes to 0, so the loop restarts at the first frame rather than
		// running back.
		Assert.All(Enumerable.Range(1, seen.Count - 1).Where(i => seen[i - 1] == 20f && seen[i] != 20f), i => Assert.Equal(0f, seen[i]));
	}

	[Fact]
	public void GotoAndStopSetsEveryObjectOfBothKindsAndHolds()
	{
		game.Start();
		// GotoAndStop is sent by message path. Frame 1 gives the UI cloud and the 3D bird the
		// values asserted below.
		game.Run("wait 0.1", "send BackgroundAnims/BackgroundAnim GotoAndStop 1", "wait 0.5");
		Transform anim = GameObject.Find("BackgroundAnim").transform;
		Transform cloud = anim.GetChild(0), bird3D = anim.GetChild(3);
		Assert.Equal(new Vector2(10f, 0f), ((RectTransform)cloud).anchoredPosition);
		Assert.Equal(1.5f, cloud.localScale.x);
		Assert.Equal(10f, cloud.eulerAngles.z);
		Assert.Equal(0.5f, cloud.GetComponent<Image>().color.a);
		Assert.Equal(new Vector3(110f, 60f, -1f), bird3D.localPosition);
		Assert.Equal(0.5f, bird3D.GetChild(0).GetComponent<UISprite>().color.a);
		// Frame 3 and then GotoAndStopFinal are applied at once, with no wait. The alphas checked
		// next are those of the final pose.
		game.Run("send BackgroundAnims/BackgroundAnim GotoAndStop 3", "send BackgroundAnims/BackgroundAnim GotoAndStopFinal");
		Assert.Equal(0f, cloud.GetComponent<Image>().color.a);
		Assert.Equal(1f, bird3D.GetChild(0).GetComponent<UISprite>().color.a);
		// Play acts at once: the bird's x is 120 before any time passes, and after 0.1 s the cloud
		// is not at x 20.
		anim.gameObject.SendMessage("Play");
		Assert.Equal(120f, bird3D.localPosition.x);
		game.Run("wait 0.1");
		Assert.NotEqual(20f, cloud.localPosition.x);
	}

	[Theory]
	[InlineData(false, "dusme0001", "dusme0002")]
	[InlineData(true, "dusme0008", "dusme0008")]
	public void AVikingFallsFrameByFrameUnlessFinished(bool finished, string atHalf, string atOne)
	{
		game.Start("--scene", "InGame", "--level", "1");
		((GameObject)Resources.Load("Viking")).transform.FindChild("Animation").GetComponent<AnimateViking>().finished = finished;
		// At 0.7 s the fall shows frame 0001 and at 1.2 s frame 0002. A finished viking stays on
		// 0008 at both points.
		game.Run("wait 0.1", "wait 0.6");
		Assert.Equal(atHalf, Game.Find<UISprite>("Viking(Clone)/Animation").spriteName);
		game.Run("wait 0.5");
		Assert.Equal(atOne, Game.Find<UISprite>("Viking(Clone)/Animation").spriteName);
	}

	[Theory]
	[InlineData("English", "Loading.", "Loading..")]
	[InlineData("Turkish", "Yükleniyor.", "Yükleniyor..")]
	public void TheLightsBlinkAndTheLoadingLabelStepsEachSecond(string language, string second, string third)
	{
		game.Start("--lang", language);
		// At 0.3 s the red and printer lights are on and the green one is off. A second later all
		// three have flipped and the loading label has gained a dot; another second adds one more
		// dot.
		game.Run("wait 0.3");
		Assert.True(Game.Find<UISprite>("RedLight").enabled && Game.Find<UISprite>("PrinterLight").enabled);
		Assert.False(Game.Find<UISprite>("GreenLight").enabled);
		game.Run("wait 1");
		Assert.False(Game.Find<UISprite>("RedLight").enabled || Game.Find<UISprite>("PrinterLight").enabled);
		Assert.True(Game.Find<UISprite>("GreenLight").enabled);
		Assert.Equal(second, Game.Find<UILabel>("AnimLoading").text);
		game.Run("wait 1");
		Assert.Equal(third, Game.Find<UILabel>("AnimLoading").text);
	}

	[Fact]
	public void DestroyAnimRemovesTheBackgroundAnimations()
	{
		game.Start();
		// Called straight after Start. The 0.1 s wait comes before the lookup that expects
		// BackgroundAnims to be gone.
		DestroyAnim.Destroy();
		game.Run("wait 0.1");
		Assert.Null(GameObject.Find("BackgroundAnims"));
	}

	[Fact]
	public void TheEndOfTheFinishPopupStartsOneStarAnimationPerEarnedStarInTurn()
	{
		game.Start("--scene", "InGame", "--level", "1");
		// The 21 s wait lengthens the round so that only two stars animate. The first starts
		// between 1.7 and 2.0 s after the finishing drag, the second 0.5 s later, and Star_3 never
		// starts.
		game.Run("wait 21", "drag 0 2 2 0", "wait 1.7");
		Assert.Null(Game.Find<Animator>("Star_1").state);
		game.Run("wait 0.3");
		Assert.Equal("StarAnimation", Game.Find<Animator>("Star_1").state);
		Assert.Null(Game.Find<Animator>("Star_2").state);
		game.Run("wait 0.5");
		Assert.Equal("StarAnimation", Game.Find<Animator>("Star_2").state);
		Assert.Null(Game.Find<Animator>("Star_3").state);
	}

	[Theory]
	[InlineData("English", "url: http://www.example.com/en\nurl: mailto:info@example.com?subject=&body=\n")]
	[InlineData("Turkish", "url: http://www.example.com/tr\nurl: mailto:info@example.com?subject=&body=\n")]
	public void TheContactButtonOpensTheLanguagesAddressThenMail(string language, string opened)
	{
		game.Start("--lang", language);
		// The click prints two url lines in order: the page for the chosen language, then the mail
		// link.
		Assert.Equal(opened, game.Run("click Contact"));
	}
}
