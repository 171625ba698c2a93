/*
 * Each test sets the session through the helper, writes an input file in one layout (comma,
 * four-column CSV, fixed-width UPS and text, 323 cash-card, PDE or Excel), loads it as the host
 * program does and checks the dtPayroll and dtPayroll_err columns. Error cases go through load_raw
 * so that get_error_message can be read. The asserts show how each layout is read: accounts padded
 * to 16 digits in the fixed layouts, amounts formatted with a thousands separator, and names
 * joined as "last, first".
 */
using System.Data;
using Xunit;
using static PayrollClass.Tests.payroll_test_helper;

namespace PayrollClass.Tests
{
    /// <summary>
    /// One load a layout, through load_fastbuck_record as the host program calls it.
    /// </summary>
    public class load_tests
    {
        [Fact]
        public void comma_layout_loads_its_52_lines()
        {
            setup("CLIENT", "TXT");
            DataSet ds = load(write_file("comma.txt", comma_file_lines()));

            DataTable dt = ds.Tables["dtPayroll"];
            Assert.Equal(new[] { "1234567892", "2345678916" }, column(dt, "AccountNo"));
            // Loaded amounts carry a thousands separator.
            Assert.Equal(new[] { "1,500.50", "250.25" }, column(dt, "Amount"));
            Assert.Equal(pay_date.ToString("MM/dd/yyyy"), dt.Rows[0]["Date"]);
            // The comma layout joins the names as "last,first" with no space, unlike the fixed
            // layouts' "last, first".
            Assert.Equal("DELA CRUZ,JUAN", dt.Rows[0]["emp_name"]);
            Assert.Empty(ds.Tables["dtPayroll_err"].Rows);

            // setup runs again to reset fastback_input_type, has_trailer and the messages left by
            // the first load. The trailer total comes back as written, "1750.75", with no
            // separator.
            setup("CLIENT", "TXT");
            Assert.Equal("1750.75", load_raw(write_file("total.txt", comma_file_lines())).get_total_record_amount);
        }

        [Fact]
        public void a_load_with_no_progress_subscriber_still_loads()
        {
            setup("CLIENT", "TXT");
            // Removes the helper's recorder, so the load raises postbackmsg without it; finally
            // puts it back so later tests still collect messages.
            cs_message.postbackmsg -= record;
            try
            {
                DataSet ds = load(write_file("quiet.txt", comma_file_lines()));
                Assert.Equal(2, ds.Tables["dtPayroll"].Rows.Count);
            }
            finally
            {
                cs_message.postbackmsg += record;
            }
        }

        [Fact]
        public void four_column_csv_loads_as_exc_rows()
        {
            setup("CLIENT", "CSV");
            // Columns are account, last name, first name and amount; the blank middle line is
            // skipped and no trailer is needed, since two rows load.
            DataSet ds = load(write_file("list.csv", "1234567892,DELA CRUZ,JUAN,1500.50", "", "2345678916,SANTOS,MARIA,250.25"));

            Assert.Equal("EXC_FILE", PayrollClass.fastback_input_type);
            Assert.Equal(new[] { "1234567892", "2345678916" }, column(ds.Tables["dtPayroll"], "AccountNo"));
            Assert.Equal(new[] { "1,500.50", "250.25" }, column(ds.Tables["dtPayroll"], "Amount"));
            Assert.Equal(pay_date.ToString("MM/dd/yyyy"), ds.Tables["dtPayroll"].Rows[0]["Date"]);
        }

        [Fact]
        public void ups_layout_pads_accounts_and_reads_the_names_after_the_last_name_field()
        {
            setup("CLIENT", "UPS");
            // The header is 3+3+4+6 = 16 characters and the amount makes 28. The first account has
            // 12 digits and is padded to "0000123456789018". "DELACRUZ-VILLANUEVAS" fills the
            // whole 20-character last-name field with no space before the first name.
            string head = "052" + "001" + "1234" + mdy;
            DataSet ds = load(write_file("pay.ups",
                head + cents(150050) + "123456789018" + name_fields("DELACRUZ-VILLANUEVAS", "JUAN"),
                head + cents(25025) + "2345678916" + name_fields("SANTOS", "MARIA"),
                fixed99("001", "1234", 175075, 2)));

            DataTable dt = ds.Tables["dtPayroll"];
            Assert.Equal(new[] { "0000123456789018", "0000002345678916" }, column(dt, "AccountNo"));
            Assert.Equal(new[] { "1,500.50", "250.25" }, column(dt, "Amount"));
            Assert.Equal(new[] { "DELACRUZ-VILLANUEVAS, JUAN", "SANTOS, MARIA" }, column(dt, "emp_name"));
            Assert.Equal(pay_date.ToString("MM/dd/yyyy"), dt.Rows[0]["Date"]);
            Assert.Empty(ds.Tables["dtPayroll_err"].Rows);
        }

