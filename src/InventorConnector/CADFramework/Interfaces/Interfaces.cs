namespace InventorConnector.CADFramework.Interfaces
{
    /// <summary>
    /// Reads the exchanges stored in an Inventor document (see <see cref="Models.ExchangeReader"/>).
    /// </summary>
    public interface IExchangeReader
    {
    }

    /// <summary>
    /// Records the exchanges of an Inventor document in its attribute sets (see <see cref="Models.ExchangeCreator"/>).
    /// </summary>
    public interface IExchangeCreator
    {
    }

    /// <summary>
    /// Manages the exchange attribute sets of an Inventor document (see <see cref="Models.AttributeManager"/>).
    /// </summary>
    public interface IAttributeManager
    {
    }

    /// <summary>
    /// Reads and changes the Inventor model for the exchange workflows (see <see cref="Models.InventorApiService"/>).
    /// </summary>
    public interface IInventorApiService
    {
    }
}
