namespace Autodesk.DataExchange.UI.CustomForm.Interfaces
{
    /// <summary>
    /// Extends base InputDescriptor to add alert specific properties.
    /// </summary>
    public interface IAlertDescriptor : IInputDescriptor
    {
        /// <summary>
        /// Severity
        /// </summary>
        string Severity { get; }

        /// <summary>
        /// Variant
        /// </summary>
        string Variant { get; }
    }
}
