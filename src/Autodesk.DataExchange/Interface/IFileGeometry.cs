using System.Collections.Generic;
using Autodesk.DataExchange.DataModels;

namespace Autodesk.DataExchange.Interface
{
    /// <summary>
    /// Pairs one mesh file path with the render styles that apply to it.
    /// </summary>
    public interface IFileGeometry
    {
        /// <summary>
        /// Mesh File path
        /// </summary>        
        string FilePath { get; set; }

        /// <summary>
        /// Render Styles associated with Mesh File Path
        /// </summary>        
        List<RenderStyle> RenderStyles { get; set; }
    }
}
