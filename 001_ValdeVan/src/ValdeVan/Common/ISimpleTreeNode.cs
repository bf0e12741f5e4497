using System.Collections;
using System.Collections.Generic;
namespace ValdeVan.Common
{
    /// <summary>
    /// This class represents a data container for tree structures.
    /// </summary>
    public interface ISimpleTreeNode<T> : IEnumerable<ISimpleTreeNode<T>>, IEnumerable
    {
        // data access
        T Data { get; set; }

        // properties
        ISimpleTreeNode<T> Parent { get; set; }
        ICollection<ISimpleTreeNode<T>> Children { get; set; }
        bool IsRoot { get; }
        bool IsLeaf { get; }

        // methods
        int Level { get; }
        ISimpleTreeNode<T> AddChild(T data);
        /// <summary>
        /// Every class already meets this member through object.ToString, so declaring it here
        /// forces no override.
        /// </summary>
        string ToString();
    }
}
