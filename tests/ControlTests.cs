/*
 * Checks the control binding helpers for Windows Forms combo boxes, grid combo cells and date
 * pickers, and for Web Forms drop-down lists and control lookup. Each Windows Forms test shows its
 * form first, and the Web Forms part runs through InOwnDomain because it uses System.Web. People
 * rebuilds the two-row Name and Id table for every binding, so no two controls share a data
 * source.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Web = System.Web.UI.WebControls;
using Xunit;

namespace GALRIVAN.Commons.Tests
{
    public class ControlTests : CultureFixed
    {
        static DataTable People()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("Id", typeof(int));
            dt.Rows.Add("One", 1);
            dt.Rows.Add("Two", 2);
            return dt;
        }

        [Fact]
        public void WindowsFormsBinding()
        {
            using (Form form = new Form())
            {
                ComboBox cmb = new ComboBox();
                ComboBox cmb2 = new ComboBox();
                DataGridView grid = new DataGridView();
                grid.Columns.Add(new DataGridViewComboBoxColumn());
                form.Controls.Add(cmb);
                form.Controls.Add(cmb2);
                form.Controls.Add(grid);
                // Showing the form gives the child controls the binding context their data-source
                // bindings need.
                form.Show();

                DataTable dt = People();
                Common.BindComboBox(cmb, dt, "Name", "Id");
                // BindComboBox puts a blank row first with DBNull as Id, so two data rows give
                // three items and index 2 is "Two" with value 2.
                Assert.Equal(3, cmb.Items.Count);
                Assert.Equal(DBNull.Value, ((DataRowView)cmb.Items[0])["Id"]);
                cmb.SelectedIndex = 2;
                Assert.Equal(2, cmb.SelectedValue);
                Assert.Equal("Two", cmb.Text);

                // BindComboBox2 binds the rows as they are, with no blank row, so index 0 is the
                // first data row.
                Common.BindComboBox2(cmb2, People(), "Name", "Id");
                Assert.Equal(2, cmb2.Items.Count);
                cmb2.SelectedIndex = 0;
                Assert.Equal(1, cmb2.SelectedValue);

                grid.Rows.Add();
                DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)grid.Rows[0].Cells[0];
                Common.BindComboBox(cell, People(), "Name", "Id");
                grid.CurrentCell = cell;
                // A grid combo cell shows its list only through the editing control, which exists
                // once BeginEdit runs on the current cell.
                grid.BeginEdit(false);
                ComboBox editor = (ComboBox)grid.EditingControl;
                Assert.Equal(2, editor.Items.Count);
                editor.SelectedIndex = 1;
                Assert.Equal("Two", editor.Text);
                Assert.Equal(2, editor.SelectedValue);
            }
        }

        [Fact]
        public void BindComboBoxNeedsNullableColumns()
        {
            DataTable dt = People();
            // BindComboBox adds a row holding null in the value column, so a column that forbids
            // nulls makes it throw NoNullAllowedException.
            dt.Columns["Id"].AllowDBNull = false;
            Assert.Throws<NoNullAllowedException>(() => Common.BindComboBox(new ComboBox(), dt, "Name", "Id"));
        }

        [Fact]
        public void DateTimePickerYear5000MeansNoDate()
        {
            using (Form form = new Form())
            {
                DateTimePicker dp = new DateTimePicker();
                // Without the check box the picker has no unchecked state to stand for no date.
                dp.ShowCheckBox = true;
                form.Controls.Add(dp);
                form.Show();

                Common.SetValueDateTimePicker(dp, new DateTime(2020, 2, 1));
                Assert.True(dp.Checked);
                Assert.Equal(new DateTime(2020, 2, 1), Common.GetValueDateTimePicker(dp));

                // Year 5000 means no date: the picker is unchecked and its value falls back to
                // today, and reading an unchecked picker gives the 9000-01-01 empty date.
                Common.SetValueDateTimePicker(dp, new DateTime(5000, 1, 1));
                Assert.False(dp.Checked);
                Assert.Equal(DateTime.Today, dp.Value.Date);
                Assert.Equal(new DateTime(9000, 1, 1), Common.GetValueDateTimePicker(dp));
            }
        }

        [Fact]
        public void WebFormsControls()
        {
            InOwnDomain(BindAndCopyWebControls);
        }

        /// <summary>
        /// Kept static so the cross-domain delegate carries no test-class instance into the other
        /// domain.
        /// </summary>
        static void BindAndCopyWebControls()
        {
            Web.DropDownList all = new Web.DropDownList();
            // The All item comes first, with a value ParseGuid reads as Guid.Empty; the data items
            // carry Id as text.
            Common.BindDropDownListAll(all, People(), "Name", "Id");
            Assert.Equal(3, all.Items.Count);
            Assert.Equal("All", all.Items[0].Text);
            Assert.Equal(Guid.Empty, Common.ParseGuid(all.Items[0].Value));
            Assert.Equal("2", all.Items[2].Value);

            Web.DropDownList ddl = new Web.DropDownList();
            Common.BindDropDownList(ddl, People(), "Name", "Id");
            Assert.Equal(2, ddl.Items.Count);
            Assert.Equal("One", ddl.Items[0].Text);

            all.SelectedValue = "2";
            // The source list's selected value is copied to the target, which then selects its
            // matching item.
            Common.WebControlSetValue(all, ddl);
            Assert.Equal("Two", ddl.SelectedItem.Text);

            Web.Panel page = new Web.Panel();
            Web.Panel inner = new Web.Panel();
            Web.TextBox source = new Web.TextBox();
            Web.TextBox target = new Web.TextBox();
            source.ID = "Source";
            target.ID = "Target";
            page.Controls.Add(inner);
            inner.Controls.Add(source);
            page.Controls.Add(target);
            source.Text = "Hà Nội";
            // Source sits inside a nested panel, so the lookup searches below direct children; for
            // text boxes the text is copied.
            Common.WebControlSetValue(Common.WebControlFindChild(page, "Source"), Common.WebControlFindChild(page, "Target"));
            Assert.Equal("Hà Nội", target.Text);
            Assert.Null(Common.WebControlFindChild(page, "Missing"));
        }
    }
}
