/*
 * Loads the two-detail comma file through the helper and writes the resulting dtPayroll with each
 * export_to_file method. It then checks the written text line by line: fixed-width lines with a
 * 099 trailer, comma lines with a 99 trailer, 98-character 323 lines for the cash path, and a
 * round trip in which a written text file loads again with the same accounts and amounts.
 */
using System.Data;
using System.IO;
using System.Linq;
using Xunit;
using static PayrollClass.Tests.payroll_test_helper;

namespace PayrollClass.Tests
{
    /// <summary>
    /// Upload files written from a loaded table with PayrollClass.export_to_file, and read back.
    /// </summary>
    public class export_tests
    {
        /// <summary>
        /// The helper sets CLIENT mode and the TXT extension, so the file is read as the comma
        /// layout; company sets both the session and each line's company field.
        /// </summary>
        static DataTable load_comma_file(string company)
        {
            setup("CLIENT", "TXT", company: company);
            return load(write_file("export_in.txt", comma_file_lines(company))).Tables["dtPayroll"];
        }

        static string[] written_lines(string path)
        {
            string text = File.ReadAllText(path);
            // The trailing CR LF is asserted first, so the Substring drops exactly those two
            // characters and the split leaves no empty last entry.
            Assert.EndsWith("\r\n", text);
            string[] lines = text.Substring(0, text.Length - 2).Split(new[] { "\r\n" }, System.StringSplitOptions.None);
            // A bare CR or LF would survive a split on "\r\n" inside an entry, so this catches any
            // line not ended by CR LF.
            Assert.DoesNotContain(lines, l => l.Contains("\n") || l.Contains("\r"));
            return lines;
        }

        [Fact]
        public void export_to_file_writes_fixed_width_ups_lines_with_their_trailer()
        {
            DataTable dt = load_comma_file("1234");
            string path = output_path("out.ups");
            PayrollClass.export_to_file.export_to_file(dt, path);

            string[] lines = written_lines(path);
            Assert.Equal(3, lines.Length);
            // The width is 3+4+5+6+12+16+40 = 86. Branch "001" and company "1234" come out as
            // "0001" and "01234", 1500.50 becomes cents(150050) = "000000150050", and "1234567892"
            // is zero-padded to 16 digits.
            Assert.Equal("052" + "0001" + "01234" + mdy + cents(150050) + "0000001234567892" + name_fields("DELA CRUZ", "JUAN"), lines[0]);
            Assert.Equal(86, lines[1].Length);
            // Trailer: the total 1500.50 + 250.25 = 1750.75 in cents and the count 2 padded to 10
            // digits, 40 characters in all.
            Assert.Equal("099" + "0001" + "01234" + mdy + cents(175075) + "0000000002", lines[2]);
        }

        [Fact]
        public void export_to_file2_writes_comma_lines_to_csv()
        {
            DataTable dt = load_comma_file("1234");
            string path = output_path("out.csv");
            PayrollClass.export_to_file.export_to_file2(dt, path);

            // Amounts are written as "1500.50" without the thousands separator the loaded table
            // holds ("1,500.50"), the date as yyyyMMdd, and the trailer ends in two empty name
            // fields.
            Assert.Equal(new[] {
                "52,01234," + ymd + ",1500.50,1234567892,DELA CRUZ,JUAN",
                "52,01234," + ymd + ",250.25,2345678916,SANTOS,MARIA",
                "99,01234," + ymd + ",1750.75,2,," }, written_lines(path));
        }

        [Fact]
        public void export_to_file_writes_comma_lines_to_csv_after_a_ups_export()
        {
            DataTable dt = load_comma_file("1234");
            PayrollClass.export_to_file.export_to_file(dt, output_path("first.ups"));
            string path = output_path("then.csv");
            // The same method is given a .csv path right after a .ups export of the same table,
            // and it must write comma lines, not fixed-width ones.
            PayrollClass.export_to_file.export_to_file(dt, path);

            Assert.Equal("52,01234," + ymd + ",1500.50,1234567892,DELA CRUZ,JUAN", written_lines(path)[0]);
        }

        [Fact]
        public void export_to_file_cash_writes_98_character_323_lines()
        {
            DataTable dt = load_comma_file("1234");
            string path = output_path("out.ccc");
            PayrollClass.export_to_file.export_to_file_cash(dt, path);

            string[] lines = written_lines(path);
            // The width is 3+3+4+6+12+16+14+40 = 98: a 3-digit branch, a 4-digit company, and 14
            // spaces between the account and the names.
            Assert.Equal("323" + "001" + "1234" + mdy + cents(150050) + "0000001234567892" + new string(' ', 14) + name_fields("DELA CRUZ", "JUAN"), lines[0]);
            Assert.Equal(98, lines[1].Length);
            Assert.StartsWith("099" + "001" + "1234" + mdy + cents(175075), lines[2]);
        }

        [Fact]
        public void a_written_txt_file_loads_again_with_the_same_rows()
        {
            DataTable dt = load_comma_file("01234");
            string path = output_path("again.txt");
            PayrollClass.export_to_file.export_to_file2(dt, path);
            // Called only for its line-ending asserts.
            written_lines(path);

            setup("CLIENT", "TXT", company: "01234");
            DataSet ds = load(path);
            // The reloaded columns must equal the first load's, so "1500.50" in the file comes
            // back as "1,500.50".
            Assert.Equal(column(dt, "AccountNo"), column(ds.Tables["dtPayroll"], "AccountNo"));
            Assert.Equal(column(dt, "Amount"), column(ds.Tables["dtPayroll"], "Amount"));
            Assert.Empty(ds.Tables["dtPayroll_err"].Rows);
        }
    }
}
