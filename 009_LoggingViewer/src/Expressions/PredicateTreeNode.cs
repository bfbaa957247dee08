/*
 * Base for every expression node: a TreeNode that renders its subtree as a query string and can
 * simplify it. MultipleChildren defaults to HasChildren.
 */
using System.Windows.Forms;

namespace LoggingViewer.Expressions
{
  public abstract class PredicateTreeNode : TreeNode
  {
    #region Methods

    protected PredicateTreeNode(string text)
      : base(text)
    {
    }

    public virtual bool MultipleChildren
    {
      get
      {
        return HasChildren;
      }
    }

    public abstract bool HasChildren { get; }

    public abstract string ToQueryString();

    public abstract PredicateTreeNode Optimize();

    #endregion
  }
}
