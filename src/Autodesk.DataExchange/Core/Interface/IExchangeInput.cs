/*
 * Holds what a caller gives to create an exchange: its title, description, attributes, and the
 * hub, project and folder it goes in.
 */
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Models;
using System.Collections.Generic;

namespace Autodesk.DataExchange.Core.Interface
{
    public interface IExchangeInput
    {
        Dictionary<string, string> Attributes { get; set; }
        string ExchangeDescription { get; set; }
        string ExchangeTitle { get; set; }
        string FolderID { get; set; }
        string FolderPath { get; set; }
        string HubId { get; set; }
        string HubRegion { get; set; }
        string ProjectID { get; set; }
        string ProjectName {  get; set; }
        /// <summary>
        /// Nullable, so a caller may leave the project type unset.
        /// </summary>
        ProjectType? ProjectType { get; set; }
    }
}
