/*
 * Filters the rows of view_message by an expression tree. A null expression returns the whole row
 * collection. Otherwise the tree is rendered, parsed, bound to the table and evaluated for each
 * row, and the matching rows are returned as an array.
 */
using LoggingViewer.Expressions.Parser;
using System.Collections.Generic;
using System.Data;

namespace LoggingViewer.Expressions
{
  class Selector
  {
    private readonly LoggingDataSet dataSet;

    public Selector(LoggingDataSet dataSet)
    {
      this.dataSet = dataSet;
    }

    public object Select(PredicateTreeNode expression)
    {
      if (expression == null)
      {
        return dataSet.view_message.Rows;
      }

      var relatedColumns = new List<DataColumn>();

      var parser = new ExpressionParser(dataSet.view_message);
      parser.LoadExpression(expression.ToQueryString());
      var predicate = parser.Parse();
      if (predicate != null)
      {
        predicate.Bind(dataSet.view_message, relatedColumns);
      }

      var resultList = new List<LoggingDataSet.view_messageRow>();
      foreach (LoggingDataSet.view_messageRow row in dataSet.view_message.Rows)
      {
        // A row is kept only when the result is the boolean true; a result that is not boolean
        // reads as null.
        var result = predicate.Eval(row) as bool?;
        if (result != null && result == true)
        {
          resultList.Add(row);
        }
      }

      return resultList.ToArray();
    }
  }
}
