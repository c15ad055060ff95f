// Stand-in for the Umeng analytics SDK (Umeng.Analytics and Umeng.GA game analytics).
// Records nothing and sends nothing.
namespace Umeng
{
	public class Analytics
	{
		public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { }
		public static void SetLogEnabled(bool value) { }
		public static void Event(string eventId) { }
	}

	public class GA : Analytics
	{
		public enum BonusSource { Wanjiazengsong }
		public enum PaySource { DianXin }

		public static void ProfileSignIn(string userId) { }
		public static void ProfileSignOff() { }
		public static void SetUserLevel(int level) { }
		public static void StartLevel(string level) { }
		public static void FinishLevel(string level) { }
		public static void FailLevel(string level) { }
		public static void Use(string item, int amount, double price) { }
		public static void Buy(string item, int amount, double price) { }
		public static void Bonus(double coin, BonusSource source) { }
		public static void Bonus(string item, int amount, double price, BonusSource source) { }
		public static void Pay(double cash, PaySource source, string item, int amount, double price) { }
	}
}
