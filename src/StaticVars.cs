using System;

/// <summary>
/// Flags shared across scenes.
/// </summary>
public class StaticVars
{
	// Touch input until stick or d-pad input turns it off.
	[NonSerialized]
	public static bool isTouchScreen = true;
	// Ads stay on until the saved flag or a purchase turns them off.
	[NonSerialized]
	public static bool showAds = true;
	// The lite edition; nothing turns it off.
	[NonSerialized]
	public static bool liteMode = true;
}
