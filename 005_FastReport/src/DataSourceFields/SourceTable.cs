/*
 * Wraps a table data source as a named, aliased table for query building. The constructor takes
 * the name from the source's table name, and the Name setter copies that name into Alias while
 * Alias is null or empty, so a new table's alias starts equal to its name. Helper methods build
 * the name with or without quotes and with or without the alias. GetFields turns the source's
 * columns into Field objects that point back to this table, and builds them only when first
 * needed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using FastReport.Data;
using FastReport.FastQueryBuilder;

namespace DataSourceFields
{
  internal class SourceTable : ICloneable
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public SourceTable(TableDataSource dataSource)
    {
      this.dataSource = dataSource;
      this.Name = dataSource.TableName;
      this.fields = new List<Field>();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string ToString()
    {
      return this.Name;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetQuotedName(string quotes)
    {
      // Quotes only names containing " ". quotes needs at least two characters: with "[]", a b
      // becomes [a b].
      if (this.name.Contains(" "))
      {
        return quotes[0].ToString() + this.Name + quotes[1].ToString();
      }
      return this.Name;
    }

    /// <summary>
    /// The copy is built from the data source alone, so it starts with an empty field list, an
    /// alias equal to the table name rather than any alias set here, and no Owner.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public object Clone()
    {
      return new SourceTable(this.dataSource);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal string GetNameWithAlias()
    {
      return this.Name + " " + this.Alias;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal string GetQuotedNameWithAlias(string quotes)
    {
      // The name is left unquoted if it already holds the opening quote. With "[]", Orders and
      // alias O give [Orders] O.
      if (!this.Name.Contains(quotes[0].ToString()))
      {
        return string.Concat(new string[]
        {
          quotes[0].ToString(),
          this.Name,
          quotes[1].ToString(),
          " ",
          this.Alias
        });
      }
      return this.Name + " " + this.Alias;
    }

    /// <summary>
    /// With useAlias false the alias comes back alone and unquoted; for Orders aliased O that is
    /// just O.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal string GetNameOrAlias(string quotes, bool useAlias)
    {
      if (useAlias)
      {
        return this.GetQuotedNameWithAlias(quotes);
      }
      return this.Alias;
    }

    public string Name
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.name;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        // The name is stored before the check, so an empty alias takes the new name, while a
        // non-empty alias is kept when the name changes.
        this.name = value;
        if (this.Alias == "" || this.Alias == null)
        {
          this.Alias = this.name;
        }
      }
    }

    public string Alias
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.alias;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.alias = value;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    public List<Field> GetFields()
    {
      // The list is built on the first call and reused afterwards; if the source still has no
      // columns after InitSchema, the list stays empty and the build runs again on the next call.
      if (this.fields.Count == 0)
      {
        if (this.dataSource.Columns.Count == 0)
        {
          this.dataSource.InitSchema();
        }
        foreach (Column column in this.dataSource.Columns)
        {
          this.fields.Add(new Field
          {
            Name = column.Name,
            DataType = column.DataType,
            Table = this
          });
        }
      }
      return this.fields;
    }

    private string name;

    private string alias;

    private TableDataSource dataSource;

    private List<Field> fields;

    public DataModel.DataSource Owner;
  }
}
