using System.Windows.Controls;

namespace Autodesk.DataExchange.UI.Helpers
{
    /// <summary>
    /// Extension methods for the folder tree items
    /// </summary>
    internal static class TreeViewItemExtensions
    {
        /// <summary>
        /// Gets the nesting level of a tree item: 0 for a root item, 1 for its children and so on.
        /// </summary>
        /// <param name="item">The tree item</param>
        /// <returns>The number of tree items above the item</returns>
        public static int GetDepth(this TreeViewItem item)
        {
            // Climbs the owning containers until the owner is no longer a TreeViewItem. An item
            // directly under the TreeView gets 0, and a grandchild of a root item gets 2.
            int depth = 0;
            for (var parent = ItemsControl.ItemsControlFromItemContainer(item) as TreeViewItem; parent != null;
                parent = ItemsControl.ItemsControlFromItemContainer(parent) as TreeViewItem)
            {
                depth++;
            }
            return depth;
        }
    }
}
