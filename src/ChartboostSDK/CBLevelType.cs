using UnityEngine;

namespace ChartboostSDK
{
	/// <summary>
	/// Enumeration of Level Types.
	/// </summary>
	public enum CBLevelType {
		/// <summary>
		/// Explicit values start at 1, so default(CBLevelType), which is 0, names no member.
		/// </summary>
		HIGHEST_LEVEL_REACHED = 1,
		CURRENT_AREA          = 2,
		CHARACTER_LEVEL       = 3,
		/// <summary>
		/// Advancement through sequential levels.
		/// </summary>
		OTHER_SEQUENTIAL      = 4,
		/// <summary>
		/// Advancement through non-sequential levels.
		/// </summary>
		OTHER_NONSEQUENTIAL   = 5
	}
}
