/*
 * Helps the tests drive PayrollClass, which keeps its session in static fields. Test
 * parallelization is therefore turned off for the whole assembly, so no two tests overwrite those
 * statics at once. One recorder, subscribed once to postbackmsg, collects every message into
 * messages, which setup clears. Input files are written with CR LF endings into a temp folder
 * under names made unique by a counter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PayrollClass.Tests
{
    /// <summary>
    /// Sets the PayrollClass session statics as the host program does, writes CR LF input files
    /// and loads them through PayrollClass.
    /// </summary>
    static class payroll_test_helper
    {
        public static readonly List<string> messages = new List<string>();
        public static readonly cs_message msg = new cs_message();
        /// <summary>
        /// Reads msg, the same cs_message passed to every PayrollClass built by load and load_raw,
        /// so each raised event records that load's current message.
        /// </summary>
        public static readonly post_message record = () => messages.Add(msg.msg_returned);
        /// <summary>
        /// A week ahead, so BRANCH mode, which refuses a past pay date (rule_tests), accepts it;
        /// ymd and mdy are the two forms the layouts use.
        /// </summary>
        public static readonly DateTime pay_date = DateTime.Today.AddDays(7);
        public static readonly string ymd = pay_date.ToString("yyyyMMdd");
        public static readonly string mdy = pay_date.ToString("MMddyy");
        static readonly string folder = Path.Combine(Path.GetTempPath(), "payroll_tests");
        /// <summary>
        /// Never reset, so file names keep growing across the whole run.
        /// </summary>
        static int file_count;

        static payroll_test_helper()
        {
            // Runs once, on the first use of the class, so the recorder is never added twice.
            cs_message.postbackmsg += record;
            Directory.CreateDirectory(folder);
        }

        /// <summary>
        /// Resets fastback_input_type and has_trailer, which a previous load may have set. The
        /// default 3-digit branch and 4-digit company fit the narrower fixed layouts. payroll_date
        /// and payroll_date_scr are not set here.
        /// </summary>
        public static void setup(string run_mode, string extension, string branch = "001", string company = "1234", string txn_mode = "PAYWISE")
        {
            PayrollClass.run_mode = run_mode;
            PayrollClass.branch_code = PayrollClass.firstbranch = branch;
            PayrollClass.company_code = PayrollClass.firstcompany = company;
            PayrollClass.firstdate = ymd;
            PayrollClass.txnMode = txn_mode;
            PayrollClass.extensionname = extension;
            PayrollClass.fastback_input_type = null;
            PayrollClass.has_trailer = false;
            messages.Clear();
        }

        public static string write_file(string name, params string[] lines)
        {
            // Each write takes a new name, so no test reads a file that another wrote.
            string path = output_path(++file_count + "_" + name);
            // Every line gets CR LF, the last one included; no lines gives an empty file.
            File.WriteAllText(path, string.Concat(lines.Select(l => l + "\r\n")));
            return path;
        }

        public static string output_path(string name)
        {
            return Path.Combine(folder, name);
        }

        public static string data_file(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name);
        }

        public static DataSet load(string path)
        {
            // Sets source_file before the load, as Program does.
            PayrollClass.source_file = path;
            return new PayrollClass(path, msg).load_fastbuck_record();
        }

        /// <summary>
        /// Loads without load_fastbuck_record's error dialog, so the error message can be read.
        /// </summary>
        public static PayrollClass load_raw(string path)
        {
            PayrollClass payroll = new PayrollClass(path, msg);
            payroll.file_path = path;
            // Calls load_payroll_record with file_path set by hand instead of going through
            // load_fastbuck_record.
            payroll.load_payroll_record(msg);
            return payroll;
        }

        public static string[] column(DataTable table, string name)
        {
            // Each cell goes through ToString, so a DBNull cell reads as an empty string.
            return table.Rows.Cast<DataRow>().Select(r => r[name].ToString()).ToArray();
        }

        public static string comma52(string company, string amount, string account, string last, string first)
        {
            // comma52("1234", "100.00", "1234567892", "REYES", "ANA") gives
            // "52,1234,<ymd>,100.00,1234567892,REYES,ANA".
            return "52," + company + "," + ymd + "," + amount + "," + account + "," + last + "," + first;
        }

        public static string comma99(string company, string total, int count)
        {
            // The two trailing commas give the trailer seven fields, like a detail line.
            return "99," + company + "," + ymd + "," + total + "," + count + ",,";
        }

        public static string fixed99(string branch, string company, long total, int count)
        {
            // fixed99("001", "1234", 175075, 2) gives 38 characters, "099001" + "1234" + mdy +
            // "000000175075" + "0000000002"; with "0001" and "01234" it gives 40.
            return "099" + branch + company + mdy + cents(total) + count.ToString().PadLeft(10, '0');
        }

        public static string[] comma_file_lines(string company = "1234")
        {
            return new[] {
                comma52(company, "1500.50", "1234567892", "DELA CRUZ", "JUAN"),
                comma52(company, "250.25", "2345678916", "SANTOS", "MARIA"),
                comma99(company, "1750.75", 2) };
        }

        public static string name_fields(string last, string first)
        {
            // PadRight never truncates, so a name over 20 characters makes the line longer.
            return last.PadRight(20) + first.PadRight(20);
        }

        public static string cents(long amount)
        {
            // cents(150050) is "000000150050", read as 1500.50; over 12 digits nothing is cut.
            return amount.ToString().PadLeft(12, '0');
        }
    }
}
