/*
 * Builds a Host from the Insert component data of a space response by looking for one of three
 * host schema ids and copying file, folder, project and version identifiers out of a nested
 * "String" object. When both the ACC and BIM 360 exchange-host ids are present, the ACC one is
 * used. The fdx host id is read only when neither is present; it uses different field names and
 * sets no hub id. A response with none of these ids or no Insert data yields a Host this method
 * leaves untouched, while a matching id without the expected nested object throws
 * ArgumentException.
 */
using System;
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.OpenAPI;
using Autodesk.DataExchange.SchemaObjects.Components;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Autodesk.DataExchange.Converters.ComponentConverters
{
    /// <summary>
    /// Converter Class to convert Component Data to Host object.
    /// </summary>
    internal class HostConverter
    {
        internal static Host Create(SpaceResponse spaceResponse)
        {
            var host = new Host();
            // A null Components, Data or Insert collapses to null through the null-conditional
            // chain.
            var initialCreationResult =
                spaceResponse.Components?.Data?.Insert;

            if (initialCreationResult == null)
            {
                return host;
            }

            if(initialCreationResult.ContainsKey("autodesk.data:exchange.host.acc-1.0.0") ||
                initialCreationResult.ContainsKey("autodesk.data:exchange.host.bim360-1.0.0"))
            {
                JObject host2 = null;

                if (initialCreationResult.ContainsKey("autodesk.data:exchange.host.acc-1.0.0"))
                {
                    host2 = (JObject)initialCreationResult["autodesk.data:exchange.host.acc-1.0.0"];
                }
                else if (initialCreationResult.ContainsKey("autodesk.data:exchange.host.bim360-1.0.0"))
                {
                    host2 = (JObject)initialCreationResult["autodesk.data:exchange.host.bim360-1.0.0"];
                }

                // For the exchange-host ids the path is host, then
                // autodesk.data:exchange.file-1.0.0, then file, then String; any missing step
                // gives null and leads to the exception below.
                var hostFile2 = host2["host"]
                        ?["autodesk.data:exchange.file-1.0.0"]
                        ?["file"]
                        ?["String"];

                if (hostFile2 != null)
                {
                    // Each field is cast to string, so an absent key leaves that property null
                    // instead of failing.
                    host.ExchangeFileVersionUrn = (string)hostFile2["versionId"];
                    host.ExchangeFileUrn = (string)hostFile2["fileId"];
                    host.ExchangeFileName = (string)hostFile2["name"];
                    host.ExchangeFileFolderUrn = (string)hostFile2["folderId"];
                    host.ExchangeFileProjectUrn = (string)hostFile2["projectId"];
                    host.HubId = (string)hostFile2["hubId"];
                }
                else
                {
                    var hostObjectLabel = initialCreationResult.ContainsKey("autodesk.data:exchange.host.acc-1.0.0") ? "autodesk.data:exchange.host.acc-1.0.0" : "autodesk.data:exchange.host.bim360-1.0.0";
                    throw new ArgumentException($"Missing required fields on create exchange response component data host is not present"+
                        $"{hostObjectLabel}");
                }
            }
            else if(initialCreationResult.ContainsKey("autodesk.fdx:host.acc-1.0.0"))
            {
                var host2 = (JObject)initialCreationResult["autodesk.fdx:host.acc-1.0.0"];
                // The fdx layout is flatter (host, then String) and its field names end in Urn.
                var hostFile2 = host2["host"]?["String"];
                if (hostFile2 != null)
                {
                    host.ExchangeFileVersionUrn = (string)hostFile2["versionUrn"];
                    host.ExchangeFileUrn = (string)hostFile2["fileUrn"];
                    host.ExchangeFileName = (string)hostFile2["fileName"];
                    host.ExchangeFileFolderUrn = (string)hostFile2["folderUrn"];
                    host.ExchangeFileProjectUrn = (string)hostFile2["projectUrn"];
                }
                else
                {
                    throw new ArgumentException($"Missing required fields on create exchange response component data host is not present for" +
                        $"autodesk.fdx:host.acc-1.0.0");
                }
            }

            return host;
        }
    }
}
