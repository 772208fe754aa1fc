/*
 * Checks the DataTable helpers for total rows, paging, copying and report columns, each on a
 * freshly built table. Sales gives row b a null Amount so that totals must skip nulls.
 */
using System;
using System.Data;
using Xunit;

namespace GALRIVAN.Commons.Tests
{
    public class DataTableTests : CultureFixed
    {
        static DataTable Sales()
        {
            DataTable dt = new DataTable("Sales");
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("Kind", typeof(string));
            dt.Columns.Add("Qty", typeof(double));
            dt.Columns.Add("Amount", typeof(double));
            dt.Rows.Add("a", "X", 1.0, 10.5);
            dt.Rows.Add("b", "Y", 2.0, null);
            dt.Rows.Add("c", "Y", 4.0, 1.0);
            return dt;
        }

        [Fact]
        public void TotalRowsGoFirst()
        {
            DataTable dt = Sales();
            // The total row is inserted at index 0 with its label in Name; Qty sums 1+2+4=7 and
            // Amount 10.5+1=11.5, the null skipped.
            Common.AddTongCongRow(dt, "Tổng cộng", "Name", "Qty", "Amount");
            Assert.Equal(4, dt.Rows.Count);
            Assert.Equal("Tổng cộng", dt.Rows[0]["Name"]);
            Assert.Equal(7.0, dt.Rows[0]["Qty"]);
            Assert.Equal(11.5, dt.Rows[0]["Amount"]);

            dt = Sales();
            // Rows whose Kind equals "X" are left out, so Qty is 2+4=6, and Amount, not listed,
            // stays DBNull.
            Common.AddTongCongRowCondition(dt, "Tổng cộng", "Name", "Kind", "X", "Qty");
            Assert.Equal(6.0, dt.Rows[0]["Qty"]);
            Assert.Equal(DBNull.Value, dt.Rows[0]["Amount"]);
        }

        [Fact]
        public void PagingKeepsOnePage()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("N", typeof(int));
            for (int i = 0; i < 25; i++)
                dt.Rows.Add(i);
            // Pages count from 1: page 2 of size 10 keeps the rows holding 10 to 19 and removes
            // the rest from the table itself.
            Common.DataTablePaging(dt, 2, 10);
            Assert.Equal(10, dt.Rows.Count);
            Assert.Equal(10, dt.Rows[0]["N"]);
            Assert.Equal(19, dt.Rows[9]["N"]);
        }

        [Fact]
        public void CopyTableSkipsDeletedRows()
        {
            DataTable dt = Sales();
            // After AcceptChanges, Delete only marks the row, so the source keeps three rows while
            // the copy takes the two undeleted ones.
            dt.AcceptChanges();
            dt.Rows[1].Delete();
            DataTable copy = Common.CopyTable(dt, "Copy");
            Assert.Equal("Copy", copy.TableName);
            Assert.Equal(2, copy.Rows.Count);
            Assert.Equal("c", copy.Rows[1]["Name"]);
            Assert.Equal(3, dt.Rows.Count);
        }

        [Fact]
        public void ReportDateAndContentColumns()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Created", typeof(DateTime));
            dt.Columns.Add("Body", typeof(string));
            dt.Rows.Add(new DateTime(2020, 2, 1), "<p>one <b>two</b></p> three");
            dt.Rows.Add(new DateTime(5000, 1, 1), "");
            dt.Rows.Add(null, null);

            // Year 5000 dates become DBNull; a real date and an existing null are left alone.
            Common.FilterDate(dt);
            Assert.Equal(new DateTime(2020, 2, 1), dt.Rows[0]["Created"]);
            Assert.Equal(DBNull.Value, dt.Rows[1]["Created"]);

            // Only the new column is named; it is expected to hold dd/MM/yyyy text from the date
            // column, empty where the date is null.
            Common.DataTableFormatDate(dt, "CreatedText");
            Assert.Equal("01/02/2020", dt.Rows[0]["CreatedText"]);
            Assert.Equal("", dt.Rows[1]["CreatedText"]);

            // Tags are removed and "..." appended, so a null body gives just "...".
            Common.DataTableShortContent(dt, "Short", "Body");
            Assert.Equal("one two three...", dt.Rows[0]["Short"]);
            Assert.Equal("...", dt.Rows[2]["Short"]);
        }
    }
}
