/*
 * Holds the build and release settings as public static fields that any code can read or reassign:
 * one enum per setting with a current choice, plus product name, bundle identifier and version
 * strings. The fields are independent, and nothing here checks that the platform, architecture and
 * texture compression agree.
 */
using UnityEngine;

public static class AppParameters {
	
	public enum PlatformType { Android, iOS, WebPlayer, Windows, Mac, Linux, WindowsPhone8, WindowsStore8, BlackBerry };
	public static PlatformType CurrentPlatformType = PlatformType.Android;
	
	public enum PlatformArchitecture { Android, iPhone, WebPlayer, WebPlayerStreamed, StandaloneWindows, StandaloneWindows64, StandaloneOSXIntel, StandaloneOSXIntel64, StandaloneOSXUniversal, StandaloneLinuxUniversal, StandaloneLinux, StandaloneLinux64, WP8Player, MetroPlayer, BB10 };
	/// <summary>
	/// Finer-grained than PlatformType, so one platform maps to several values; set it alongside
	/// CurrentPlatformType.
	/// </summary>
	public static PlatformArchitecture CurrentPlatformArchitecture = PlatformArchitecture.Android;
	
	public enum ReleaseType { Dev, Beta, Release, Demo };
	public static ReleaseType CurrentReleaseType = ReleaseType.Release;

	public enum DistributionPlatform { Default, GooglePlay, AmazonStore, OUYA, GameStick, MyWebsite, Kongregate, AppWorld };
	public static DistributionPlatform CurrentDistributionPlatform = DistributionPlatform.GameStick;

	public enum TextureCompression { PVRTC, DXT, ATC, ETC, Generic, Default };
	/// <summary>
	/// Kept separate from the platform fields, so a change of platform does not update it.
	/// </summary>
	public static TextureCompression CurrentTextureCompression = TextureCompression.ATC;

	public static string CurrentAppProductName = "Soccertron";
	public static string CurrentAppBundleIdentifier = "com.norronia.soccertron";
	/// <summary>
	/// Kept as a string, so any ordering of versions would compare text, not numbers.
	/// </summary>
	public static string CurrentAppBundleVersion = "14.7.24";
}
