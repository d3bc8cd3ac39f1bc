/*
 * Declares five filter kinds, numbered zero to four in order.
 */
namespace Seagull.DataViewer.Messages
{
    enum FilterTypes
    {
        /// <summary>
        /// As value zero, an unset field of this type reads None.
        /// </summary>
        None,
        All,
        ByApplication,
        ByComputer,
        Custom, 
    }

}
