using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.UI.Messages.Interfaces;
using System.Collections.Generic;

namespace Autodesk.DataExchange.UI.Messages.Requests;

/// <summary>
/// Wrapper for all the input parameters required to create a new DataExchange.
/// </summary>
internal class CreateExchangeParams
{
    /// <summary>
    /// Creates a new instance of the CreateExchangeParams class.
    /// </summary>
    public CreateExchangeParams() { }

    /// <summary>
    /// Hub ID where to create the DataExchange.
    /// </summary>
    public string HubId { get; set; } = string.Empty;

    /// <summary>
    /// Region of the ACC hub.
    /// </summary>
    public string HubRegion { get; set; } = string.Empty;

    /// <summary>
    /// Project ID (from DM Project or ACC project) where to create the DataExchange.
    /// </summary>
    public string ProjectId { get; set; } = string.Empty;

    /// <summary>
    /// Project name (from DM Project or ACC project) where to create the DataExchange.
    /// </summary>
    public string ProjectName { get; set; } = string.Empty;

    /// <summary>
    /// Folder ID (Data Management Folder or ACC folder) where to create the DataExchange.
    /// </summary>
    public string FolderId { get; set; } = string.Empty;

    /// <summary>
    /// Folder name (Data Management Folder or ACC folder) where to create the DataExchange.
    /// </summary>
    public string FolderName { get; set; } = string.Empty;

    /// <summary>
    /// Folder path (Data Management Folder or ACC folder) where to create the DataExchange.
    /// </summary>
    public string FolderPath { get; set; } = string.Empty;

    /// <summary>
    /// Name of the DataExchange.
    /// </summary>
    public string ExchangeName { get; set; } = string.Empty;

    /// <summary>
    /// Description of the DataExchange.
    /// </summary>
    public string ExchangeDescription { get; set; } = string.Empty;

    /// <summary>
    /// Additional arbitrary attributes.
    /// </summary>
    public Dictionary<string, string> Attributes { get; set; } = new Dictionary<string, string>();

    /// <summary>
    /// Type of the project of the DataExchange.
    /// </summary>
    public ProjectType ProjectType { get; set; }
}

/// <summary>
/// Message requesting the host to create a DataExchange on the current document using a custom installation flow.
/// The host responds with a CreateExchangeResponse.
/// </summary>
internal class CreateExchangeRequest : BaseRequest
{
    /// <summary>
    /// Params is null if absent from the JSON. Inside it, string fields default to empty strings
    /// and Attributes to an empty dictionary, so fields missing from the JSON never arrive as null.
    /// </summary>
    internal const string CreateExchangeRequestStr = nameof(CreateExchangeRequest);
    /// <summary>
    /// The creation parameters.
    /// </summary>
    public CreateExchangeParams Params { get; set; }
}
