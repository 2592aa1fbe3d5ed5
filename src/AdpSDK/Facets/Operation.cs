using System;
using System.IO;
using System.Collections.Generic;
using System.Text.Json;
using System.ComponentModel;

namespace Autodesk.CalvoRia.Facets
{
    /// <summary>
    /// Operation class conforms to operation schema
    /// 
    /// This class is used to define an ADP object for the operation being performed by the product being instrumented; e.g. measure.
    /// </summary>
    public class Operation : Base
    {
        /// <summary>
        /// To set the unique identifier, you need to set the process attribution provider, identify whether or not a correlation_id is crossing components and how to maintain the multi-step correlation controls; uuid08 - 4080-80xxxxxx-guid
        /// Uid handle in binary 32 byte array format; 08 - 4 0 5, 4 0 (serial data size), 80 private uid
        /// format; 80xxxxxx Type, Process, Component and 10 digit base64
        /// </summary>
        public string OperationId
        {
            get => (string)Data!["operation_id"]!;
            set => Data!["operation_id"] = value;
        }

        /// <summary>
        ///   Describes the general function performed; for example create file, activate license, start up etc; see schema spreadsheet for names to use. 
        /// </summary>
        public string OperationType
        {
            get => (string)Data!["operation_type"]!;
            set => Data!["operation_type"] = value;
        }

         /// <summary>
        /// Granular segmentation of OperationType. 
        /// </summary>
        public string OperationStage
        {
            get => (string)Data!["operation_stage"]!;
            set => Data!["operation_stage"] = value;
        }

        /// <summary>
        /// Status property of an Operation object
        /// </summary>
        public enum OperationStatusEnum
        {
            /// <summary>
            /// No Status
            /// </summary>
            [Description("")]
            NO_STATUS,

            /// <summary>
            /// Defined status
            /// </summary>
            [Description("D")]
            DEFINED,

            /// <summary>
            /// Initialized status
            /// </summary>
            [Description("I")]
            INITIALIZED,

            /// <summary>
            /// Started status
            /// </summary>
            [Description("S")]
            STARTED,

            /// <summary>
            /// Errors status
            /// </summary>
            [Description("R")]
            ERRORS,

            /// <summary>
            /// Failed status
            /// </summary>
            [Description("F")]
            FAILED,

            /// <summary>
            /// Aborted status
            /// </summary>
            [Description("A")]
            ABORTED,

            /// <summary>
            /// Complete status
            /// </summary>
            [Description("C")]
            COMPLETE,

            /// <summary>
            /// Ended status
            /// </summary>
            [Description("E")]
            ENDED
        }

        /// <summary>
        /// Get or set an Operation's status
        /// </summary>
        public OperationStatusEnum OperationStatus
        {
            // The stored letter is mapped back through the Description attributes, so each letter
            // must stay unique. NO_STATUS is stored as "".
            get => CommonUtil.GetValueFromDescription<OperationStatusEnum>((string)Data!["operation_status"]!);
            // Stores the Description letter, not the member name or number. For example, COMPLETE
            // is stored as "C". Reordering members is harmless, but changing a letter changes
            // stored data.
            set => Data!["operation_status"] = CommonUtil.GetEnumDescription(value);
        }

        /// <summary>
        ///  similar to status, but more granular
        /// </summary>
        public double OperationProgress
        {
            // Any double is stored, and no range is checked.
            get => (double)Data!["operation_progress"]!;
            set => Data!["operation_progress"] = value;
        }

        /// <summary>
        /// Was the operation/interaction successful or not. Range: 0.0 = no success to 1.0 = fully successful
        /// Controlled vocabulary - start from the defined set first.
        /// </summary>
        public double OperationSuccess
        {
            // The 0.0 to 1.0 range is not enforced. For example, 0.5 means half successful.
            get => (double)Data!["operation_success"]!;
            set => Data!["operation_success"] = value;
        }

        /// <summary>
        /// Array that contains pertienet error messages
        /// </summary>
        public List<string> OperationErrors
        {
            // The getter expects the stored value to be a List<string>.
            get => (List<string>)Data!["operation_errors"]!;
            set => Data!["operation_errors"] = value;
        }

        /// <summary>
        ///   How long in milliseconds to perform the operation. Integer value representing the duration in milliseconds
        /// </summary>
        public long OperationDuration
        {
            // Milliseconds as a long. For example, 1500 means 1.5 seconds.
            get => (long)Data!["operation_duration"]!;
            set => Data!["operation_duration"] = value;
        }

        /// <summary>
        ///   How operation was attempted; whether it was in a trial license ortype of license or how it was expected; i.e. how the operation was accessed, context.
        ///   Maintained by the in memory channel state
        ///   * local - action performed on the local machine
        ///   * server - action performed by an external server
        ///   * unknown - operation was not set to a known state. This is mostly considered an error and it means whatever was using the SDK didn't tell the SDK what it was.
        /// </summary>
        public string OperationChannel
        {
            get => (string)Data!["operation_channel"]!;
            set => Data!["operation_channel"] = value;
        }

        /// <summary>
        /// Operation meta contains key-value pairs. For example, key is the name of the operation; "Create File", and the value is how long in ms it took to finish "100".
        /// </summary>
        /// <param name="key">Name of the Operation</param>
        /// <param name="value">Value of the Operation</param>
        public void SetOperationMeta(string key, string? value = null)
        {
            // Omitting value passes null on to SetMapKeyValue. Values are strings, so a duration
            // is stored as text like "100".
            SetMapKeyValue("operation_meta", key, value);
        }
        /// <summary>
        /// Operation meta contains key-value pairs. For example, key is the name of the operation; activation_enter, and return the value how long in milliseconds it took to execute the function during activation.
        /// </summary>
        /// <param name="key">Name of the Operation</param>
        /// <returns>Duration, in millisecond, of the operation</returns>
        public string GetOperationMeta(string key)
        {
            // The ! only silences the nullable warning. Callers still get whatever GetMapKeyValue
            // returns for a missing key.
            return GetMapKeyValue("operation_meta", key)!;
        }

        /// <summary>
        /// Accessors rely on Data being non-null after this call.
        /// </summary>
        public Operation() : base(null)
        {

        }
    }
}
