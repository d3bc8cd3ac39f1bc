using System.Collections.Generic;

namespace Seagull.Controls.LabelBrowser.Core
{
	/// <summary>
	/// Provider of flattened item lists.
	/// </summary>
	/// <typeparam name="T">The type of item in the list. Typically distinct instances
	/// of this class are used for each underlying item type.</typeparam>
	public interface IItemsProvider<T>
	{
		/// <summary>
		/// Fetches the total number of items available.
		/// </summary>
		/// <returns></returns>
		int FetchCount();

		/// <summary>
		/// Fetches a range of items.
		/// </summary>
		/// <param name="startIndex">The start index.</param>
		/// <param name="count">The number of items to fetch.</param>
		/// <returns></returns>
		IList<T> FetchRange(int startIndex, int count);

		/// <summary>
		/// Validates if the range is still valid
		/// </summary>
		/// <param name="startIndex">Start index.</param>
		/// <param name="count">Count.</param>
		/// <param name="list">List.</param>
		/// <returns></returns>
		bool ValidateRange(int startIndex, int count, IList<T> list);
	}
}
