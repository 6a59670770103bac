/*
 * Checks the result log, its upload, and Library's text helpers. Each finished level adds one
 * child element to log.xml in the data folder, and GameCount rises with it. The upload test starts
 * UploadServer on a free loopback port, routes HttpClient through it as a proxy and compares the
 * stored file with the local log. The Library tests call the static formatters directly, with no
 * Start.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Xml;
using com.belteno.sinaptik;
using UnityEngine;
using Xunit;

public class LogTests
{
	readonly Game game = new Game();

	[Fact]
	public void EachFinishedLevelIsLoggedAndTheResultsPanelLeadsToTheNextLevel()
	{
		game.Start("--scene", "InGame", "--level", "1");
		// One finished level logs point 0, one step, 0 wrong, game type Fruit and level 1.
		game.Run("wait 0.2", "drag 0 2 2 0", "wait 3");
		XmlDocument log = new XmlDocument();
		log.Load(Path.Combine(game.Data, "log.xml"));
		XmlAttributeCollection first = log.DocumentElement.ChildNodes[0].Attributes;
		Assert.Equal("0 1 0 Fruit 1", string.Join(" ", first["point"].Value, first["trueOrStep"].Value, first["wrongOrTime"].Value, first["gameType"].Value, first["level"].Value));
		Assert.Equal(1, PlayerPrefs.GetInt("GameCount"));
		game.Run("click FinishPopup/Next", "wait 1");
		Assert.Equal(Vector3.one, GameObject.Find("Panel2").transform.localScale);
		Assert.Equal(Vector3.zero, GameObject.Find("MainPanel").transform.localPosition);
		// Plays level 2 with the moves of the hover test plus one more drag. The clock reads from
		// the start of the new level.
		game.Run("click Panel2/MainPanel/NextLevelButton", "drag 2 0 0 2", "wait 0.5", "tap 3 3", "drag 0 5 0 -1", "wait 1");
		Assert.Equal("00:01", Game.Find<UILabel>("Time").text);
		log.Load(Path.Combine(game.Data, "log.xml"));
		Assert.Equal(new[] { "1", "2" }, log.DocumentElement.ChildNodes.Cast<XmlNode>().Select(n => n.Attributes["level"].Value));
		Assert.Equal(2, PlayerPrefs.GetInt("GameCount"));
	}

	[Fact]
	public void TheAccuracyCountsTheRightAnswersOfAllAnswers()
	{
		game.Start("--scene", "InGame");
		MainScript main = MainScript.Instance;
		// Accuracy is right over right plus wrong: addLog(5, 7, 3) gives 7 / (7 + 3), and
		// addVikingLog(9, 2, 2, null) gives 2 / (2 + 2).
		main.addLog(5, 7, 3);
		Assert.Equal("7 / 10", main.accuracy);
		main.addVikingLog(9, 2, 2, null);
		Assert.Equal("2 / 4", main.accuracy);
	}

	[Fact]
	public void TheLogIsUploadedWithTheEscapedUserFields()
	{
		// Binding port 0 and then stopping yields a port that is free at that moment, which the
		// server then takes.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string port = ((IPEndPoint)probe.LocalEndpoint).Port.ToString();
		probe.Stop();
		string uploads = Path.Combine(game.Data, "uploads");
		Task.Run(() => UploadServer.Main(new[] { port, uploads }));
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
		// The UserId contains a space and an ampersand, and the output line shows it as typed.
		game.Prefs("UserId=a b&c\nname=Ali Veli\neducation=2\n");
		game.Start("--scene", "InGame", "--level", "1");
		game.Run("wait 0.2", "drag 0 2 2 0", "wait 3");
		// Starting with no scene returns to the Dashboard, where the upload button is.
		game.Start();
		// Waits up to 50 × 100 ms for the background server to accept connections.
		for (int tries = 0; tries < 50 && !Listening(port); tries++)
			System.Threading.Thread.Sleep(100);
		string output = game.Run("click LogToServer", "wait 0.1");
		Assert.Contains("upload: name=Ali Veli email= id=a b&c gender= birthday= education=2 -> ", output);
		Assert.Equal(File.ReadAllText(Path.Combine(game.Data, "log.xml")), File.ReadAllText(Directory.GetFiles(uploads)[0]));
		Assert.Contains("level=\"1\"", File.ReadAllText(Directory.GetFiles(uploads)[0]));
		// LogDate is set to today in dd/MM/yyyy format, and the label mirrors it. With no log it
		// stays empty, as the next test shows.
		Assert.Equal(DateTime.Now.ToString("dd/MM/yyyy"), PlayerPrefs.GetString("LogDate"));
		Assert.Equal(PlayerPrefs.GetString("LogDate"), Game.Find<UILabel>("LogDate/LogLabel").text);
	}

	static bool Listening(string port)
	{
		try
		{
			// A completed connection means the server is up. A refused one throws SocketException.
			new TcpClient("127.0.0.1", int.Parse(port)).Dispose();
			return true;
		}
		catch (SocketException)
		{
			return false;
		}
	}

	[Fact]
	public void AMissingLogStopsBeforeTheUpload()
	{
		game.Start();
		game.Run("click LogToServer", "wait 0.1");
		Assert.Equal("", PlayerPrefs.GetString("LogDate"));
		Assert.Equal("", Game.Find<UILabel>("LogDate/LogLabel").text);
	}

	[Theory]
	[InlineData(999, "999")]
	[InlineData(12345, "12.345")]
	[InlineData(123456, "123.5BN")]
	[InlineData(1234567, "1.2MN")]
	[InlineData(1234567890, "1.2MR")]
	public void MoneyIsGroupedOrShortenedByItsRange(int money, string shown)
	{
		// 999 is unchanged and 12345 gets a dot as group separator. From 123456 up, the value is
		// shortened to one decimal with a suffix for its range.
		Assert.Equal(shown, Library.GetMoneyFormatted(money));
	}

	[Theory]
	[InlineData(-5, "0")]
	[InlineData(999, "999")]
	[InlineData(12345, "12.3BN")]
	[InlineData(123456, "123.5BN")]
	public void ShortMoneyShowsNegativesAsZero(double money, string shown)
	{
		// Negatives show as 0. Unlike the full format, this one already shortens 12345.
		Assert.Equal(shown, Library.GetMoneyFormattedShort(money));
	}

	[Theory]
	[InlineData(0L, "0 Saniye")]
	[InlineData(125L, "2 Dakika 5 Saniye")]
	[InlineData(3600L, "1 Saat")]
	[InlineData(90061L, "1 Gün 1 Saat")]
	[InlineData(3000000000L, "4960 Hafta 2 Gün")]
	public void DurationsShowTheirTwoLargestUnits(long seconds, string shown)
	{
		// Only the two largest units are kept. Worked case: 3,000,000,000 s ÷ 604,800 gives 4960
		// weeks, and the remaining 192,000 s are 2 days plus 19,200 s, which are dropped. 3600
		// shows a single unit because nothing else remains.
		Assert.Equal(shown, Library.GetTimeFormatted(seconds));
	}

	[Fact]
	public void NamesAndOrdersAreSpelledOut()
	{
		// The name is URL-decoded, so + becomes a space and %2B a plus sign. Null gives an empty
		// string, as does day 8, which is out of range. Ordinals take a suffix that depends on the
		// number.
		Assert.Equal("Ali Veli+1", Library.getFormattedUsername("Ali+Veli%2B1"));
		Assert.Equal("", Library.getFormattedUsername(null));
		Assert.Equal("Pazartesi Günü", Library.GetDay(1));
		Assert.Equal("", Library.GetDay(8));
		Assert.Equal("Aralık", Library.GetMonth(12));
		Assert.Equal("3.lüğü", Library.GetOrderString(3));
		Assert.Equal("7.liği", Library.GetOrderString(7));
	}
}
