namespace Autodesk.DataExchange.Resources.Properties
{
    /// <summary>
    ///   A strongly-typed resource class for the schema JSON resources (the properties are in the other SchemasResource parts).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal partial class SchemasResource
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SchemasResource()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The check is not locked, so simultaneous first calls may each create a manager,
                // and the last assignment is kept.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // The base name must match the embedded resource name, or lookups fail with
                    // MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Autodesk.DataExchange.Resources.Properties.SchemasResource", typeof(SchemasResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                // Nothing here sets the culture, so it stays null until a caller assigns one.
                // ConnectorResHelper uses ResourceManager directly, which bypasses this value.
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
    }
}
