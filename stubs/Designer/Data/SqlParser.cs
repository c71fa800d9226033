// The parser base, tokens and context that SqlParsing/SelectStatementParser.cs reads a saved
// data-source description with (missing from the project's files): a tokenizer over the text,
// the tables and join conditions read, and the errors found.
using System.Collections.Generic;
using System.Text;
using SqlEnums;
using SqlModel;
using SqlTokens;
using TokenKinds;

namespace TokenKinds
{
    internal enum TokenKind { Id, Literal, Symbol, Eof }
}

namespace SqlEnums
{
    internal static class QueryEnums
    {
        public enum JoinKind { None, Inner, Left, Right, Full }

        public enum ComparisonOperator { Equal, NotEqual, Greater, GreaterOrEqual, Less, LessOrEqual, Like, NotLike }
    }
}

namespace SqlTokens
{
    /// <summary>A word (Id), a quoted name (Literal, without its quotes), a symbol, or the end.</summary>
    internal class SqlToken
    {
        public TokenKind Type;
        public string Text;
        public int Position;

        /// <summary>The keyword a word stands for; null for other tokens.</summary>
        public string GetKeyword() => Type == TokenKind.Id ? Text : null;

        public override string ToString() => Type == TokenKind.Eof ? "end of text" : Text;
    }
}

namespace SqlModel
{
    /// <summary>The text being parsed, split into tokens, and what the parser read from it.</summary>
    internal class SqlParserContext
    {
        private readonly List<SqlToken> tokens = new List<SqlToken>();
        private int index;

        public SqlParserContext(string text)
        {
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                if (char.IsWhiteSpace(c))
                    i++;
                else if (char.IsLetterOrDigit(c) || c == '_' || c == '@')
                {
                    int start = i;
                    while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_' || text[i] == '@'))
                        i++;
                    tokens.Add(new SqlToken { Type = TokenKind.Id, Text = text.Substring(start, i - start), Position = start });
                }
                else if (c == '"' || c == '\'' || c == '[' || c == '`')
                {
                    // a quoted name; a doubled closing quote stands for the quote itself
                    char close = c == '[' ? ']' : c;
                    int start = i++;
                    StringBuilder s = new StringBuilder();
                    while (i < text.Length && !(text[i] == close && (i + 1 >= text.Length || text[i + 1] != close)))
                    {
                        if (text[i] == close)
                            i++;
                        s.Append(text[i++]);
                    }
                    i++;
                    tokens.Add(new SqlToken { Type = TokenKind.Literal, Text = s.ToString(), Position = start });
                }
                else
                    tokens.Add(new SqlToken { Type = TokenKind.Symbol, Text = c.ToString(), Position = i++ });
            }
            tokens.Add(new SqlToken { Type = TokenKind.Eof, Text = "", Position = text.Length });
        }

        public SqlToken CurrentToken() => tokens[index];

        /// <summary>Moves to the next token and returns it; at the end it stays on the end.</summary>
        public SqlToken NextToken()
        {
            if (index < tokens.Count - 1)
                index++;
            return tokens[index];
        }

        /// <summary>The errors found, in order.</summary>
        public List<string> Errors { get; } = new List<string>();

        public void ReportExpected(SqlToken token, string expected) =>
            Errors.Add(expected + " expected at " + token.Position + ", found " + token);

        public List<TableDefinition> Tables { get; } = new List<TableDefinition>();

        private readonly List<JoinCondition> joins = new List<JoinCondition>();

        public List<JoinCondition> GetJoins() => joins;

        public class TableDefinition
        {
            public string Name;
            public string Alias;
        }

        public class ColumnReference
        {
            public string Table;
            public string Name;

            public override string ToString() => Table + "." + Name;
        }

        /// <summary>A joined table and the condition it is joined on.</summary>
        public class JoinCondition
        {
            public string Table;
            private ColumnReference first, second;
            private QueryEnums.ComparisonOperator op;
            private QueryEnums.JoinKind kind;

            public void SetFirstColumn(ColumnReference c) => first = c;
            public void SetSecondColumn(ColumnReference c) => second = c;
            public void SetOperator(QueryEnums.ComparisonOperator o) => op = o;
            public void SetJoinKind(QueryEnums.JoinKind k) => kind = k;
            public ColumnReference GetFirstColumn() => first;
            public ColumnReference GetSecondColumn() => second;
            public QueryEnums.ComparisonOperator GetOperator() => op;
            public QueryEnums.JoinKind GetJoinKind() => kind;
        }
    }
}

namespace ParserBase
{
    /// <summary>A parser of one kind of text: it says whether the text is its kind, and reads it.</summary>
    internal abstract class SqlVisitorBase
    {
        public abstract bool MatchesSelectKeyword(SqlParserContext context);

        public abstract void ParseQuery(SqlParserContext context);

        /// <summary>Reads a text; the context holds the tables and joins read and the errors found.</summary>
        public SqlParserContext Parse(string text)
        {
            SqlParserContext context = new SqlParserContext(text);
            if (MatchesSelectKeyword(context))
                ParseQuery(context);
            else
                context.ReportExpected(context.CurrentToken(), GetType().Name + " text");
            return context;
        }
    }
}
