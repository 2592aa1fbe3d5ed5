/*
 * Base for the component converters; it resolves a Logging service from the service provider once,
 * at construction, and keeps it for subclasses.
 */
using System;
using Autodesk.DataExchange.Core.Extensions.UtilityExtension;
using Autodesk.DataExchange.Diagnostics;
using Autodesk.GeometryPrimitives.IO;
using Newtonsoft.Json.Linq;

namespace Autodesk.DataExchange.Converters.ComponentConverters
{
    internal abstract class Converter
    {
        protected readonly Logging _logger;

        protected Converter(IServiceProvider serviceProvider)
        {
            _logger = serviceProvider.GetRequiredService<Logging>();
        }
    }
}
