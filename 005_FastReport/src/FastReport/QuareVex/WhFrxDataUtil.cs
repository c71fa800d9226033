/*
 * Keeps the shared template origin.frx under FILE_PATH in step with the reports being edited. Each
 * call loads that file into a throwaway Report, copies or rewrites its table data sources and
 * parameters, then saves or disposes it. UpdateFromOrigin pulls the template's sources and
 * parameters into an edited report, replacing any with the same name, and then registers sample
 * data through WhUtil. UpdateOrigin works the other way. It pushes the report's CustomParameters
 * children into the template and strips the template-named entries from the report. It then
 * recreates parameters for the expressions its text and barcode objects still use.
 * TableDataSourceNames and ParameterNames decide which dictionary entries count as template
 * entries.
 */
using FastReport.Barcode;
using FastReport.Data;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;

namespace FastReport.QuareVex
{
    // 根据模板生成函数xml，并更新 origin.frx
    public static class WhFrxDataUtil
    {
        // 模板生成地址
        public static string FILE_PATH = System.IO.Path.Combine(
                System.Environment.CurrentDirectory, @"UserConfig\MarkTemp\Labels");

        // TableDataSource 标签名
        public static List<string> TableDataSourceNames = new List<string>(new string[]
        {
            "LabelText", "LabelQR", "LabelPicture","LabelTable"
        });

        // Parameter 标签名
        public static List<string> ParameterNames = new List<string>(new string[]
        {
            "BasicParameters",
            "CustomParameters",
            "PartExtensionParameters",
        });

        // 检查 TableDataSource 数据源是否为 TableDataSource 标签
        public static bool CheckWhTableDataSourceName(string tableDataSourceName)
        {
            // List IndexOf compares strings exactly and case-sensitively, so "labeltext" does not
            // match "LabelText".
            return TableDataSourceNames.IndexOf(tableDataSourceName) > -1;
        }

        // 检查 Paraneter 参数是否为 Paraneter 标签
        public static bool CheckWhParameterName(string parameterName)
        {
            return ParameterNames.IndexOf(parameterName) > -1;
        }

        // 更新 Parameter 参数
        public static void UpdateParameters(List<string> paramList)
        {
            // The template is read fresh from disk on every call, so no open report is involved.
            // Only the top-level parameter named PartExtensionParameters is rewritten.
            Report report = new Report();
            string originPath = System.IO.Path.Combine(FILE_PATH, "origin.frx");
            report.Load(originPath);
            foreach (Parameter item in report.Parameters)
            {
                if (item.Name == "PartExtensionParameters")
                {
                    // Clearing first leaves exactly the names in paramList. For example,
                    // {"Width","Color"} becomes children Width and Color, because CreateParameter
                    // nests a dotted name under PartExtensionParameters.
                    item.Parameters.Clear();
                    foreach (string originParam in paramList)
                        DataHelper.CreateParameter(report.Dictionary, item.Name + "." + originParam);
                }
            }

            // Saving overwrites origin.frx in place before the in-memory copy is released.
            report.Save(originPath);
            // dispose
            report.Dispose();
        }

        // 更新数据信息函数 xml
        public static void UpdateFromOrigin(Report report)
        {
            // This second Report is only a read source and is never saved, so origin.frx stays
            // unchanged.
            Report origin = new Report();
            origin.Load(System.IO.Path.Combine(FILE_PATH, "origin.frx"));

            // The template's sources must be merged first, because RegisterData builds a DataTable
            // for each TableDataSource the report then holds.
            UpdateDataFromOrigin(report, origin);
            WhUtil.RegisterData(report);

            // dispose
            origin.Dispose();
        }

        // 更新origin.frx函数 xml
        public static void UpdateOrigin(Report report)
        {
            // 利用缓存文件中的对象更新源文件
            string originPath = System.IO.Path.Combine(FILE_PATH, "origin.frx");
            // The template is patched and saved before the report is touched, because
            // DeleteOriginData then removes CustomParameters from the report itself.
            Report origin = new Report();
            origin.Load(originPath);
            UpdateOriginData(report, origin);
            origin.Save(originPath);
            origin.Dispose();

            // 清除新添加的对象
            DeleteOriginData(report);

            // 把有变动的打印项加进去
            WriteDataBandParameter(report);
        }

        // 更新 DataBand 对象对应的 Parameter
        private static void WriteDataBandParameter(Report report)
        {
            List<string> param = new List<string>();
            foreach (object item in report.AllObjects)
            {
                // Pages and bands are skipped. Only TextObject and BarcodeObject items with
                // non-empty Text add expressions.
                if (item is ReportPage || item is BandBase) continue;
                else if (item is TextObject && !string.IsNullOrEmpty(((TextObject)item).Text))
                {
                    UpdateExpression(param, item as TextObject);
                }
                else if (item is BarcodeObject && !string.IsNullOrEmpty(((BarcodeObject)item).Text))
                {
                    UpdateExpression(param, item as BarcodeObject);
                }
            }
            // Repeats collapse here, so [Data.Name] used in two text boxes gives one entry.
            param = param.Distinct().ToList();
            foreach (string item in param)
            {
                // Only missing names are created, so existing parameters keep their settings. A
                // dotted name builds nested parameters.
                Parameter parameter = report.GetParameter(item);
                if (parameter == null)
                    parameter = DataHelper.CreateParameter(report.Dictionary, item);
            }
        }

