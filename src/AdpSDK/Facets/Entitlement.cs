using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Autodesk.CalvoRia.Facets
{
    /// <summary>
    /// Entitlement class conforms to entitlement schema
    /// 
    /// This class is used to define an ADP object for entitlement information.
    /// 
    /// </summary>
    public class Entitlement : Base
    {
        /// <summary>
        ///     Public class of an Entitlement Feature.
        /// </summary>
        public class EntitlementFeature : Base
        {
            /// <summary>
            ///    The unique id of an Entitlement Feature
            /// </summary>
            public string Id
            {
                // Feature fields use bare keys ("id", "name", "type"). These are scoped to each
                // feature object, not to the entitlement.
                get => (string)Data!["id"]!;
                set => Data!["id"] = value;
            }

            /// <summary>
            ///   The name of an Entitlement Feature
            /// </summary>
            public string Name
            {
                get => (string)Data!["name"]!;
                set => Data!["name"] = value;
            }

            /// <summary>
            ///  The type of an Entitlement Feature
            /// </summary>
            public string Type
            {
                get => (string)Data!["type"]!;
                set => Data!["type"] =value;
            }

            /// <summary>
            /// Same Base setup as the outer class. Features are created on their own and then
            /// assigned through EntitlementFeatures.
            /// </summary>
            public EntitlementFeature() : base(null)
            {

            }
        }

        /// <summary>
        ///   The unique id associated to a person or org's active entitlements
        /// </summary>
        public string EntitlementAccountId
        {
            get => (string)Data!["entitlement_account_id"]!;
            set => Data!["entitlement_account_id"]=value;
        }

        /// <summary>
        ///   The unique id that spans organizatoins(user_org); e.g. Enterprise Agreements and Amendments.         
        /// </summary>
        public string EntitlementContractId
        {
            get => (string)Data!["entitlement_contract_id"]!;
            set => Data!["entitlement_contract_id"] = value;
        }

        /// <summary>
        ///   The unique id; link to an account specific order or grouping of contracts. 
        /// </summary>
        public string EntitlementOrderId
        {
            get => (string)Data!["entitlement_order_id"]!;
            set => Data!["entitlement_order_id"] = value;
        }

        /// <summary>
        ///     The logical unit of a versioned product release; e.g. 2023 version / build 66.2.54.3 of AEC product or 4 worker licenses in an individual license. Composite order of OfferingId.VersionNumber.BuildId
        /// </summary>
        public string EntitlementOfferingFamilyId
        {
            get => (string)Data!["entitlement_offering_family_id"]!;
            set => Data!["entitlement_offering_family_id"] = value;
        }

        /// <summary>
        ///     The unique id to specify what the license contains; what is being licensed? product features, network, worker or token licenses, etc.
        /// </summary>
        public string EntitlementOfferingId
        {
            get => (string)Data!["entitlement_offering_id"]!;
            set => Data!["entitlement_offering_id"] = value;
        }

        /// <summary>
        ///     How deployed(Term), Trial licenses use case e.g. Term license can be used for production use, Trial cannot    
        /// </summary>
        public string EntitlementUsage
        {
            get => (string)Data!["entitlement_usage"]!;
            set => Data!["entitlement_usage"] = value;
        }

        /// <summary>
        ///     How the product is delivered: on-prem, subscription, cloud, etc
        /// </summary>
        public string EntitlementDeployment
        {
            get => (string)Data!["entitlement_deployment"]!;
            set => Data!["entitlement_deployment"] = value;
        }

        /// <summary>
        ///     Perpetual, MTM, etc
        /// </summary>
        public string EntitlementModel
        {
            get => (string)Data!["entitlement_model"]!;
            set => Data!["entitlement_model"] = value;
        }

        /// <summary>
        ///  Each named-user license has its own identifier and license file for authentication  and differentiation from other license types
        /// </summary>
        public string EntitlementLicenseModel
        {
            get => (string)Data!["entitlement_license_model"]!;
            set => Data!["entitlement_license_model"] = value;
        }

        /// <summary>
        ///     The number of configured concurrent users; the amount of one of the types of named user licenses/identifiers
        /// </summary>
        public int EntitlementQuantity
        {
            get {
                // Unlike the other getters, this one checks for null first.
                var quantity = Data!["entitlement_quantity"];
                if (quantity != null)
                {
                    // The stored value must already be an int for this cast to succeed. The setter
                    // below always stores an int, so values written through it round-trip.
                    return (int)quantity!;
                }
                // A missing or null quantity reads as 0, so callers cannot tell "unset" from an
                // explicit 0.
                return 0;
            }
            // Any int is stored, including zero and negatives.
            set => Data!["entitlement_quantity"] = value;
        }

        /// <summary>
        ///     The starting date and time when this license will be available for use; UTC timestamp '2023-12-18T12:00:47.240Z'.
        /// </summary>
        public string EntitlementStart
        {
            // Stored as the caller's string. Nothing here parses the timestamp or checks that
            // EntitlementEnd falls after EntitlementStart.
            get => (string)Data!["entitlement_start"]!;
            set => Data!["entitlement_start"] = value;
        }

        /// <summary>
        ///     The date and time when this license will expire or no longer be available for use
        /// </summary>
        public string EntitlementEnd
        {
            get => (string)Data!["entitlement_end"]!;
            set => Data!["entitlement_end"] = value;
        }

        /// <summary>
        ///    What the license contains; the features that the product makes available; List of Feature objects 
        /// </summary>
        public List<EntitlementFeature> EntitlementFeatures
        {
            // Reads and writes share ListObject under the same key. Reads pass false and null,
            // writes pass true and the new list, so keep the key string identical in both.
            get => this.ListObject<EntitlementFeature>("entitlement_features", false, null);
            // Assigning replaces the whole feature list. To add one feature, read the list, modify
            // it, and assign it back.
            set => this.ListObject("entitlement_features", true, value);
        }

        /// <summary>
        ///     Where the license was procured. (ADP, local file, serverless, cloud, ser, sso, vaad).
        /// </summary>
        public string EntitlementSource
        {
            get => (string)Data!["entitlement_source"]!;
            set => Data!["entitlement_source"] = value;
        }

        /// <summary>
        ///     Jalranix-webtoken, hash, V2ID, serial.
        /// </summary>
        public string EntitlementLicenseId
        {
            get => (string)Data!["entitlement_license_id"]!;
            set => Data!["entitlement_license_id"] = value;
        }

        /// <summary>
        ///     Invalid, error, valid, expired
        /// </summary>
        public string EntitlementValidity
        {
            // Free text. The summary lists the expected words, but the setter does not restrict
            // them.
            get => (string)Data!["entitlement_validity"]!;
            set => Data!["entitlement_validity"] = value;
        }

        /// <summary>
        ///     Disabled, pending, active, locked, expired
        /// </summary>
        public string EntitlementStatus
        {
            get => (string)Data!["entitlement_status"]!;
            set => Data!["entitlement_status"] = value;
        }

        /// <summary>
        ///     Some entitlements may have extended properties, known as dangling attributes.
        /// </summary>
        /// <param name="key">Name of the Entitlements Properties</param>
        /// <param name="value">Value of the Entitlements Properties</param>
        public void SetEntitlementProperty(string key, string? value = null)
        {
            // Omitting value passes null on to SetMapKeyValue. The "entitlement_properties" key
            // must match GetEntitlementProperty.
            SetMapKeyValue("entitlement_properties", key, value);
        }
        /// <summary>
        ///     Extended properties(dangling attributes) are key: values of the Entitlement class type;"simd", 84 values.
        /// </summary>
        /// <param name="key">Name of the Entitlements Properties</param>
        /// <returns> Passed in Entitlements Properties Value</returns>
        public string GetEntitlementProperty(string key)
        {
            // Reads the map written by SetEntitlementProperty. Both must use the same key string.
            return GetMapKeyValue("entitlement_properties", key);
        }

        /// <summary>
        /// Accessors rely on Data being non-null after this call.
        /// </summary>
        public Entitlement() : base(null)
        {

        }
    }
}
