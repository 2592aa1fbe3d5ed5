namespace Autodesk.DataExchange.UI.CustomForm.Interfaces
{
    /// <summary>
    /// Descriptor for a checkbox input.
    /// </summary>
    public interface ICheckboxDescriptor : IInputDescriptor
    {
        /// <summary>
        /// Whether the checkbox should be checked.
        /// </summary>
        bool Checked { get; }
    }
}
