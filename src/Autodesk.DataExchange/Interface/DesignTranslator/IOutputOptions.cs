namespace Autodesk.DataExchange.Interface.DesignTranslator
{
    /// <summary>
    /// Options of the output (consumer) of a design translation.
    /// </summary>
    internal interface IOutputOptions : IOptions
    {
    }
}
