/*
 * Compares a filter value with a row value through a delegate. A null or DBNull row value matches
 * only a null filter value, and an array row value matches if any element matches. The filter
 * value lives in a field during the recursive walk, so calls on one instance share it.
 */
using System;

namespace LoggingViewer.Expressions
{
  class ValueComparator
  {
    public delegate bool CompareValueElementsHandler(object data, object rowVal);

    private readonly CompareValueElementsHandler compareValueElements;
    private Object data;

    public ValueComparator(CompareValueElementsHandler compareValueElements)
    {
      this.compareValueElements = compareValueElements;
    }

    public bool EvaluateElement(Object data, Object rowVal)
    {
      this.data = data;
      return EvaluateElement(rowVal);
    }

    private bool EvaluateElement(Object rowVal)
    {
      if ((rowVal == null) || (rowVal == DBNull.Value))
      {
        return data == null;
      }

      if (rowVal.GetType().IsArray)
      {
        return EvaluateArray((Array)rowVal);
      }

      // A delegate that throws counts as no match.
      try
      {
        return compareValueElements(data, rowVal);
      }
      catch
      {
        return false;
      }
    }

    private bool EvaluateArray(Array rowVals)
    {
      foreach (var e in rowVals)
      {
        if (EvaluateElement(e))
        {
          return true;
        }
      }

      return false;
    }
  }
}
