// The designer's side of the project's designer dialogs (a stand-in part of the designer): the
// controller that FastReport/Designer/DesignerUI.cs hands to the property-grid editors. It gives
// the designer's lists (data tree, styles, objects, types), units and undo; the stand-in designer
// has no editors of its own for barcodes, formats, hyperlinks, band columns, outlines, fills,
// borders, highlight conditions, formulas or script events, so those come back as they were.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using App.Controls;
using App.Designer.StyleList;
using DataTree;
using FastReport.Barcode;
using FastReport.Data;
using FastReport.Designer;
using FastReport.Format;
using FastReport.Forms;
using FastReport.Utils;

namespace FastReport.Design
{
    internal class DesignerUIController : UIControllerBase
    {
        private readonly Designer designer;

        public DesignerUIController(Designer designer) { this.designer = designer; }

        private Report Report => designer.Report;

        public override BarcodeBase ModifyBarcode(BarcodeBase barcode) => barcode;
        public override FormatBase ModifyTextFormat(FormatBase formatBase) => formatBase;
        public override Hyperlink ModifyHyperlink(Hyperlink hyperlink) => hyperlink;
        public override BandColumns ModifyBandColumns(BandColumns band_column) => band_column;
        public override TextOutline ModifyTextOutline(TextOutline text_outline) => text_outline;
        public override FillBase ModifyFill(FillBase fill_base) => fill_base;
        public override Border ModifyBorder(Border border_value) => border_value;
        public override ConditionCollection ModifyHightlightCondition(ConditionCollection value) => value;
        public override string GetFormulaEditor(string formula) => formula;
        public override void GoToEvent(string event_name) { }
        public override void AddEvent(Type event_type, string event_name) { }
        public override EditorUserControl GetLineStyleControl(LineStyle style) => null;

        /// <summary>The data types a parameter can have.</summary>
        public override ListBox GetTypeListBox()
        {
            ListBox list = new ListBox();
            foreach (Type t in new[] { typeof(string), typeof(int), typeof(long), typeof(short), typeof(byte), typeof(sbyte),
                typeof(uint), typeof(ulong), typeof(ushort), typeof(float), typeof(double), typeof(decimal), typeof(bool),
                typeof(char), typeof(DateTime), typeof(TimeSpan), typeof(byte[]) })
                list.Items.Add(t);
            return list;
        }

        /// <summary>Millimeters, the unit of the report's page sizes, to screen pixels.</summary>
        public override float GetPixelFromMeasurement(float value) => value * Units.Millimeters;

        public override float GetMeasurementFromPixels(float pixels) => pixels / Units.Millimeters;

        public override IDataSourceColumn GetDataSourceTreeView(bool show_null, bool show_total, bool show_parameter, bool show_variable, bool show_relation)
        {
            DataSourceTreeView tree = new DataSourceTreeView();
            tree.SetShowNoneNode(show_null);
            tree.SetShowTotals(show_total);
            tree.SetShowParameters(show_parameter);
            tree.SetShowSystemVariables(show_variable);
            tree.SetShowAliases(true);
            if (Report != null)
                tree.CreateNodes(Report.Dictionary);
            return new DataColumnTree(tree);
        }

        public override void SaveToUndoList(string action) => designer.SetModified(null, action);

        public override ListBox GetStyleListBox(string style)
        {
            StyleListBox list = new StyleListBox();
            list.SetStyleRegistry(Report.Styles);
            list.SetSelectedName(style);
            return list;
        }

        /// <summary>The report's objects of the referenced object's type, the component itself left out.</summary>
        public override ListBox GetComponentRefListBox(ReportComponentBase component, Base value)
        {
            ObjectListBox list = new ObjectListBox();
            list.LoadObjectsOfType(Report, value?.GetType() ?? typeof(ReportComponentBase), component);
            list.SelectedIndex = value == null ? 0 : Math.Max(0, list.Items.IndexOf(value));
            return list;
        }

        /// <summary>Edits a parameter's value as the text its converter reads and writes.</summary>
        public override object ModifyParameterValue(Parameter parameter, object value)
        {
            PropertyDescriptor property = TypeDescriptor.GetProperties(parameter)[nameof(Parameter.Value)];
            TypeDescriptorContext context = new TypeDescriptorContext(parameter, property);
            using (BaseForm form = new BaseForm { Text = parameter.Name, Size = new Size(320, 120), FormBorderStyle = FormBorderStyle.FixedDialog })
            {
                TextBox text = new TextBox { Dock = DockStyle.Top, Text = property.Converter.ConvertToString(context, value) };
                Button ok = new Button { Text = Res.Get("Buttons,OK"), DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                form.Controls.Add(text);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                if (form.ShowDialog() != DialogResult.OK)
                    return value;
                return property.Converter.ConvertFromString(context, text.Text);
            }
        }

        /// <summary>The context a converter gets: the parameter and its Value property.</summary>
        private class TypeDescriptorContext : ITypeDescriptorContext
        {
            public TypeDescriptorContext(object instance, PropertyDescriptor property)
            {
                Instance = instance;
                PropertyDescriptor = property;
            }

            public object Instance { get; }
            public PropertyDescriptor PropertyDescriptor { get; }
            public IContainer Container => null;
            public object GetService(Type serviceType) => null;
            public void OnComponentChanged() { }
            public bool OnComponentChanging() => true;
        }

        /// <summary>The data tree as the column picker of the editor pages.</summary>
        private class DataColumnTree : IDataSourceColumn
        {
            private readonly DataSourceTreeView tree;

            public DataColumnTree(DataSourceTreeView tree)
            {
                this.tree = tree;
                tree.NodeMouseClick += (s, e) => ItemMouseClickEvent?.Invoke(this,
                    new IDataSourceColumn.DataSourceColumnClickEventArgs(e.Node.Tag));
            }

            public IDataSourceColumn.ItemMouseClickEventHandler ItemMouseClickEvent { get; set; }

            public Control GetControl() => tree;

            public object GetSelectedItem() => tree.SelectedNode?.Tag;

            public void SetSelectedItem(object item)
            {
                foreach (TreeNode node in AllNodes(tree.Nodes))
                    if (node.Tag == item)
                        tree.SelectedNode = node;
            }

            private static System.Collections.Generic.IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
            {
                foreach (TreeNode node in nodes)
                {
                    yield return node;
                    foreach (TreeNode child in AllNodes(node.Nodes))
                        yield return child;
                }
            }
        }
    }
}
