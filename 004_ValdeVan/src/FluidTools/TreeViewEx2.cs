using System.Collections.Generic;
using System.Collections;
using System;
using System.Windows.Forms;

using GalriVia;
using System.Linq;

namespace FluidTools
{
  // Nodes Generator for MenuTree
  public partial class TreeViewEx2 : TreeView, System.Collections.IEnumerable
  {
    private ImageList _symbol_list;

    protected override void WndProc( ref Message m )
    {
      // After the default handling, horizontal wheel messages get a result of 1.
      base.WndProc( ref m );

      // mark horizontal mouse wheel messages as handled
      if ( m.Msg == 0x20e ) m.Result = new IntPtr( 1 );
    }

    public void SetSymbolList( ImageList imgage_list )
    {
      _symbol_list = imgage_list;
    }

    private void CollectNodes( TreeNode tree, List<TreeNode> list )
    {
      list.Add( tree );
      if ( tree.Nodes != null )
      {
        foreach ( TreeNode node in tree.Nodes )
        {
          CollectNodes( node, list );
        }
      }
    }

    /// <summary>
    /// The nodes are copied depth-first, parent before children, into a list before yielding.
    /// Expanding or collapsing while iterating therefore walks a fixed snapshot.
    /// </summary>
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      if ( this.Nodes != null )
      {
        List<TreeNode> all_nodes = new List<TreeNode>();
        foreach ( TreeNode node in this.Nodes )
        {
          CollectNodes( node, all_nodes );
        }
        foreach ( TreeNode node in all_nodes )
        {
          yield return node;
        }
      }
    }

    public GalriVia.FTTreeNode SelectedTreeNode
    {
      get
      {
        TreeNode t = this.SelectedNode;
        if ( t != null && t.Tag != null && t.Tag.GetType() == typeof( GalriVia.FTProject ) )
        {
          return ( (GalriVia.FTProject)t.Tag ).root_node;
        }
        else if ( t != null && t.Tag != null && t.Tag.GetType() == typeof( GalriVia.FTTreeNode ) )
        {
          return (GalriVia.FTTreeNode)t.Tag;
        }
        return null;
      }
    }

    public GalriVia.FTCircuit SelectedCircuit
    {
      get
      {
        TreeNode t = this.SelectedNode;
        // Component nodes carry a long id as their tag. For those, the owning circuit in the
        // parent node is returned.
        if ( t != null && t.Tag is long && t.Parent != null ) t = t.Parent;
        if ( t != null && t.Tag != null && t.Tag.GetType() == typeof( GalriVia.FTCircuit ) )
        {
          return (GalriVia.FTCircuit)t.Tag;
        }
        return null;
      }
    }

    public long SelectedComponentId
    {
      get
      {
        return -1;
      }
    }

    public void UpdateCircuitImage( GalriVia.FTCircuit circ, TreeNode node = null )
    {
      try
      {
        // An empty tree makes Nodes[0] throw. The catch swallows it and no icon is changed.
        if ( node == null ) node = FindNodeByTag( Nodes[ 0 ], circ );

        if ( node != null )
        {
          if ( circ.is_linked )
          {
            if ( System.IO.File.Exists( circ.file_name ) ) // linked file
            {
              node.ImageIndex = node.SelectedImageIndex = 4;
            }
            else // linked(missing) file
            {
              node.ImageIndex = node.SelectedImageIndex = 5;
            }
          }
          else if ( circ.is_local_prototype )// local prototype
          {
            node.ImageIndex = node.SelectedImageIndex = 7;
          }
          else if ( ImageList.Images.Count < 4 )
          {
            // The index is assigned only when it differs, so an unchanged icon is not set again.
            int sentinel = 2;

            if ( sentinel != node.ImageIndex ) node.ImageIndex = sentinel;
            if ( sentinel != node.SelectedImageIndex ) node.SelectedImageIndex = sentinel;
          }
          else
          {
            node.ImageIndex = node.SelectedImageIndex = 3;
          }
        }
      }
      catch { }
    }

    /// <summary>
    /// Get TreeViewNode that represents circuit or component
    /// </summary>
    /// <param name="node">Circuit or component that relates to treeNode</param>
    /// <returns>TreeViewNode</returns>
    public TreeNode GetNode( GalriVia.FTTreeNode node )
    {
      // Nothing is caught here, so an empty tree throws to the caller.
      return FindNodeByTag( Nodes[ 0 ], node );
    }

    public void SelectCircuit( GalriVia.FTCircuit circ )
    {
      try
      {
        TreeNode t = FindNodeByTag( Nodes[ 0 ], circ );
        if ( t != null ) SelectedNode = t;
      }
      catch { }
    }

    public void SelectComponent( long component_id )
    {
      try
      {
        TreeNode t = FindNodeByTag( Nodes[ 0 ], component_id );
        if ( t != null ) SelectedNode = t;
      }
      catch { }
    }

