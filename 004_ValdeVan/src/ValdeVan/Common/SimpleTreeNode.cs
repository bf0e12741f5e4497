/*
 * Implements a generic tree in which each node stores data, a parent link and a child collection.
 * AddChild goes through the overridable CreateChild and SetupChildren hooks, so subclasses can
 * change both the node type and the collection. Enumerating a node yields the node itself first,
 * then every descendant depth-first in pre-order.
 */
using System.Collections;
using System.Collections.Generic;

namespace ValdeVan.Common
{
    public class SimpleTreeNode<T> : ISimpleTreeNode<T>
    {
        public T Data { get; set; }
        public ISimpleTreeNode<T> Parent { get; set; }
        public ICollection<ISimpleTreeNode<T>> Children { get; set; }

        public bool IsRoot { get { return Parent == null; } }
        public bool IsLeaf { get { return Children.Count == 0; } }

        /// <summary>
        /// Counts parent hops to the root recursively: a root is level 0 and its grandchild is
        /// level 2.
        /// </summary>
        public int Level
        {
            get
            {
                if (IsRoot)
                {
                    return 0;
                }

                return Parent.Level + 1;
            }
        }

        public SimpleTreeNode(T data)
        {
            this.Data = data;
            this.Children = SetupChildren();
        }

        protected virtual ICollection<ISimpleTreeNode<T>> SetupChildren()
        {
            return new LinkedList<ISimpleTreeNode<T>>();
        }

        public ISimpleTreeNode<T> AddChild(T data)
        {
            ISimpleTreeNode<T> node = CreateChild(data);
            this.Children.Add(node);
            return node;
        }
        protected virtual ISimpleTreeNode<T> CreateChild(T data)
        {
            // Setting Parent is what makes IsRoot false and Level correct for the new child.
            return new SimpleTreeNode<T>(data)
            {
                Parent = this
            };
        }


        public override string ToString()
        {
            if (Data == null)
            {
                return "[data null]";
            }
            return Data.ToString();
        }


        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Each level of recursion nests one more iterator, so a node at depth d passes through d +
        /// 1 enumerators before it reaches the caller.
        /// </summary>
        public IEnumerator<ISimpleTreeNode<T>> GetEnumerator()
        {
            yield return this;

            foreach (var directChild in Children)
            {
                foreach (var anyChild in directChild)
                {
                    yield return anyChild;
                }
            }
        }
    }
}
