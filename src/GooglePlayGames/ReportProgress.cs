#if (UNITY_ANDROID || (UNITY_IPHONE && !NO_GPGS))
#define USES_PLATFORM_API
#endif

#if USES_PLATFORM_API
namespace GooglePlayGames{

	/// <summary>
	/// Delegate representing the native code that will submit achievement progress
	/// to the network.  
	/// Every time our code wants to increment or unlock an achievement, it will
	/// call one of these delegates to actually do the work on the network.
	/// Ideally, those calls should reach the network within N ms under normal
	/// circumstances.
	/// Only one of these can be active at a time, so code that uses it will need
	/// to check if it is non-null before calling (and wait until the parameter
	/// becomes non-null during initialization).
	/// </summary>
	internal delegate void ReportProgress(string id, double progress, System.Action<bool> callback);
}
#endif
