using System;
using System.Collections;
using System.Collections.Generic;

namespace ValdeVan.Common
{
    /// <summary>
    /// Generic tree node. Children are created through CreateChild so that subclasses keep their
    /// own node type throughout the tree.
    /// </summary>
    public class SimpleTreeNode<T> : ISimpleTreeNode<T>
    {
        public T Data { get; set; }
        public ISimpleTreeNode<T> Parent { get; set; }
        public ICollection<ISimpleTreeNode<T>> Children { get; set; }

        /// <summary>
        /// Returns true if this node is the root of the tree
        /// </summary>
        public bool IsRoot { get { return (Parent == null); } }

        /// <summary>
        /// Returns true if this node has no children
        /// </summary>
        public bool IsLeaf { get { return Children.Count == 0; } }

        /// <summary>
        /// Returns the level of this node within the tree
        /// </summary>
        public int Level
        {
            // Counts parents up to the root: the root is 0, its children 1, grandchildren 2.
            get
            {
                if (this.IsRoot) return 0;

                return this.Parent.Level + 1;
            }
        }

        #region Constructor
        public SimpleTreeNode(T data)
        {
            this.Data = data;
            this.Children = SetupChildren();
        }
        #endregion

        /// <summary>
        /// Called from the base constructor. An override therefore runs before the derived
        /// constructor body and must not rely on derived fields.
        /// </summary>
        protected virtual ICollection<ISimpleTreeNode<T>> SetupChildren()
        {
            return new LinkedList<ISimpleTreeNode<T>>();
        }

        /// <summary>
        /// Create a new child from the data provided
        /// </summary>
        /// <param name="data">Data to construct the node with</param>
        /// <returns>The newly created child node</returns>
        public ISimpleTreeNode<T> AddChild(T data)
        {
            ISimpleTreeNode<T> child = this.CreateChild(data);
            Children.Add(child);
            return child;
        }

        /// <summary>
        /// Sets Parent to this node. Nodes added to Children directly keep whatever Parent they
        /// already had.
        /// </summary>
        protected virtual ISimpleTreeNode<T> CreateChild(T data)
        {
            return new SimpleTreeNode<T>(data) { Parent = this };
        }

        /// <summary>
        /// Visit all nodes with reference the child nodes
        /// </summary>
        /// <returns>Enumeration of nodes</returns>
        public IEnumerator<ISimpleTreeNode<T>> GetEnumerator()
        {
            // Pre-order, depth first: a node comes before its children, and children follow
            // collection order.
            yield return this;
            foreach (ISimpleTreeNode<T> child in this.Children)
            {
                foreach (ISimpleTreeNode<T> node in child)
                    yield return node;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Gets the string value of the node (Data.ToString())
        /// </summary>
        /// <returns>String representing the node</returns>
        public override string ToString()
        {
            if (Data == null)
                return "[data null]";
            return Data.ToString();
        }
    }
}
