using System.Collections.Generic;
using System.IO;

namespace Autodesk.DataExchange.Insights
{
    /// <summary>
    /// A simple model to report and log metrics
    /// such as time taken for a certain operations
    /// </summary>
    public class PerformanceMetricReport
    {
        /// <summary>
        /// Maximum file path length
        /// </summary>
        private const int MAXPATH = 260;

        /// <summary>
        /// A list of operation metrics logged
        /// </summary>
        public List<OperationMetric> Operations { get; }

        /// <summary>
        /// PerformanceMetricReport constructor
        /// </summary>
        public PerformanceMetricReport()
        {
            // Only the reference is fixed; the list itself can still be changed through the
            // getter.
            Operations = new List<OperationMetric>();
        }
        /// <summary>
        /// Add an operation metric to performance metric report.
        /// </summary>
        /// <param name="operationName">Name of the operation</param>
        /// <param name="elapsedMilliseconds">Time taken in milliseconds</param>
        /// <param name="events">Changed events count are captured here</param>
        public void AddOperation(string operationName, double elapsedMilliseconds, int events)
        {
            // The same name added twice gives two entries; nothing is merged.
            Operations.Add(new OperationMetric { OperationName = operationName, ElapsedMilliseconds = elapsedMilliseconds, Events = events });
        }

        /// <summary>
        /// Overridden to print the operation metrics in a format.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            string performanceReportDumpStr = "Performance Metrics Report:\n";
            foreach (OperationMetric op in Operations)
            {
                performanceReportDumpStr += $"Operation: {op.OperationName}, Time: {op.ElapsedMilliseconds} ms, #Events: {op.Events} ms \n";
            }
            return performanceReportDumpStr;
        }

        /// <summary>
        /// Write all metrics to a csvfile
        /// </summary>
        /// <param name="path">file path</param>
        /// <param name="fileName">file name</param>
        /// <param name="isAppend">should append to the existing file if it already exists</param>
        public void WriteAllMetricsToCsv(string path, string fileName = null, bool isAppend = false)
        {
            //check if directory exists if not create it
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            // A null fileName yields a file named just ".csv". TrimPath runs on the full combined
            // path, after the directory is created.
            string fileWithPath = TrimPath(Path.Combine(path, fileName + ".csv"));
            // Existence is sampled before the delete below, and that value decides whether the
            // header line is written.
            bool isFileExists = File.Exists(fileWithPath);

            if (isFileExists && !isAppend)
            {
                File.Delete(fileWithPath);
            }

            // Opened for append. After the delete this starts a new file; otherwise it extends the
            // existing one.
            using (StreamWriter sw = new StreamWriter(fileWithPath, true))
            {
                // send parameter name if the file does not exist
                if (!isFileExists)
                {
                    sw.WriteLine("Operation Name,Operation Time in Milliseconds,#Events");
                }

                // write the data
                foreach (OperationMetric op in Operations)
                {
                    sw.WriteLine($"{op.OperationName},{op.ElapsedMilliseconds},{op.Events}");
                }
            }
        }

        /// <summary>
        /// Write the report onto a json file.
        /// </summary>
        /// <param name="path">file path</param>
        /// <param name="fileName">file name</param>
        /// <param name="isAppend">should append the data to the file</param>
        public void WriteAllMetricsToJson(string path, string fileName = null, bool isAppend = false)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            string fileWithPath = TrimPath(Path.Combine(path, fileName + ".json"));

            if (File.Exists(fileWithPath))
            {
                if (!isAppend)
                {
                    File.Delete(fileWithPath);
                }
            }


            var settings = new Newtonsoft.Json.JsonSerializerSettings
            {
                Formatting = Newtonsoft.Json.Formatting.Indented,
                NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore
            };


            // Append adds a second JSON document after the first, so an appended file holds
            // several concatenated objects, not one array.
            var fileStream = new FileStream(fileWithPath, isAppend ? FileMode.Append : FileMode.Create, FileAccess.Write);
            var serializer = Newtonsoft.Json.JsonSerializer.Create(settings);
            // Disposing the JsonTextWriter also closes the StreamWriter and the FileStream under
            // it.
            using (Newtonsoft.Json.JsonWriter jsonTextWriter = new Newtonsoft.Json.JsonTextWriter(new StreamWriter(fileStream)))
            {
                // Serializes this object, so the JSON holds the Operations list.
                serializer.Serialize(jsonTextWriter, this);
            }
        }


        /// <summary>
        /// Trims the file path if the path is greater than max length.
        /// Max file path length for windows is 260.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private string TrimPath(string filePath)
        {
            // Keeps the extension and cuts before it. A 300-char path ending ".csv" becomes its
            // first 256 chars plus ".csv", 260 in total.
            if (filePath.Length <= MAXPATH)
            {
                return filePath;
            }
            var extension = Path.GetExtension(filePath);
            var extLength = extension.Length;
            var delta = MAXPATH - extLength;
            return filePath.Substring(0, delta) + extension;
        }
    }

    /// <summary>
    /// Model to hold details of an operation.
    /// The operation can be any complex operation or piece of code whose execution time is being measured.
    /// </summary>
    public class OperationMetric
    {
        /// <summary>
        /// Name of the operation performed. E.g. "factory", "create", "commit" etc.
        /// </summary>
        public string OperationName { get; set; }

        /// <summary>
        /// Time taken for the operation to complete in milliseconds
        /// </summary>
        public double ElapsedMilliseconds { get; set; }

        /// <summary>
        /// Number of changed events that occured during the operation if it applies to uploads.
        /// </summary>
        public int Events { get; set; }
    }
}
