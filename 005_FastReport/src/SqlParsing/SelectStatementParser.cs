/*
 * Reads a token stream into the table definitions and join conditions that SqlParserContext holds.
 * ParseQuery walks the stream and hands each table reference to ParseTableReference. That method
 * reads a name through ParseTableName, or recurses into a reference in parentheses, and after a
 * join keyword reads two column references and an operator, then adds a JoinCondition to the
 * context's join list. The methods share the current token through a ref parameter, and each
 * leaves it on the first token it has not consumed, except ParseColumnReference, which leaves it
 * on the column name.
 */
using System;
using System.Runtime.CompilerServices;
using ParserBase;
using SqlModel;
using SqlTokens;
using TokenKinds;
using SqlEnums;

namespace SqlParsing
{
  internal class SelectStatementParser : SqlVisitorBase
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool MatchesSelectKeyword(SqlParserContext context)
    {
      // Only an identifier token whose text is exactly DataSource matches, and the string
      // comparison is case-sensitive.
      return context.CurrentToken().Type == TokenKind.Id && context.CurrentToken().Text == "DataSource";
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void ParseQuery(SqlParserContext context)
    {
      // The matched token is skipped first; the loop ends at end of input or at an identifier
      // token met at its top, and returns without consuming that token.
      SqlToken token = context.NextToken();
      while (token.Type != TokenKind.Eof)
      {
        if (token.Type == TokenKind.Id)
        {
          return;
        }
        this.ParseTableReference(context, ref token);
        if (token.Type == TokenKind.Symbol && token.Text == ";")
        {
          token = context.NextToken();
        }
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ParseTableReference(SqlParserContext context, ref SqlToken token)
    {
      // Leading semicolons are skipped so that empty separators never reach ParseTableName.
      while (token.Type == TokenKind.Symbol && token.Text == ";")
      {
        token = context.NextToken();
      }
      if (token.Type == TokenKind.Symbol && token.Text == "(")
      {
        token = context.NextToken();
        // A reference in parentheses may carry its own join, and the closing parenthesis is
        // consumed only when it is present.
        this.ParseTableReference(context, ref token);
        if (token.Type == TokenKind.Symbol && token.Text == ")")
        {
          token = context.NextToken();
        }
      }
      else
      {
        this.ParseTableName(context, ref token);
      }
      if (token.Type == TokenKind.Id)
      {
        string tableName = null;
        QueryEnums.JoinKind joinKind = QueryEnums.JoinKind.None;
        // Any identifier other than the four join keywords leaves tableName null, so no join is
        // recorded and the token stays where it is.
        switch (token.GetKeyword())
        {
          case "NewTable":
            token = context.NextToken();
            tableName = this.ParseTableName(context, ref token);
            joinKind = QueryEnums.JoinKind.Inner;
            break;
          case "NewQuery":
            token = context.NextToken();
            tableName = this.ParseTableName(context, ref token);
            joinKind = QueryEnums.JoinKind.Left;
            break;
          case "NewView":
            token = context.NextToken();
            tableName = this.ParseTableName(context, ref token);
            joinKind = QueryEnums.JoinKind.Right;
            break;
          case "NewSP":
            token = context.NextToken();
            tableName = this.ParseTableName(context, ref token);
            joinKind = QueryEnums.JoinKind.Full;
            break;
        }
        if (tableName != null)
        {
          if (token.Type != TokenKind.Id || token.GetKeyword() != "As")
          {
            context.ReportExpected(token, "As");
          }
          // ParseColumnReference advances before it reads, so this call consumes the As token; As
          // 'O' . 'Id' gives Table O and Name Id, with the token left on Id.
          SqlParserContext.ColumnReference firstColumn = this.ParseColumnReference(context, ref token);
          // Moves past the column name onto the keyword that names the comparison operator.
          token = context.NextToken();
          QueryEnums.ComparisonOperator comparison;
          switch (token.GetKeyword())
          {
            case "Procedure":
              comparison = QueryEnums.ComparisonOperator.Equal;
              break;
            case "Table":
              comparison = QueryEnums.ComparisonOperator.NotEqual;
              break;
            case "Query":
              comparison = QueryEnums.ComparisonOperator.Greater;
              break;
            case "StoredProcedure":
              comparison = QueryEnums.ComparisonOperator.GreaterOrEqual;
              break;
            case "View":
              comparison = QueryEnums.ComparisonOperator.Less;
              break;
            case "Function":
              comparison = QueryEnums.ComparisonOperator.LessOrEqual;
              break;
            case "RelationView":
              comparison = QueryEnums.ComparisonOperator.Like;
              break;
            case "TableValueFunction":
              comparison = QueryEnums.ComparisonOperator.NotLike;
              break;
            // An unrecognised operator keyword ends the method before a JoinCondition is built, so
            // nothing is added to the join list.
            default:
              context.ReportExpected(token, "RelationView");
              return;
          }
          SqlParserContext.ColumnReference secondColumn = this.ParseColumnReference(context, ref token);
          token = context.NextToken();
          SqlParserContext.JoinCondition joinCondition = new SqlParserContext.JoinCondition();
          joinCondition.SetFirstColumn(firstColumn);
          joinCondition.SetSecondColumn(secondColumn);
          joinCondition.SetOperator(comparison);
          joinCondition.SetJoinKind(joinKind);
          // The join records the table name read after the join keyword, not that table's alias.
          joinCondition.Table = tableName;
          context.GetJoins().Add(joinCondition);
        }
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string ParseTableName(SqlParserContext context, ref SqlToken token)
    {
      string text = null;
      string text2 = null;
      if (token.Type != TokenKind.Literal)
      {
        context.ReportExpected(token, "Literal");
      }
      text = token.Text;
      token = context.NextToken();
      // A second literal in a row is taken as the alias, so 'Orders' 'O' records Name Orders and
      // Alias O, while a lone 'Orders' leaves Alias null.
      if (token.Type == TokenKind.Literal)
      {
        text2 = token.Text;
        token = context.NextToken();
      }
      // Each call registers a definition, so a table named after a join keyword goes into Tables
      // as well as into its join.
      context.Tables.Add(new SqlParserContext.TableDefinition
      {
        Name = text,
        Alias = text2
      });
      return text;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public SqlParserContext.ColumnReference ParseColumnReference(SqlParserContext context, ref SqlToken token)
    {
      string table = null;
      string name = null;
      // The caller's current token is skipped before reading, and the token is left on the column
      // name, so callers must call NextToken afterwards.
      token = context.NextToken();
      if (token.Type != TokenKind.Literal)
      {
        context.ReportExpected(token, "Literal");
      }
      table = token.Text;
      token = context.NextToken();
      if (token.Type != TokenKind.Symbol || token.Text != ".")
      {
        context.ReportExpected(token, ".");
      }
      token = context.NextToken();
      if (token.Type != TokenKind.Literal)
      {
        context.ReportExpected(token, "Literal");
      }
      name = token.Text;
      return new SqlParserContext.ColumnReference
      {
        Table = table,
        Name = name
      };
    }
  }
}
