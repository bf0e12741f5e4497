/*
 * Describes a tree node that holds a value, a parent link and a child collection, and that can be
 * enumerated as a sequence of nodes.
 */
using System.Collections.Generic;

namespace ValdeVan.Common
{
    public interface ISimpleTreeNode<T> : IEnumerable<ISimpleTreeNode<T>>
    {
        T Data { get; set; }
        ISimpleTreeNode<T> Parent { get; set; }
        ICollection<ISimpleTreeNode<T>> Children { get; set; }

        bool IsRoot { get; }

        bool IsLeaf {get;}

        int Level { get; }

        ISimpleTreeNode<T> AddChild(T data);
    }
}
