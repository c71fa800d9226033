/*
 * Carries two Field objects as a pair for an event handler, in the order the constructor received
 * them.
 */
using System;
using System.Runtime.CompilerServices;
using FastReport.FastQueryBuilder;

namespace QueryBuilderEvents
{
  internal class FieldPairEventArgs : EventArgs
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public FieldPairEventArgs(Field field1, Field field2)
    {
      this.FirstField = field1;
      this.SecondField = field2;
    }

    public Field FirstField;

    public Field SecondField;
  }
}
