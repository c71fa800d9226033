/*
 * Translates a table and column reference from an imported report into a FastReport data
 * expression, and supplies the list of formula-field names the mapping knows. GetConvertDataSource
 * calls InterpretFields, which fills four ref strings from a fixed set of cases: a new table and
 * column, a placeholder token, or a note meaning the field is dropped. GetConvertDataSource then
 * checks those outputs in a fixed order (note, placeholder, full mapping, unmapped) and returns a
 * pair of a column name and the text to place in the report. For FUNCTIONS fields it also rewrites
 * the text after a "+TEXT=" marker, resolving one braced field reference through a recursive call.
 * No state is kept between calls.
 */
using FastReport.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FastReport.Design.RPTImportPlugin.RPT
{
    /// <summary>
    /// Static helpers with no fields, so their results depend only on the arguments and the fixed
    /// case labels, and calls can be made in any order.
    /// </summary>
    public static class function
    {
        
        /// <summary>
        /// Die Funktion stellt die Zuordnung der Tabellen bzw. Formularfelder her. Das neue wird zurückgegeben. Für den Fall,
        /// das gewisse Tabellen bzw. Felder nicht schon vorhanden sind, müssen noch weitere Regeln angewendet werden. Hier
        /// wird der 1. Bedarf abgedeckt.
        /// Busintessobjekte wie Texte, Firmenort etc. müssen einem neuen Namespace zugeordnet werden. 
        /// Rückgabeparameter ist also ein Tuple&lt;string, string&gt; .
        /// </summary>
        /// <param name="sorigTablename"></param>
        /// <param name="sOrigColumnName"></param>
        /// <param name="sFieldText"></param>
        public static Tuple<String, String> GetConvertDataSource(string sorigTablename,
            string sOrigColumnName, string sFieldText = "")
        {
            WeldaDor.Printing.Model.DF0001 DF0001 = new WeldaDor.Printing.Model.DF0001();
            // All four outputs start empty, and InterpretFields only assigns the ones a matching
            // case sets, so an empty value after the call means that outcome was not chosen.
            String sNewTablename = "";
            String snewColumnName = "";
            string sNewColumnForNotExist = "";
            string sHinweis = "";

            //Formelfelder mit Funktion textFont (Tobitsche Besonderheit)
            int iStartWert = sFieldText.IndexOf("+TEXT=") + 6;
            // IndexOf returns -1 when the marker is absent, so the start becomes 5, while any
            // found position gives at least 6; that makes 5 a reliable "not found" test. Example:
            // "X+TEXT='{@QRLabObjNr}'" has the marker at 1, so the start is 7 and the rest is
            // "'{@QRLabObjNr}'".
            string sRestTextFonk = iStartWert == 5 ? "" : sFieldText.Substring(iStartWert, sFieldText.Length - iStartWert);
            // The lookup uses only the table and column names; the field text plays no part in it
            // and is used later only for FUNCTIONS fields whose column was not mapped.
            InterpretFields(sorigTablename, sOrigColumnName
                , ref sNewTablename, ref snewColumnName, ref sNewColumnForNotExist
                , ref sHinweis);
            // The note is checked first, so a noted field is dropped with two empty strings even
            // if a table was also set. For PARAMETER the note holds the column name itself, which
            // is never empty there, so the same rule drops those fields.
            if (sHinweis != "")
            {
                return new Tuple<string, string>("", "");
            }

            if (sNewColumnForNotExist != "")
            {
                // Placeholder tokens become fixed FastReport expressions instead of a data column:
                // "frmSeiteNVonM" yields the page number, a text column and the total page count,
                // "PageN" and "Page" yield a single system value, and "REMOVE" yields the pair
                // ("Remove", "REMOVE") rather than an expression. The comparisons are
                // case-sensitive, so a token must match the exact spelling InterpretFields writes.
                if (sNewColumnForNotExist == "frmSeiteNVonM") return new Tuple<string, string>("PageNvonM", "[PageN] [Text.von] [TotalPages#]");
                if (sNewColumnForNotExist == "PageN") return new Tuple<string, string>("PageN", "[PageN]");
                if (sNewColumnForNotExist == "Page") return new Tuple<string, string>("Page", "[Page]");
                if (sNewColumnForNotExist == "REMOVE") return new Tuple<string, string>("Remove", "REMOVE");
                // Any other token gives an empty column name and a localized resource message with
                // the token appended, pointing the user to the replacement field.
                return new Tuple<string, string>("", global::FastReport.RPTImportPlugin.Properties.Resources.Verwenden_Sie_bitte_stattdessen_das_Feld_ + sNewColumnForNotExist);
            }
            //STD-Felder
            if (sNewTablename != "" && snewColumnName != "")
            {
                // Standard case: both names are known, so Item1 is the new column and Item2 is a
                // bracketed data reference; table T and column C give ("C", "[T.C]").
                return new Tuple<string, string>(snewColumnName, $"[{sNewTablename}.{snewColumnName}]");
            }
            // Reached when no column was mapped, either because no case matched or because the
            // case only set a table. FUNCTIONS always presets a table, so an unknown FUNCTIONS
            // name always lands here.
            if (snewColumnName == "")
            {
                if (sorigTablename == "FUNCTIONS")
                {
                    // Only the text after "+TEXT=" is kept. When it contains '{', '@' and '}'
                    // anywhere, the span from the first '{' to the first '}' is cut out, stripped
                    // of braces, '@' and '+', and looked up again; only that first braced
                    // reference is resolved.
                    if (sRestTextFonk.Contains("{") && sRestTextFonk.Contains("@") && sRestTextFonk.Contains("}"))
                    {
                        int startPos = sRestTextFonk.IndexOf('{');
                        int endpos = (sRestTextFonk.IndexOf('}') + 1);
                        // The span runs from the first '{' through the first '}' inclusive: for
                        // "'{@QRLabObjNr}'" the start is 1, the end is 13 + 1 = 14, and _col is
                        // the 13 characters "{@QRLabObjNr}".
                        string _col = sRestTextFonk.Substring(startPos, endpos - startPos);
                        string _my_col = _col;
                        _my_col = _my_col.Replace("{", "");
                        _my_col = _my_col.Replace("}", "");
                        _my_col = _my_col.Replace("@", "");
                        _my_col = _my_col.Replace("+", "");
                        // The recursive call passes no field text, so it cannot recurse further.
                        // An unknown inner name comes back as ("", ""), which erases the braced
                        // text; a placeholder name returns its expression, so "{@GLB_PageNumber}"
                        // becomes "[Page]".
                        var _new_col = GetConvertDataSource(sorigTablename, _my_col);
                        // Replace swaps every occurrence of the same braced text, so repeats of
                        // one reference are all resolved, while a different second reference stays
                        // as it was.
                        var test = sRestTextFonk.Replace(_col, _new_col.Item2);
                        sRestTextFonk = test;
                    }
                    if (!string.IsNullOrEmpty(sRestTextFonk))
                    {
                        // Single quotes are removed after the substitution, so "'[T.C]'" becomes
                        // "[T.C]"; any quote inside the substituted expression is removed as well.
                        sRestTextFonk = sRestTextFonk.Replace("'", "");
                    }
                    // Item1 is always empty on this path because no column was mapped; Item2 is
                    // the rewritten text, or empty when the field text had no "+TEXT=" marker.
                    return new Tuple<string, string>(snewColumnName, sRestTextFonk);
                }
                // Fields outside FUNCTIONS that no case mapped, including every column of an
                // unknown table, pass through as the bare original column name with an empty
                // Item1.
                return new Tuple<string, string>(snewColumnName, sOrigColumnName);
            }
            // Reached only when a column was mapped but no table name was set. Item2 joins the
            // original table and column names, not the new ones, with an underscore: table A and
            // column B give "A_B".
            return new Tuple<string, string>(snewColumnName, sorigTablename + "_" + sOrigColumnName);
        }

        /// <summary>
        /// Looks up an original table and column in nested switches and writes the result into the
        /// ref outputs, leaving any output that a case does not set untouched, so callers should
        /// pass empty strings, as GetConvertDataSource does. Matching is exact and case-sensitive,
        /// which is why spelling variants appear as separate labels. Each output stands for one
        /// outcome: a note drops the field, a placeholder token selects a fixed expression, and a
        /// table plus column form a data reference.
        /// </summary>
        public static void InterpretFields(String sorigTablename,
            string sOrigColumnName,
            ref string sNewTablename, ref string snewColumnName
            , ref string sNewColumnForNotExist, ref string sHinweis)
        {
            // Only three source tables are recognised; any other name reaches the default and
            // leaves every output as passed in.
            switch (sorigTablename)
            {
                case "FIN_RECHNUNG_TEXTE":
                    // Every column of this table is given the Texte___Daten table up front, so the
                    // mapped cases below only need to set the column; the cases that assign the
                    // table again write the same value.
                    sNewTablename = WeldaDor.Printing.Model.DF0001.Tablenames.Texte___Daten.ToString();
                    switch (sOrigColumnName)
                    {
                        case "ID_RECHNUNG":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.ProjektTypKey.ToString();
                            break;
                        case "TEXT_BETREFF":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.TextBetreff.ToString();
                            break;
                        case "ADR1_ANREDE":
                            sNewTablename = WeldaDor.Printing.Model.DF0001.Tablenames.Texte___Daten.ToString();
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.frmAdr1Zeile1.ToString();
                            break;
                        case "ADR1_NAME":
                            sNewTablename = WeldaDor.Printing.Model.DF0001.Tablenames.Texte___Daten.ToString();
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.frmAdr1Zeile2.ToString();
                            break;

                        // Address extras with no counterpart get the REMOVE token, which
                        // GetConvertDataSource turns into the ("Remove", "REMOVE") pair before it
                        // looks at the preset table.
                        case "ADR1_ZUSATZ1":
                        case "ADR1_ZUSATZ2":
                        case "ADR1_ZUSATZ3":
                        case "ADR1_ZUSATZ4":
                        case "ADR1_ANSCHRIFT":
                            sNewColumnForNotExist = "REMOVE";
                            break;
                        case "ADR2_ANREDE":
                            sNewTablename = WeldaDor.Printing.Model.DF0001.Tablenames.Texte___Daten.ToString();
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.frmAdr2Zeile1.ToString();
                            break;
                        // Only the salutation of the second address is mapped; its name, extras
                        // and full address are flagged for removal in the same way as the first
                        // address's extras.
                        case "ADR2_NAME":
                        case "ADR2_ZUSATZ1":
                        case "ADR2_ZUSATZ2":
                        case "ADR2_ZUSATZ3":
                        case "ADR2_ZUSATZ4":
                        case "ADR2_ANSCHRIFT":
                            sNewColumnForNotExist = "REMOVE";
                            break;
                        // Columns in this group and the next one set a note, so
                        // GetConvertDataSource returns two empty strings and the field disappears
                        // from the converted report.
                        case "TEXT_BETREFF2":
                        case "TEXT_PAUSCHAL2":
                        case "TEXT_KOPF2":
                        case "TEXT_FUSS2":
                        case "ID_ADR2":
                        case "FORMULARFLAG":
                        case "CREATEUSER":
                        case "CREATE_DT":
                        case "MODIFYUSER":
                        case "MODIFY_DT":
                        case "TEXT_KONTO2":
                        case "ID_ADR1":
                            sHinweis = "Existiert nicht mehr";
                            break;
                        case "TEXT_KOPF":
                        case "TEXT_FUSS":
                        case "VORSCHUB_KOPF":

                        case "VORSCHUB_FUSS":

                        case "VORSCHUB_BETREFF":

                        case "VORSCHUB_PAUSCHAL":

                        case "VORSCHUB_SUMME":
                            sHinweis = "Existiert nicht mehr";
                            break;
                        // The remaining columns map one to one onto DF0001 data fields. Many share
                        // a target with a QRLab label in the FUNCTIONS branch, so both spellings
                        // of a source field end up on the same report column.
                        case "ADR1_STRASSE":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Adr1Strasse.ToString();
                            break;
                        case "ADR1_PLZ":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Adr1PLZ.ToString();
                            break;
                        case "ADR1_ORT":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Adr1Ort.ToString();
                            break;
                        case "ADR1_LAND":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Adr1Land.ToString();
                            break;
                        case "ADR1_REGION":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Adr2Region.ToString();
                            break;
                        case "ADR2_REGION":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Adr2Region2.ToString();
                            break;
                        case "SACHBEARBEITER":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.AnsprechpartnerName.ToString();
                            break;
                        case "SACHBEARB_DURCHWAHL":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.AnsprechpartnerDurchwahl.ToString();
                            break;
                        case "NR_LV":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Lvnummer.ToString();
                            break;
                        case "BEDIENERZEICHEN":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Bediener.ToString();
                            break;
                        case "FORMULAR_DATUM":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.LetzteAenderungDatum.ToString();
                            break;
                        case "FORMULAR_BEZEICHNUNG":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.FormularBezeichnung.ToString();
                            break;
                        case "FORMULAR_NR":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Rechnungsnummer.ToString();
                            break;
                        case "FORMULAR_BEZEICHNUNG2":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Projektnummer2.ToString();
                            break;
                        case "QRLAB_BAUBEGINN":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.BauStart.ToString();
                            break;
                        case "QRLAB_BAUBEGINN_G":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.BaustartGeplant.ToString();
                            break;
                        case "QRLAB_BAUENDE":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Bauende.ToString();
                            break;
                        case "QRLAB_DEBITOR_NR":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.KundennummerDebitor.ToString();
                            break;
                        case "QRLAB_KOSTENSTELLE":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Kostenstelle.ToString();
                            break;
                        case "QRLAB_KUNDENFAX":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.KundenFax.ToString();
                            break;
                        case "QRLAB_KUNDENTEL":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.KundenTelefon.ToString();
                            break;
                        case "QRLAB_LV_BEZEICHNUNG":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.LvBezeichnung.ToString();
                            break;
                        case "QRLAB_LV_KENNUNG":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Lvkennung.ToString();
                            break;
                        case "QRLAB_OBJ_BEZEICHNUNG":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.ObjektBezeichnung.ToString();
                            break;
                        case "QRLAB_OBJ_NR":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Objektnummer.ToString();
                            break;
                        case "QRLAB_PRJ_BEZEICHNUNG":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.ProjektBezeichnung1.ToString();
                            break;
                        case "QRLAB_PRJ_NR":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Projektnummer1.ToString();
                            break;
                        case "QRLAB_REGION":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Adr2Region.ToString();
                            break;
                        case "QRLAB_REGION2":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Adr2Region2.ToString();
                            break;
                        case "QRLAB_STEUER_NR":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.KundenSteuernummer.ToString();
                            break;
                        case "QRLAB_UST_ID":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.KundenUstId.ToString();
                            break;
                        case "QRLAB_VERKAEUFER":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Verkaeufer.ToString();
                            break;
                        case "QRLAB_BAULEITER":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Bauleiter.ToString();
                            break;
                        case "QRLAB_KUNDEN_MOBILTEL":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.KundenMobilTelefon.ToString();
                            break;
                        case "QRLAB_BUCHUNGSDATUM":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Buchungsdatum.ToString();
                            break;

                        case "QRLAB_KUNDEN_EMAIL":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.KundenEmail.ToString();
                            break;

                        case "SACHBEARB_EMAIL":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.AnsprechpartnerEmail.ToString();
                            break;

                        case "SACHBEARB_MOBIL":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.AnsprechpartnerMobiltelefon.ToString();
                            break;
                        // The RTF address fields map to the same first-line targets as ADR1_ANREDE
                        // and ADR2_ANREDE.
                        case "RTF_ANSCHRIFT1":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.frmAdr1Zeile1.ToString();
                            break;
                        case "RTF_ANSCHRIFT2":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.frmAdr2Zeile1.ToString();
                            break;
                        case "QRLAB_VORARBEITER":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Vorarbeiter.ToString();
                            break;
                        // An unlisted column leaves the column empty but keeps the preset table,
                        // so GetConvertDataSource returns the bare original column name.
                        default:
                            break;
                    }
                    break;
                case "FUNCTIONS":
                    // FUNCTIONS names are formula fields. The table is preset to Texte___Daten,
                    // and only the LBL_ labels below switch it to Texte together with a
                    // TablefieldsText column.
                    sNewTablename = WeldaDor.Printing.Model.DF0001.Tablenames.Texte___Daten.ToString();
                    switch (sOrigColumnName)
                    {
                        case "frmAdr1Zeile1":
                            sNewTablename = WeldaDor.Printing.Model.DF0001.Tablenames.Texte___Daten.ToString();
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.frmAdr1Zeile1.ToString();
                            break;
                        case "frmAdr1Zeile2":
                        case "frmAdr1Zeile3":
                        case "frmAdr1Zeile4":
                        case "frmAdr1Zeile5":
                        case "frmAdr1Zeile6":
                            sNewColumnForNotExist = "REMOVE";
                            break;
                        case "frmAdr2Zeile1":
                            sNewTablename = WeldaDor.Printing.Model.DF0001.Tablenames.Texte___Daten.ToString();
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.frmAdr2Zeile1.ToString();
                            break;
                        case "frmAdr2Zeile2":
                        case "frmAdr2Zeile3":
                        case "frmAdr2Zeile4":
                        case "frmAdr2Zeile5":
                        case "frmAdr2Zeile6":
                            sNewColumnForNotExist = "REMOVE";
                            break;
                        // An empty column name counts as the page-number field, so a FUNCTIONS
                        // reference without a name becomes the "[Page]" expression.
                        case "":
                        case "GLB_PageNumber":
                            sNewColumnForNotExist = "Page";
                            break;
                        // FRM_Legende gets a note and is therefore dropped.
                        case "FRM_Legende":
                            sHinweis = "Existiert nicht mehr";
                            break;
                        case "frmAdr1Strasse":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Adr1Strasse.ToString();
                            break;
                        case "frmAdr1Land":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Adr1Land.ToString();
                            break;
                        case "frmAdr1PLZ":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Adr1PLZ.ToString();
                            break;
                        case "frmAdr1Ort":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Adr1Ort.ToString();
                            break;
                        case "FRM_Rechnung":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.TextKopf.ToString();
                            break;
                        // Both capitalisations are listed because matching is case-sensitive; they
                        // map to the same field.
                        case "QRLabFirmenort":
                        case "QRLabFirmenOrt":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Parameter_firma_ort.ToString();
                            break;
                        case "QRLabObjNr":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Objektnummer.ToString();
                            break;
                        case "QRLabObjBezeichnung":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.ObjektBezeichnung.ToString();
                            break;
                        case "QRLabLVBezeichnung":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.LvBezeichnung.ToString();
                            break;
                        case "QRLabKundenTel":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.KundenTelefon.ToString();
                            break;
                        case "QRLabKundenFax":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.KundenFax.ToString();
                            break;
                        case "QRLabBauBeginn":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.BauStart.ToString();
                            break;
                        case "QRLabBauEnde":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Bauende.ToString();
                            break;
                        case "QRLabBauBeginnG":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.BaustartGeplant.ToString();
                            break;
                        case "QRLabUstID":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.KundenUstId.ToString();
                            break;
                        case "QRLabSteuerNr":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.KundenSteuernummer.ToString();
                            break;
                        case "QRLabPrjNr":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Projektnummer1.ToString();
                            break;
                        case "QRLabPrjBezeichnung":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.ProjektBezeichnung1.ToString();
                            break;
                        case "QRLabRegion":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Adr2Region.ToString();
                            break;
                        case "QRLabRegion2":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Adr2Region2.ToString();
                            break;
                        case "QRLabLVKennung":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Lvkennung.ToString();
                            break;
                        case "QRLabDebitorNr":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.KundennummerDebitor.ToString();
                            break;
                        case "QRLabKostenstelle":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Kostenstelle.ToString();
                            break;
                        case "QRLabBedienerzeichen":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Bediener.ToString();
                            break;
                        case "QRLabAnsprechpartner":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.AnsprechpartnerName.ToString();
                            break;
                        case "QRLabTelDurchwahl":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.AnsprechpartnerDurchwahl.ToString();
                            break;
                        case "QRLabLVNr":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Lvnummer.ToString();
                            break;
                        // A second page-number spelling that produces the same Page token as
                        // GLB_PageNumber.
                        case "frm_seitennummer":
                            sNewColumnForNotExist = "Page";
                            break;
                        case "QRLabDebNr":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.KundennummerDebitor.ToString();
                            break;
                        case "QRLabKundenMobilTel":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.KundenMobilTelefon.ToString();
                            break;
                        case "QRLabVerkaeufer":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Verkaeufer.ToString();
                            break;
                        case "QRLabBauleiter":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Bauleiter.ToString();
                            break;
                        case "QRLabBuchungsdatum":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Buchungsdatum.ToString();
                            break;
                        case "Tobit":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.TobitKey.ToString();
                            break;
                        case "TobitFont":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.TobitFontKey.ToString();
                            break;
                        case "FRM_Leistungszeitraum":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.dtRechnungsdatum.ToString();
                            break;
                        // The LBL_ labels replace the preset table with Texte and take their
                        // column from TablefieldsText instead of TablefieldsDaten.
                        case "LBL_VON":
                            sNewTablename = WeldaDor.Printing.Model.DF0001.Tablenames.Texte.ToString();
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsText.Schl_PDF_von.ToString();
                            break;
                        case "LBL_BIS":
                            sNewTablename = WeldaDor.Printing.Model.DF0001.Tablenames.Texte.ToString();
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsText.Schl_PDF_bis.ToString();
                            break;
                        case "QRLabKundenEmail":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.KundenEmail.ToString();
                            break;
                        case "LBL_Leistung":
                            sNewTablename = WeldaDor.Printing.Model.DF0001.Tablenames.Texte.ToString();
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsText.Schl_PDF_Leistung.ToString();
                            break;
                        case "QRLabBelegdatum":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.LetzteAenderungDatum.ToString();
                            break;
                        // Both spellings yield the token "frmSeiteNVonM", which must keep this
                        // exact case because GetConvertDataSource compares it literally to build
                        // the page-N-of-M expression.
                        case "frmSeiteNvonM":
                        case "FRM_SeiteNVonM":
                            sNewColumnForNotExist = "frmSeiteNVonM";
                            break;
                        case "LBL_SEITE":
                            sNewTablename = WeldaDor.Printing.Model.DF0001.Tablenames.Texte.ToString();
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsText.Schl_PDF_Seite.ToString();
                            break;
                        case "QRLabMobilDurchwahl":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.AnsprechpartnerMobiltelefon.ToString();
                            break;
                        case "QRLabEmailAnsprechpartner":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.AnsprechpartnerEmail.ToString();
                            break;
                        // The RTF address variants reuse the first-line targets of frmAdr1Zeile1
                        // and frmAdr2Zeile1.
                        case "Anschrift1_RTF":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.frmAdr1Zeile1.ToString();
                            break;
                        case "Anschrift2_RTF":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.frmAdr2Zeile1.ToString();
                            break;
                        case "lblFirmenort":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Parameter_firma_ort.ToString();
                            break;
                        case "FRM_Kontoblatt":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Kontoblatt.ToString();
                            break;
                        case "FRM_RechnungZur":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Abschlagsrechnungsnummer.ToString();
                            break;
                        case "FRM_Bezeichnung":
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Projektnummer2.ToString();
                            break;
                        case "LBL_BruttopreisInklMwSt":
                            sNewTablename = WeldaDor.Printing.Model.DF0001.Tablenames.Texte.ToString();
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsText.Schl_PDF_brutto.ToString();
                            break;
                        case "LBL_AbkuerzungBrutto":
                            sNewTablename = WeldaDor.Printing.Model.DF0001.Tablenames.Texte.ToString();
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsText.Schl_PDF_b.ToString();
                            break;
                        // An unknown formula name leaves the column empty; GetConvertDataSource
                        // then keeps only the text after "+TEXT=", or returns empty strings when
                        // there is no such text.
                        default:
                            break;

                    }
                    break;

                case "PARAMETER":
                    // PARAMETER has no preset table, so every mapped case sets both names itself.
                    // Most use the Texte table with TablefieldsText keys; Firmenort goes to
                    // Texte___Daten instead.
                    switch (sOrigColumnName)
                    {
                        case "TxtUnserZeichen":
                            sNewTablename = WeldaDor.Printing.Model.DF0001.Tablenames.Texte.ToString();
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsText.Schl_PDF_UZ.ToString();
                            break;
                        case "TxtAnsprechpartner":
                            sNewTablename = WeldaDor.Printing.Model.DF0001.Tablenames.Texte.ToString();
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsText.Schl_PDF_Bearbeiter.ToString();
                            break;
                        // Several source names share one target: TxtDurchwahl, TxtTelDurchwahl and
                        // Durchwahl all map to Schl_PDF_Durchwahl, TxtAnsprechpartner and
                        // TxtBearbeiter share Schl_PDF_Bearbeiter, and TxtLVNr and TxtVorgang
                        // share Schl_PDF_LVNr.
                        case "TxtDurchwahl":
                        case "TxtTelDurchwahl":
                            sNewTablename = WeldaDor.Printing.Model.DF0001.Tablenames.Texte.ToString();
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsText.Schl_PDF_Durchwahl.ToString();
                            break;
                        case "TxtLVNr":
                            sNewTablename = WeldaDor.Printing.Model.DF0001.Tablenames.Texte.ToString();
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsText.Schl_PDF_LVNr.ToString();
                            break;
                        case "TxtDebNr":
                            sNewTablename = WeldaDor.Printing.Model.DF0001.Tablenames.Texte.ToString();
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsText.Schl_PDF_DebNr.ToString();
                            break;
                        case "TxtBedienerzeichen":
                            sNewTablename = WeldaDor.Printing.Model.DF0001.Tablenames.Texte.ToString();
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsText.Schl_PDF_Bedienerzeichen.ToString();
                            break;
                        case "TxtMobilDurchwahl":
                            sNewTablename = WeldaDor.Printing.Model.DF0001.Tablenames.Texte.ToString();
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsText.Schl_PDF_MobilDurchwahl.ToString();
                            break;
                        case "TxtEmailAnsprechpartner":
                            sNewTablename = WeldaDor.Printing.Model.DF0001.Tablenames.Texte.ToString();
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsText.Schl_PDF_MailAP.ToString();
                            break;
                        case "Firmenort":
                            sNewTablename = WeldaDor.Printing.Model.DF0001.Tablenames.Texte___Daten.ToString();
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsDaten.Parameter_firma_ort.ToString();
                            break;
                        case "TxtBearbeiter":
                            sNewTablename = WeldaDor.Printing.Model.DF0001.Tablenames.Texte.ToString();
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsText.Schl_PDF_Bearbeiter.ToString();
                            break;

                        case "Durchwahl":
                            sNewTablename = WeldaDor.Printing.Model.DF0001.Tablenames.Texte.ToString();
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsText.Schl_PDF_Durchwahl.ToString();
                            break;
                        case "TxtVorgang":
                            sNewTablename = WeldaDor.Printing.Model.DF0001.Tablenames.Texte.ToString();
                            snewColumnName = WeldaDor.Printing.Model.DF0001.TablefieldsText.Schl_PDF_LVNr.ToString();
                            break;
                        // These parameters become notes that hold their own name, which is never
                        // empty, so GetConvertDataSource drops them like any other noted field.
                        case "Schriftart":
                        case "Schriftgroesse":
                        case "IS_Global":
                        case "LVBezogen":
                        case "Frist":
                        case "GebuchtBis":
                            sHinweis = sOrigColumnName;
                            break;

                        // An unlisted parameter sets nothing; with no table and no column, the
                        // result is the bare original column name.
                        default:
                            break;
                    }
                    break;
                // Any other source table leaves all outputs empty, which also passes the original
                // column name through.
                default:
                    break;

            }
        }

        /// <summary>
        /// Returns the formula-field names handled by the FUNCTIONS branch of InterpretFields, in
        /// the same order as its case labels; the empty-string case is the only label not listed. A
        /// new list is built on each call, so a caller may change it without affecting later calls.
        /// </summary>
        public static List<String> origFormulaFieldsStandard_BS0003()
        {
            List<string> l = new List<string>()
            {
            "frmAdr1Zeile1",
            "frmAdr1Zeile2",
            "frmAdr1Zeile3",
            "frmAdr1Zeile4",
            "frmAdr1Zeile5",
            "frmAdr1Zeile6",
            "frmAdr2Zeile1",
            "frmAdr2Zeile2",
            "frmAdr2Zeile3",
            "frmAdr2Zeile4",
            "frmAdr2Zeile5",
            "frmAdr2Zeile6",
            "GLB_PageNumber",
            "FRM_Legende",
            "frmAdr1Strasse",
            "frmAdr1Land",
            "frmAdr1PLZ",
            "frmAdr1Ort",
            "FRM_Rechnung",
            "QRLabFirmenort",
            "QRLabFirmenOrt",
            "QRLabObjNr",
            "QRLabObjBezeichnung",
            "QRLabLVBezeichnung",
            "QRLabKundenTel",
            "QRLabKundenFax",
            "QRLabBauBeginn",
            "QRLabBauEnde",
            "QRLabBauBeginnG",
            "QRLabUstID",
            "QRLabSteuerNr",
            "QRLabPrjNr",
            "QRLabPrjBezeichnung",
            "QRLabRegion",
            "QRLabRegion2",
            "QRLabLVKennung",
            "QRLabDebitorNr",
            "QRLabKostenstelle",
            "QRLabBedienerzeichen",
            "QRLabAnsprechpartner",
            "QRLabTelDurchwahl",
            "QRLabLVNr",
            "frm_seitennummer",
            "QRLabDebNr",
            "QRLabKundenMobilTel",
            "QRLabVerkaeufer",
            "QRLabBauleiter",
            "QRLabBuchungsdatum",
            "Tobit",
            "TobitFont",
            "FRM_Leistungszeitraum",
            "LBL_VON",
            "LBL_BIS",
            "QRLabKundenEmail",
            "LBL_Leistung",
            "QRLabBelegdatum",
            "frmSeiteNvonM",
            "FRM_SeiteNVonM",
            "LBL_SEITE",
            "QRLabMobilDurchwahl",
            "QRLabEmailAnsprechpartner",
            "Anschrift1_RTF",
            "Anschrift2_RTF",
            "lblFirmenort",
            "FRM_Kontoblatt",
            "FRM_RechnungZur",
            "FRM_Bezeichnung",
            "LBL_BruttopreisInklMwSt",
            "LBL_AbkuerzungBrutto"
            };
            return l;
        }
    }
}
