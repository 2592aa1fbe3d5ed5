namespace Autodesk.DataExchange.SchemaObjects.Base
{
    // Component of a schema. Build components give you the flexibility to add functionality to your schema without having to alter its design. 
    // Each schema type can have a different set of build componentss associated with it.The specification for a schema type identifies the build components that apply to that type.
    // Build components are attributes of resources that can be transferred between software products. 
    // Some build components are global to all resource types; other build components apply only to specific resource types.

    internal class BaseComponent
    {
        /// <summary>
        ///  Any design object has a built-in component, of type autodesk.data:component-1.0.0 type, which defines the name, system ID, and namespace of the object. 
        ///  You do not need to declare a build component of type autodesk.data:component-1.0.0 type to use it.
        /// </summary>
        public const string TypeId = "autodesk.data:component-1.0.0";
    }
}
