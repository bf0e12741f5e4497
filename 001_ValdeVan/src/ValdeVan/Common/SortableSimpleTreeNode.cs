/*
 * Tree node that keeps its children in a List so they can be sorted, and whose inherited AddChild
 * creates further sortable nodes through the CreateChild override. SortChildren sorts only the
 * nodes at one depth: level 0 sorts this node's own children, level 1 the children of each child,
 * and so on.
 */
using System;
using System.Collections.Generic;

namespace ValdeVan.Common
{
    public class SortableSimpleTreeNode<T> : SimpleTreeNode<T>
    {
        public SortableSimpleTreeNode(T data) : base(data) { }

        protected override ICollection<ISimpleTreeNode<T>> SetupChildren()
        {
            return new List<ISimpleTreeNode<T>>();
        }

        protected override ISimpleTreeNode<T> CreateChild(T data)
        {
            return new SortableSimpleTreeNode<T>(data) { Parent = this };
        }

        public void SortChildren(int level, IComparer<ISimpleTreeNode<T>> comparer)
        {
            try
            {
                if (level < 0 || comparer == null)
                    return;

                // If Children was replaced with a collection that is not a List, nothing is
                // sorted.
                List<ISimpleTreeNode<T>> list = Children as List<ISimpleTreeNode<T>>;
                if (list != null)
                {
                    if (level == 0)
                    {
                        list.Sort(comparer);
                    }
                    else
                    {
                        // The cast throws for a child of any other node type, and the catch then
                        // ends the whole sort silently.
                        foreach (SortableSimpleTreeNode<T> child in list)
                            child.SortChildren(level - 1, comparer);
                    }
                }
            }
            catch (Exception)
            { }
        }
    }
}