        [Fact]
        public void fixed_width_txt_reads_its_323_lines_and_names_given_after_a_comma()
        {
            // The lines mix 052 and 323 codes, accounts of 10, 12 and 16 digits, and names given
            // as "REYES,ANA" right after the account. Amounts 150050+25025+10000+5000 = 190075
            // match the trailer's total and count of 4.
            setup("CLIENT", "TXT");
            string head = "052" + "001" + "1234" + mdy;
            DataSet ds = load(write_file("mixed.txt",
                head + cents(150050) + "2345678916" + name_fields("SANTOS", "MARIA"),
                ccc323("1234", 25025, "1234567890123454", "DELA CRUZ", "JUAN"),
                head + cents(10000) + "123456789018" + "REYES,ANA",
                head + cents(5000) + "1234567892" + "CRUZ,LEA",
                fixed99("001", "1234", 190075, 4)));

            DataTable dt = ds.Tables["dtPayroll"];
            Assert.Equal(new[] { "1,500.50", "250.25", "100.00", "50.00" }, column(dt, "Amount"));
            Assert.Equal(new[] { "0000002345678916", "1234567890123454", "0000123456789018", "0000001234567892" }, column(dt, "AccountNo"));
            Assert.Equal(new[] { "SANTOS, MARIA", "DELA CRUZ, JUAN", "REYES, ANA", "CRUZ, LEA" }, column(dt, "emp_name"));
            Assert.Empty(ds.Tables["dtPayroll_err"].Rows);

            // A wide 0001/01234 line with a comma name must also give "SANTOS, MARIA".
            setup("CLIENT", "UPS", branch: "0001", company: "01234");
            ds = load(write_file("wide_comma.ups",
                "052" + "0001" + "01234" + mdy + cents(25025) + "4000000000000019" + "SANTOS,MARIA",
                fixed99("0001", "01234", 25025, 1)));
            Assert.Equal(new[] { "SANTOS, MARIA" }, column(ds.Tables["dtPayroll"], "emp_name"));
        }

        [Fact]
        public void wide_ups_lines_with_a_40_character_trailer_load_in_both_modes()
        {
            // The 40-character trailer is 3+4+5+6+12+10, and the same file must load the same way
            // in both run modes.
            foreach (string run_mode in new[] { "CLIENT", "BRANCH" })
            {
                setup(run_mode, "UPS", branch: "0001", company: "01234");
                string head = "052" + "0001" + "01234" + mdy;
                DataSet ds = load(write_file("wide.ups",
                    head + cents(150050) + "1234567890123454" + name_fields("DELA CRUZ SANTIAGO", "JUAN"),
                    head + cents(25025) + "4000000000000019" + name_fields("SANTOS", "MARIA"),
                    fixed99("0001", "01234", 175075, 2)));

                DataTable dt = ds.Tables["dtPayroll"];
                Assert.Equal(new[] { "1234567890123454", "4000000000000019" }, column(dt, "AccountNo"));
                Assert.Equal(new[] { "DELA CRUZ SANTIAGO, JUAN", "SANTOS, MARIA" }, column(dt, "emp_name"));
                Assert.Empty(ds.Tables["dtPayroll_err"].Rows);
            }
        }

        /// <summary>
        /// Builds a 98-character 323 line (see export_tests): the branch is fixed at "001" and 14
        /// spaces follow the account.
        /// </summary>
        static string ccc323(string company, long amount, string account, string last, string first)
        {
            return "323" + "001" + company + mdy + cents(amount) + account + new string(' ', 14) + name_fields(last, first);
        }

        [Fact]
        public void ccc_layout_loads_its_323_lines()
        {
            // The first line is cut to 96 characters, losing the last two spaces of the first-name
            // field. The third is cut to 44 = 3+3+4+6+12+16, ending at the account, and
            // "REYES,ANA" takes the place of the spaces and name fields.
            setup("CLIENT", "CCC", txn_mode: "CASHCARD");
            DataSet ds = load(write_file("cash.ccc",
                ccc323("1234", 150050, "1234567890123454", "DELA CRUZ", "JUAN").Substring(0, 96),
                ccc323("1234", 25025, "4000000000000019", "SANTOS", "MARIA"),
                ccc323("1234", 10000, "4000000000000019", "", "").Substring(0, 44) + "REYES,ANA",
                fixed99("001", "1234", 185075, 3)));

            DataTable dt = ds.Tables["dtPayroll"];
            Assert.Equal(new[] { "1234567890123454", "4000000000000019", "4000000000000019" }, column(dt, "AccountNo"));
            Assert.Equal(new[] { "1,500.50", "250.25", "100.00" }, column(dt, "Amount"));
            Assert.Equal(new[] { "DELA CRUZ, JUAN", "SANTOS, MARIA", "REYES, ANA" }, column(dt, "emp_name"));
        }

