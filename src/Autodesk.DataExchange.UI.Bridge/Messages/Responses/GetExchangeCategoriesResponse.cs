using Autodesk.DataExchange.UI.Messages.Interfaces;
using System.Collections.Generic;

namespace Autodesk.DataExchange.UI.Messages.Responses
{
    /// <summary>
    /// Response to a GetExchangeCategoriesRequest that returns the list of exchange categories
    /// </summary>
    internal class GetExchangeCategoriesResponse : BaseResponse
    {
        /// <summary>
        /// Upon creation link the original request
        /// </summary>
        /// <param name="originalRequest"></param>
        internal GetExchangeCategoriesResponse(IMessage? originalRequest) : base(originalRequest)
        { }

        /// <summary>
        /// Returns all of the categories currently loaded in the session.
        /// </summary>
        public IEnumerable<string> Categories => categories;

        /// <summary>
        /// Appends the provided category to the local list
        /// </summary>
        /// <param name="category"></param>
        internal void Add(string category) => categories.Add(category);

        /// <summary>
        /// Appends in order without removing duplicates. A null sequence makes List.AddRange throw
        /// ArgumentNullException.
        /// </summary>
        internal void AddRange(System.Collections.Generic.IEnumerable<string> categories)
        {
            // The this. qualifier is required here because the parameter has the same name as the
            // field and hides it.
            this.categories.AddRange(categories);
        }

        // Our list of categories
        private readonly List<string> categories = new List<string>();
    }
}
