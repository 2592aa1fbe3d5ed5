namespace Autodesk.DataExchange.Models
{
    /// <summary>
    /// Details of an exchange to create in an ACC or BIM 360 project folder.
    /// </summary>
    public class ExchangeCreateRequestACC : ExchangeCreateRequestBase
    {
        /// <summary>
        /// Path of the folder of the exchange file.
        /// </summary>
        public string FolderPath { get; set; }

        /// <summary>
        /// Name of the exchange file.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// URN of the folder of the exchange file.
        /// </summary>
        public string ACCFolderURN { get; set; }

        /// <summary>
        /// File name, folder URN, project id and hub id, as the ACC hosting provider reads them.
        /// </summary>
        public override object[] GetHostParameters()
        {
            return new object[] { FileName, ACCFolderURN, ProjectId, HubId };
        }
    }
}
