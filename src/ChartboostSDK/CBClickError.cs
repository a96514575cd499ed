using UnityEngine;

namespace ChartboostSDK
{
	/// <summary>
	/// Enumeration of client errors.
	/// </summary>
	public enum CBClickError
	{
		/// <summary>
		/// No explicit values, so member order fixes each underlying integer.
		/// </summary>
		UriInvalid,
		UriUnrecognized,
		AgeGateFailure,
		Internal
	};
}
