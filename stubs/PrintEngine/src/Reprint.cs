// Stands in for the print engine SDK's reprint namespace: callers import it and use none of its
// members, so it holds only this marker.
namespace Seagull.BarTender.Print.Reprint
{
    internal static class Namespace
    {
    }
}
