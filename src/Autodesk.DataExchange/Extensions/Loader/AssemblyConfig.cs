using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Autodesk.DataExchange.Extensions.Loader
{
    [DataContract]
    internal class AssemblyConfig
    {
        /// <summary>
        /// File name only; loaders resolve it against the directory of the executing assembly.
        /// </summary>
        public const string ConfigFilePath = @"assemblies.json";

        [DataMember(Name = "assemblies")]
        public string[] Assemblies { get; set; }

        /// <summary>
        /// Event triggered when assembly configurations are successfully loaded.
        /// Provides a list of assembly paths from the configuration file.
        /// </summary>
        internal static event System.Action<List<string>> OnAssemblyConfigLoaded;

        /// <summary>
        /// Deserializes a JSON string into an AssemblyConfig object.
        /// </summary>
        /// <param name="json">The JSON string representing the configuration.</param>
        /// <returns>The deserialized AssemblyConfig object.</returns>
        internal static AssemblyConfig DeserializeConfig(string json)
        {
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                var serializer = new DataContractJsonSerializer(typeof(AssemblyConfig));

                // Malformed JSON throws here; callers catch and log it.
                var assemblyConfig = (AssemblyConfig)serializer.ReadObject(stream);
                if (OnAssemblyConfigLoaded != null)
                {
                    // Converting to a list to call an invoke
                    List<string> assemblies = assemblyConfig.Assemblies.ToList();
                    OnAssemblyConfigLoaded?.Invoke(assemblies);
                    assemblyConfig.Assemblies = assemblies.ToArray();                 
                }
                return assemblyConfig;
            }
        }
    }
        
}