    private TreeNode FindNodeByTag( TreeNode tree, object tag ) // Search circuit by pointer (circuit, component)
    {
      try
      {
        // A null Tag with a non-null tag makes Equals throw. The catch then returns null for that
        // node without searching its children. Two null tags match by reference.
        if ( tree.Tag == tag || tree.Tag.Equals( tag ) ) // reference check not sufficient for Int64
        {
          return tree;
        }
        else
        {
          foreach ( TreeNode t in tree.Nodes )
          {
            TreeNode ret = FindNodeByTag( t, tag );
            if ( ret != null ) return ret;
          }
        }
      }
      catch { }
      return null;
    }

    private TreeNode FindNodeByFileName( TreeNode tree, string file_name ) // Search circuit by file name
    {
      try
      {
        if ( tree.Tag != null && tree.Tag is GalriVia.FTCircuit && ( (GalriVia.FTCircuit)tree.Tag ).file_name == file_name )
        {
          return tree;
        }
        else
        {
          foreach ( TreeNode t in tree.Nodes )
          {
            TreeNode ret = FindNodeByFileName( t, file_name );
            if ( ret != null ) return ret;
          }
        }
      }
      catch { }
      return null;
    }

    //! Tree contains components that no longer exist
    public bool ContainsMissingComponents( TreeNode tree )
    {
      try
      {
        foreach ( TreeNode t in tree.Nodes )
        {
          // Components are only looked up as direct children of a circuit. Continue stops the
          // search from descending below a component.
          if ( t.Tag != null && t.Tag is long && // Long in tree -> component
            t.Parent != null && t.Parent.Tag != null && t.Parent.Tag is GalriVia.FTCircuit ) // component .. parent circuit
          {
            GalriVia.FTCircuit parent = (GalriVia.FTCircuit)t.Parent.Tag;
            long component_id = (long)t.Tag;
            if ( parent.FindComponent( component_id ) == null ) return true;  // component no longer exists
            continue;
          }

          // Check circuits and further components
          if ( ContainsMissingComponents( t ) ) return true;
        }
      }
      catch { }
      return false;
    }

    private TreeNode[] CreateNodes( GalriVia.FTTreeNode Tree, string project_file, bool show_file_tooltip )
    {
      // A null result means no children. The caller then makes a leaf node and gives it no
      // open-folder selected image.
      if ( Tree == null ) return null;

      // ignore placeholder for "components to be placed"
      if ( Tree.text == GalriVia.FTConst._ObjectsToBePlaced ) return null;

      try
      {
        int ncircuits = ( Tree.Circuits == null ) ? 0 : Tree.Circuits.Count;
        int nnodes = ( Tree.TreeNodes == null ) ? 0 : Tree.TreeNodes.Count;
        // A folder with no circuits and no subfolders also yields null.
        if ( ncircuits + nnodes > 0 )
        {
          List<TreeNode> nodes = new List<TreeNode>( ncircuits + nnodes );
          if ( ncircuits > 0 )
          {
            foreach ( GalriVia.FTCircuit circ in Tree.Circuits )
            {
              string circuit_name = circ.display_name;
              if ( circ.description != null && circ.description.StartsWith( "~" ) )
              {
                // Only descriptions starting with "~" are checked for the hidden marker. The
                // display names of the others starting with "~" are translated.
                if ( circ.description == GalriVia.FTConst.HiddenCircuitDescription ) continue; // don't show hidden circuits
                circuit_name = GalriVia.SharedResources.TransProg( circuit_name );
              }

              TreeNode node = new TreeNode( circuit_name );
              if ( _symbol_list != null )
              {
                UpdateCircuitImage( circ, node );
              }
              if ( show_file_tooltip ) node.ToolTipText = circ.file_name; // show filename on mouse over
              node.Tag = circ;
              nodes.Add( node );
            }
          }
          if ( nnodes > 0 )
          {
            foreach ( GalriVia.FTTreeNode circ in Tree.TreeNodes )
            {
              if ( circ != null )
              {
                TreeNode[] childs = CreateNodes( circ, project_file, show_file_tooltip ); // recursion, will iterate to bottom of dialogTree
                string node_text;

                // create node to append
                TreeNode node;
                try
                {
                  node_text = circ.caption;
                  // A caption without invalid path or file characters is treated as a path and cut
                  // to its last part. For example, "C:\work\pump.ct" becomes "pump.ct".
                  if ( node_text.IndexOfAny( System.IO.Path.GetInvalidPathChars() ) < 0 &&
                    node_text.IndexOfAny( System.IO.Path.GetInvalidFileNameChars() ) < 0 )
                  {
                    node_text = System.IO.Path.GetFileName( node_text );
                  }

                  if ( childs != null )
                  {
                    node = new TreeNode( node_text, childs );
                  }
                  else
                  {
                    // Only folders without children get a translated caption.
                    node = new TreeNode( GalriVia.SharedResources.TransProg( node_text ) );
                  }
                }
                catch { node = new TreeNode( circ.caption, childs ); }

                if ( _symbol_list != null )
                {
                  // Icon 0 is the open folder. The selected image is set to 1 only when the folder
                  // has children.
                  node.ImageIndex = 0; //open folder
                  if ( childs != null ) node.SelectedImageIndex = 1;
                }

                if ( circ.file_name != null ) node.ToolTipText = circ.file_name; // show filename on mouse over
                node.Tag = circ;
                nodes.Add( node );
              }
            }
          }
          return nodes.ToArray();
        }
        else
        {
          return null;
        }
      }
      catch { }
      return null;
    }

