using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Autodesk.DataExchange.Insights.SessionManager
{
    /// <summary>
    /// StartSession returns the id that StopSession takes, and GetSharedInstance hands out the one
    /// shared manager.
    /// </summary>
    internal interface ISessionManager
    {
        /// <summary>
		/// Is the current session cancelled
		/// </summary>
        bool IsCurrentSessionCancelled { get; }

        /// <summary>
        /// Set output directory for metric files
        /// </summary>
        /// <param name="path">Directory path to set as output directory</param>
        void SetOutputDirectory(string path);

        /// <summary>
        /// Return an instance of the shared session manager
        /// </summary>
        /// <returns>SessionManager</returns>
        ISessionManager GetSharedInstance();

        /// <summary>
        /// Starts recording the session.
        /// </summary>
        /// <param name="exchangeInfos">Exchange information if any</param>
        /// <param name="operationType">type of the operation</param>
        /// <returns>sessionId</returns>
        string StartSession(OperationType operationType, IEnumerable<ExchangeInfo>? exchangeInfos = null);

        /// <summary>
        /// Disables the session manager
        /// </summary>
        /// <returns>true if disabling was successful</returns>
        bool DisableSessionManager();

        /// <summary>
        /// (Re)enable the session manager after it has been disabled with DisableSessionManager()
        /// </summary>
        void EnableSessionManager();

        /// <summary>
        /// Logs an error
        /// </summary>
        /// <param name="exception">Current Exception</param>
        void LogError(Exception exception);

        /// <summary>
        /// Logs an error message
        /// </summary>
        /// <param name="errorMessage">Error message</param>
        /// <param name="callerName">[return:CallerMemberName]</param>
        void LogError(string errorMessage, [System.Runtime.CompilerServices.CallerMemberName] string? callerName = null);

        /// <summary>
        /// Logs an error for adp analytics
        /// </summary>
        /// <param name="exception">Current exception</param>
        /// <param name="callerName">[return:CallerMemberName]</param>
        void LogErrorAdp(Exception exception, [System.Runtime.CompilerServices.CallerMemberName] string? callerName = null);

        /// <summary>
        /// Set when an exception occurs during a session
        /// </summary>
        /// <param name="exception">Current exception</param>
        void SetCurrentSessionAsFailed(Exception exception);

        /// <summary>
        /// Set the current session as cancelled
        /// </summary>
        void SetCurrentSessionAsCancelled();

        /// <summary>
        /// Set the session as aborted by connector
        /// </summary>
        /// <param name="ErrorMessage">Error message from connector</param>
        void SetCurrentSessionAsAbortedByConnector(string ErrorMessage);

        /// <summary>
        /// Set current session exchange information
        /// </summary>
        void SetCurrentSessionExchangeInfos(IEnumerable<ExchangeInfo> exchangeInfos);

        /// <summary>
        /// Clear existing current session data
        /// </summary>
        void ClearCurrentSessionInfos();

        /// <summary>
        /// Set an element count entry in current session element count dictionary
        /// </summary>
        /// <param name="exchangeId">Exchange Id for whose element count has to be updated</param>
        /// <param name="elementCounts">Element count dictionary to be inserted</param>
        void SetCurrentSessionElementCounts(string exchangeId, Dictionary<string, int> elementCounts);

        /// <summary>
        /// Sends the session record.
        /// </summary>
        /// <param name="sessionId">The identifier of the session</param>
        void StopSession(string sessionId);

        /// <summary>
        /// Get the Skipped Element Report Path for current session
        /// </summary>
        /// <returns>path to the folder which is having the skipped element report</returns>
        string GetSkippedElementReportPath();

        /// <summary>
        /// Sets the skipped element report directory
        /// </summary>
        /// <param name="path"></param>
        void SetSkippedElementReportDirectory(string path);

        /// <summary>
        /// Add a workflow attribute to include in the analytics event
        /// </summary>
        /// <param name="key">The key for the attribute</param>
        /// <param name="value">The value for the attribute</param>
        void AddWorkflowAttribute(string key, string value);

        /// <summary>
        /// Add an exchange-specific workflow attribute to include in the analytics event
        /// </summary>
        /// <param name="exchangeId">The exchange id this attribute applies to</param>
        /// <param name="key">The key for the attribute</param>
        /// <param name="value">The value for the attribute</param>
        void AddExchangeWorkflowAttribute(string exchangeId, string key, string value);

        /// <summary>
        /// Clear all workflow attributes
        /// </summary>
        void ClearWorkflowAttributes();
    }

    /// <summary>
    /// Possible operations
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    enum OperationType
    {
        /// <summary>
        /// StringEnumConverter writes and reads these EnumMember strings, so the Value string, not
        /// the C# name, is what appears in JSON. Changing a Value changes what is written. Unknown
        /// = 0 is what an unset OperationType field holds.
        /// </summary>
        [EnumMember(Value = "Unknown")]
        Unknown = 0,

        [EnumMember(Value = "CreateExchange")]
        CreateExchange,

        [EnumMember(Value = "UpdateExchange")]
        UpdateExchange,

        [EnumMember(Value = "DeleteExchange")]
        DeleteExchange,

        [EnumMember(Value = "GetExchange")]
        GetExchange,

        [EnumMember(Value = "LoadExchange")]
        LoadExchange,

        [EnumMember(Value = "LoadLatestExchange")]
        LoadLatestExchange,
        
        [EnumMember(Value = "CreateUpdateExchange")]
        CreateUpdateExchange,

        /// <summary>
        /// Numeric values follow declaration order, so new members go at the end to keep existing
        /// numbers unchanged.
        /// </summary>
        [EnumMember(Value = "CancelExchange")]
        CancelExchange
    }

    /// <summary>
    /// Possible statuses for session.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    enum SessionStatus
    {
        /// <summary>
        /// Started = 0 is the value a new Session's Status holds until something sets it.
        /// </summary>
        [EnumMember(Value = "Started")]
        Started = 0, // Session was started

        [EnumMember(Value = "Completed")]
        Completed, // Session completed without interuption

        [EnumMember(Value = "CompletedWithErrors")]
        CompletedWithErrors, // Session completed with errors

        [EnumMember(Value = "Failed")]
        Failed, // Session completed with an error

        [EnumMember(Value = "AbortedByConnector")]
        AbortedByConnector, // Session aborted by connector

        [EnumMember(Value = "CancelledByUser")]
        CancelledByUser // Session was cancelled by the user
    }
}
