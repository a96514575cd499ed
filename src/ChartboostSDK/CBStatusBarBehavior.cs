using UnityEngine;

namespace ChartboostSDK
{
	/// <summary>
	/// Enumeration of status bar behaviors.
	/// </summary>
	public enum CBStatusBarBehavior
	{
		/// <summary>
		/// Ignore changes to the status bar and allow the ad to overlap it.
		/// </summary>
	   	Ignore,
		/// <summary>
		/// Only respect the status bar unless the navigation buttons (e.g. back) are pressed.
		/// </summary>
		RespectButtons,
		/// <summary>
		/// Respect the status bar at all times.
		/// </summary>
		Respect
	};
}
