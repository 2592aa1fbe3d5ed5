using Autodesk.DataExchange.ProgressManager.Enums;
using System.Collections.Generic;

namespace Autodesk.DataExchange.ProgressManager.Interfaces
{
    /// <summary>
    /// Interface to operate <see cref="ProgressStepProvider"/>
    /// </summary>
    public interface IProgressStepProvider
    {
        /// <summary>
        /// Creates the Default ProgressSteps for the given operation and returns them.
        /// </summary> 
        public IEnumerable<ProgressStepDefinition> GetDefaultSteps(Operation operation);
    }
}
