using System.Collections.Generic;
using System.Linq;
using Autodesk.DataExchange.Exceptions.CustomExceptions;
using Autodesk.DataExchange.SchemaObjects.Relationships;
using Newtonsoft.Json;

namespace Autodesk.DataExchange.SchemaObjects.Assets
{
    /// <summary>
    /// Base class representing a node in the asset hierarchy.
    /// Provides common properties and functionality for all node types.
    /// </summary>
    internal class Node
    {
        #region properties

        /// <summary>
        /// Unique identifier for this node instance.
        /// </summary>
        [JsonProperty]
        private string P_Id { get; set; }

        /// <summary>
        /// Dictionary of attributes associated with this node.
        /// </summary>
        private Dictionary<string, string> attributes;

        /// <summary>
        /// Revision identifier for this node's state.
        /// </summary>
        [JsonProperty]
        private string P_Revision { get; set; } = "DEFAULT";

        /// <summary>
        /// Collection of child nodes in the hierarchy.
        /// </summary>
        private List<NodeRelationship> children;

        /// <summary>
        /// Collection of parent nodes in the hierarchy.
        /// </summary>
        private List<NodeRelationship> parent;

        /// <summary>
        /// Lifecycle status of this node.
        /// </summary>
        [JsonProperty]
        internal Status P_Status { get; set; } = Status.CreatedLocal;

        /// <summary>
        /// Initializes a new instance of the Node class.
        /// </summary>
        public Node()
        {
            // The collections are created here, so Attributes, ChildNodes and ParentNodes never
            // return null.
            attributes = new Dictionary<string, string>();
            children = new List<NodeRelationship>();
            parent = new List<NodeRelationship>();
        }

        /// <summary>
        /// Gets the unique identifier for this node instance.
        /// </summary>
        public string Id
        {
            get
            {
                // The id is created on first read: a new GUID in "N" format, uppercased. That is
                // 32 hex digits without hyphens, such as "3F2504E04F8941D39A0C0305E82C3301". Until
                // Id is read or SetId is called, P_Id is null, and null is what gets serialized.
                if (string.IsNullOrEmpty(P_Id))
                {
                    P_Id = System.Guid.NewGuid().ToString("N").ToUpper();
                }
                return P_Id;
            }
        }

        internal Status Status
        {
            get => P_Status;
        }

        public string Revision
        {
            get => P_Revision;
        }

        /// <summary>
        /// Gets the dictionary of attributes associated with this node.
        /// </summary>
        public Dictionary<string, string> Attributes => attributes;

        /// <summary>
        /// Gets the collection of child NodeRelationship in the hierarchy.
        /// </summary>
        public List<NodeRelationship> ChildNodes => children;

        /// <summary>
        /// Gets the collection of parent NodeRelationship in the hierarchy.
        /// </summary>
        public List<NodeRelationship> ParentNodes => parent;

        /// <summary>
        /// Gets the collection of child nodes in the hierarchy.
        /// </summary>
        public List<BaseAsset> Children => children.Select(node => node.Node).OfType<BaseAsset>().ToList();

        /// <summary>
        /// Removes a child node at the specified index.
        /// </summary>
        /// <param name="index">The index of the child node to remove</param>
        public void RemoveChild(int index) => children.RemoveAt(index);

        /// <summary>
        /// Gets the collection of parent nodes in the hierarchy.
        /// </summary>
        public List<BaseAsset> Parent => parent.Select(node => node.Node).OfType<BaseAsset>().ToList();

        /// <summary>
        /// Removes a parent node at the specified index.
        /// </summary>
        /// <param name="index">The index of the parent node to remove</param>
        public void RemoveParent(int index) => parent.RemoveAt(index);

        /// <summary>
        /// Adds a child node to this node.
        /// </summary>
        /// <param name="node">The child node to add</param>
        /// <param name="relationship">The relationship type between this node and the child</param>
        public void AddChild(Node node, BaseRelationship relationship)
        {
            // Adding a child also records this node as the child's parent, so both sides stay
            // linked. Nothing prevents adding the same child twice; each call adds another pair of
            // links.
            var nodeRel = new NodeRelationship { Node = node, Relationship = relationship };
            children.Add(nodeRel);
            node.AddParent(this, relationship);
        }

        /// <summary>
        /// Gets all children nodes in the hierarchy.
        /// </summary>
        /// <typeparam name="T">Type of children to retrieve</typeparam>
        /// <returns>An enumerable collection of children</returns>
        public IEnumerable<T> GetChildrenByType<T>() => children.Select(item => item.Node).OfType<T>();

        /// <summary>
        /// Gets all parent nodes in the hierarchy.
        /// </summary>
        /// <typeparam name="T">Type of parent to retrieve</typeparam>
        /// <returns>An enumerable collection of parents</returns>
        public IEnumerable<T> GetParentByType<T>() => parent.Select(item => item.Node).OfType<T>();
        #endregion properties

        #region private methods

        /// <summary>
        /// Adds a parent node to this node.
        /// </summary>
        /// <param name="node">The parent node to add</param>
        /// <param name="relationship">The relationship type between the parent and this node</param>
        internal void AddParent(Node node, BaseRelationship relationship)
        {
            // Only the back link is recorded here; the parent's children are not touched. Calling
            // this on its own leaves a one-sided link.
            var nodeRel = new NodeRelationship { Node = node, Relationship = relationship };
            parent.Add(nodeRel);
        }

        /// <summary>
        /// SetId overrides any generated id. Setting null or empty makes the next Id read generate
        /// a fresh one.
        /// </summary>
        internal void SetId(string id) => P_Id = id;
        internal void SetRevision(string revision) => P_Revision = revision;

        internal void SetStatus(Status status, bool isCloudUpdate = false)
        {
            // The isCloudUpdate flag is passed to the validator, so the same pair of states may be
            // allowed or rejected depending on it.
            if (StatusTransitionValidator.IsValidTransition(P_Status, status, isCloudUpdate))
            {
                P_Status = status;
                return;
            }
            // On a rejected transition, P_Status keeps its old value before the exception is
            // thrown.
            throw new InvalidAssetStateTransitionException($"Invalid asset state transition from {P_Status} to {status} with CloudUpdate = {isCloudUpdate}");
        }

        internal void SetAttributes(Dictionary<string, string> attributes)
        {
            // The dictionary is copied, so later edits to the caller's dictionary do not reach
            // this node. A null argument throws ArgumentNullException.
            this.attributes = new Dictionary<string, string>(attributes);
        }

        #endregion private methods

    }
}