        [Fact]
        public void ccc_layout_in_branch_mode_keeps_its_first_line_and_files_rejects_as_323()
        {
            // In BRANCH mode the line with company 5678 goes to dtPayroll_err with TransCode 323
            // and an unformatted amount "250.25", while lines one and three load.
            setup("BRANCH", "CCC", txn_mode: "CASHCARD");
            DataSet ds = load(write_file("branch.ccc",
                ccc323("1234", 150050, "1234567890123454", "DELA CRUZ", "JUAN"),
                ccc323("5678", 25025, "4000000000000019", "SANTOS", "MARIA"),
                ccc323("1234", 10000, "4000000000000019", "REYES", "ANA"),
                fixed99("001", "1234", 185075, 3)));

            Assert.Equal(new[] { "1234567890123454", "4000000000000019" }, column(ds.Tables["dtPayroll"], "AccountNo"));
            DataRow rejected = ds.Tables["dtPayroll_err"].Rows[0];
            Assert.Equal("323", rejected["TransCode"]);
            Assert.Equal("250.25", rejected["Amount"]);
            Assert.StartsWith("Invalid Company Code!", rejected["Error"].ToString());
        }

        [Fact]
        public void pde_layout_loads_its_credit()
        {
            // Header "00" plus 13 digits, a blank line, then the detail: "1", a 10-digit account
            // and an 11-digit cents amount (00000150050 = 1,500.50), 22 characters in all. The
            // trailer is "9", 22 zeros and a count of 00001.
            setup("CLIENT", "PDE");
            DataSet ds = load(write_file("pay.pde",
                "00" + "1234567890123",
                "",
                "1" + "1234567892" + "00000150050",
                "9" + new string('0', 22) + "00001"));

            DataTable dt = ds.Tables["dtPayroll"];
            Assert.Equal("PDE_FILE", PayrollClass.fastback_input_type);
            Assert.Equal(new[] { "1234567892" }, column(dt, "AccountNo"));
            Assert.Equal(new[] { "1,500.50" }, column(dt, "Amount"));
            Assert.Equal(pay_date.ToString("MM/dd/yyyy"), dt.Rows[0]["Date"]);

            setup("CLIENT", "PDE");
            // This detail is 1+10+4 = 15 characters, below the 22 the message asks for.
            PayrollClass payroll = load_raw(write_file("short.pde", "00" + "1234567890123", "1" + "1234567892" + "0001", "9" + new string('0', 22) + "00001"));
            Assert.Contains("transaction line record length must be aleast 22", payroll.get_error_message);
        }

        [Fact]
        public void empty_file_gives_empty_tables_and_the_blank_message()
        {
            setup("CLIENT", "UPS");
            // write_file with no lines writes an empty file; the blank-file message arrives
            // through the helper's recorder.
            DataSet ds = load(write_file("blank.ups"));

            Assert.Empty(ds.Tables["dtPayroll"].Rows);
            Assert.Empty(ds.Tables["dtPayroll_err"].Rows);
            Assert.Contains(messages, m => m.StartsWith("BLANK UPS FILE DETECTED"));
        }

        [Fact]
        public void unknown_layout_and_missing_trailer_are_reported()
        {
            setup("CLIENT", "TXT");
            Assert.StartsWith("INVALID FILE STRUCTURE", load_raw(write_file("hello.txt", "HELLO WORLD")).get_error_message);
            Assert.StartsWith("INVALID FILE STRUCTURE", load_raw(write_file("letter.txt", "Dear Sir, hello")).get_error_message);
            // A path that no test writes gives the same error as an unknown layout.
            Assert.StartsWith("INVALID FILE STRUCTURE", load_raw(output_path("missing.txt")).get_error_message);

            setup("CLIENT", "TXT");
            // A single valid 52 line with no 99 line is reported as missing its trailer.
            PayrollClass payroll = load_raw(write_file("notrailer.txt", comma52("1234", "100.00", "1234567892", "DELA CRUZ", "JUAN")));
            Assert.Contains("no Trailer Record", payroll.get_error_message);
        }

        [Fact]
        public void excel_sheets_load_through_the_oledb_loaders()
        {
            setup("CLIENT", "XLS");
            // The workbooks are read from the data folder beside the test binaries, through
            // System.Data.OleDb. 1234567899 fails the check digit, as rule_tests shows.
            DataSet ds = load(data_file("pay.xls"));
            Assert.Equal(new[] { "1,500.50", "250.25" }, column(ds.Tables["dtPayroll"], "Amount"));
            Assert.Equal(pay_date.ToString("MM/dd/yyyy"), ds.Tables["dtPayroll"].Rows[0]["Date"]);
            DataRow rejected = ds.Tables["dtPayroll_err"].Rows[0];
            Assert.Equal("1234567899", rejected["AccountNo"]);
            Assert.Contains("Invalid Account Number!", rejected["Error"].ToString());

            setup("CLIENT", "XLS", txn_mode: "CASHCARD");
            ds = load(data_file("cash.xls"));
            Assert.Equal(new[] { "1234567890123454", "4000000000000019" }, column(ds.Tables["dtPayroll"], "AccountNo"));
            Assert.Equal(new[] { "323" }, column(ds.Tables["dtPayroll_err"], "TransCode"));
        }
    }
}
