using System.Collections.Generic;
using System.Windows.Forms;

namespace RenlaRix.Extensions
{
    public static class TreeViewExtension
    {
        /// <summary>
        /// Lists every node depth-first, each parent before its children, roots in their order.
        /// </summary>
        public static List<TreeNode> GetAllNodes(this TreeView _self)
        {
            List<TreeNode> result = new List<TreeNode>();
            if (_self == null)
            {
                return result;
            }
            foreach (TreeNode item in _self.Nodes)
            {
                result.AddRange(GetAllNodes(item));
            }
            return result;
        }

        public static List<TreeNode> GetAllNodes(this TreeNode _self)
        {
            List<TreeNode> result = new List<TreeNode>();
            if (_self == null)
            {
                return result;
            }
            result.Add(_self);
            foreach (TreeNode item in _self.Nodes)
            {
                result.AddRange(GetAllNodes(item));
            }
            return result;
        }

        /// <summary>
        /// Groups nodes by TreeNode.Level, 0 being the roots. Because of the queue, each level
        /// lists nodes left to right across all parents, e.g. every child of the first root before
        /// any child of the second. Every node must be a TreeNodeAS; the foreach casts and throws
        /// otherwise.
        /// </summary>
        public static Dictionary<int, List<TreeNodeAS>> BFS(this TreeView _self)
        {
            Dictionary<int, List<TreeNodeAS>> result = new Dictionary<int, List<TreeNodeAS>>();
            if (_self == null)
            {
                return result;
            }

            var queue = new Queue<TreeNodeAS>();
            foreach (TreeNodeAS root in _self.Nodes)
            {
                queue.Enqueue(root);
            }
            while (queue.Count > 0)
            {
                TreeNodeAS itemNode = queue.Dequeue();
                if (!result.ContainsKey(itemNode.Level))
                {
                    result[itemNode.Level] = new List<TreeNodeAS>();
                }
                result[itemNode.Level].Add(itemNode);

                foreach (TreeNodeAS child in itemNode.Nodes)
                {
                    queue.Enqueue(child);
                }
            }
            return result;
        }

        public static TreeNodeAS GetNextNodeOnLevel(this TreeView _self, TreeNodeAS startingNode)
        {
            return GetNextNodeOnLevel(_self, startingNode, false);
        }

        /// <summary>
        /// Methods returns the next node on the same level as the starting node, if there is no further node
        /// on the level of the start node, continue searching one level above and return the first node on that level
        /// </summary>
        /// <param name="startingNode">the start node</param>
        /// <param name="getEmptyToplevel">toggles the option to return a top-level node even if its empty,
        /// if no node on the same level as the startingNode (or no top-level node if startingNode is one) exists</param>
        /// <returns></returns>
        public static TreeNodeAS GetNextNodeOnLevel(this TreeView _self, TreeNodeAS startingNode, bool getEmptyToplevel)
        {
            // The whole tree is regrouped on every call, including each recursive step upward.
            var levelDictionary = BFS(_self);
            if (startingNode == null || _self == null)
            {
                return null;
            }

            // startingNode must belong to this tree, or its level may be missing from the
            // dictionary.
            var currentLevel = levelDictionary[startingNode.Level];
            int nodeIndex = currentLevel.IndexOf(startingNode);
            // Neighbours on a level may have different parents, so the last child of one root
            // moves on to the first child of the next root that has children.
            if (currentLevel.Count > nodeIndex + 1)
            {
                //a node exists on the same level as the starting node
                var nextNode = currentLevel[nodeIndex + 1];
                // When the start node's parent and the next node's parent are neither the same nor
                // adjacent, the node right after the start node's parent is returned instead if it
                // allows children. With roots A, B, C where only A and C have children, stepping
                // on from A's last child gives B rather than C's first child.
                if (getEmptyToplevel)
                {
                    //get the new nodes parent node and its position on level
                    TreeNodeAS parent = startingNode.Parent;
                    if (parent != null)
                    {
                        //get its current parent node and its position on level
                        TreeNodeAS currentParent = nextNode.Parent;
                        if (currentParent != null)
                        {
                            //get the parents level
                            var parentLevel = levelDictionary[parent.Level];
                            int parentIndex = parentLevel.IndexOf(parent);
                            int currentParentIndex = parentLevel.IndexOf(currentParent);
                            if (parentIndex != currentParentIndex && parentIndex != currentParentIndex - 1)
                            {
                                //test and see if there is a node between these two nodes that you didnt come through
                                var betweenNode = parentLevel[parentIndex + 1];
                                if (betweenNode.AllowChildren)
                                {
                                    //The new node is located between two top-level nodes - the node you came from(starting node) and the node you are going to
                                    //However, you did not immediately go there, making it an empty toplevel node that user wants
                                    nextNode = betweenNode;
                                }
                            }
                        }
                    }
                }
                return nextNode;
            }
            else
            {
                //no more nodes located on the same level as was the starting node
                //we have now arrived to a new (higher) level - one containing a collection of child nodes ( we want the next one forwards)

                //we continue by using the same method on the parent of the starting node, which returns the next node on its level
                //which is the starting nodes parents level.  (it will continue upward until it finds a node).
                TreeNodeAS node = GetNextNodeOnLevel(_self, startingNode.Parent);

                // A node found on the parent level is returned only when it allows children;
                // otherwise the result is null.
                if (node?.AllowChildren != true)
                {
                    //no next node found on the level of the starting nodes parent or any level above that;
                    return null;
                }

                //a node on the level of the starting nodes parent was found, we can now return it as the next node
                return node;
            }
        }

