/*
 * Builds a ReferenceRelationship from a relationship response by reading three optional boolean
 * components from its insert dictionary: type, subasset and modelstructure. It also compares two
 * relationships on exactly those three values. Each component is found by an exact schema key that
 * includes a version suffix, and its value is read from a fixed JSON path.
 */
namespace Autodesk.DataExchange.Converters.RelationshipConverters
{
    using System;
    using Autodesk.DataExchange.OpenAPI;
    using Autodesk.DataExchange.SchemaObjects.Components;
    using Autodesk.DataExchange.SchemaObjects.Relationships;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Microsoft.Extensions.DependencyInjection;

    /// <summary>
    /// Reference Relationship Converter
    /// </summary>
    internal class ReferenceRelationshipConverter : Converter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReferenceRelationshipConverter" /> class.
        /// </summary>
        /// <param name="serviceProvider">ServiceProvider object.</param>
        public ReferenceRelationshipConverter(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// Converts RelationshipResponse to ReferenceRelationship.
        /// </summary>
        /// <param name="relationshipResponse">relationshipResponse.</param>
        /// <returns></returns>
        public ReferenceRelationship Create(RelationshipResponse? relationshipResponse)
        {
            // A null response throws, whereas a response without components, data or an insert
            // dictionary yields a relationship with all three values left null.
            if (relationshipResponse == null)
            {
                throw new ArgumentNullException(nameof(relationshipResponse));
            }

            ReferenceRelationship relationship = new ReferenceRelationship();

            var dictionary = relationshipResponse.Components?.Data?.Insert;
            if (dictionary == null)
            {
                return relationship;
            }

            // Each component is read only when its exact versioned key is present. A key under
            // another version is ignored, and the matching property stays null.
            if (dictionary.ContainsKey("autodesk.design:components.type-1.0.0"))
            {
                var data = (JObject)dictionary["autodesk.design:components.type-1.0.0"];

                // The full namespace is spelled out because the name Type would otherwise be
                // ambiguous with System.Type, which the using System directive brings in.
                relationship.Type = new Autodesk.DataExchange.SchemaObjects.Components.Type
                {
                    Value = data.SelectToken("type.Bool.value").Value<bool>()
                };
            }

            if (dictionary.ContainsKey("autodesk.design:components.subasset-1.0.0"))
            {
                var data = (JObject)dictionary["autodesk.design:components.subasset-1.0.0"];

                relationship.SubAsset = new SubAsset
                {
                    Value = data.SelectToken("subAsset.Bool.value").Value<bool>()
                };
            }

            if (dictionary.ContainsKey("autodesk.design:components.modelstructure-1.0.0"))
            {
                var data = (JObject)dictionary["autodesk.design:components.modelstructure-1.0.0"];

                // The value path uses "model_structure" with an underscore, unlike the component
                // key.
                relationship.ModelStructure = new ModelStructure
                {
                    Value = data.SelectToken("model_structure.Bool.value").Value<bool>()
                };
            }

            return relationship;
        }


        /// <summary>
        /// Compares ReferenceRelationship objects
        /// </summary>
        /// <param name="source">ReferenceRelationship object.</param>
        /// <param name="target">ReferenceRelationship object.</param>
        /// <returns></returns>
        public bool Compare(ReferenceRelationship source, ReferenceRelationship target)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            if (target == null)
            {
                throw new ArgumentNullException(nameof(target));
            }

            // Null-conditional reads treat a missing component as null. Two missing components
            // compare equal (null == null), while a missing component against one holding false
            // compares unequal.
            bool modelStructureCompare = source.ModelStructure?.Value == target.ModelStructure?.Value;
            bool subAssetCompare = source.SubAsset?.Value == target.SubAsset?.Value;
            bool typeCompare = source.Type?.Value == target.Type?.Value;

            // The relationships are equal only when all three values match.
            return modelStructureCompare && subAssetCompare && typeCompare;
        }
        
    }
}
