/*
 * A tree node that keeps its children in a List so they can be sorted. Its CreateChild builds
 * sortable children, which lets sorting recurse into deeper levels.
 */
using System;
using System.Collections.Generic;

namespace ValdeVan.Common
{
    public class SortableSimpleTreeNode<T> : SimpleTreeNode<T>
    {
        public SortableSimpleTreeNode(T data)
            : base(data)
        {
        }

        protected override ICollection<ISimpleTreeNode<T>> SetupChildren()
        {
            return new List<ISimpleTreeNode<T>>();
        }

        protected override ISimpleTreeNode<T> CreateChild(T data)
        {
            return new SortableSimpleTreeNode<T>(data)
            {
                Parent = this
            };
        }

        /// <summary>
        /// level is the depth below this node: 0 sorts this node's children, 1 sorts each child's
        /// children, and so on. A negative level or a null comparer does nothing.
        /// </summary>
        public void SortChildren(int level, IComparer<ISimpleTreeNode<T>> comparer)
        {
            try
            {
                if (level < 0 || comparer == null)
                {
                    return;
                }

                // If Children has been replaced with a collection that is not a List, nothing is
                // sorted.
                List<ISimpleTreeNode<T>> childList = this.Children as List<ISimpleTreeNode<T>>;

                if (childList != null)
                {
                    if (level == 0)
                    {
                        childList.Sort(comparer);
                    }
                    else
                    {
                        // The foreach casts each child to SortableSimpleTreeNode. A child of
                        // another type throws, the catch ends the pass, and the remaining children
                        // stay unsorted.
                        foreach (SortableSimpleTreeNode<T> child in childList)
                        {
                            child.SortChildren(level - 1, comparer);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
