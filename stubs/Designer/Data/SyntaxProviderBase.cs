// The number-to-words base under the other names that NumberToWords/DefaultSyntaxProvider.cs
// uses (missing from the project's files): the same base as NumberToWords.NumberToWordsBase, whose
// parts it gives under the names that file overrides.
using NumberToWords;

namespace NumberToWords
{
    /// <summary>NumberToWords.WordInfo.</summary>
    internal class SyntaxPattern : WordInfo
    {
        public SyntaxPattern(string word) : base(word) { }
        public SyntaxPattern(string one, string many) : base(one, many) { }
    }
}

namespace NumberToWords
{
    /// <summary>NumberToWords.CurrencyInfo.</summary>
    internal class KeywordEntry : CurrencyInfo
    {
        public KeywordEntry(SyntaxPattern senior, SyntaxPattern junior) : base(senior, junior) { }
    }
}

namespace NumberToWords
{
    /// <summary>NumberToWords.NumberToWordsBase with its parts under the other names.</summary>
    internal abstract class SyntaxProviderBase : NumberToWordsBase
    {
        protected abstract string GetPrimaryToken(bool flag, long number);
        protected abstract string GetMiddleToken(bool flag, long number);
        protected abstract string GetSecondaryToken(bool flag, long number);
        protected abstract SyntaxPattern GetIdentifierPattern();
        protected abstract SyntaxPattern GetStringPattern();
        protected abstract SyntaxPattern GetExtraPattern();
        protected abstract SyntaxPattern GetNumberPattern();
        protected abstract KeywordEntry GetKeywordEntry(string key);
        protected abstract string GetCommentStart();
        protected abstract string GetCommentEnd();
        protected abstract string GetAndKeyword();
        protected abstract string GetUnaryOperator();
        protected abstract string GetAndSeparator();

        protected sealed override string GetSmallNumber(bool male, long number) => GetPrimaryToken(male, number);
        protected sealed override string GetFeminineNumber(bool male, long number) => GetMiddleToken(male, number);
        protected sealed override string GetHundredsWord(bool male, long number) => GetSecondaryToken(male, number);
        protected sealed override WordInfo GetMasculineForm() => GetIdentifierPattern();
        protected sealed override WordInfo GetFeminineForm() => GetStringPattern();
        protected sealed override WordInfo GetNeuterForm() => GetExtraPattern();
        protected sealed override WordInfo GetPluralForm() => GetNumberPattern();
        protected sealed override CurrencyInfo FindCurrency(string currencyName) => GetKeywordEntry(currencyName);
        protected sealed override string GetMinusSign() => GetCommentStart();
        protected sealed override string GetZeroWord() => GetCommentEnd();
        protected sealed override string GetPointWord() => GetAndKeyword();
        protected sealed override string GetTensSeparator() => GetUnaryOperator();
        protected sealed override string GetHundredsSeparator() => GetAndSeparator();
    }
}
