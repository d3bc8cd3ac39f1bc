/*
 * Defines a callback type taking one LabelObject and returning nothing.
 */
namespace Seagull.DataViewer.BarTender
{
    internal delegate void DelegateLabelObject(Seagull.DataViewer.DataAccess.LabelObject labelObject);
}
