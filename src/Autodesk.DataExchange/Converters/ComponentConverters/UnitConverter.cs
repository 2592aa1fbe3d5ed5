/*
 * Turns unit component JSON into Unit objects and builds the JSON for a set of units. Create takes
 * the unit type id from the component's first property name, looks up that schema through the
 * schema SDK, and reads its name and unitSystem constants. ToJObject writes only type ids, so name
 * and unit system are not sent back.
 */
using System.Linq;
using System.Threading.Tasks;
using Autodesk.DataExchange.Schemas.Models;
using Autodesk.DataExchange.SchemaObjects.Units;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.SchemaObjects.Components;
using Constant = Autodesk.DataExchange.Schemas.Models.Constant;

namespace Autodesk.DataExchange.Converters.ComponentConverters
{
    internal class UnitConverter : Converter
    {
        public UnitConverter(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// Creates a Unit object from the Jobject reponse
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        public async Task<Unit> Create(JObject component)
        {
            if (component != null)
            {
                Unit unit = new Unit();
                // The component is keyed by the unit type id, so {
                // "autodesk.unit.unit:radians-1.0.0": {...} } gives that string as TypeId.
                unit.TypeId = component.Properties().FirstOrDefault().Name;
                if (!string.IsNullOrWhiteSpace(unit.TypeId))
                {
                    // The 1.0.1 radians id, matched regardless of case, is rewritten to 1.0.0
                    // before the schema lookup, so afterwards TypeId holds the rewritten id.
                    if (string.Equals(unit.TypeId, "autodesk.unit.unit:radians-1.0.1", StringComparison.InvariantCultureIgnoreCase))
                    {
                        unit.TypeId = "autodesk.unit.unit:radians-1.0.0";
                    }

                    var schema = await GetService<Schemas.ISchemaSDK>().GetSchemaAsync(unit.TypeId).ConfigureAwait(false);
                    unit.Name = schema.constants.FirstOrDefault(item => item.id == "name")?.value?.ToString();
                    var unitSystemString = schema.constants.FirstOrDefault(item => item.id == "unitSystem")?.value?.ToString();
                    switch (unitSystemString)
                    {
                        case "Imperial":
                            unit.UnitSystem = UnitSystem.Imperial;
                            break;
                        case "Metric":
                            unit.UnitSystem = UnitSystem.Metric;
                            break;
                        // Any other value of unitSystem, including a missing or null one, falls
                        // back to Imperial.
                        default:
                            unit.UnitSystem = UnitSystem.Imperial;
                            break;
                    }
                }
                return unit;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Converts a Unit object to Jobject
        /// </summary>
        /// <param name="displayLengthUnit"></param>
        /// <param name="lengthUnit"></param>
        /// <param name="displayAngleUnit"></param>
        /// <returns></returns>
        public JObject ToJObject(Unit displayLengthUnit, Unit lengthUnit, Unit displayAngleUnit = null)
        {
            JObject jObject = new JObject();
            // Each unit is written only when its TypeId is non-blank, so null units are skipped
            // and the result is an empty JObject if all three are. Each entry has the form {
            // typeId: { unit: {} } }.
            if (!string.IsNullOrWhiteSpace(displayLengthUnit?.TypeId))
            {
                jObject.Add("displayLengthUnit", new JObject() { { displayLengthUnit.TypeId, new JObject() { { "unit", new JObject() } } } });
            }
            if (!string.IsNullOrWhiteSpace(lengthUnit?.TypeId))
            {
                jObject.Add("lengthUnit", new JObject() { { lengthUnit.TypeId, new JObject() { { "unit", new JObject() } } } });
            }
            if (!string.IsNullOrWhiteSpace(displayAngleUnit?.TypeId))
            {
                jObject.Add("displayAngleUnit", new JObject() { { displayAngleUnit.TypeId, new JObject() { { "unit", new JObject() } } } });
            }
            return jObject;
        }
    }
}
