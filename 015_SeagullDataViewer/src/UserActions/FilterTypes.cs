/*
 * Filter kinds for the permission-check view, kept as navigation link tags.
 */
namespace Seagull.DataViewer.UserActions;

internal enum FilterTypes
{
	None,
	All,
	ByAction,
	ByUser,
	ByComputer,
	Denied,
	Custom
}
