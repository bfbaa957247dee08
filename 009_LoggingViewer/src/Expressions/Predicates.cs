/*
 * Defines the kinds of expression node: AND and OR join any number of children, NOT wraps one, and
 * field comparators are the leaves. ToQueryString renders a subtree recursively and puts each
 * connective operand in parentheses. Optimize flattens a connective nested in one of the same type
 * and removes a double negation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace LoggingViewer.Expressions
{
  abstract class ConnectivePredicate : PredicateTreeNode
  {
    #region Methods
    /// <summary>
    /// Moves, rather than copies, every child from copyInstance and leaves it empty; this lets an
    /// OR become an AND with the same operands.
    /// </summary>
    protected ConnectivePredicate(string text, ConnectivePredicate copyInstance)
      : base(text)
    {
      var nodes = new TreeNode[copyInstance.Nodes.Count];
      copyInstance.Nodes.CopyTo(nodes, 0);
      copyInstance.Nodes.Clear();
      Nodes.AddRange(nodes);
      Expand();
    }

    protected ConnectivePredicate(string text, params PredicateTreeNode[] predicates)
      : base(text)
    {
      Nodes.AddRange(predicates);
      Expand();
    }

    /// <summary>
    /// Children are taken out and optimized first. A result of exactly this node's type has its
    /// children lifted in, while an AND under an OR stays as it is. Example: AND(a, AND(b, c))
    /// becomes AND(a, b, c).
    /// </summary>
    public override PredicateTreeNode Optimize()
    {
      var currentType = this.GetType();

      var predicates = new PredicateTreeNode[Nodes.Count];
      Nodes.CopyTo(predicates, 0);
      Nodes.Clear();

      foreach (var predicate in predicates)
      {
        var optimizedPredicate = predicate.Optimize();
        if (optimizedPredicate.GetType() == currentType)
        {
          AddInplace(optimizedPredicate);
        }
        else
        {
          Nodes.Add(optimizedPredicate);
        }
      }

      return this;
    }

    private void AddInplace(TreeNode node)
    {
      var nodes = new TreeNode[node.Nodes.Count];
      node.Nodes.CopyTo(nodes, 0);
      node.Nodes.Clear();
      foreach (var item in nodes)
      {
        this.Nodes.Add(item);
      }
    }
    #endregion

    /// <summary>
    /// This is true even with no children, since it marks a container; RemoveSelectedNode relies on
    /// it to drop emptied connectives.
    /// </summary>
    public override bool HasChildren
    {
      get { return true; }
    }
  }

  class AndPredicate : ConnectivePredicate
  {
    #region Methods

    public AndPredicate(ConnectivePredicate copyInstance)
      : base("AND", copyInstance)
    {
    }

    public AndPredicate(params PredicateTreeNode[] predicates)
      : base("AND", predicates)
    {
    }

    #endregion

    #region PredicateTreeNode members

    public override string ToQueryString()
    {
      // AND(a, b) renders as (a) AND (b).
      return "(" + String.Join(") AND (", Nodes.Cast<PredicateTreeNode>().Select((predicate) => predicate.ToQueryString())) + ")";
    }

    #endregion
  }

  class OrPredicate : ConnectivePredicate
  {
    #region Methods

    public OrPredicate(ConnectivePredicate copyInstance)
      : base("OR", copyInstance)
    {
    }

    public OrPredicate(params PredicateTreeNode[] predicates)
      : base("OR", predicates)
    {
    }

    #endregion

    #region PredicateTreeNode members

    public override string ToQueryString()
    {
      return "(" + String.Join(") OR (", Nodes.Cast<PredicateTreeNode>().Select((predicate) => predicate.ToQueryString())) + ")";
    }

    #endregion
  }

  class NotPredicate : PredicateTreeNode
  {
    #region Properties

    /// <summary>
    /// Null unless there is exactly one child.
    /// </summary>
    public PredicateTreeNode Predicate
    {
      get
      {
        if (Nodes.Count != 1)
        {
          return null;
        }
        else
        {
          return (PredicateTreeNode)Nodes[0];
        }
      }
    }

    #endregion

    #region Methods

    public NotPredicate()
      : base("NOT")
    {
    }

    public NotPredicate(PredicateTreeNode predicate)
      : this()
    {
      Nodes.Add(predicate);
    }

    #endregion

    #region PredicateTreeNode members

    #region Methods

    public override string ToQueryString()
    {
      return String.Format("NOT ({0})", Predicate.ToQueryString());
    }

    /// <summary>
    /// NOT(NOT(x)) returns x, after detaching it from the inner NOT so it can be placed elsewhere.
    /// Otherwise this node is returned unchanged.
    /// </summary>
    public override PredicateTreeNode Optimize()
    {
      var child = Predicate as NotPredicate;
      if (child == null)
      {
        return this;
      }

      var grandchild = child.Predicate;
      child.Nodes.Clear();
      return grandchild;
    }

    #endregion

    #region Properties

    public override bool HasChildren
    {
      get { return true; }
    }

    /// <summary>
    /// False, so AddToExisting is never offered for a NOT.
    /// </summary>
    public override bool MultipleChildren
    {
      get { return false; }
    }

    #endregion

    #endregion
  }

  abstract class FieldComparatorPredicate : PredicateTreeNode
  {
    #region Members

    private readonly string field;
    private readonly string sign;
    private readonly object data;

    #endregion

    #region Methods

    /// <summary>
    /// The tree text is the query string, built by the static overload because the fields are still
    /// unset when the base constructor runs.
    /// </summary>
    protected FieldComparatorPredicate(string field, string sign, object data)
      : base(ToQueryString(field, sign, data))
    {
      this.field = field;
      this.sign = sign;
      this.data = data;
    }

    public override bool HasChildren
    {
      get { return false; }
    }

    public override PredicateTreeNode Optimize()
    {
      return this;
    }

    public override string ToQueryString()
    {
      return ToQueryString(field, sign, data);
    }

    private static string ToQueryString(string field, string sign, object data)
    {
      return string.Format("{0} {1} {2}", field, sign, GetSqlFormattedData(data));
    }

    /// <summary>
    /// Null and DBNull give NULL, and booleans and numbers use the invariant culture, so 1.5 stays
    /// 1.5 in any locale. Strings are single-quoted with quotes doubled, so it's becomes 'it''s'.
    /// Dates go between # signs in their default text form, and other type classes throw.
    /// </summary>
    protected static string GetSqlFormattedData(object data)
    {
      if (data == null || data is DBNull)
      {
        return "NULL";
      }

      switch (data.GetType().GetTypeClass())
      {
        case TypeClass.Boolean:
        case TypeClass.Numeric:
          return Convert.ToString(data, CultureInfo.InvariantCulture);
        case TypeClass.String:
          return string.Format("'{0}'", data.ToString().Replace("'", "''"));
        case TypeClass.Date:
          return string.Format("#{0}#", data);
        default:
          throw new ArgumentOutOfRangeException();
      }
    }
    #endregion
  }

  class EqualsPredicate : FieldComparatorPredicate
  {
    #region Methods

    public EqualsPredicate(string field, object data) : base(field, "=", data) { }

    #endregion
  }

  class LikePredicate : FieldComparatorPredicate
  {
    #region Methods

    public LikePredicate(string field, string data) : base(field, "LIKE", data) { }

    #endregion
  }

  class GreaterEqualsPredicate : FieldComparatorPredicate
  {
    #region Methods

    public GreaterEqualsPredicate(string field, object data) : base(field, ">=", data) { }

    #endregion
  }

  class LessEqualsPredicate : FieldComparatorPredicate
  {
    #region Methods

    public LessEqualsPredicate(string field, object data) : base(field, "<=", data) { }

    #endregion
  }
}
