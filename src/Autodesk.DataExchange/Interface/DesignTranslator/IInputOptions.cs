namespace Autodesk.DataExchange.Interface.DesignTranslator
{
    /// <summary>
    /// Options of the input (producer) of a design translation.
    /// </summary>
    internal interface IInputOptions : IOptions
    {
    }
}
