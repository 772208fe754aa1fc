/*
 * Checks the static Common helpers, one theme per test: lenient parsing that falls back to zero,
 * Guid.Empty or a far-future date, date formatting and comparison, App.config settings and their
 * DPI-scaled forms, text and HTML clean-up, entity decoding, colours and picture paths. The class
 * inherits CultureFixed so commas and dots read the same on any machine, and the URL helpers run
 * through InOwnDomain.
 */
using System;
using System.Drawing;
using System.IO;
using Xunit;

namespace GALRIVAN.Commons.Tests
{
    public class CommonTests : CultureFixed
    {
        [Fact]
        public void LenientParsing()
        {
            // ParseInt accepts grouping commas, so "1,234,567" reads as 1234567 under the
            // invariant culture.
            Assert.Equal(1234567, Common.ParseInt("1,234,567"));
            Assert.Equal(9876543210L, Common.ParseLong("9876543210"));
            Assert.Equal(1.5f, Common.ParseFloat("1.5"));
            Assert.Equal(-2.25, Common.ParseDouble("-2.25"));
            Assert.Equal(0, Common.ParseDoubleUnsign("-3"));
            Guid g = Guid.NewGuid();
            Assert.Equal(g, Common.ParseGuid(g.ToString()));
            // Point and rectangle text is comma-separated numbers in x, y, width, height order,
            // and a part may keep a decimal dot as in 20.5.
            Assert.Equal(new PointF(10, 20.5f), Common.ParsePointF("10,20.5"));
            Assert.Equal(new RectangleF(1, 2, 30, 40), Common.ParseRectangleF("1,2,30,40"));
            // ParseFont takes "family,size" and the size part becomes the font's Size.
            Assert.Equal(12f, Common.ParseFont("Arial,12").Size);
        }

        [Fact]
        public void BadTextGivesZeroOrEmptyGuid()
        {
            // ParseLong, unlike ParseInt, is expected to give 0 for text with a grouping comma.
            Assert.Equal(0, Common.ParseLong("1,234"));
            Assert.Equal(0, Common.ParseInt("abc"));
            Assert.Equal(0f, Common.ParseFloat(""));
            Assert.Equal(0, Common.ParseDouble("x1"));
            Assert.Equal(0, Common.ParseDoubleUnsign("x"));
            Assert.Equal(Guid.Empty, Common.ParseGuid(null));
            // Not every parser falls back: a one-part point indexes past its split parts, and a
            // non-numeric font size throws ArgumentException.
            Assert.Throws<IndexOutOfRangeException>(() => Common.ParsePointF("1"));
            Assert.Throws<ArgumentException>(() => Common.ParseFont("Arial,big"));
        }

        [Fact]
        public void DatesAndTheEmptyDate()
        {
            DateTime d = Common.ParseDateTime("2020-02-01");
            Assert.Equal(new DateTime(2020, 2, 1), d);
            // Null parses to 9000-01-01, the value these helpers treat as no date; StringDate
            // renders it as "", as the next line shows for text that is not a date.
            Assert.Equal(new DateTime(9000, 1, 1), Common.ParseDateTime(null));
            Assert.Equal("", Common.StringDate(Common.ParseDateTime("not a date"), "yyyy-MM-dd"));
            Assert.Equal("2020-02-01", Common.StringDate(d, "yyyy-MM-dd"));
            Assert.Equal("01/02/2020", Common.GetDateString(d));
            // GetDateString also takes text, drops the time and prints dd/MM/yyyy; month 31 is no
            // date and gives "".
            Assert.Equal("01/02/2020", Common.GetDateString("2020-02-01 13:45"));
            Assert.Equal("", Common.GetDateString("31/31/2020"));
        }

        [Fact]
        public void DayCompareIgnoresTimeAndKeepsCalendarOrder()
        {
            // Only the calendar day counts, so 23:00 and midnight of one day compare equal;
            // results are -1, 0 or 1.
            Assert.Equal(0, Common.DayCompare(new DateTime(2020, 2, 1, 23, 0, 0), new DateTime(2020, 2, 1)));
            Assert.Equal(1, Common.DayCompare(new DateTime(2020, 2, 1), new DateTime(2020, 1, 31)));
            Assert.Equal(-1, Common.DayCompare(new DateTime(2019, 12, 31), new DateTime(2020, 1, 1)));
        }

