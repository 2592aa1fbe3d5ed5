using System.IO;
using System.Net;
using System.Text;

namespace Autodesk.DataExchange.Metrics.SkippedElements
{
    /// <summary>
    /// Writes the skipped element tree of a session as an HTML page.
    /// </summary>
    internal static class SkippedElementReportGenerator
    {
        /// <summary>
        /// Path of the last report written in the current session (empty when none).
        /// </summary>
        public static string htmlfilePath = string.Empty;

        public static void GenerateReport(SkippedElementNode root, string path)
        {
            var html = new StringBuilder();
            html.AppendLine("<!DOCTYPE html>");
            html.AppendLine("<html><head><meta charset=\"utf-8\"><title>Skipped Elements</title></head><body>");
            html.AppendLine($"<h1>Skipped Elements ({root.Count})</h1>");
            html.AppendLine("<ul>");
            foreach (var level0 in root.Children.Values)
            {
                html.AppendLine($"<li><details open><summary>{WebUtility.HtmlEncode(level0.Name)} ({level0.Count})</summary><ul>");
                foreach (var level1 in level0.Children.Values)
                {
                    html.AppendLine($"<li><details><summary>{WebUtility.HtmlEncode(level1.Name)} ({level1.Count})</summary><ul>");
                    foreach (var element in level1.Elements)
                    {
                        html.AppendLine($"<li>{WebUtility.HtmlEncode(element.Element)} [{element.Type}]</li>");
                    }
                    html.AppendLine("</ul></details></li>");
                }
                html.AppendLine("</ul></details></li>");
            }
            html.AppendLine("</ul>");
            html.AppendLine("</body></html>");

            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, html.ToString());
            htmlfilePath = path;
        }

        public static string GetFilePath()
        {
            return htmlfilePath;
        }
    }
}
