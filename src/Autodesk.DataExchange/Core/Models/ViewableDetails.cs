using Autodesk.DataExchange.Core.Enums;

namespace Autodesk.DataExchange.Core.Models
{
    /// <summary>
    /// ViewableDetails provides  viewable status by exchange id
    /// </summary>
    public class ViewableDetails
    {
        /// <summary>
        /// Exchange Id to get vieable generation status
        /// </summary>
        public string ExchangeId { get; set; }
        /// <summary>
        /// viewable generation status for exchange id 
        /// </summary>
        public ViewableGenerationStatus Status { get; set; }

        /// <summary>
        /// Sets Status to None explicitly instead of relying on the enum's zero value.
        /// </summary>
        public ViewableDetails()
        {
            Status = ViewableGenerationStatus.None;
        }
    }
}
