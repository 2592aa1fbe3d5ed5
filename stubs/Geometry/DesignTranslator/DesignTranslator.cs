// Stands in for Autodesk.DesignTranslator, Autodesk's translator that reads an exchange from the Data Exchange
// service (DX producer) and writes it as OBJ or SVF (consumers). This stand-in fetches nothing: it writes a
// placeholder output named after the exchange of the producer URL (an OBJ file, or an SVF folder with its
// bubble.json and a model file) and logs each step to LogFile. Only the members the SDK calls are here.
using System;
using System.IO;
using System.Linq;
using GeometryStandIn;

namespace Autodesk.DesignTranslator
{
    /// <summary>Thrown when options are invalid or the translation fails.</summary>
    public class GeneralException : Exception
    {
        public GeneralException(string message) : base(message)
        {
        }
    }

    public abstract class Options
    {
        /// <summary>Throws <see cref="GeneralException"/> when a required option is missing.</summary>
        public abstract void Validate();

        protected static void Require(string value, string name)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                throw new GeneralException($"{name} is required.");
            }
        }
    }

    public abstract class ProducerOptions : Options
    {
    }

    public abstract class ConsumerOptions : Options
    {
        public string OutputFolder { get; set; }

        public override void Validate() => Require(OutputFolder, nameof(OutputFolder));
    }

    /// <summary>Reads an exchange from its URL (…/collections/{collection}/exchanges/{exchange}).</summary>
    public class DXProducerOptions : ProducerOptions
    {
        public string Url { get; set; }
        public string AccessToken { get; set; }
        public bool WantExplicitlyMergeLatestDelta { get; set; }
        public string ProxyUrl { get; set; }

        public override void Validate()
        {
            Require(Url, nameof(Url));
            Require(AccessToken, nameof(AccessToken));
            if (!Uri.TryCreate(Url, UriKind.Absolute, out var uri) || uri.Segments.Length < 2)
            {
                throw new GeneralException($"Url '{Url}' is not an exchange URL.");
            }
        }

        internal string ExchangeId => new Uri(Url).Segments.Last().Trim('/');
    }

    public class OBJConsumerOptions : ConsumerOptions
    {
    }

    public class SVFConsumerOptions : ConsumerOptions
    {
    }

    public class Translator
    {
        public ProducerOptions ProducerOptions { get; set; }
        public ConsumerOptions ConsumerOptions { get; set; }
        public string LogFile { get; set; }

        /// <summary>Runs the translation; with echoLog the log lines also go to the console.</summary>
        public void Run(bool echoLog)
        {
            var producer = ProducerOptions as DXProducerOptions ?? throw new GeneralException("A DX producer is required.");
            if (ConsumerOptions == null)
            {
                throw new GeneralException("A consumer is required.");
            }
            producer.Validate();
            ConsumerOptions.Validate();

            // Nothing is read from the service. AccessToken, ProxyUrl and
            // WantExplicitlyMergeLatestDelta are ignored, and the outputs below are placeholders
            // named after the exchange rather than its geometry.
            var exchangeId = producer.ExchangeId;
            Log($"read exchange {producer.Url}", echoLog);
            Directory.CreateDirectory(ConsumerOptions.OutputFolder);
            switch (ConsumerOptions)
            {
                case OBJConsumerOptions obj:
                    var objFile = Path.Combine(obj.OutputFolder, exchangeId + ".obj");
                    File.WriteAllText(objFile, $"# exchange {exchangeId}\n# source {producer.Url}\no {exchangeId}\n");
                    Log($"wrote {objFile}", echoLog);
                    break;
                case SVFConsumerOptions svf:
                    // An SVF output is a folder per exchange: bubble.json points at the model file of view 1.
                    var modelFolder = Path.Combine(svf.OutputFolder, exchangeId, "1");
                    Directory.CreateDirectory(modelFolder);
                    File.WriteAllText(Path.Combine(modelFolder, exchangeId + ".svf"), $"exchange {exchangeId}\nsource {producer.Url}\n");
                    var bubble = Path.Combine(svf.OutputFolder, exchangeId, "bubble.json");
                    File.WriteAllText(bubble,
                        "{\"type\":\"design\",\"name\":\"" + exchangeId + "\",\"children\":[{\"type\":\"geometry\",\"role\":\"3d\",\"children\":[" +
                        "{\"type\":\"resource\",\"role\":\"graphics\",\"mime\":\"application/autodesk-svf\",\"urn\":\"" + exchangeId + "/1/" + exchangeId + ".svf\"}]}]}");
                    Log($"wrote {bubble}", echoLog);
                    break;
                default:
                    throw new GeneralException($"Unsupported consumer {ConsumerOptions.GetType().Name}.");
            }
        }

        private void Log(string message, bool echo)
        {
            StandInLog.Write(LogFile, echo, "DesignTranslator", message);
        }
    }
}
