namespace Autodesk.DataExchange.Converters.RelationshipConverters
{

    using System;
    using Autodesk.DataExchange.OpenAPI;
    using Autodesk.DataExchange.SchemaObjects.Relationships;
    using Newtonsoft.Json;
    using Microsoft.Extensions.DependencyInjection;

    /// <summary>
    /// Containment Relationship Converter
    /// </summary>
    internal class ContainmentRelationshipConverter : Converter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ContainmentRelationshipConverter" /> class.
        /// </summary>
        /// <param name="serviceProvider">ServiceProvider object.</param>
        public ContainmentRelationshipConverter(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// Converts RelationshipResponse to ContainmentRelationship.
        /// </summary>
        /// <param name="relationshipResponse">relationshipResponse.</param>
        /// <returns></returns>
        public ContainmentRelationship Create(RelationshipResponse? relationshipResponse)
        {
            // The response is only checked for null; containment takes nothing from it.
            if (relationshipResponse == null)
            {
                throw new ArgumentNullException(nameof(relationshipResponse));
            }

            return new ContainmentRelationship();
        }

        /// <summary>
        /// Compares ContainmentRelationship objects
        /// </summary>
        /// <param name="source">ContainmentRelationship object.</param>
        /// <param name="target">ContainmentRelationship object.</param>
        /// <returns></returns>
        public bool Compare(ContainmentRelationship source, ContainmentRelationship target)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            if (target == null)
            {
                throw new ArgumentNullException(nameof(target));
            }
            // Containment has no data to compare, so any two non-null instances are equal. This
            // allows one containment link per node pair.
            return true;
        }
        
    }
}
