/*
 * Implements ISourceProvider with fixed results and no state: an empty id and a null object.
 */
using Autodesk.DataExchange.Core.Interface;

namespace Autodesk.DataExchange.SourceProvider
{
    public class SourceProvider : ISourceProvider
    {
        public string GetId()
        {
            return string.Empty;
        }

        /// <summary>
        /// Every call returns null, never a constructed object.
        /// </summary>
        public object GetObject()
        {
            return null;
        }
    }
}
