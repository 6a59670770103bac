/*
 * Static formatters for money, durations, usernames, weekday and month names, and ordinals,
 * producing Turkish text. Money below 100000 gets dot-separated thousand groups. Larger amounts
 * are divided down, shown with at most one decimal, and given a suffix.
 */
using System;

namespace com.belteno.sinaptik {
	public class Library {

		public Library () {

		}

		public static string GetMoneyFormatted(int money) {
			return Library.GetMoneyFormatted((double)money);

		}

		public static string GetMoneyFormatted(double money) {
			// For example, 250000 gives "250BN" and 2500000 gives "2.5MN". "#.#" drops a zero
			// decimal and uses the current culture's separator.
			if (money < 100000)
				return Library.FormatMoney(money);
			
			else if (money < 1000000)
				return (money / 1000).ToString ("#.#") + "BN";

			else if (money < 1000000000)
				return (money / 1000000).ToString ("#.#") + "MN";

			else
				return (money / 1000000000).ToString ("#.#") + "MR";
		}

		static string FormatMoney(double money) {
			// Groups the digit string in threes from the right. For example, 12345 gives "12.345".
			string tempMoney = string.Empty + money;
			string finalMoney = string.Empty;

			while(tempMoney.Length > 3) {
				finalMoney = "." + tempMoney.Substring(tempMoney.Length - 3) + finalMoney;
				tempMoney = tempMoney.Substring(0, tempMoney.Length - 3);
			}

			finalMoney = tempMoney + finalMoney;
			return finalMoney;
		}

		public static string GetMoneyFormattedShort(double money) {
			// Negative amounts show "0", and amounts under 1000 show unchanged. Below 100000
			// amounts are shown in thousands, so 1500 gives "1.5BN". Anything larger goes to
			// GetMoneyFormatted.
			if (money < 0)
				return "0";

			else if (money < 1000)
				return string.Empty + money;

			else if (money < 100000)
				return (money / 1000).ToString ("#.#") + "BN";

			else
				return Library.GetMoneyFormatted (money);
		}

		public static string GetTimeFormatted(long second) {
			// Example: 90061 gives "1 Gün 1 Saat".
			int week = (int)(second / (60 * 60 * 24 * 7));
			// Each unit takes its whole count and keeps the remainder for the next.
			second %= (60 * 60 * 24 * 7);

			int day = (int)(second / (60 * 60 * 24));
			second %= (60 * 60 * 24);

			int hour = (int)(second / (60 * 60));
			second %= (60 * 60);

			int minute = (int)(second / (60));
			second %= (60);

			// Only the largest nonzero unit and the next one are shown, and the second is dropped
			// when zero. So 86460 (1 day, 0 hours, 1 minute) gives "1 Gün".
			if (week > 0) {
				if (day > 0)
					return week + " Hafta " + day + " Gün";
				else
					return week + " Hafta";
			} else if (day > 0) {
				if (hour > 0)
					return day + " Gün " + hour + " Saat";
				else
					return day + " Gün";
			} else if (hour > 0) {
				if (minute > 0)
					return hour + " Saat " + minute + " Dakika";
				else
					return hour + " Saat";
			} else if (minute > 0) {
				if (second > 0)
					return minute + " Dakika " + second + " Saniye";
				else
					return minute + " Dakika";
			} else {
				return second + " Saniye";
			}
		}

		public static string getFormattedUsername(string username) {
			if (username == null)
				return string.Empty;

			// Treats '+' as a space before percent-decoding, so an encoded plus stays a plus.
			return Uri.UnescapeDataString(username.Replace( "+", " " ));
		}

		/// <summary>
		/// Days are numbered 1 to 7; 0 and any other value give an empty string.
		/// </summary>
		public static string GetDay(int day) {
			switch(day) {
			case 0:
				return string.Empty;
			case 1:
				return "Pazartesi Günü";
			case 2:
				return "Salı Günü";
			case 3:
				return "Çarşamba Günü";
			case 4:
				return "Perşembe Günü";
			case 5:
				return "Cuma Günü";
			case 6:
				return "Cumartesi Günü";
			case 7:
				return "Pazar Günü";
			default :
				return string.Empty;
			}
		}

		/// <summary>
		/// Months are 1 to 12; anything else gives an empty string.
		/// </summary>
		public static string GetMonth(int month) {
			switch(month) {
			case 0:
				return string.Empty;
			case 1:
				return "Ocak";
			case 2:
				return "Şubat";
			case 3:
				return "Mart";
			case 4:
				return "Nisan";
			case 5:
				return "Mayıs";
			case 6:
				return "Haziran";
			case 7:
				return "Temmuz";
			case 8:
				return "Ağustos";
			case 9:
				return "Eylül";
			case 10:
				return "Ekim";
			case 11:
				return "Kasım";
			case 12:
				return "Aralık";
			default :
				return string.Empty;
			}
		}

		/// <summary>
		/// Numbers 0 to 5 get fixed suffixes, and any other number falls back to ".liği".
		/// </summary>
		public static string GetOrderString(int order) {
			switch(order) {
			case 0:
				return "0.lığı";
			case 1:
				return "1.liği";
			case 2:
				return "2.liği";
			case 3:
				return "3.lüğü";
			case 4:
				return "4.lüğü";
			case 5:
				return "5.liği";
			default:
				return order + ".liği";
			}
		}
	}
}
