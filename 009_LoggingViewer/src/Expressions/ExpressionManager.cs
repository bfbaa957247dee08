/*
 * Lets a user build a filter expression as a tree of predicate nodes in a TreeView; the first
 * top-level node is the expression. The add methods create a condition and pass it to
 * AddToSelectedItem, which either appends it to the selected connective or joins it with the
 * selected node under a new AND or OR chosen by Mode. The context menu and Delete keys reshape the
 * tree through ReplaceNode, ReattachNode and the removal helpers, and each change raises
 * TreeChanged. Selection changes raise AllowedModesChanged so a host can offer only the modes that
 * fit the selected node.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace LoggingViewer.Expressions
{
  partial class ExpressionManager : UserControl
  {
    #region Types

    /// <summary>
    /// And is the zero value, so it cannot be tested as a set bit; the code compares Mode with ==
    /// instead.
    /// </summary>
    [Flags]
    public enum ConnectionMode
    {
      And = 0,
      Or = 1,
      AddToExisting = 2
    }

    public class ConnectionModeEventArgs : EventArgs
    {
      public ConnectionModeEventArgs(ConnectionMode allowed, ConnectionMode selected)
      {
        Allowed = allowed;
        Selected = selected;
      }

      public ConnectionMode Allowed { get; private set; }
      public ConnectionMode Selected { get; private set; }
    }

    #endregion

    #region Methods

    public ExpressionManager()
    {
      InitializeComponent();
    }

    public event EventHandler<ConnectionModeEventArgs> AllowedModesChanged;
    public event EventHandler<EventArgs> TreeChanged;

    /// <summary>
    /// Or is always set, with And implied as zero; AddToExisting is added only when the selected
    /// node reports MultipleChildren, as an AND or OR does. A selected AND gives Or | AddToExisting
    /// (3); a leaf or NOT gives 1.
    /// </summary>
    public ConnectionMode AllowedModes
    {
      get
      {
        var allowedConnectionModes = ConnectionMode.Or;

        var selectedNode = tv.SelectedNode as PredicateTreeNode;

        if (selectedNode != null && selectedNode.MultipleChildren)
        {
          allowedConnectionModes |= ConnectionMode.AddToExisting;
        }

        return allowedConnectionModes;
      }
    }

    /// <summary>
    /// AddToSelectedItem sets this to AddToExisting after it builds a connective, so later adds
    /// join that connective until a host changes the mode.
    /// </summary>
    public ConnectionMode Mode { get; set; }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public PredicateTreeNode Predicate
    {
      get
      {
        if (tv.Nodes.Count == 0)
        {
          return null;
        }
        else
        {
          return (PredicateTreeNode)tv.Nodes[0];
        }
      }
      // Makes value the single root, fully expanded and selected, so the next add attaches to it.
      set
      {
        tv.Nodes.Clear();
        if (value == null)
        {
          // Mono's TreeView keeps a removed node selected, and the next add would go into it.
          tv.SelectedNode = null;
          return;
        }
        tv.Nodes.Add(value);
        tv.ExpandAll();
        tv.SelectedNode = value;
      }
    }

    private void OnTreeChanged()
    {
      var handler = TreeChanged;
      if (handler == null)
      {
        return;
      }
      handler(this, new EventArgs());
    }

    private void UpdateAllowedModesChanged()
    {
      var handler = AllowedModesChanged;
      if (handler == null)
      {
        return;
      }
      handler(this, new ConnectionModeEventArgs(AllowedModes, Mode));
    }

    /// <summary>
    /// Null stands for the top level, so passing node.Parent gives the collection that holds node.
    /// </summary>
    private TreeNodeCollection GetParentCollection(TreeNode node)
    {
      if (node == null)
      {
        return tv.Nodes;
      }
      else
      {
        return node.Nodes;
      }
    }

    /// <summary>
    /// With nothing selected, the node becomes a top-level node and is selected. With a connective
    /// selected and Mode AddToExisting, the node is appended to it. Otherwise a new connective
    /// takes the selected node's place, with that node as its first child and the new node as its
    /// second. Example: with a selected and Mode Or, adding b gives OR(a, b) with OR selected;
    /// adding c then gives OR(a, b, c).
    /// </summary>
    private void AddToSelectedItem(PredicateTreeNode node)
    {
      tv.SuspendLayout();

      TreeNodeCollection parentCollection;
      var accessNodeElement = tv.SelectedNode as PredicateTreeNode;
      PredicateTreeNode newSelectedNode;
      if (accessNodeElement != null)
      {

        if (accessNodeElement.MultipleChildren && Mode == ConnectionMode.AddToExisting)
        {
          parentCollection = GetParentCollection(accessNodeElement);
          newSelectedNode = accessNodeElement;
        }
        else
        {
          // GetModeNode must read Mode before the next line overwrites it.
          PredicateTreeNode modeNode = GetModeNode();
          Mode = ConnectionMode.AddToExisting;
          // Throws when Mode is AddToExisting but the selected node is a leaf or a NOT, since
          // GetModeNode has no node for that mode.
          newSelectedNode = ReattachNode(accessNodeElement, modeNode);
          parentCollection = newSelectedNode.Nodes;
        }
      }
      else
      {
        parentCollection = tv.Nodes;
        newSelectedNode = node;
      }
      parentCollection.Add(node);
      node.ExpandAll();
      tv.SelectedNode = newSelectedNode;
      tv.PerformLayout();

      OnTreeChanged();
    }

    /// <summary>
    /// The selection moves to the parent before removal so RemoveSelectedNode can read the parent
    /// back from SelectedNode; a top-level node leaves nothing selected.
    /// </summary>
    private static void RemoveNodeSelectParent(TreeNode node)
    {

      if (node.IsSelected)
      {
        node.TreeView.SelectedNode = node.Parent;
      }
      node.Remove();
    }

    /// <summary>
    /// Reads oldNode's index first and puts newNode at that index in the same collection. newNode
    /// is detached beforehand because it may be a child of oldNode, as when a child replaces its
    /// parent. The selection passes to newNode only if oldNode held it, and this happens before
    /// oldNode is removed.
    /// </summary>
    private void ReplaceNode(TreeNode oldNode, TreeNode newNode)
    {
      int oldNodeIndex = oldNode.Index;
      TreeNodeCollection parentCollection = GetParentCollection(oldNode.Parent);
      newNode.Remove();
      parentCollection.Insert(oldNodeIndex, newNode);
      if (oldNode.IsSelected)
      {
        newNode.TreeView.SelectedNode = newNode;
      }
      oldNode.Remove();
    }

    private PredicateTreeNode ReattachNode(PredicateTreeNode oldNode, PredicateTreeNode newNode)
    {

      ReplaceNode(oldNode, newNode);
      newNode.Nodes.Add(oldNode);
      newNode.Expand();
      return newNode;
    }

    /// <summary>
    /// Any Mode other than plain And or Or, including combined flags, throws.
    /// </summary>
    private PredicateTreeNode GetModeNode()
    {
      switch (Mode)
      {
        case ConnectionMode.And:
          return new AndPredicate();
        case ConnectionMode.Or:
          return new OrPredicate();
      }

      throw new Exception("Connection mode not selected.");
    }

    public void Clear()
    {
      tv.Nodes.Clear();
      // Mono's TreeView keeps the removed node selected, and the next add would go into it.
      tv.SelectedNode = null;
      UpdateAllowedModesChanged();
      OnTreeChanged();
    }

    public PredicateTreeNode addEquals(string column, object value)
    {
      var newNode = new EqualsPredicate(column, value);
      AddToSelectedItem(newNode);
      return newNode;
    }

    public PredicateTreeNode addNotEquals(string column, object value)
    {
      var newNode = new NotPredicate(new EqualsPredicate(column, value));
      AddToSelectedItem(newNode);
      return newNode;
    }

    /// <summary>
    /// With acceptNull, the result is OR(column = NULL, column LIKE value), and that OR is added
    /// and returned. Example: msg and '%err%' render as (msg = NULL) OR (msg LIKE '%err%').
    /// </summary>
    public PredicateTreeNode addLike(string column, string value, bool acceptNull)
    {
      PredicateTreeNode newNode = new LikePredicate(column, value);
      if (acceptNull)
      {
        newNode = new OrPredicate(new EqualsPredicate(column, null), newNode);
      }
      AddToSelectedItem(newNode);
      return newNode;
    }

    public PredicateTreeNode addNotLike(string column, string value, bool acceptNull)
    {
      PredicateTreeNode newNode = new NotPredicate(new LikePredicate(column, value));
      if (acceptNull)
      {
        newNode = new OrPredicate(new EqualsPredicate(column, null), newNode);
      }
      AddToSelectedItem(newNode);
      return newNode;
    }

    public PredicateTreeNode addLowerEquals(string column, object value)
    {
      var newNode = new LessEqualsPredicate(column, value);
      AddToSelectedItem(newNode);
      return newNode;
    }

    public PredicateTreeNode addHigherEquals(string column, object value)
    {
      var newNode = new GreaterEqualsPredicate(column, value);
      AddToSelectedItem(newNode);
      return newNode;
    }

    /// <summary>
    /// After the selected subtree goes, the loop keeps removing the newly selected parent while it
    /// is a container left with no children. Example: deleting a from AND(x, NOT(a)) also removes
    /// the empty NOT, then stops at AND, which still holds x.
    /// </summary>
    private void RemoveSelectedNode()
    {
      var editNode = tv.SelectedNode as PredicateTreeNode;
      if (editNode == null)
      {
        return;
      }

      do
      {
        RemoveNodeSelectParent(editNode);
        editNode = tv.SelectedNode as PredicateTreeNode;
      }
      while (editNode != null && editNode.HasChildren && editNode.Nodes.Count == 0);

      OnTreeChanged();
    }

    private void RemoveLevelSelectedNode()
    {

      var node = tv.SelectedNode as PredicateTreeNode;
      if (node == null)
      {
        return;
      }
      // A condition has no level below it: it goes as with Delete, and so does a NOT or connective
      // that it leaves empty.
      if (node.Nodes.Count == 0)
      {
        RemoveSelectedNode();
        return;
      }
      // Splicing a root's several children would leave several top-level nodes, so nothing
      // happens.
      if (node.Parent == null && node.Nodes.Count > 1)
      {
        return;
      }
      // A single child takes its parent's place and position.
      if (node.Nodes.Count == 1)
      {
        ReplaceNode(node, node.Nodes[0]);
        OnTreeChanged();
      }
      else
      {
        RemoveLevelInplace(node);
      }

    }

    /// <summary>
    /// Moves node's children into its parent at node's position, in order, then removes node. The
    /// index is read first because each insert pushes node down one place. The children are
    /// detached beforehand because a TreeNode can sit in only one collection. Example: P(a, X(b,
    /// c), d) becomes P(a, b, c, d).
    /// </summary>
    private void RemoveLevelInplace(PredicateTreeNode node)
    {

      int nodeIndex = node.Index;
      var nodes = new TreeNode[node.Nodes.Count];
      node.Nodes.CopyTo(nodes, 0);
      node.Nodes.Clear();
      TreeNodeCollection parentCollection = GetParentCollection(node.Parent);
      foreach (TreeNode item in nodes)
      {
        parentCollection.Insert(nodeIndex++, item);
      }
      node.Remove();
      OnTreeChanged();
    }

    #endregion

    #region Event Handlers

    private void tv_AfterSelect(object sender, TreeViewEventArgs e)
    {
      UpdateAllowedModesChanged();
    }

    /// <summary>
    /// A right click selects the clicked node first, because the menu commands act on SelectedNode.
    /// </summary>
    private void tv_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
    {
      var treeView = sender as TreeView;
      if ((e.Button != MouseButtons.Right) || (treeView == null))
        return;

      treeView.SelectedNode = e.Node;
      contextMenuStrip1.Show(treeView, e.Location);
    }

    /// <summary>
    /// Only a connective that is not already AND is converted; the AND constructor moves its
    /// children out of the old node, and ReplaceNode then swaps the nodes.
    /// </summary>
    private void toAndToolStripMenuItem_Click(object sender, EventArgs e)
    {
      var editNode = tv.SelectedNode as PredicateTreeNode;

      if (editNode == null || editNode is AndPredicate || !(editNode is ConnectivePredicate))
      {
        return;
      }

      var andNode = new AndPredicate((ConnectivePredicate)editNode);
      ReplaceNode(editNode, andNode);
      OnTreeChanged();
    }

    private void toOrToolStripMenuItem_Click(object sender, EventArgs e)
    {
      var editNode = tv.SelectedNode as PredicateTreeNode;

      if (editNode == null || editNode is OrPredicate || !(editNode is ConnectivePredicate))
      {
        return;
      }

      var orNode = new OrPredicate((ConnectivePredicate)editNode);
      ReplaceNode(editNode, orNode);
      OnTreeChanged();
    }

    private void removeToolStripMenuItem_Click(object sender, EventArgs e)
    {
      RemoveSelectedNode();
    }

    private void removeLevelToolStripMenuItem_Click(object sender, EventArgs e)
    {
      RemoveLevelSelectedNode();
    }

    /// <summary>
    /// Toggles negation: a selected NOT gives way to its child, a node directly under a NOT
    /// replaces that NOT, and any other node is wrapped in a new NOT. Example: a becomes NOT(a),
    /// and selecting either NOT or a then restores a.
    /// </summary>
    private void negateToolStripMenuItem_Click(object sender, EventArgs e)
    {

      var selectedNode = tv.SelectedNode as PredicateTreeNode;

      if (selectedNode == null)
      {
        return;
      }
      else if (selectedNode is NotPredicate)
      {
        ReplaceNode(selectedNode, selectedNode.Nodes[0]);
      }
      else if (selectedNode.Parent is NotPredicate)
      {
        ReplaceNode(selectedNode.Parent, selectedNode);
      }
      else
      {
        ReattachNode(selectedNode, new NotPredicate());
      }
      OnTreeChanged();
    }

    /// <summary>
    /// Cancelling every collapse keeps the whole expression visible.
    /// </summary>
    private void tv_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
    {
      e.Cancel = true;
    }

    /// <summary>
    /// KeyData includes modifiers, so Shift+Delete and plain Delete are told apart by exact
    /// comparison.
    /// </summary>
    private void tv_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyData == (Keys.Delete | Keys.Shift))
      {
        RemoveLevelSelectedNode();
      }
      else if (e.KeyData == Keys.Delete)
      {
        RemoveSelectedNode();
      }
    }

    #endregion
  }
}
