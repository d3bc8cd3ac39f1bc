#region Using Directives

using System;

#endregion

namespace Maestro.Application.Controls
{
	/// <summary>
	/// Helper routines for working with user-controlled HTML content.
	/// </summary>
	public static class MarkupUtility
	{
		/// <summary>
		/// Generates a progress bar based on the parameters and expands it
		/// based on the standard HTML popup layout.
		/// </summary>
		/// <param name="template">A HTML template based on the standard popup template.</param>
		/// <param name="displayText">Text to display inside the progress bar.</param>
		/// <param name="position">Position on the progress bar.</param>
		/// <param name="total">Total number of units to display inside the progress bar.</param>
		public static string GenerateProgressBar(string template, string displayText, int position, int total)
		{
			// For example, position 3 and total 10 give Used 3 and Remaining 7. Nothing is
			// clamped, so a position above total gives a negative Remaining.
			int remaining = total - position;
			template = template.Replace("{Text}", displayText);
			template = template.Replace("{Remaining}", remaining.ToString());
			template = template.Replace("{Used}", position.ToString());

			return template;
		}
	}
}
