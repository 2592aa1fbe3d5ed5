using Autodesk.DataExchange.Core.Enums;

namespace Autodesk.DataExchange.Models
{
    /// <summary>
    /// Settings of the geometry translations made by the SDK.
    /// </summary>
    public class GeometryConfiguration
    {
        /// <summary>
        /// Write STEP files with a flat assembly structure.
        /// </summary>
        public bool IsFlatSTEPAssembly { get; set; }

        /// <summary>
        /// Application protocol of the STEP files written.
        /// </summary>
        public STEPProtocol STEPProtocol { get; set; } = STEPProtocol.ManagedModelBased3DEngineering;

        /// <summary>
        /// Label the translated bodies with their asset ids.
        /// </summary>
        public bool WantAssetIdAsLabel { get; set; }

        /// <summary>
        /// Proxy through which the geometry libraries reach the Exchange API.
        /// </summary>
        public string ProxyUrl { get; set; }

        /// <summary>
        /// Tolerance of the STEP translation; used only when greater than zero.
        /// </summary>
        public double STEPTolerance { get; set; }

        /// <summary>
        /// Checks whether <see cref="STEPTolerance"/> is set to a usable value.
        /// </summary>
        public bool ValidateSTEPTolerance()
        {
            // A NaN tolerance already fails the greater-than-zero test, since comparisons with NaN
            // are false. Positive infinity passes that test, so the infinity check is what rejects
            // it. Zero or a negative value means no tolerance is applied.
            return STEPTolerance > 0 && !double.IsNaN(STEPTolerance) && !double.IsInfinity(STEPTolerance);
        }
    }
}
