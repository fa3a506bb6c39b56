/*
 * Integer and byte codes for app store, publisher and operating system, grouped as constants in
 * static classes so they can be used in switch cases and packet fields. The byte-typed PubType and
 * OSType constants match the byte fields of the login and version request payloads.
 */
namespace WebSharedLib.Define
{
	public static class AppStoreType
	{
		public const int GOOGLEPLAY	= 0;
		public const int APPSTORE		= 1;
		public const int TSTORE		= 2;
		public const int UPLUS			= 3;
		public const int OLLEH			= 4;
		public const int NSTORE		= 5;
		public const int QIHOO360		= 6;
		public const int CAYENNE		= 7;
		public const int FET			= 8;
		public const int NMPAY			= 9;
		public const int ASHOP			= 10;
		public const int ONETWOCALL	= 11;
		public const int TRUEMONEY		= 12;
		public const int KAKAOMARKET	= 13;
	}
	
	public static class PubType
	{
		public const byte KAKAO		= 0;
		public const byte FenretoS	= 1;
	}
	
	public static class OSType
	{
		public const byte ANDROID		= 0;
		public const byte IOS			= 1;
	}
}
