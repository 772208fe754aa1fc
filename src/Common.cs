/*
 * Static helpers shared by web pages and Windows Forms screens. They include lenient parsers that
 * return 0, Guid.Empty or a year-9000 date instead of throwing, and readers that build fonts,
 * points, rectangles and DPI-scaled sizes from appSettings entries. They also bind drop-down lists
 * and combo boxes and work on DataTables: totals, paging, copying and derived text columns. An
 * empty date travels as a far-future DateTime: ParseDateTime and GetValueDateTimePicker produce
 * year 9000, StringDate blanks year 9000 and later, and SetValueDateTimePicker and FilterDate
 * treat year 5000 and later as empty.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Drawing ;


namespace GALRIVAN.Commons
{
    public class Common
    {
        public static string CurrentFolder = "";
        public static string GetAppKey(string keyName)
        {
            // A missing key yields null; ParseFloat then turns that into 0, while the
            // comma-splitting parsers throw on it.
            return ConfigurationSettings.AppSettings[keyName];
        }
        public static string FilterCharacter(string s)
        {
            // Doubles each single quote so the text can sit inside a single-quoted SQL literal,
            // e.g. " O'Neil " becomes "O''Neil"; a null argument throws.
            return s.Trim().Replace("'", "''");
        }
        public static long ParseLong(string s)
        {
            // Any failure, including null, empty text or overflow, returns 0, so a real zero and
            // bad input look the same; unlike ParseInt, commas are not stripped.
            try
            {
                return long.Parse(s);
            }
            catch (Exception)
            {
                return 0;
            }
        }
        public static int ParseInt(string s)
        {
            try
            {
                // Commas are removed as thousand separators first, so "1,234" parses as 1234.
                s = s.Replace(",", "");
                return int.Parse(s);
            }
            catch (Exception)
            {
                return 0;
            }
        }
        public static float ParseFloat(string s)
        {
            try
            {
                return float.Parse(s);
            }
            catch (Exception)
            {
                return 0;
            }
        }
        public static Double ParseDouble(string s)
        {
            try
            {
                return Double.Parse(s);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static string StringDate(DateTime d,string dateFormat)
        {
            // Year 9000 or later is the empty-date marker that ParseDateTime and
            // GetValueDateTimePicker produce, so it prints as blank.
            if (d.Year >= 9000)
                return "";
            else
                return d.ToString(dateFormat);
        }

        public static DateTime ParseDateTime(object s)
        {
            try
            {
                // Appending "" turns null into empty text, which fails to parse and yields the
                // year-9000 marker.
                return DateTime.Parse(s + "");
            }
            catch (Exception)
            {
                return new DateTime(9000,1,1);
            }
        }
        public static double ParseDoubleUnsign(string s)
        {
            try
            {
                double d = Double.Parse(s);
                // Negative values clamp to zero, so "-3.5" returns 0.
                return (d < 0) ? 0 : d;
            }
            catch (Exception)
            {
                return 0 ;
            }
        }
        //chuyển chuổi sang kiểu pointF
        public static PointF ParsePointF(string s)
        {
            // Expects "x,y", e.g. "10,20" gives (10, 20); fewer than two parts throws, and an
            // unparsable part becomes 0.
            string[] v = s.Split(',');
            return new PointF(ParseFloat(v[0]), ParseFloat(v[1]));
        }
        //chuyển chuổi sang kiểu Guid
        public static Guid ParseGuid(object o)
        {
            try
            {
                return new Guid(o + "");
            }
            catch
            {
                return Guid.Empty;
            }
        }
        //chuyển chuổi sang kiểu RectangleF
        public static RectangleF ParseRectangleF(string s)
        {
            // Expects "x,y,width,height" in that order; fewer than four parts throws.
            string[] a = s.Split(',');
            return new RectangleF(ParseFloat(a[0]), ParseFloat(a[1]), ParseFloat(a[2]), ParseFloat(a[3]));
        }
        //chuyển chuổi sang kiểu Font
        public static Font ParseFont(string s)
        {
            // Expects "family,size", e.g. "Arial,10"; a missing appSettings entry throws here on
            // the null string.
            string[] a = s.Split(',');
            return new Font(a[0], ParseFloat(a[1]));
        }

        public static Font GetFontAppKey(string s)
        {
            return ParseFont(GetAppKey(s));
        }
        public static PointF GetPointAppKey(string s)
        {
            return ParsePointF(GetAppKey(s));
        }
        public static RectangleF GetRectangleAppKey(string s)
        {
            return ParseRectangleF(GetAppKey(s));
        }
        public static float GetFloatAppKey(string s)
        {
            return ParseFloat(GetAppKey(s));
        }
        public static PointF GetDPIPointAppKey(string s)
        {
            PointF p = GetPointAppKey(s);
            // Every DPI-scaled reader multiplies by the "DPI" entry; e.g. DPI 100 turns "1.5,2"
            // into (150, 200), and a missing DPI entry scales everything to 0.
            float dpi = GetFloatAppKey("DPI");
            p.X *= dpi;
            p.Y *= dpi;
            return p;
        }
        public static RectangleF GetDPIRectangleAppKey(string s)
        {
            RectangleF p = GetRectangleAppKey(s);
            float dpi = GetFloatAppKey("DPI");
            p.X *= dpi;
            p.Y *= dpi;
            p.Width *= dpi;
            p.Height *= dpi;
            return p;
        }

        public static float GetDPIFloatAppKey(string s)
        {
            float p = GetFloatAppKey(s);
            float dpi = GetFloatAppKey("DPI");
            p *= dpi;
            return p;
        }
        public static string GetDateString(DateTime d)
        {
            return d.ToString(GetAppKey("DateFormatString"));
        }

        public static string GetDateString(string s)
        {
            try
            {
                // Unparsable input gives an empty string instead of the year-9000 marker text.
                return GetDateString(DateTime.Parse(s));
            }
            catch (Exception)
            {
                return "";
            }
        }
        public static string GetNumberString(double d)
        {
            // Uses the "NumberFormat" entry as a .NET format string under the current culture.
            return d.ToString(GetAppKey("NumberFormat"));
        }

        public static string RemoveSpecialChar(string s)
        {
            // Replaces path and operator characters with '_', e.g. "a/b-c(1)" becomes "a_b_c_1_".
            return s.Replace('/', '_').Replace('\\', '_').Replace('(', '_').Replace(')', '_').Replace(':', '_').Replace('+', '_').
                    Replace('-', '_').Replace('%', '_');
        }

        public static string UrlEncode(string s)
        {
            return HttpUtility.UrlEncode(s);
        }
        public static string UrlDecode(string s)
        {
            return HttpUtility.UrlDecode(s);
        }

        public static void BindDropDownListAll(DropDownList ddl, object dataSource, string displayMember, string valueMemeber)
        {
            ddl.DataTextField = displayMember;
            ddl.DataValueField = valueMemeber;
            ddl.DataSource = dataSource;
            ddl.DataBind();
            // Inserted after DataBind so binding does not discard it; its value is the empty Guid
            // text, which ParseGuid reads back as Guid.Empty.
            ddl.Items.Insert(0, new ListItem("All", Guid.Empty.ToString()));
        }

        public static void BindDropDownList(DropDownList ddl, object dataSource, string displayMember, string valueMemeber)
        {
            ddl.DataTextField = displayMember;
            ddl.DataValueField = valueMemeber;
            ddl.DataSource = dataSource;
            ddl.DataBind();
        }

        public static void BindComboBox(ComboBox cmb, Object dataSource, string displayMember, string valueMember)
        {
            // A DataTable source gets a blank first row so the combo box can show no selection;
            // this changes the caller's table, and both columns must accept DBNull.
            if (dataSource is DataTable)
            {
                DataTable dt = (DataTable)dataSource;
                DataRow dr = dt.NewRow();
                dr[displayMember] = DBNull.Value;
                dr[valueMember] = DBNull.Value;
                dt.Rows.InsertAt(dr, 0);
            }
            cmb.BeginUpdate();
            cmb.DisplayMember = displayMember;
            cmb.ValueMember =valueMember;
            cmb.DataSource = dataSource;
            cmb.EndUpdate();
        }
        public static void BindComboBox(DataGridViewComboBoxCell cmb, Object dataSource, string displayMember, string valueMember)
        {
            cmb.DisplayMember = displayMember;
            cmb.ValueMember = valueMember;
            cmb.DataSource = dataSource;
        }
        /// <summary>
        /// Unlike BindComboBox, sets the data source before the member names and adds no blank row.
        /// </summary>
        public static void BindComboBox2(ComboBox cmb, Object dataSource, string displayMember, string valueMember)
        {
            cmb.BeginUpdate();
            cmb.DataSource = dataSource;
            cmb.DisplayMember = displayMember;
            cmb.ValueMember = valueMember;
            cmb.EndUpdate();
        }

        public static void SetValueDateTimePicker(DateTimePicker dp, DateTime date)
        {
            // An empty-date marker shows today's date with the check box cleared.
            dp.Value = (date.Year >= 5000) ? DateTime.Now : date;
            dp.Checked = (date.Year < 5000);
        }

        public static void FilterDate(DataTable dt)
        {
            foreach (DataRow dr in dt.Rows)
                foreach (DataColumn dc in dt.Columns)
                {
                    // The type is compared by name; each DateTime cell whose parsed year is 5000
                    // or later, including existing nulls, becomes DBNull.
                    if (dc.DataType + "" == "System.DateTime")
                    {
                        DateTime d = ParseDateTime(dr[dc] + "");
                        if (d.Year >= 5000)
                        {
                            dr[dc]=DBNull.Value;
                        }
                    }
                }
        }
        public static DateTime GetValueDateTimePicker(DateTimePicker dp)
        {
            // An unchecked picker reads back as the year-9000 marker.
            return (dp.Checked) ? dp.Value : new DateTime(9000, 1, 1);
        }

        //tao dong tong cong va hien thi dau tien
        public static void AddTongCongRow(DataTable dt, string header,string tongCongField, params string[] fields)
        {
            // The total row is filled before it joins the table and is inserted at index 0
            // afterwards, so it never counts itself; each field column must hold double, since the
            // running sum is unboxed as double. Values 2, "x" and 3.5 total 5.5, because
            // unparsable cells count as 0.
            DataRow dr = dt.NewRow();
            dr[tongCongField] = header;
            foreach (string s in fields)
                dr[s] = 0;
            foreach (DataRow row in dt.Rows)
                foreach (string s in fields)
                    dr[s] = (double)dr[s] + ParseDouble(row[s] + "");
            dt.Rows.InsertAt(dr, 0);
        }

        //tao dong tong cong co dieu kien
        public static void AddTongCongRowCondition(DataTable dt, string header, string tongCongField, string keyField, object exceptKeyValue, params string[] fields)
        {
            DataRow dr = dt.NewRow();
            dr[tongCongField] = header;
            foreach (string s in fields)
                dr[s] = 0;
            // Rows whose keyField text equals exceptKeyValue's text are left out of the total; a
            // null exceptKeyValue throws.
            foreach (DataRow row in dt.Rows)
                foreach (string s in fields)
                    if (row[keyField].ToString() != exceptKeyValue.ToString())
                        dr[s] = (double)dr[s] + ParseDouble(row[s] + "");
            dt.Rows.InsertAt(dr, 0);
        }

        public static void ViewReport(string url)
        {
            // The "ReportAddress" entry is prefixed and the result is opened through the shell on
            // the machine running this code.
            url = string.Format("{0}/{1}", GetAppKey("ReportAddress"), url);
            System.Diagnostics.Process.Start(url);
        }

        public static DataTable CopyTable(DataTable olddt, string tableName)
        {
            // Clone copies only the schema; deleted rows are skipped because their current values
            // cannot be read, and copies are added as new rows.
            DataTable dt = olddt.Clone();
            dt.TableName = tableName;
            foreach (DataRow dr in olddt.Rows)
                if (dr.RowState != DataRowState.Deleted)
                {
                    DataRow newRow = dt.NewRow();
                    newRow.ItemArray = dr.ItemArray;
                    dt.Rows.Add(newRow);
                }
            return dt;
        }

        public static int DayCompare(DateTime d1, DateTime d2)
        {
            // 372 is 12 × 31, so month and day weights never overlap and time of day is ignored:
            // Feb 1 scores 2×31+1 = 63, above Jan 31's 31+31 = 62 in the same year.
            int ordinal1 = d1.Year*372+d1.Month*31+d1.Day ;
            int ordinal2 = d2.Year*372+d2.Month*31+d2.Day;

            if (ordinal1 > ordinal2)
                return 1;
            else
                if (ordinal1 == ordinal2)
                    return 0;
                else
                    return -1;
        }


        public static char CharWebCodeToUnicode(string s)
        {
            // Only these eleven named entities map to letters.
            if (s == "&aacute;") 
                return 'á';
            if (s == "&agrave;") 
                return 'à';
            if (s == "&iacute;") 
                return 'í';
            if (s == "&igrave;") 
                return 'ì';
            if (s == "&eacute;") 
                return 'é';
            if (s == "&egrave;") 
                return 'è';
            if (s == "&oacute;") 
                return 'ó';
            if (s == "&ograve;") 
                return 'ò';
            if (s == "&uacute;") 
                return 'ú';
            if (s == "&ugrave;") 
                return 'ù';
            if (s == "&ecirc;") 
                return 'ê';
            // Codes with no name match are read as decimal numeric references, so "&#7841;"
            // becomes character 7841. Other named or hex codes turn into a space.
            s = s.Replace("&", "").Replace("#", "").Replace(";", "");
            try
            {
                return (char)int.Parse(s);
            }
            catch (Exception) 
            {
                return ' ';
            }
        }

        public static string StringWebCodeToUnicode(string s)
        {
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '&')
                {
                    // Each span from '&' to the next ';' collapses into one character and scanning
                    // resumes after it, so "caf&eacute;" becomes "café"; a stray '&' with a later
                    // ';' folds all text between them into one character, usually a space.
                    int end = s.IndexOf(';', i);
                    if(end>=i)
                    {
                        string code = s.Substring(i, end - i + 1);

                        char c = CharWebCodeToUnicode(code);

                        s = s.Remove(i, end - i + 1);

                        s = s.Insert(i, c.ToString());

                    }
                }
            }
            return s;
        }

        public static Color GetColor(int index)
        {
            string[] s = System.Enum.GetNames(typeof(System.Drawing.KnownColor));
            // Names come in KnownColor declaration order, and index 0 picks the name at position
            // 27; an index past the end throws.
            return System.Drawing.Color.FromName(s[index+27]);
        }


        public static string GetPicturePath( string type,string  id,string physicRootPath)
        {
            // The folder comes from the "<type>PicturePath" entry, e.g. type "Product" reads
            // "ProductPicturePath"; if no file exists under the root, a fixed placeholder image
            // URL is returned.
            string s=string.Format("/{0}/{1}",GetAppKey(type + "PicturePath"),id);
            string picFullPath = physicRootPath + s;
            if (!System.IO.File.Exists(picFullPath))
                s = @"/images/unavailable.jpg";
            return s;
        }

        public static string GetPicturePhysicPath(string type, string id, string physicRootPath)
        {
            // Same folder and file as GetPicturePath without the leading slash, so physicRootPath
            // must end with a separator.
            string s = string.Format("{0}/{1}", GetAppKey(type + "PicturePath"), id);
            return physicRootPath + s;
        }

        public static void DataTablePaging(DataTable dt, int page, int pageSize)
        {
            // page is 1-based; each removal shifts later rows down, so both bounds drop by one to
            // keep marking the same original rows. With page 2, size 10 and 25 rows, only the
            // original rows 10 to 19 remain.
            int pageBegin = (page - 1) * pageSize;
            int pageEnd = (page) * pageSize;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if( !(i>=pageBegin && i<pageEnd) )
                {
                    dt.Rows.RemoveAt(i--);
                    pageBegin--;
                    pageEnd--;
                }
            }
        }

        public static void DataTableFormatDate(DataTable dt,string newCol)
        {
            dt.Columns.Add(newCol, typeof(string));
            foreach(DataRow dr in dt.Rows)
                foreach (DataColumn dc in dt.Columns)
                {
                    if (dc.DataType + "" == "System.DateTime")
                    {
                        // With several DateTime columns, the last one in column order decides the
                        // text.
                        dr[newCol] = GetDateString(dr[dc] + "");
                    }
                }
        }


        public static void DataTableImagePath(DataTable dt, string newCol, string type, string colNameID,string rootPath)
        {
            dt.Columns.Add(newCol, typeof(string));
            foreach (DataRow dr in dt.Rows)
                foreach (DataColumn dc in dt.Columns)
                {
                    // The path depends only on the row's ID value, so each pass over the columns
                    // writes the same text.
                    dr[newCol] = GetPicturePath(type, dr[colNameID] + "",rootPath);
                }
        }


        public static string ShorterContent(string content,int count)
        {
            int i = 0;
            // Stops just past the count-th space, so count 2 on "a b c d" keeps "a b"; consecutive
            // spaces each count, and a count of 0 or less gives "".
            while ((i < content.Length && count >0))
            {
                if (content[i] == ' ')
                    count--;
                i++;
            }
            return content.Substring(0,i).Trim();
        }

        public static void DataTableShortContent(DataTable dt, string newCol, string colFullContent)
        {
            if (dt.Columns[newCol] == null)
                dt.Columns.Add(newCol, typeof(string));
            foreach (DataRow dr in dt.Rows)
                foreach (DataColumn dc in dt.Columns)
                {
                    // Tags are stripped before cutting to 50 words, and "..." is appended even
                    // when the text was already shorter.
                    dr[newCol] = ShorterContent(HTMLClearAllTag( dr[colFullContent] + ""),50)+"...";
                }
        }

        public static void WebControlSetValue(System.Web.UI.Control cc,System.Web.UI.Control oc)
        {
            // Copies cc's value into oc, which must be the same control type or the cast throws;
            // other control types are ignored.
            if (cc is DropDownList)
                ((DropDownList)oc).SelectedValue = ((DropDownList)cc).SelectedValue ;
            else
                if (cc is System.Web.UI.WebControls.TextBox)
                {
                    ((System.Web.UI.WebControls.TextBox)oc).Text = ((System.Web.UI.WebControls.TextBox)cc).Text;
                }
        }


        public static System.Web.UI.Control WebControlFindChild(System.Web.UI.Control parent, string id)
        {
            // Depth-first search through every level of Controls, returning the first match in
            // tree order, or null.
            foreach (System.Web.UI.Control c in parent.Controls)
            {
                if (c.ID == id)
                    return c;
                else
                {
                    System.Web.UI.Control o = WebControlFindChild(c, id);
                    if (o != null)
                        return o;
                }
            }
            return null;
        }

        public static void FileUploadSave(HttpServerUtility server,FileUpload fileUpload,string part, string fileName)
        {
            // Does nothing when no file was chosen; otherwise saves under the site root's picture
            // folder for part, replacing any file of the same name.
            if (fileUpload.FileName != "")
            {
                string filePath = GetPicturePhysicPath(part, fileName, server.MapPath("/"));
                fileUpload.SaveAs(filePath);

            }
        }

        public static string HTMLClearAllTag(string text)
        {
            // Lazily removes each '<'…'>' span, even across lines, so "<b>Hi</b>" becomes "Hi";
            // entities are left as they are.
            return Regex.Replace(text, @"<(.|\n)*?>", string.Empty);
        }
    }
}