        public static TreeNodeAS GetPreviousNodeOnLevel(this TreeView _self, TreeNodeAS startingNode)
        {
            return GetPreviousNodeOnLevel(_self, startingNode, false);
        }

        /// <summary>
        /// Methods returns the previous node on the same level as the starting node, if there is no further node
        /// on the level of the start node, we will look one level above and return the last node on that level
        /// </summary>
        /// <param name="startingNode"></param>
        /// <param name="getEmptyToplevel">toggles the option to return a top-level node even if its empty,
        /// if no node on the same level as the startingNode (or no top-level node if startingNode is one) exists</param>
        /// <returns></returns>
        public static TreeNodeAS GetPreviousNodeOnLevel(this TreeView _self, TreeNodeAS startingNode, bool getEmptyToplevel)
        {
            var levelDictionary = BFS(_self);
            if (startingNode == null || _self == null)
            {
                return null;
            }

            var currentLevel = levelDictionary[startingNode.Level];
            int nodeIndex = currentLevel.IndexOf(startingNode);
            // Mirrors the forward search: the first node on a level steps back across parents, and
            // the empty-node check looks at the node just before the start node's parent. With
            // roots A, B, C as above, stepping back from C's first child gives B.
            if (nodeIndex > 0)
            {
                //a node exists on the same level as the starting node
                var previousNode = currentLevel[nodeIndex - 1];
                if (getEmptyToplevel)
                {
                    //get the new nodes parent node and its position on level
                    TreeNodeAS parent = startingNode.Parent;
                    if (parent != null)
                    {
                        //get its current parent node and its position on level
                        TreeNodeAS currentParent = previousNode.Parent;
                        if (currentParent != null)
                        {
                            //get the parents level
                            var parentLevel = levelDictionary[parent.Level];
                            int parentIndex = parentLevel.IndexOf(parent);
                            int currentParentIndex = parentLevel.IndexOf(currentParent);
                            if (parentIndex != currentParentIndex && parentIndex != currentParentIndex + 1)
                            {
                                //test and see if there is a node between these two nodes that you didnt come through
                                var betweenNode = parentLevel[parentIndex - 1];
                                if (betweenNode.AllowChildren)
                                {
                                    //The new node is located between two top-level nodes - the node you came from(starting node) and the node you are going to
                                    //However, you did not immediately go there, making it an empty toplevel node that user wants
                                    previousNode = betweenNode;
                                }
                            }
                        }
                    }
                }
                return previousNode;
            }
            else
            {
                //no more nodes located on the same level as was the starting node
                //we have now arrived to a new (higher) level - one containing a collection of child nodes ( we want the next way backwads)

                //we continue by using the same method on the parent of the starting node, which returns the previous node on its level
                //which is the starting nodes parents level.  (it will continue upward until it finds a node).
                TreeNodeAS node = GetPreviousNodeOnLevel(_self, startingNode.Parent);

                if (node?.AllowChildren != true)
                {
                    //no next node found on the level of the starting nodes parent or any level above that;
                    return null;
                }

                //a node on the level of the starting nodes parent was found, we can now return it as the node
                return node;
            }
        }
    }
}
