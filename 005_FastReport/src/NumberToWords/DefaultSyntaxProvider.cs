/*
 * Supplies the word tables, patterns and keyword entries that SyntaxProviderBase uses to spell out
 * numbers. The static constructor fills these once for all instances, and the overrides only look
 * values up. GetPrimaryToken indexes a 20-entry table directly by the number, GetMiddleToken a
 * 10-entry table by the number, and GetSecondaryToken a 10-entry table by the number divided by
 * 100. GetKeywordEntry upper-cases its key, maps one alias onto another key, and looks the result
 * up among three entries.
 */
using System;
using System.Collections.Generic;
using FastReport.Utils;
using NumberToWords;

namespace NumberToWords
{
	internal class DefaultSyntaxProvider : SyntaxProviderBase
	{
		private static Dictionary<string, KeywordEntry> keywordEntries;

		private static string[] primaryTokens;

		private static string[] middleTokens;

		private static string[] secondaryTokens;

		private static SyntaxPattern identifierPattern;

		private static SyntaxPattern stringPattern;

		private static SyntaxPattern extraPattern;

		private static SyntaxPattern numberPattern;

		static DefaultSyntaxProvider()
		{
			// The index equals the value, so callers may pass only 0 through 19; a larger or
			// negative number throws IndexOutOfRangeException.
			string[] array = new string[20];
			array[0] = "";
			array[1] = EncodedStrings.gv("bwBuAGUA");
			array[2] = EncodedStrings.gv("dAB3AG8A");
			array[3] = EncodedStrings.gv("dABoAHIAZQBlAA==");
			array[4] = EncodedStrings.gv("ZgBvAHUAcgA=");
			array[5] = EncodedStrings.gv("ZgBpAHYAZQA=");
			array[6] = EncodedStrings.gv("");
			array[7] = EncodedStrings.gv("cwBlAHYAZQBuAA==");
			array[8] = EncodedStrings.gv("");
			array[9] = EncodedStrings.gv("bgBpAG4AZQA=");
			array[10] = EncodedStrings.gv("");
			array[11] = EncodedStrings.gv("");
			array[12] = EncodedStrings.gv("dAB3AGUAbAB2AGUA");
			array[13] = EncodedStrings.gv("dABoAGkAcgB0AGUAZQBuAA==");
			array[14] = EncodedStrings.gv("ZgBvAHUAcgB0AGUAZQBuAA==");
			array[15] = EncodedStrings.gv("");
			array[16] = EncodedStrings.gv("");
			array[17] = EncodedStrings.gv("cwBlAHYAZQBuAHQAZQBlAG4A");
			array[18] = EncodedStrings.gv("ZQBpAGcAaAB0AGUAZQBuAA==");
			array[19] = EncodedStrings.gv("bgBpAG4AZQB0AGUAZQBuAA==");
			primaryTokens = array;
			// GetMiddleToken indexes this table with the number unchanged, so callers must pass a
			// value from 0 to 9.
			string[] array2 = new string[10];
			array2[0] = "";
			array2[1] = EncodedStrings.gv("");
			array2[2] = EncodedStrings.gv("");
			array2[3] = EncodedStrings.gv("");
			array2[4] = EncodedStrings.gv("ZgBvAHIAdAB5AA==");
			array2[5] = EncodedStrings.gv("ZgBpAGYAdAB5AA==");
			array2[6] = EncodedStrings.gv("");
			array2[7] = EncodedStrings.gv("cwBlAHYAZQBuAHQAeQA=");
			array2[8] = EncodedStrings.gv("");
			array2[9] = EncodedStrings.gv("");
			middleTokens = array2;
			// Lookups use the number divided by 100, so 700 and 799 both read entry 7, and numbers
			// of 1000 or more throw.
			string[] array3 = new string[10];
			array3[0] = "";
			array3[1] = EncodedStrings.gv("bwBuAGUAIABoAHUAbgBkAHIAZQBkAA==");
			array3[2] = EncodedStrings.gv("dAB3AG8AIABoAHUAbgBkAHIAZQBkAA==");
			array3[3] = EncodedStrings.gv("dABoAHIAZQBlACAAaAB1AG4AZAByAGUAZAA=");
			array3[4] = EncodedStrings.gv("");
			array3[5] = EncodedStrings.gv("");
			array3[6] = EncodedStrings.gv("");
			array3[7] = EncodedStrings.gv("cwBlAHYAZQBuACAAaAB1AG4AZAByAGUAZAA=");
			array3[8] = EncodedStrings.gv("ZQBpAGcAaAB0ACAAaAB1AG4AZAByAGUAZAA=");
			array3[9] = EncodedStrings.gv("");
			secondaryTokens = array3;
			identifierPattern = new SyntaxPattern(EncodedStrings.gv(""));
			stringPattern = new SyntaxPattern(EncodedStrings.gv(""));
			extraPattern = new SyntaxPattern(EncodedStrings.gv(""));
			numberPattern = new SyntaxPattern(EncodedStrings.gv(""));
			// The dictionary uses default ordinal comparison, so a key matches only when its
			// upper-cased form equals a stored key exactly.
			keywordEntries = new Dictionary<string, KeywordEntry>();
			keywordEntries.Add(EncodedStrings.gv("VQBTAEQA"), new KeywordEntry(new SyntaxPattern(EncodedStrings.gv(""), EncodedStrings.gv("")), new SyntaxPattern(EncodedStrings.gv("YwBlAG4AdAA="), EncodedStrings.gv(""))));
			keywordEntries.Add(EncodedStrings.gv("RQBVAFIA"), new KeywordEntry(new SyntaxPattern(EncodedStrings.gv("ZQB1AHIAbwA="), EncodedStrings.gv("ZQB1AHIAbwBzAA==")), new SyntaxPattern(EncodedStrings.gv("YwBlAG4AdAA="), EncodedStrings.gv(""))));
			keywordEntries.Add(EncodedStrings.gv("RwBCAFAA"), new KeywordEntry(new SyntaxPattern(EncodedStrings.gv(""), EncodedStrings.gv("")), new SyntaxPattern(EncodedStrings.gv(""), EncodedStrings.gv(""))));
		}

