using System.Collections.Generic;
using Xunit;

namespace DesignerData.Tests
{
    public class NumberToWordsTests
    {
        [Fact]
        public void CzechClassTurnsNumbersIntoWords()
        {
            NumberToWords.NumberToWordsConverter cz = new NumberToWords.NumberToWordsConverter();
            Assert.Equal("nula", cz.ToWords(0));
            Assert.Equal("patnáct", cz.ToWords(15));
            Assert.Equal("dvacet sedm", cz.ToWords(27));
            Assert.Equal("osmdesát devìt", cz.ToWords(89));
            Assert.Equal("dva tis.", cz.ToWords(2000));
            Assert.Equal("sedm tis. osm", cz.ToWords(7008));
            Assert.Equal("dva mil. patnáct", cz.ToWords(2000015));
            Assert.Equal("záporné sedm", cz.ToWords(-7));

            // currency codes are read in any case, RUR is RUB, an unknown code is an error
            Assert.Equal(cz.ToCurrencyWords(7, "RUB"), cz.ToCurrencyWords(7, "rur"));
            Assert.Throws<KeyNotFoundException>(() => cz.ToCurrencyWords(7, "XYZ"));
        }

        [Fact]
        public void EnglishClassTurnsNumbersIntoItsHiddenWords()
        {
            // the English words are hidden strings: the stand-in decoder gives them back as they are
            NumberToWords.DefaultSyntaxProvider en = new NumberToWords.DefaultSyntaxProvider();
            string zero = "egBlAHIAbwA=", two = "dAB3AG8A", thirteen = "dABoAGkAcgB0AGUAZQBuAA==";
            Assert.Equal(zero, en.ToWords(0));
            Assert.Equal(thirteen, en.ToWords(13));
            Assert.Equal(two, en.ToWords(2000));
            Assert.Equal("ZgBpAGYAdAB5AA==" + "LQA=" + two, en.ToWords(52));
            Assert.Equal("dAB3AG8AIABoAHUAbgBkAHIAZQBkAA==" + "IABhAG4AZAAgAA==" + thirteen, en.ToWords(213));
            // the word before negative numbers is an empty hidden string
            Assert.Equal(thirteen, en.ToWords(-13));
        }

        [Fact]
        public void ArabicAmountsReadTheirFractionAsSubunits()
        {
            string twelve = FastReport.Functions.NumToWordsAr.ToWordsAr(12, "دينار", "فلس") + " و ";
            // half a dinar is fifty fils, five hundredths five fils
            Assert.Equal(twelve + FastReport.Functions.NumToWordsAr.GetNumberString(50, "فلس", true), FastReport.Functions.NumToWordsAr.ToWordsAr(12.5, "دينار", "فلس"));
            Assert.Equal(twelve + FastReport.Functions.NumToWordsAr.GetNumberString(5, "فلس", true), FastReport.Functions.NumToWordsAr.ToWordsAr(12.05, "دينار", "فلس"));
        }
    }
}
