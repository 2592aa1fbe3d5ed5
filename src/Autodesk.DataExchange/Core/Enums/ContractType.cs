namespace Autodesk.DataExchange.Core.Enums
{
    /// <summary>
    /// Keys to identify the different contract types available in the library.
    /// </summary>
    public enum ContractType
    {
		/// <summary>
		/// ThreeDView.
		/// </summary>
        ThreeDView,
		/// <summary>
		/// AECReference.
		/// </summary>
		AECReference,
		/// <summary>
		/// IFC.
		/// </summary>
		IFC,
        /// <summary>
        /// RevitViewGeometry.
        /// </summary>
        RevitViewGeometry,

        /// <summary>
        /// Unknown,
        /// Will be used for switch cases
        /// </summary>
        Unknown,
    }
}