		/// <summary>
		/// The flag argument is ignored by all three token getters.
		/// </summary>
		protected override string GetPrimaryToken(bool flag, long number)
		{
			return primaryTokens[number];
		}

		protected override string GetMiddleToken(bool flag, long number)
		{
			return middleTokens[number];
		}

		protected override string GetSecondaryToken(bool flag, long number)
		{
			return secondaryTokens[number / 100];
		}

		protected override SyntaxPattern GetIdentifierPattern()
		{
			return identifierPattern;
		}

		protected override SyntaxPattern GetStringPattern()
		{
			return stringPattern;
		}

		protected override SyntaxPattern GetExtraPattern()
		{
			return extraPattern;
		}

		protected override SyntaxPattern GetNumberPattern()
		{
			return numberPattern;
		}

		protected override KeywordEntry GetKeywordEntry(string key)
		{
			// ToUpper depends on the current culture. A null key throws here, and a key with no
			// entry makes the indexer below throw KeyNotFoundException.
			key = key.ToUpper();
			// One key is treated as an alias and redirected to another stored entry before the
			// lookup.
			if (key == EncodedStrings.gv("QwBBAEQA"))
			{
				key = EncodedStrings.gv("VQBTAEQA");
			}
			return keywordEntries[key];
		}

		/// <summary>
		/// This override and the ones after it each return a fixed string.
		/// </summary>
		protected override string GetCommentStart()
		{
			return EncodedStrings.gv("egBlAHIAbwA=");
		}

		protected override string GetCommentEnd()
		{
			return EncodedStrings.gv("");
		}

		protected override string GetAndKeyword()
		{
			return EncodedStrings.gv("YQBuAGQAIAA=");
		}

		protected override string GetUnaryOperator()
		{
			return EncodedStrings.gv("LQA=");
		}

		protected override string GetAndSeparator()
		{
			return EncodedStrings.gv("IABhAG4AZAAgAA==");
		}
	}
}
