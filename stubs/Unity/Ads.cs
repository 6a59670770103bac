// Plain stand-ins for the ad, analytics and device services the game calls: GoogleMobileAds.Api
// (prints `ads: ...`; an interstitial is loaded after LoadAd, or raises OnAdFailedToLoad when a
// test sets noFill, and Show raises OnAdClosed as a player closing it), TapjoyUnity (prints `tapjoy: ...`) and LocalNotification (keeps the pending
// reminders and prints `notification: ...` with their ids after each call).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, TopLeft }

	public class AdSize
	{
		public int width, height;
		public AdSize(int width, int height) { this.width = width; this.height = height; }
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			Console.WriteLine("ads: banner " + size.width + "x" + size.height + " at " + position);
		}

		public void LoadAd(AdRequest request) { Console.WriteLine("ads: banner loaded"); }
		public void Hide() { Console.WriteLine("ads: banner hidden"); }
		public void Show() { Console.WriteLine("ads: banner shown"); }
		public void Destroy() { Console.WriteLine("ads: banner destroyed"); }
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class InterstitialAd
	{
		public static bool noFill;
		bool loaded;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		/// <summary>
		/// The ad unit id is ignored and LoadAd finishes at once, unlike the real SDK, which loads
		/// asynchronously and raises its events later.
		/// </summary>
		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request)
		{
			if (noFill)
			{
				Console.WriteLine("ads: interstitial failed to load");
				OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
				return;
			}
			loaded = true;
			Console.WriteLine("ads: interstitial loaded");
		}

		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			Console.WriteLine("ads: interstitial shown");
			Console.WriteLine("ads: interstitial closed");
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}

		public void Destroy() { Console.WriteLine("ads: interstitial destroyed"); }
	}
}

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public static void TrackEvent(string name) { Console.WriteLine("tapjoy: " + name); }
		public static void TrackEvent(string name, long value) { Console.WriteLine("tapjoy: " + name + " " + value); }

		/// <summary>
		/// Only category, name and parameter1 are printed; parameter2 and value are dropped, unlike
		/// Tapjoy, which tracks all five.
		/// </summary>
		public static void TrackEvent(string category, string name, string parameter1, string parameter2, long value)
		{
			Console.WriteLine("tapjoy: " + category + " " + name + " " + parameter1);
		}
	}
}

public static class LocalNotification
{
	public enum NotificationExecuteMode { Inexact, Exact, ExactAndAllowWhileIdle }

	public static readonly SortedDictionary<int, string> pending = new SortedDictionary<int, string>();

	public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode executeMode)
	{
		pending[id] = title + ": " + message;
		Console.WriteLine("notification: set " + id + " in " + delay + "s \"" + title + "\" \"" + message + "\"; pending " + string.Join(",", pending.Keys));
	}

	public static void CancelNotification(int id)
	{
		pending.Remove(id);
		Console.WriteLine("notification: cancel " + id + "; pending " + string.Join(",", pending.Keys));
	}
}
