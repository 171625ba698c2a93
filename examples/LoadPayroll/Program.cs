/*
 * Reads six or seven command-line arguments into the static session fields of PayrollClass, loads
 * the input file through load_fastbuck_record, prints every table of the returned DataSet row by
 * row, and writes the dtPayroll table to the output path. The statics are all set before the
 * PayrollClass is built, as the test helper also does. The seventh argument picks between the
 * cash-card and the regular export.
 */
using System;
using System.Data;

namespace PayrollClass
{
    /// <summary>
    /// Plays the host program's part: sets the session settings, loads INPUT, prints both tables
    /// and writes the accepted rows to OUTPUT.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            // With fewer than six arguments the program prints the usage line and exits with code
            // 1; the seventh argument is optional.
            if (args.Length < 6)
            {
                Console.WriteLine("usage: LoadPayroll.exe INPUT OUTPUT RUN_MODE BRANCH COMPANY PAYDATE [TXN_MODE]");
                return 1;
            }
            string input_path = args[0];
            string output_path = args[1];

            PayrollClass.run_mode = args[2];
            PayrollClass.branch_code = PayrollClass.firstbranch = args[3];
            PayrollClass.company_code = PayrollClass.firstcompany = args[4];
            PayrollClass.firstdate = args[5];
            // Only an eight-digit yyyyMMdd value parses; any other shape throws FormatException
            // before anything is loaded. firstdate keeps the raw string, while both date fields
            // get the parsed value.
            PayrollClass.payroll_date = PayrollClass.payroll_date_scr = DateTime.ParseExact(args[5], "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
            PayrollClass.txnMode = args.Length > 6 ? args[6] : "PAYWISE";
            PayrollClass.extensionname = new io_file().getFileExtension(input_path).ToUpper();
            PayrollClass.source_file = input_path;

            cs_message msg = new cs_message();
            // The handler captures msg, the same instance handed to the load below, so each raised
            // message prints that object's msg_returned.
            cs_message.postbackmsg += () => Console.WriteLine(msg.msg_returned);

            DataSet ds = new PayrollClass(input_path, msg).load_fastbuck_record();
            foreach (DataTable table in ds.Tables)
            {
                Console.WriteLine(table.TableName + ": " + table.Rows.Count + " row(s)");
                foreach (DataRow row in table.Rows)
                {
                    Console.WriteLine("  " + string.Join(" | ", row.ItemArray));
                }
            }

            // Only dtPayroll is written, and when the DataSet lacks it nothing is written, yet the
            // exit code is still 0.
            if (ds.Tables.Contains("dtPayroll"))
            {
                if (PayrollClass.txnMode == "CASHCARD")
                {
                    PayrollClass.export_to_file.export_to_file2_cash(ds.Tables["dtPayroll"], output_path);
                }
                else
                {
                    PayrollClass.export_to_file.export_to_file2(ds.Tables["dtPayroll"], output_path);
                }
                Console.WriteLine("written: " + output_path);
            }
            return 0;
        }
    }
}
