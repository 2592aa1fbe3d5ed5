/*
 * Event reporting a progress step id and its percentage under the type "UpdateProgressStep".
 */
using Autodesk.DataExchange.UI.HostEvents;
using Newtonsoft.Json;

namespace Autodesk.DataExchange.UI.HostEvents
{
    internal class UpdateProgressStep : BaseEvent
    {

        public string StepId { get; private set; } = String.Empty;

        /// <summary>
        /// JsonConstructor marks this constructor for Newtonsoft to use when deserializing,
        /// matching stepId and percentage by parameter name.
        /// </summary>
        [JsonConstructor]
        public UpdateProgressStep(string stepId, double percentage) : base("UpdateProgressStep")
        {
            StepId=stepId;
            Percentage=percentage;
        }

        public double Percentage { get; private set; }
    }
}
