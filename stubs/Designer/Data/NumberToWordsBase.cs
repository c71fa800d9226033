// The base of the project's number-to-words classes (NumberToWordsConverter.cs, and
// NumberToWords/DefaultSyntaxProvider.cs under its other names), missing from the
// project's files and written from their overrides: a language class gives the words, the base
// puts them together, three digits at a time.
using System;
using System.Text;

namespace NumberToWords
{
    /// <summary>The forms of a word that follows a number: after one, and after other counts.</summary>
    internal class WordInfo
    {
        public WordInfo(string word) : this(word, word) { }

        public WordInfo(string one, string many)
        {
            One = one;
            Many = many;
        }

        public string One { get; }
        public string Many { get; }

        /// <summary>Whether numbers before the word take their masculine forms.</summary>
        public bool IsMale { get; set; } = true;
    }

    /// <summary>The names of a currency's whole units and of its hundredths.</summary>
    internal class CurrencyInfo
    {
        public CurrencyInfo(WordInfo senior, WordInfo junior)
        {
            Senior = senior;
            Junior = junior;
        }

        public WordInfo Senior { get; }
        public WordInfo Junior { get; }
    }

    internal abstract class NumberToWordsBase
    {
        /// <summary>A whole number in words.</summary>
        public string ToWords(long value) => ToWords(value, new WordInfo(""));

        /// <summary>A number in words followed by the right form of a word, such as "five items".</summary>
        public string ToWords(long value, WordInfo form)
        {
            StringBuilder result = new StringBuilder();
            AppendWords(Math.Abs(value), form, result);
            if (value < 0)
                result.Insert(0, GetZeroWord() + " ");
            return Tidy(result.ToString());
        }

        /// <summary>An amount of a currency (by its code) in words: the whole units, then the hundredths.</summary>
        public string ToCurrencyWords(decimal value, string currencyName)
        {
            CurrencyInfo currency = FindCurrency(currencyName);
            long whole = (long)Math.Truncate(value);
            long hundredths = (long)Math.Round(Math.Abs(value - whole) * 100);
            return Tidy(ToWords(whole, currency.Senior) + " " + GetPointWord() + " " + ToWords(hundredths, currency.Junior));
        }

        /// <summary>A number with hundredths in words: the whole part, then the hundredths.</summary>
        public string ToWords(decimal value)
        {
            long whole = (long)Math.Truncate(value);
            long hundredths = (long)Math.Round(Math.Abs(value - whole) * 100);
            if (hundredths == 0)
                return ToWords(whole);
            return Tidy(ToWords(whole) + " " + GetPointWord() + " " + ToWords(hundredths) + " " + GetFractionWord());
        }

        /// <summary>Writes a number that is not negative, with the form of the word after it; each
        /// group of three digits goes in front of the lower ones, named by its scale word.</summary>
        protected virtual void AppendWords(long value, WordInfo form, StringBuilder result)
        {
            if (value == 0)
            {
                result.Append(GetMinusSign() + " " + SelectUnitForm(0, form));
                return;
            }
            result.Append(GetGroupWords(value, form, 1));
            WordInfo[] scales = { GetMasculineForm(), GetFeminineForm(), GetNeuterForm(), GetPluralForm() };
            for (int group = 0; group < scales.Length && (value /= 1000) > 0; group++)
                result.Insert(0, GetGroupWords(value, scales[group], group + 2));
        }

        /// <summary>The words of the lowest three digits of a number (group 1 the units, 2 the thousands
        /// and so on) and the form of the word after them; empty when the three digits are zeros.</summary>
        protected string GetGroupWords(long value, WordInfo form, int group)
        {
            long number = value % 1000;
            if (number == 0)
                return "";
            StringBuilder s = new StringBuilder();
            if (number >= 100)
                s.Append(GetHundredsWord(form.IsMale, number)).Append(GetHundredsSeparator());
            long rest = number % 100;
            if (rest > 0 && rest < GetScaleLimit())
                s.Append(GetSmallNumber(form.IsMale, rest));
            else if (rest > 0)
            {
                s.Append(GetFeminineNumber(form.IsMale, rest / 10));
                if (rest % 10 > 0)
                    s.Append(GetTensSeparator()).Append(GetSmallNumber(form.IsMale, rest % 10));
            }
            return s.Append(' ').Append(SelectUnitForm(number, form)).Append(' ').ToString();
        }

        /// <summary>The form of the word after a count.</summary>
        protected virtual string SelectUnitForm(long value, WordInfo form) => value == 1 ? form.One : form.Many;

        /// <summary>The numbers below this one have words of their own (GetSmallNumber).</summary>
        protected virtual int GetScaleLimit() => 20;

        /// <summary>The word of a number below GetScaleLimit.</summary>
        protected abstract string GetSmallNumber(bool male, long number);

        /// <summary>The word of a tens digit (0 to 9).</summary>
        protected abstract string GetFeminineNumber(bool male, long number);

        /// <summary>The word of the hundreds of a number below 1000.</summary>
        protected abstract string GetHundredsWord(bool male, long number);

        /// <summary>The scale words: thousands, millions, billions, trillions.</summary>
        protected abstract WordInfo GetMasculineForm();
        protected abstract WordInfo GetFeminineForm();
        protected abstract WordInfo GetNeuterForm();
        protected abstract WordInfo GetPluralForm();

        protected abstract CurrencyInfo FindCurrency(string currencyName);

        /// <summary>The word of zero (this is the word the language classes give under this name).</summary>
        protected abstract string GetMinusSign();

        /// <summary>The word before a negative number (this is the word the language classes give under this name).</summary>
        protected abstract string GetZeroWord();

        /// <summary>The word between the whole part and the hundredths.</summary>
        protected abstract string GetPointWord();

        /// <summary>The word after the hundredths of a number.</summary>
        protected virtual string GetFractionWord() => "";

        /// <summary>What stands between the hundreds and the rest of a group.</summary>
        protected virtual string GetHundredsSeparator() => " ";

        /// <summary>What stands between the tens and the units.</summary>
        protected virtual string GetTensSeparator() => " ";

        /// <summary>Single spaces between the words, none around them.</summary>
        private static string Tidy(string s) =>
            string.Join(" ", s.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
    }
}
