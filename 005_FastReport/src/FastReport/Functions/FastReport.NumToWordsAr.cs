/*
 * Spells a number out in Arabic words, optionally with a currency name after the whole part and a
 * subunit name after the fraction. ToWordsAr splits the value into a whole part and a fraction,
 * and each part goes through GetNumberString, which takes the grammatical gender from the currency
 * name. GetNumberString hands off to a recursive speller, nGetArNumberString. That speller covers
 * small numbers directly and builds larger ones by splitting off hundreds, thousands, millions and
 * billions, reading digit groups back through Val. A wrapper then decides whether the currency
 * noun is singular, dual or plural, using GroupName and GetBothInArabic to build those forms.
 */
using System;
namespace FastReport.Functions
{
    /// <summary>
    /// Provides a list of functions that can be used in report expressions.
    /// Use it in expressions like <b>[NumToWordsAr.%FunctionName%(arg1, ...)]</b>
    /// </summary>
    /// 
#pragma warning disable 612
    public static class NumToWordsAr
#pragma warning restore 612
    {
        /// <summary>
        /// Convert a double to an Arabic String.
        /// </summary>
        /// <param name="value">A double value.</param>
        /// <returns>An Arabic String that represents value.</returns>
        /// 
        public static string ToWordsAr(object value, string CrName, string PrtName)
        {
            // A null value yields an empty string, not "صفر".
            if (value == null)
                return "";
            
            // The invariant-culture text is used to read the fraction digits after the '.', so a
            // culture decimal comma cannot hide them. A single digit counts tens of subunits (.5 is 50).
            string nbr = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            // The cast to long truncates toward zero, so 12.75 gives 12 and -12.5 gives -12.
            double dblVal = Convert.ToDouble(value);
            long iInt = (long)dblVal;
            // iPrt counts subunits: for 12.75 the text after the '.' is "75", so iPrt is 75.
            long iPrt = 0;
            // Any amount that differs from its truncated value, negative ones such as -12.5
            // included, gets a fraction part.
            if (dblVal != iInt)
                iPrt = Convert.ToInt64(nbr.Substring(nbr.IndexOf(".") + 1).PadRight(2, '0'));
            if (dblVal < 0)
                dblVal = dblVal * -1;
            // The sign is dropped here, so -12.5 is spelled the same as 12.5.
            if (iInt < 0)
                iInt = iInt * -1;
            // A non-empty currency name switches on the currency wording; with an empty name only
            // the number words come back, and a whole part of zero still spells "صفر".
            string IntRes = GetNumberString(iInt, CrName, !string.IsNullOrEmpty(CrName));

            // A zero fraction adds nothing, so 12 and 12.0 give the same text; otherwise 12.5
            // reads as the words for 12 with CrName, then و, then 50 with PrtName.
            if (iPrt > 0)
            {
                IntRes = IntRes + " و " + GetNumberString(iPrt, PrtName, !string.IsNullOrEmpty(PrtName));
            }

            return IntRes;

        }
        /// <summary>
        /// Spells a count with its currency name, taking the gender from the name: a name ending in
        /// "ة" is feminine and any other is masculine, so the number words agree with it. IsOnly is
        /// passed as true, which lets one and two put the name before the number. CrNm must not be
        /// null, because EndsWith is called on it.
        /// </summary>
        public static string GetNumberString(long Nmb, string CrNm, bool ShowCrName)
        {
            if (Nmb < 0)
                Nmb = Nmb * (-1);
            return GetArNumberString(Nmb, CrNm, !CrNm.EndsWith("ة"), true, ShowCrName);
        }
        /// <summary>
        /// Spells a bare number in the given gender with no currency name; every recursive step in
        /// nGetArNumberString goes through this overload.
        /// </summary>
        public static string GetArNumberString(long Nmb, bool IsMale)
        {
            return nGetArNumberString(Nmb, "", IsMale, false);
        }
        /// <summary>
        /// Builds the plural currency phrase used after counts of three to ten. The first word is
        /// the noun: the listed nouns map to fixed plurals or take "ات", and any other noun ending
        /// in "ة" swaps that letter for "ات". When no plural is found, the name comes back
        /// unchanged. Otherwise each following word is treated as an adjective and made feminine,
        /// so "دينار أردني" becomes "دنانير أردنية".
        /// </summary>
        static string GroupName(string CrName)
        {
            string tmp = "";
            // Splitting on single spaces can yield empty entries for doubled spaces; the loop
            // below skips them.
            string[] strAr = CrName.Trim().Split(' ');
            string cN = strAr[0];
            switch (cN)
            {
                case "قرش": // Saudi Arabia
                    tmp = "قروش"; break;
                case "دينار": //Algeria/Tunis/Ireq/
                    tmp = "دنانير"; break;
                case "درهم": //United Arab Emirates/Morocco
                    tmp = "دراهم"; break;
                case "فلس":  //Jordan/Kuwait/Oman/Qatar/Qatar Bahrain
                case "شيلين":           //Somalia
                case "دولار":          //Mauritania
                case "ريال":          //Yamen/Oman/Qatar
                case "جنيه":          //Egypte/Sudan/Syrian/Lebanon
                case "فرانك":      //OP /Djibouti
                case "فرنك":      //OP /Djibouti
                    tmp = cN + "ات";
                    break;
                default:
                    // An unlisted noun gets a plural only when it ends in "ة", so "ليرة" gives
                    // "ليرات"; any other noun leaves tmp empty.
                    if (cN.EndsWith("ة"))
                        tmp = cN.Substring(0, cN.Length - 1) + "ات";
                    break;
            }
            if (tmp.Length > 0)
            {
                for (int i = 1; i < strAr.Length; i++)
                {
                    if (strAr[i].Trim().Length > 0)
                    {
                        // An adjective ending in "ة" is kept as it is, so only masculine forms
                        // change, as "عربي" becomes "عربية".
                        if (strAr[i].Trim().EndsWith("ة"))
                            tmp = tmp + " " + strAr[i];
                        else if (strAr[i].Trim().EndsWith("ا"))
                            tmp = tmp + " " + strAr[i].Substring(0, strAr[i].Length - 1) + "ية";
                        else if (strAr[i].Trim().EndsWith("ي"))
                            tmp = tmp + " " + strAr[i] + "ة";
                        else tmp = tmp + " " + strAr[i] + "ية";
                    }
                }
            }
            else return CrName;

            return tmp;
        }

        /// <summary>
        /// Spells Bm and attaches the currency name in the form that count needs. Zero takes the
        /// singular after "صفر". One and two get nothing here, because nGetArNumberString already
        /// put the name in front. Three to ten take the plural. From eleven up, the last two digits
        /// decide: an ending of 3 to 10 takes the plural (105 ends in 05), and any other ending
        /// takes the singular (111, 1000).
        /// </summary>
        private static string GetArNumberString(long Bm, string CrName, bool IsMale, bool IsOnly, bool ShowCrName)
        {
            // Without a name there is nothing to place before one or two, so the plain number
            // forms are used.
            if (CrName.Length == 0)
            {
                IsOnly = false;
            }

            string strRslt = nGetArNumberString(Bm, CrName, IsMale, IsOnly);
            // If ShowCrName is false but a name is given, IsOnly stays set, so one and two still
            // carry the name while larger counts get none.
            if (CrName.Length > 0 & ShowCrName)
                if (Bm == 0) strRslt = strRslt.Trim() + " " + CrName.Trim();
                else if (Bm < 3)
                {
                    // one and two already carry the currency name
                }
                else if (Bm < 11)
                    strRslt = strRslt + " " + GroupName(CrName);
                else if (FastReport.Functions.NumToWordsAr.Val(Bm.ToString().Substring(Bm.ToString().Length - 2, 2)) < 11
                    && FastReport.Functions.NumToWordsAr.Val(Bm.ToString().Substring(Bm.ToString().Length - 2, 2)) > 2)
                    strRslt = strRslt + " " + GroupName(CrName);
                else strRslt = strRslt.Trim() + " " + CrName.Trim();
            return strRslt;

        }
        /// <summary>
        /// Recursive core that turns a non-negative count into words in the requested gender. For 3
        /// to 10 the masculine form is the one ending in "ة". Thirteen to nineteen join the unit in
        /// the requested gender with ten in the opposite one, so 15 masculine is "خمسة عشر". With
        /// IsOnly set, one and two carry CrName and 200 becomes "مائتا". Each exact value is tested
        /// before the range branch that would otherwise split it.
        /// </summary>
        private static string nGetArNumberString(long Bm, string CrName, bool IsMale, bool IsOnly)
        {
            if (Bm == 0)
                return "صفر";
            else if (Bm == 1)
                if (IsOnly)
                    if (IsMale)
                        return CrName + " واحد";
                    else
                        return CrName + " واحدة";
                else
                {
                    if (IsMale) return "واحد";
                    else return "واحدة";
                }
            else if (Bm == 2)
                if (IsOnly)
                    if (IsMale)
                        return GetBothInArabic(CrName) + " اثنان";
                    else
                        return GetBothInArabic(CrName) + " اثنتان";
                else
                {
                    if (IsMale)
                        return "اثنان";
                    else
                        return "اثنتان";
                }
            else if (Bm == 3)
                if (IsMale) return "ثلاثة"; else return "ثلاث";
            else if (Bm == 4)
                if (IsMale) return "اربعة"; else return "اربع";
            else if (Bm == 5)
                if (IsMale) return "خمسة"; else return "خمس";
            else if (Bm == 6)
                if (IsMale) return "ستة"; else return "ست";
            else if (Bm == 7)
                if (IsMale) return "سبعة"; else return "سبع";
            else if (Bm == 8)
                if (IsMale) return "ثمانية"; else return "ثمان";
            else if (Bm == 9)
                if (IsMale) return "تسعة"; else return "تسع";
            else if (Bm == 10)
                if (IsMale) return "عشرة"; else return "عشر";
            else if (Bm == 11)
                if (IsMale) return "احد عشر"; else return "احدى عشرة";
            else if (Bm == 12)
                if (IsMale) return "اثنا عشر"; else return "اثنتا عشرة";

            else if (Bm < 20)
                return GetArNumberString(Bm - 10L, IsMale) + " " + GetArNumberString((long)10, !IsMale);
            else if (Bm == 20)
                return "عشرون";
            else if (Bm == 30)
                return "ثلاثون";
            else if (Bm == 40)
                return "اربعون";
            else if (Bm == 50)
                return "خمسون";
            else if (Bm == 60)
                return "ستون";
            else if (Bm == 70)
                return "سبعون";
            else if (Bm == 80)
                return "ثمانون";
            else if (Bm == 90)
                return "تسعون";
            else if (Bm == 100)
                return "مائة";
            else if (Bm < 100)
            {
                // Only 21 to 99 that are not round tens reach here, so the second character is a
                // nonzero units digit; for 35, db is 5.
                int db = (int)FastReport.Functions.NumToWordsAr.Val(Bm.ToString().Substring(1, 1));
                switch (db)
                {
                    // A unit of one uses "واحد" or "احدى" before the tens word, so 21 feminine is
                    // "احدى و عشرون".
                    case 1:
                        if (IsMale)
                            return "واحد و " +
                                GetArNumberString(Bm - db, true);
                        else
                            return "احدى و " +
                                GetArNumberString(Bm - db, true);
                    // Other units are spelled in the caller's gender before the tens word, so 35
                    // masculine is "خمسة و ثلاثون".
                    default:
                        return GetArNumberString(db, IsMale) + " و " +
                            GetArNumberString(Bm - db, IsMale);
                }
            }
            else if (Bm == 200)
                if (IsOnly) return "مائتا"; else return "مائتان";
            else if (Bm < 1000)
            {
                switch (Bm)
                {
                    case 300:
                    case 400:
                    case 500:
                    case 600:
                    case 700:
                    case 800:
                    case 900:
                        // The leading digit in its feminine form is glued to "مائة" without a
                        // space, so 300 gives "ثلاثمائة".
                        return GetArNumberString((long)(int)FastReport.Functions.NumToWordsAr.Val(Bm.ToString().Substring(0, 1)), false) + "مائة";
                    default:
                        // dv is the last two digits, so 305 splits into 300, always spelled
                        // feminine, and 5. A remainder of one or two is forced masculine, giving
                        // "مائة و واحد" for 101; larger remainders follow IsMale.
                        int dv = (int)(FastReport.Functions.NumToWordsAr.Val(Bm.ToString().Substring(1, 2)));
                        if (dv < 3)
                            return GetArNumberString(Bm - dv, false) + " و " + GetArNumberString(dv, true);
                        else return GetArNumberString(Bm - dv, false) + " و " + GetArNumberString(dv, IsMale);
                }
            }
            else if (Bm < 1000000)
            {
                // The number splits into a count of thousands and the last three digits, so 25003
                // gives 25 and 3.
                string CrNm = "";
                long mil = (long)FastReport.Functions.NumToWordsAr.Val(Bm.ToString().Substring(0, Bm.ToString().Length - 3));
                long restmil = (long)FastReport.Functions.NumToWordsAr.Val(Bm.ToString().Substring(Bm.ToString().Length - 3, 3));
                // The thousands word depends on the count: "ألف" for one, a dual form for two that
                // ends in "ن" only when more follows, "آلاف" after three to ten, and "ألفاً" after
                // eleven or more.
                if (mil == 1)
                    CrNm = "ألف";
                else if (mil == 2)
                {
                    if (restmil > 0) CrNm = "ألفان"; else CrNm = "ألفا";
                }
                else if (mil < 11)
                {
                    // Group counts are always spelled in the masculine form, whatever IsMale is.
                    CrNm = GetArNumberString(mil, true) + " آلاف";
                }
                else
                {
                    CrNm = GetArNumberString(mil, true) + " ألفاً";
                }
                // The remainder keeps the caller's gender, so it agrees with the currency name
                // that follows the whole number.
                if (restmil > 0)
                    return CrNm + " و " + GetArNumberString(restmil, IsMale);
                else
                {
                    // With nothing after the group, the tanween "اً" is removed, so 25000 reads
                    // "خمسة و عشرون ألف".
                    return CrNm.Replace("اً", "");
                }
            }
            else if (Bm < 1000000000)
            {
                // Millions follow the thousands pattern with six trailing digits, so 3000000 gives
                // a count of 3 and "ثلاثة ملايين".
                string CrNm = "";
                long mil = (long)FastReport.Functions.NumToWordsAr.Val(Bm.ToString().Substring(0, Bm.ToString().Length - 6));
                long restmil = (long)FastReport.Functions.NumToWordsAr.Val(Bm.ToString().Substring(Bm.ToString().Length - 6, 6));
                if (mil == 1)
                    CrNm = "مليون";
                else if (mil == 2)
                {
                    if (restmil > 0) CrNm = "مليونان"; else CrNm = "مليونا";
                }
                else if (mil < 11)
                {
                    CrNm = GetArNumberString(mil, true) + " ملايين";
                }
                else
                {
                    CrNm = GetArNumberString(mil, true) + " مليوناً";
                }
                if (restmil > 0)
                    return CrNm + " و " + GetArNumberString(restmil, IsMale);
                else
                {
                    return CrNm.Replace("اً", "");
                }
            }
            else
            {
                // Everything from one billion up splits off the last nine digits; a count above
                // 999 is spelled by the same recursion.
                string CrNm = "";
                long mil = (long)FastReport.Functions.NumToWordsAr.Val(Bm.ToString().Substring(0, Bm.ToString().Length - 9));
                long restmil = (long)FastReport.Functions.NumToWordsAr.Val(Bm.ToString().Substring(Bm.ToString().Length - 9, 9));
                if (mil == 1)
                    CrNm = "مليار";
                else if (mil == 2)
                {
                    if (restmil > 0) CrNm = "ملياران"; else CrNm = "مليارا";
                }
                else if (mil < 11)
                {
                    CrNm = GetArNumberString(mil, true) + " مليارات";
                }
                else
                {
                    CrNm = GetArNumberString(mil, true) + " ملياراً";
                }
                if (restmil > 0)
                    return CrNm + " و " + GetArNumberString(restmil, IsMale);
                else
                {
                    return CrNm.Replace("اً", "");
                }
            }

        }

        /// <summary>
        /// Builds the dual of a currency phrase word by word: a final "ة" becomes "تان" and any
        /// other word gains "ان", so "دينار أردني" gives "ديناران أردنيان", which is placed before
        /// "اثنان".
        /// </summary>
        private static string GetBothInArabic(string CrName)
        {
            string[] sA;
            string Rslt = "";
            string s = "";
            sA = CrName.Split(' ');
            foreach (string O in sA)
            {
                s = O.Trim();
                if (s.Length > 0)
                {
                    if (s.EndsWith("ة"))
                        Rslt = Rslt + s.Substring(0, s.Length - 1) + "تان";
                    else Rslt = Rslt + s + "ان";
                    Rslt += " ";
                }
            }
            // Trim drops the space added after the last word.
            return Rslt.Trim();
        }

        // مكافئ لـ Val() في VB6 وإكسيل VBA
        public static double Val(string input)
        {
            // 1. التعامل مع المدخلات الفارغة
            if (string.IsNullOrWhiteSpace(input)) return 0;

            // 2. إزالة المسافات البيضاء من البداية (VB6 تفعل ذلك، لكن يفضل ترك باقي المسافات)
            input = input.TrimStart();

            // i advances over the longest prefix that looks like a number, and only that prefix is
            // parsed.
            int i = 0;
            bool hasDecimal = false;
            bool hasExponent = false;
            // signInExponent allows one sign, and only directly after the E, so "2E+3" is read
            // whole.
            bool signInExponent = false;

            // A leading '+' or '-' is not accepted, because a sign needs an E just before it, so
            // "-5" stops at once and gives 0; the callers here only pass digit runs taken from a
            // non-negative number.
            while (i < input.Length)
            {
                char c = input[i];

                if (char.IsDigit(c))
                {
                    i++;
                }
                else if (c == '.' && !hasDecimal)
                {
                    hasDecimal = true;
                    i++;
                }
                else if ((c == 'E' || c == 'e') && !hasExponent)
                {
                    hasExponent = true;
                    signInExponent = false;
                    i++;
                }
                else if ((c == '+' || c == '-') && !signInExponent && i > 0 && (input[i - 1] == 'E' || input[i - 1] == 'e'))
                {
                    signInExponent = true;
                    i++;
                }
                else
                {
                    break; // توقف عند أول حرف غير صالح (محاكاة لـ VB6)
                }
            }

            // استخراج الجزء الصحيح من السلسلة
            string parsableValue = input.Substring(0, i);

            // 3. تحويل آمن
            double result;
            // نستخدم InvariantCulture لضمان أن الفاصلة العشرية هي النقطة (.) دائماً (مثل الإنجليزية)
            if (double.TryParse(parsableValue, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result))
            {
                return result;
            }

            return 0; // في حال لم يكن هناك أرقام على الإطلاق
        }
        #region Converstion For SSID

        /// <summary>
        /// Convert a double to an Arabic String.
        /// </summary>
        /// <param name="value">A double value.</param>
        /// <returns>An Arabic String that represents value.</returns>
        public static string ToWordsAr(object value)
        {
            // Empty names turn off all currency wording, so 12.5 gives "اثنا عشر و خمسون".
            return ToWordsAr(value, "", "");
        }

        #endregion

        
    }
}
