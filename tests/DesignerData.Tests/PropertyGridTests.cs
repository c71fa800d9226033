/*
 * Exercises the designer's property editors and type converters the way a property grid uses them.
 * Each test gets a PropertyDescriptor and asks it for its UITypeEditor or Converter. It passes a
 * GridContext around the edited objects and writes the returned value back with SetValue. The
 * tests cover the table data source form, the style drop-down, relation lookup by name or alias,
 * and parameter values converted to and from text. Most of them also check the result after saving
 * the report and loading it again.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using DesignTimeEditors;
using FastReport;
using FastReport.Data;
using Xunit;

namespace DesignerData.Tests
{
    public class PropertyGridTests
    {
        /// <summary>
        /// An unknown name gives null from the indexer, so a later GetEditor or Converter call on
        /// it throws NullReferenceException.
        /// </summary>
        private static PropertyDescriptor Property(object obj, string name) => TypeDescriptor.GetProperties(obj)[name];

        [Fact]
        public void TableDataSourceEditorChoiceSetsTheDataSource()
        {
            using (DesignerFixture f = new DesignerFixture())
            {
                PropertyDescriptor property = Property(f.Orders, "TableName");
                UITypeEditor editor = (UITypeEditor)property.GetEditor(typeof(UITypeEditor));
                Assert.IsType<TableDataSourceEditor>(editor);
                // Stays -1 until the Idle handler sees the form, so the later assert on 2 also
                // proves the handler ran.
                int page = -1;
                EventHandler user = null;
                // The form is driven from Application.Idle because EditValue only returns once the
                // form closes. The handler returns early on each idle pass until a visible form
                // exists.
                user = (s, e) =>
                {
                    TableDataSourceForm form = Application.OpenForms.OfType<TableDataSourceForm>().FirstOrDefault(x => x.Visible);
                    if (form == null)
                        return;
                    // Unhooked before the form is touched, so later idle events cannot drive it a
                    // second time.
                    Application.Idle -= user;
                    page = form.VisiblePanelIndex;
                    // Unchecking item 1, Customer, before Build makes the query select only ID and
                    // Amount.
                    form.Columns.SetItemChecked(1, false);
                    form.Alias.Text = "Sales";
                    form.BuildButton.PerformClick();
                    form.OkButton.PerformClick();
                };
                Application.Idle += user;
                // the grid writes the value the editor gives back into the property
                property.SetValue(f.Orders, editor.EditValue(new GridContext(f.Orders), new GridContext(f.Orders), "Orders"));

                Assert.Equal("Orders", f.Orders.TableName);
                Assert.Equal(2, page);
                Assert.Equal("Sales", f.Orders.Alias);
                Assert.False(f.Orders.Columns["Customer"].Enabled);
                // the query of the checked columns, its SQL words hidden strings
                Assert.Contains("Orders.\"ID\"", f.Orders.SelectCommand);
                Assert.Contains("Orders.\"Amount\"", f.Orders.SelectCommand);
                Assert.DoesNotContain("Customer", f.Orders.SelectCommand);
                // The FROM part gives the quoted table name followed by Orders as its alias.
                Assert.Contains("\"Orders\" Orders", f.Orders.SelectCommand);
                // Editing through the form marks the designer modified.
                Assert.True(f.Designer.Modified);
                Report saved = new Report();
                // Saving and reloading shows that the SelectCommand is stored under the new alias
                // Sales.
                saved.LoadFromString(f.Report.SaveToString());
                Assert.Equal(f.Orders.SelectCommand, ((TableDataSource)saved.GetDataSource("Sales")).SelectCommand);
            }
        }

        [Fact]
        public void StyleDropDownSetsTheObjectsStyle()
        {
            using (DesignerFixture f = new DesignerFixture())
            {
                PropertyDescriptor style = Property(f.Text, "Style");
                UITypeEditor editor = (UITypeEditor)style.GetEditor(typeof(UITypeEditor));
                Assert.Equal(UITypeEditorEditStyle.DropDown, editor.GetEditStyle(null));

                // DropDownUser(2) picks list item 2. Item 0 is the no-style entry and Header is
                // item 1, so this chooses Body.
                DropDownUser user = new DropDownUser(2);
                style.SetValue(f.Text, editor.EditValue(new GridContext(f.Text, user), new GridContext(f.Text, user), ""));
                Assert.Equal("Body", f.Text.Style);
                Assert.True(user.Closed);
                Assert.Equal(new[] { "Header", "Body" }, user.Items.Skip(1));

                // the first item is "no style"; several selected objects take the first one's report
                user = new DropDownUser(0);
                // The second selected object is the band that holds Text1. With item 0 chosen, the
                // result is an empty style, although Body was passed in.
                object[] selection = { f.Text, f.Text.Parent };
                Assert.Equal("", editor.EditValue(new GridContext(selection, user), new GridContext(selection, user), "Body"));
            }
        }

        [Fact]
        public void TemplateStylesRelationsAndTotalsReachTheEditorsAndTheSavedFile()
        {
            using (DesignerFixture f = new DesignerFixture())
            {
                // Replaces the fixture's report contents with a template holding one style, two
                // tables, a relation and a total.
                f.Report.LoadFromString(@"<Report><Styles><Style Name=""Title"" FillColor=""Yellow"" TextColor=""Navy"" /></Styles>
                    <Dictionary><TableDataSource Name=""Orders"" /><TableDataSource Name=""Customers"" />
                    <Relation Name=""OrdersCustomers"" ParentDataSource=""Customers"" ChildDataSource=""Orders"" /><Total Name=""Sum"" /></Dictionary>
                    <ReportPage Name=""Page1""><DataBand Name=""Data1"" DataSource=""Orders""><TextObject Name=""Text1"" /></DataBand></ReportPage></Report>");
                TextObject text = (TextObject)f.Report.FindObject("Text1");
                DataBand band = (DataBand)text.Parent;

                // the style drop-down lists the template's style; choosing it gives the object its look
                PropertyDescriptor style = Property(text, "Style");
                // Index 1 is the first real style, Title, after the no-style entry.
                DropDownUser user = new DropDownUser(1);
                style.SetValue(text, ((UITypeEditor)style.GetEditor(typeof(UITypeEditor))).EditValue(new GridContext(text, user), new GridContext(text, user), ""));
                Assert.Equal(new[] { "Title" }, user.Items.Skip(1));
                // Choosing a style copies its fill and text colours onto the object.
                Assert.Equal(new[] { "Title", "Yellow", "Navy" }, new[] { text.Style, text.FillColor.Name, text.TextColor.Name });

                // the relation converter finds the relation by its name
                PropertyDescriptor relation = Property(band, "Relation");
                relation.SetValue(band, relation.Converter.ConvertFromString(new GridContext(band), "OrdersCustomers"));
                Assert.Same(f.Report.Dictionary.Relations[0], band.Relation);
                Assert.Same(f.Report.GetDataSource("Customers"), band.Relation.ParentDataSource);

                Report saved = new Report();
                saved.LoadFromString(f.Report.SaveToString());
                TextObject savedText = (TextObject)saved.FindObject("Text1");
                // After reload, the object keeps its Style and the copied fill colour, and the
                // style keeps its own fill.
                Assert.Equal(new[] { "Title", "Yellow" }, new[] { savedText.Style, savedText.FillColor.Name });
                Assert.Equal("Yellow", saved.Styles[0].FillColor.Name);
                Assert.Equal("OrdersCustomers", ((DataBand)savedText.Parent).Relation.Name);
                // The relation's ends are expected to resolve to the reloaded report's own data
                // sources.
                Assert.Same(saved.GetDataSource("Orders"), saved.Dictionary.Relations[0].ChildDataSource);
                Assert.Equal("Sum", Assert.Single(saved.Dictionary.Totals).Name);
            }
        }

        [Fact]
        public void ParameterValueConverterRoundTripsEachType()
        {
            using (DesignerFixture f = new DesignerFixture())
            {
                // One parameter is reused for every type. DataType is switched before each
                // conversion because the converter reads text according to it, as the int and
                // byte[] cases below show.
                Parameter p = f.Report.Parameters["MinAmount"];
                TypeConverter converter = Property(p, "Value").Converter;
                GridContext context = new GridContext(p);
                // Includes values at the edges of their types: a ulong above long.MaxValue, a uint
                // above int.MaxValue, negative sbyte and short values, and bytes above 127.
                object[] values =
                {
                    new DateTime(2024, 5, 17), new DateTime(2024, 5, 17, 14, 5, 30), new DateTime(1753, 1, 1, 14, 5, 0),
                    new TimeSpan(8, 30, 15), new byte[] { 1, 2, 250 }, true, 42, 1.5f, (short)-7, 123456789012L, (byte)200,
                    'x', (sbyte)-5, (ushort)65000, 4000000000u, 18000000000000000000ul, 12.75m, 0.25, "text"
                };
                foreach (object value in values)
                {
                    p.DataType = value.GetType();
                    string text = converter.ConvertToString(context, value);
                    Assert.Equal(value, converter.ConvertFromString(context, text));
                }
                // A DateTime on 1 January 1753 is written as its time alone, 14:05:00, yet the
                // loop above shows that it reads back as the same value.
                Assert.Equal("14:05:00", converter.ConvertToString(context, new DateTime(1753, 1, 1, 14, 5, 0)));

                // text that does not parse stays text; text that is not Base64 is an error
                p.DataType = typeof(int);
                // For int, unparsable text comes back unchanged as a string; for byte[], text that
                // is not Base64 throws instead.
                Assert.Equal("many", converter.ConvertFromString(context, "many"));
                p.DataType = typeof(byte[]);
                Assert.Throws<FormatException>(() => converter.ConvertFromString(context, "not base64!"));
            }
        }

        [Fact]
        public void RelationConverterFindsTheRelationByAlias()
        {
            using (DesignerFixture f = new DesignerFixture())
            {
                // The name and the alias differ, so the lookup below can only succeed through the
                // alias. Parent and child are both Orders.
                Relation relation = new Relation { Name = "Relation1", Alias = "OrdersCustomers", ParentDataSource = f.Orders, ChildDataSource = f.Orders };
                f.Report.Dictionary.Relations.Add(relation);
                DataBand band = (DataBand)f.Text.Parent;
                PropertyDescriptor property = Property(band, "Relation");
                GridContext context = new GridContext(band);

                // The alias match ignores case, so orderscustomers finds OrdersCustomers.
                property.SetValue(band, property.Converter.ConvertFromString(context, "orderscustomers"));
                Assert.Same(relation, band.Relation);
                // Converting back gives the alias, not the name Relation1.
                Assert.Equal("OrdersCustomers", property.Converter.ConvertToString(context, band.Relation));
                // Empty text converts to no relation, and null converts to empty text.
                Assert.Null(property.Converter.ConvertFromString(context, ""));
                Assert.Equal("", property.Converter.ConvertToString(context, null));
            }
        }
    }
}
