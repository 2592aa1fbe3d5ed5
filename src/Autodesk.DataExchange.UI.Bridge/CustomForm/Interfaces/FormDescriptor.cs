using System.Collections.Generic;

namespace Autodesk.DataExchange.UI.CustomForm.Interfaces
{
    /// <summary>
    /// Form descriptor.
    /// </summary>
    public interface IFormDescriptor : IInputDescriptor
    {
        /// <summary>
        /// Whether the form has enough information to commit the data.
        /// </summary>
        bool IsReadyToCommit { get; }

        /// <summary>
        /// List of descriptors to include in the form.
        /// </summary>
        List<IInputDescriptor> InputDescriptors { get; }
    }
}
