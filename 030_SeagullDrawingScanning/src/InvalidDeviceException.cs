/*
 * Exception that marks a chosen device as unusable, prompting re-selection.
 */
using System;

namespace Seagull.Drawing.Scanning
{
	internal class InvalidDeviceException : ApplicationException
	{
	}
}