        [Fact]
        public void TypedAndDpiScaledSettings()
        {
            Assert.Equal("dd/MM/yyyy", Common.GetAppKey("DateFormatString"));
            Assert.Equal(12f, Common.GetFontAppKey("TitleFont").Size);
            Assert.Equal(new PointF(10, 20.5f), Common.GetPointAppKey("TitlePoint"));
            Assert.Equal(new RectangleF(1, 2, 30, 40), Common.GetRectangleAppKey("TitleRectangle"));
            Assert.Equal(1.5f, Common.GetFloatAppKey("LineHeight"));
            // The DPI variants are expected to double each setting here: 10,20.5 becomes 20,41 and
            // the line height 1.5 becomes 3.
            Assert.Equal(new PointF(20, 41), Common.GetDPIPointAppKey("TitlePoint"));
            Assert.Equal(new RectangleF(2, 4, 60, 80), Common.GetDPIRectangleAppKey("TitleRectangle"));
            Assert.Equal(3f, Common.GetDPIFloatAppKey("LineHeight"));
            Assert.Equal("1,500,000.5", Common.GetNumberString(1500000.5));
        }

        [Fact]
        public void TextCleanUp()
        {
            // Surrounding spaces are trimmed and each single quote is doubled.
            Assert.Equal("O''Neil", Common.FilterCharacter("  O'Neil "));
            // Each of / \ ( ) : + - % becomes an underscore.
            Assert.Equal("a_b_c_d_e_f_g_h_i", Common.RemoveSpecialChar("a/b\\c(d)e:f+g-h%i"));
            // The URL helpers use System.Web, so they run in a separate application domain to keep
            // later App.config reads working.
            InOwnDomain(() =>
            {
                Assert.Equal("Hà Nội", Common.UrlDecode(Common.UrlEncode("Hà Nội")));
                // A space encodes as + and & as %26; the round trip above keeps Vietnamese
                // letters.
                Assert.Equal("a+b%26c", Common.UrlEncode("a b&c"));
            });
            // Tags go, with their attributes and across a line break, but the &amp; entity stays
            // encoded.
            Assert.Equal("ab &amp; c", Common.HTMLClearAllTag("<p class=\"x\">a<br\n/>b</p> &amp; c"));
            // The second argument is a word count; text with fewer words comes back unchanged.
            Assert.Equal("one two", Common.ShorterContent("one two three four", 2));
            Assert.Equal("one two", Common.ShorterContent("one two", 5));
        }

        [Fact]
        public void WebCodesBecomeUnicode()
        {
            // Named and numeric entities both decode, so the whole place name is restored.
            Assert.Equal("Hà Nội, Huế", Common.StringWebCodeToUnicode("H&agrave; N&#7897;i, Hu&#7871;"));
            Assert.Equal('é', Common.CharWebCodeToUnicode("&eacute;"));
            Assert.Equal(' ', Common.CharWebCodeToUnicode("&nbsp;"));
            // An ampersand without a complete entity after it is left as it is.
            Assert.Equal("a &b", Common.StringWebCodeToUnicode("a &b"));
        }

        [Fact]
        public void ChartColours()
        {
            Assert.Equal(Color.AliceBlue.Name, Common.GetColor(0).Name);
            Assert.Equal(Color.AntiqueWhite.Name, Common.GetColor(1).Name);
        }

        [Fact]
        public void PictureFiles()
        {
            // A fresh directory under the temp path keeps runs apart, and the finally block
            // removes it even when an assertion fails.
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "pictures/products"));
            try
            {
                File.WriteAllText(Path.Combine(root, "pictures/products/7.jpg"), "");
                // "Product" maps to pictures/products under the root; a found file gives a site
                // path starting with "/", a missing one the fixed placeholder image.
                Assert.Equal("/pictures/products/7.jpg", Common.GetPicturePath("Product", "7.jpg", root));
                Assert.Equal("/images/unavailable.jpg", Common.GetPicturePath("Product", "8.jpg", root));
                Assert.Equal(root + "/pictures/products/7.jpg", Common.GetPicturePhysicPath("Product", "7.jpg", root + "/"));

                System.Data.DataTable dt = new System.Data.DataTable();
                dt.Columns.Add("Id", typeof(string));
                dt.Rows.Add("7.jpg");
                dt.Rows.Add("8.jpg");
                // A new Image column is filled per row from the Id column with the same
                // found-or-placeholder rule.
                Common.DataTableImagePath(dt, "Image", "Product", "Id", root);
                Assert.Equal("/pictures/products/7.jpg", dt.Rows[0]["Image"]);
                Assert.Equal("/images/unavailable.jpg", dt.Rows[1]["Image"]);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
