namespace InventorConnector.FDXApiService.Interfaces
{
    /// <summary>
    /// Calls of the Data Exchange SDK the Inventor connector makes (see <see cref="Models.FdxApiServices"/>).
    /// </summary>
    public interface IFDXApiServices
    {
    }
}