        private static void UpdateExpression(List<string> param, TextObject textObject)
        {
            // GetExpressions returns the bracketed expressions of Text without their brackets, for
            // example "Size: [Width] mm" gives "Width".
            string[] arr = textObject.GetExpressions();
            foreach (var item in arr)
            {
                // A Format expression is not stored itself. It is placed in a temporary TextObject
                // and parsed again, so the bracketed references inside it are collected instead.
                if (item.StartsWith("Format"))
                {
                    TextObject test = new TextObject();
                    test.Text = item;
                    UpdateExpression(param, test);
                }
                else param.Add(item);
            }
        }

        private static void UpdateExpression(List<string> param, BarcodeObject textObject)
        {
            // This is the same walk as the TextObject overload but for barcode Text. Format
            // expressions go through a temporary TextObject to the other overload.
            string[] arr = textObject.GetExpressions();
            foreach (var item in arr)
            {
                if (item.StartsWith("Format"))
                {
                    TextObject test = new TextObject();
                    test.Text = item;
                    UpdateExpression(param, test);
                }
                else param.Add(item);
            }
        }

        #region private
        // 根据源文件更新数据
        private static void UpdateDataFromOrigin(Report report, Report origin)
        {
            // The loop runs backwards because matches are removed from ChildObjects during it.
            // Going forward would skip the entry after each removal.
            for (int i = report.Dictionary.ChildObjects.Count - 1; i > -1; i--)
            {
                object item = report.Dictionary.ChildObjects[i];
                if (item is TableDataSource)
                {
                    TableDataSource tableDataSource = item as TableDataSource;
                    DataSourceBase originTableDataSource = origin.Dictionary.DataSources.FindByName(tableDataSource.Name);
                    // Only report entries whose name also exists in the template are dropped,
                    // since copies from the template replace them below. Report-only sources
                    // remain.
                    if (originTableDataSource != null)
                        report.Dictionary.DataSources.Remove(tableDataSource);
                }
                else if (item is Parameter)
                {
                    Parameter parameter = item as Parameter;
                    Parameter originParameter = origin.Parameters.FindByName(parameter.Name);
                    if (originParameter != null)
                        report.Parameters.Remove(parameter);
                }
            }
            foreach (DataSourceBase item in origin.Dictionary.DataSources)
            {
                if (item is TableDataSource)
                {
                    TableDataSource tableDataSource = item as TableDataSource;
                    // Fresh copies are built instead of moving objects out of origin, which the
                    // caller disposes. Setting Parent attaches each copy to the report dictionary.
                    TableDataSource destTableDataSource = new TableDataSource()
                    {
                        Name = tableDataSource.Name,
                        ReferenceName = tableDataSource.ReferenceName,
                        DataType = tableDataSource.DataType,
                        Enabled = tableDataSource.Enabled,
                        Parent = report.Dictionary
                    };
                    // Columns are cleared so that the new source holds only the template's
                    // columns, copied with name and data type.
                    destTableDataSource.Columns.Clear();
                    foreach (Column column in tableDataSource.Columns)
                    {
                        Column tableDataSourceColumn = new Column()
                        {
                            Name = column.Name,
                            DataType = column.DataType,
                            Parent = destTableDataSource
                        };
                    }
                }
            }
            // Parameters are copied two levels deep, by name only: top-level ones and their direct
            // children, without values or expressions.
            foreach (Parameter item in origin.Parameters)
            {
                Parameter parameter = new Parameter(item.Name)
                {
                    Parent = report.Dictionary
                };
                parameter.Parameters.Clear();
                foreach (Parameter childItem in item.Parameters)
                {
                    Parameter childParameter = new Parameter(childItem.Name)
                    {
                        Parent = parameter
                    };
                }
            }
        }

        private static void UpdateOriginData(Report report, Report origin)
        {
            // Only CustomParameters is synced, and nothing changes unless both reports have it.
            // For example, report children A,B with template child C leave the template holding
            // A,B.
            Parameter reportParam = report.Parameters.FindByName("CustomParameters");
            Parameter originParam = origin.Parameters.FindByName("CustomParameters");
            if (reportParam != null && originParam != null)
            {
                originParam.Parameters.Clear();
                foreach (Parameter item in reportParam.Parameters)
                {
                    Parameter destParam = new Parameter(item.Name)
                    {
                        Parent = originParam
                    };
                }
            }
        }

        // 在文档中删除新添加的 DataSource 和 Parameter
        private static void DeleteOriginData(Report report)
        {
            // The loop runs backwards so removals keep the indices valid, as in
            // UpdateDataFromOrigin. Names must match a list entry exactly.
            for (int i = report.Dictionary.ChildObjects.Count - 1; i > -1; i--)
            {
                object item = report.Dictionary.ChildObjects[i];
                if (item is TableDataSource)
                {
                    TableDataSource tableDataSource = item as TableDataSource;
                    if (CheckWhTableDataSourceName(tableDataSource.Name))
                        report.Dictionary.DataSources.Remove(tableDataSource);
                }
                else if (item is Parameter)
                {
                    Parameter parameter = item as Parameter;
                    if (CheckWhParameterName(parameter.Name))
                        report.Parameters.Remove(parameter);
                }
            }
        }
        #endregion
    }
}
