/*
 * Holds process-wide static switches for label editing, plus helpers that turn a label template
 * into a preview image. ExportLocalImage either prepares a report already in memory, or loads one
 * from a file and registers sample data. It then writes an image at 150 dpi and turns
 * PreviewUseAlias on only for the length of that export. RegisterData feeds every TableDataSource
 * in a report with a one-row DataSet whose cells hold the column aliases, so placeholder values
 * appear instead of real data. GetAliasFromText maps a bracketed parameter reference to a
 * localized alias string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using FastReport.Data;
using FastReport.Export.Image;
using FastReport.Utils;

namespace FastReport.QuareVex
{
    public static class WhUtil
    {
        #region public

        // 标签编辑时可进入编辑器进行其它编辑功能
        public static bool LABEL_EDIT = false;
        // Editor语言-标签编辑时使用: false-ENG; true-CN
        public static bool LANGUAGE_CN = false;
        // 预览图片是否使用别名: false-名称; true-别名
        public static bool PreviewUseAlias = false;
        // 是否为初始打开标签编辑文件
        public static bool InitScale = false;

        // 设置标签编辑状态
        public static void SetLabelEdit(bool status)
        {
            LABEL_EDIT = status;
        }

        // 设置ENG-CN 语言环境
        public static void SetLanguage(bool status)
        {
            LANGUAGE_CN = status;
        }

        public static void ExportLocalImage(string path1, string path2, Report report = null) 
        {
            try
            { 
                // The flag is set before Prepare and reset in finally, so code reading it during
                // this export sees true and it does not stay on after an error.
                PreviewUseAlias = true;

                if (report != null) { // 预览不重新载入模板
                    // When a report is given, path1 is ignored and no data is registered again.
                    // Nothing is exported if Prepare returns false.
                    if (report.Prepare())
                    {
                        ImageExport export = new ImageExport();
                        export.Resolution = 150;
                        report.Export(export, path2);
                    }
                }
                else // 预览
                {
                    Report newReport = new Report();
                    newReport.Load(path1);

                    // Sample data is registered before Prepare so that each table source has one
                    // row to render.
                    RegisterData(newReport);

                    newReport.Prepare();
                    ImageExport export = new ImageExport();
                    export.Resolution = 150;
                    newReport.Export(export, path2);

                    // dispose
                    newReport.Dispose();
                }
            }
            catch (Exception)
            {
                // A failure in loading, preparing or exporting ends in this same localized
                // message.
                FRMessageBox.Error(Utils.Res.Get("WhProperties,Messages,PictureSaveError"));
            }
            finally
            {
                PreviewUseAlias = false;
            }
        }

        // 更新 origin.frx 中的扩展参数
        public static void UpdateParameters(List<string> param)
        {
            WhFrxDataUtil.UpdateParameters(param);
        }

        // 根据参数获取相应函数文本 - 预览所需
        public static string GetAliasFromText(Report report, string text)
        {
            // The brackets are stripped, so "[CustomParameters.Width]" is looked up as
            // "CustomParameters.Width". Text that names no parameter is returned unchanged.
            string param = GetTextWithoutBrackets(text);
            Parameter parameter = report.GetParameter(param);
            // 只有是参数中的文本内容类型才替换成别名显示
            if (parameter != null)
            {
                // Chinese alias change
                return Utils.Res.Get("WhProperties,Alias," + parameter.Alias);
            }
            else
                return text;
        }

        // 数据载入 - 标签设计打开所需
        public static void RegisterData(Report report)
        {
            if (report == null) return;
            ObjectCollection objectCollection = GetTableDataSource(report);
            // All sources go into one DataSet, with one DataTable per source named after it and
            // every column typed as string.
            DataSet dataSet = new DataSet();
            if (objectCollection.Count > 0)
            {
                foreach (TableDataSource tableDataSource in objectCollection)
                {
                    DataTable dataTable = new DataTable(tableDataSource.Name);
                    for (int i = 0; i < tableDataSource.Columns.Count; i++)
                    {
                        Column column;
                        if ((column = tableDataSource.Columns[i]) != null)
                        {
                            dataTable.Columns.Add(column.Name, typeof(System.String));
                        }
                    }
                    DataRow dataRow = dataTable.NewRow();
                    // The single row puts the alias of column j into cell j. For example, columns
                    // Name (alias "Part name") and Qty give the cells "Part name" and Qty's alias.
                    for (int j = 0; j < tableDataSource.Columns.Count; j++)
                    {
                        Column column;
                        if ((column = tableDataSource.Columns[j]) != null)
                        {
                            dataRow[j] = column.Alias;
                        }
                    }
                    dataTable.Rows.Add(dataRow);
                    dataSet.Tables.Add(dataTable);
                }
            }
            // This runs even when no sources were found, and then registers an empty DataSet.
            report.RegisterData(dataSet);
        }

        #endregion

        #region private
        
        // 获取自定义数据  TableDataSorce
        private static ObjectCollection GetTableDataSource(Report report)
        {
            ObjectCollection objectCollection = new ObjectCollection();
            if (report != null)
                if (report.AllNamedObjects.Count > 0)
                {
                    // AllNamedObjects holds every named object of the report, so data sources are
                    // picked out by type.
                    for (int i = 0; i < report.AllNamedObjects.Count; i++)
                    {
                        TableDataSource tableDataSource;
                        if ((tableDataSource = report.AllNamedObjects[i] as TableDataSource) != null)
                        {
                            objectCollection.Add(tableDataSource);
                        }
                    }
                }
            return objectCollection;
        }

        // 增加 【 】
        private static string GetTextWithBrackets(string text)
        {
            string[] arr = ("[,]".Split(','));
            return arr[0] + text + arr[1];
        }

        // 去掉 【】
        private static string GetTextWithoutBrackets(string text)
        {
            // Only one leading "[" and one trailing "]" are removed, for example "[[A]]" becomes
            // "[A]" and "A]" becomes "A".
            string[] arr = ("[,]".Split(','));
            if (text.StartsWith(arr[0]))
                text = text.Remove(0, arr[0].Length);
            if (text.EndsWith(arr[1]))
                text = text.Remove(text.Length - arr[1].Length);
            return text;
        }

        #endregion
    }
}