    public bool LoadProject( GalriVia.FTProject project )
    {
      try
      {
        // Without a file name or root node, nothing is loaded and false is returned.
        if ( project.file_name != null && project.root_node != null )
        {
          object selected_tag = this.SelectedNode == null ? null : this.SelectedNode.Tag;
          object top_tag = this.TopNode == null ? null : this.TopNode.Tag;

          System.Collections.Hashtable expanded_tags = new System.Collections.Hashtable();
          foreach ( TreeNode treenode in this )
          {
            // The table records tags of nodes that are not expanded, so nodes that are new after
            // the reload are not in it and get expanded later. Nodes that share a tag are
            // recorded once.
            if ( treenode.Tag != null && !treenode.IsExpanded ) expanded_tags[ treenode.Tag ] = true;
          }

          if ( _symbol_list != null )
          {
            ImageList = _symbol_list;
          }

          TreeNode[] childs = CreateNodes( project.root_node, project.file_name, true );

          string node_text;
          // The root caption is used when it is non-empty; otherwise the project's file name is
          // shown.
          node_text = project.root_node.caption != null && project.root_node.caption.Length > 0 ? project.root_node.caption : System.IO.Path.GetFileName( project.file_name );

          // append node
          TreeNode new_node;
          if ( childs != null )
          {
            new_node = new TreeNode( node_text, childs );
          }
          else
          {
            new_node = new TreeNode( node_text );
          }
          if ( _symbol_list != null )
          {
            new_node.ImageIndex = 0; //open folder
            if ( childs != null ) new_node.SelectedImageIndex = 1;
          }

          new_node.ToolTipText = project.tooltip_text; // show filename on mouse over
          new_node.Tag = project;

          bool rebuild_tree = true;
          if ( this.Nodes != null && this.Nodes.Count > 0 )
          {
            // If the new tree compares equal to the shown one, nothing is replaced. Selection,
            // expansion and scroll position stay as they are, the changed flag is not reset, and
            // the call still returns true.
            if ( FTCompare.ProjectTreeEqual( this.Nodes[ 0 ], new_node, false ) ) rebuild_tree = false;
          }
          if ( rebuild_tree )
          {
            this.SuspendLayout();
            // Updates are suspended before Clear so that the empty tree is not painted between
            // Clear and Add.
            BeginUpdate();
            Nodes.Clear();
            Nodes.Add( new_node );

            // select previous node
            TreeNode sel_node = FindNodeByTag( Nodes[ 0 ], selected_tag );
            if ( sel_node != null )
            {
              // selected ok
              SelectedNode = sel_node;
            }
            else
            {
              // A reload can build new circuit objects, so matching by reference fails. The file
              // name is tried next, and the root is the last fallback.
              if ( selected_tag is GalriVia.FTCircuit ) sel_node = FindNodeByFileName( Nodes[ 0 ], ( (GalriVia.FTCircuit)selected_tag ).file_name );
              // selected ok
              if ( sel_node != null ) SelectedNode = sel_node;
              // selected root only
              else SelectedNode = Nodes[ 0 ];
            }

            // expand
            if ( expanded_tags.Count < 1 )
            {
              // An empty table means no tagged node was collapsed, or the tree was empty before,
              // so everything opens.
              ExpandAll();
            }
            else
            {
              foreach ( TreeNode treenode in this )
              {
                // The selected node is always expanded. A node is collapsed only if its tag was
                // collapsed before or it has no tag.
                if ( treenode == this.SelectedNode || ( treenode.Tag != null && !expanded_tags.ContainsKey( treenode.Tag ) ) )
                {
                  treenode.Expand();
                }
                else
                {
                  treenode.Collapse();
                }
              }
            }

            // top node
            TreeNode top_node = FindNodeByTag( Nodes[ 0 ], top_tag );
            if ( top_node != null )
            {
              // top ok
              TopNode = top_node;
            }
            else
            {
              // The top node is restored the same way as the selection: by tag, then by circuit
              // file name, then the root.
              if ( top_tag is GalriVia.FTCircuit ) top_node = FindNodeByFileName( Nodes[ 0 ], ( (GalriVia.FTCircuit)top_tag ).file_name );
              // top ok
              if ( top_node != null ) TopNode = top_node;
              // top root only
              else TopNode = Nodes[ 0 ];
            }

            this.EndUpdate();
            this.ResumeLayout();
            // The changed flag is cleared only after a rebuild.
            project.SetChangedFlag( null );
          }
          return true;
        }
      }
      catch { }
      return false;
    }

    public bool SelectCircuitByFileName( string text )
    {
      // Nothing is caught here either; with no root node, Nodes[0] throws to the caller.
      TreeNode tnode = FindNodeByFileName( Nodes[ 0 ], text );
      if ( tnode != null )
      {
        SelectedNode = tnode;
        return true;
      }
      return false;
    }

  }
}
