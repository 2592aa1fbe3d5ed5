// Stands in for Autodesk.GeometryUtilities.ConversionAPI, the part of Autodesk's geometry libraries that downloads a
// whole exchange from the cloud and writes it as one STEP or IFC file. This stand-in fetches nothing: for each
// exchange it writes an ISO-10303-21 file that names the exchange, the collection and the requested STEP protocol
// (header and an empty DATA section) and reports it as a FileTargetSpec. Only the members the SDK calls are here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using GeometryStandIn;

namespace Autodesk.GeometryUtilities.ConversionAPI
{
    /// <summary>
    /// ConvertSources returns one FileTargetSpec per source, in input order: a source that is not
    /// an ExchangeConversionSpec with both ids set stays Failure with a null Path, and any other
    /// gets Success and a file named after its exchange id, ending in .ifc or .stp, in
    /// OutputDirectory (the user's temp folder when that is null), replacing any earlier file of
    /// that name. An unset STEP Protocol is written as AP242. Log drops any level above LogLevel,
    /// so with the default Error the info lines are skipped, and it asks StandInLog to echo only
    /// for LoggerTarget_Both.
    /// </summary>
    public enum DataFormat
    {
        STEP,
        IFC,
    }

    public enum ConversionStatus
    {
        CONVERSION_STATUS_SUCCESS,
        Success = CONVERSION_STATUS_SUCCESS,
        CONVERSION_STATUS_FAILURE,
        Failure = CONVERSION_STATUS_FAILURE,
    }

    public class Exchange
    {
        public string CollectionId { get; set; }
        public string ExchangeId { get; set; }
        public string AccessToken { get; set; }
    }

    public abstract class ConversionSpec
    {
        public DataFormat TargetFormat { get; set; }
    }

    public class ExchangeConversionSpec : ConversionSpec
    {
        public Exchange Exchange { get; set; }
    }

    public class TargetSpec
    {
        public ConversionStatus Status { get; set; }
    }

    public class FileTargetSpec : TargetSpec
    {
        public string Path { get; set; }
    }

    public class Logger
    {
        public enum Target
        {
            FILE,
            LoggerTarget_Both,
        }

        public enum Level
        {
            Error,
            LoggerLevel_Info,
        }

        public string LogFile { get; set; }
        public Target LogTarget { get; set; }
        public Level LogLevel { get; set; }
    }

    public class STEPOptions
    {
        public bool FlattenAssembly { get; set; }

        /// <summary>The STEP application protocol; its numeric value is the AP number (e.g. 242).</summary>
        public Enum Protocol { get; set; }
    }

    public class IFCOptions
    {
        public enum GeometryConversionEnum
        {
            BUILD_ASSEMBLY,
        }

        public GeometryConversionEnum GeometryConversion { get; set; }
    }

    public class ExchangeOptions
    {
        public bool WantAssetIdAsLabel { get; set; }
        public bool WantParameters { get; set; }
        public string ProxyUrl { get; set; }
    }

    public class ConversionOptions
    {
        public STEPOptions STEP { get; } = new STEPOptions();
        public IFCOptions IFC { get; } = new IFCOptions();
        public ExchangeOptions Exchange { get; } = new ExchangeOptions();
    }

    public class Context
    {
        public string OutputDirectory { get; set; }
        public Logger Logger { get; } = new Logger();
        public bool RunInParallel { get; set; }
        public int TranslatorFileTimeoutPeriod { get; set; }
        public ConversionOptions Options { get; } = new ConversionOptions();
    }

    public class Client
    {
        public Context Context { get; } = new Context();

        /// <summary>Converts each source into a file of its target format in Context.OutputDirectory.</summary>
        public IEnumerable<TargetSpec> ConvertSources(List<ConversionSpec> sources)
        {
            var targets = new List<TargetSpec>();
            foreach (var source in sources)
            {
                var target = new FileTargetSpec { Status = ConversionStatus.Failure };
                var exchange = (source as ExchangeConversionSpec)?.Exchange;
                if (exchange == null || string.IsNullOrEmpty(exchange.ExchangeId) || string.IsNullOrEmpty(exchange.CollectionId))
                {
                    Log(Logger.Level.Error, "conversion source is not an exchange with a collection and exchange id");
                }
                else
                {
                    var directory = Context.OutputDirectory ?? Path.GetTempPath();
                    Directory.CreateDirectory(directory);
                    target.Path = Path.Combine(directory, exchange.ExchangeId + (source.TargetFormat == DataFormat.IFC ? ".ifc" : ".stp"));
                    File.WriteAllText(target.Path, Iso10303File(exchange, source.TargetFormat));
                    target.Status = ConversionStatus.Success;
                    Log(Logger.Level.LoggerLevel_Info, $"exchange {exchange.ExchangeId} of collection {exchange.CollectionId} -> {target.Path}");
                }
                targets.Add(target);
            }
            return targets;
        }

        private string Iso10303File(Exchange exchange, DataFormat format)
        {
            string schema = format == DataFormat.IFC
                ? "IFC4"
                : "AP" + (Context.Options.STEP.Protocol == null ? 242 : Convert.ToInt32(Context.Options.STEP.Protocol, CultureInfo.InvariantCulture));
            var file = new StringBuilder();
            file.AppendLine("ISO-10303-21;");
            file.AppendLine("HEADER;");
            file.AppendLine($"FILE_DESCRIPTION(('Data Exchange {exchange.ExchangeId} of collection {exchange.CollectionId}'),'2;1');");
            file.AppendLine($"FILE_NAME('{exchange.ExchangeId}','{DateTime.UtcNow:yyyy-MM-ddTHH:mm:ss}',(''),(''),'','GeometryUtilities stand-in','');");
            file.AppendLine($"FILE_SCHEMA(('{schema}'));");
            file.AppendLine("ENDSEC;");
            file.AppendLine("DATA;");
            file.AppendLine("ENDSEC;");
            file.AppendLine("END-ISO-10303-21;");
            return file.ToString();
        }

        private void Log(Logger.Level level, string message)
        {
            if (level > Context.Logger.LogLevel)
            {
                return;
            }
            StandInLog.Write(Context.Logger.LogFile, Context.Logger.LogTarget == Logger.Target.LoggerTarget_Both, "ConversionAPI", $"{level}: {message}");
        }
    }
}
