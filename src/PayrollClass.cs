/*
 * Wraps the inherited payroll loader for a single input file. The constructor keeps the file path
 * and message poster, and load_fastbuck_record copies the path into the inherited file_path before
 * calling load_payroll_record. Most of the state is public static fields, so every instance and
 * any other code touching them share one set of values. A load error other than "BLANK UPS"
 * empties the first two result tables and is shown to the user in a dialog.
 */
using System;
using System.Linq;

namespace PayrollClass
{
    public class PayrollClass : cs_detect_file_structure
    {
        #region variables

        #region misc
        public static string branch_code;
        public static string company_code;
        public static string date_errmsg;

        public static DateTime payroll_date;
        public static DateTime payroll_date_scr;
        public cs_message msgposter;
        #endregion

        #region date settings
        public static string debit_account_no;
        #endregion

        #region names
        #region approver names
        public static string prepared_by;
        public static string checked_by;
        public static string approver_1;
        public static string approver_2;
        #endregion

        #region names from txt
        public static string company_name;
        public static string maintaining_branch;
        #endregion
        #endregion

        public static string run_mode;
        public static string dbm_mode;
        /// <summary>
        /// Held per instance from the constructor; it reaches the loader only when
        /// load_fastbuck_record assigns it to file_path.
        /// </summary>
        private string payroll_input_path = String.Empty;

        #endregion

        public static string service_fee;

        #region variables used in hostingclass
        public static string fastback_input_type;
        public static string tempo_ups;
        public static bool is_ups_with_csv_accountname;
        public static bool is_ups_with_csv_acct_once;
        #endregion

        #region paypartner variable -- salary multipay
        public static string firstcompany;
        public static string firstdate;
        public static string firstbranch;
        public static string totalamount;
        public static string getaccount;
        #endregion

        #region length and line count variables
        public static string getlength;
        public static int linecount;
        #endregion

        public static string txnMode;
        public static string savefilefilter;
        public static string currency;
        public static string currcode;
        public static string extensionname;

        public static string tempo_txt;
        public static string tempo_csv;
        public static string tempo_xls;
        public static string tempo_pde;

        #region used in readinput and loadpayrollrecord methods
        public static bool invalid_date;
        /// <summary>
        /// Static initializers run once, in declaration order, so each exporter gets whatever
        /// tempo_txt, tempo_csv, tempo_xls or tempo_pde held at type initialization; assigning
        /// those strings afterwards does not change the path already passed.
        /// </summary>
        public static cs_export_to_file export_to_file_txt = new cs_export_to_file(tempo_txt);
        public static cs_export_to_file export_to_file_csv = new cs_export_to_file(tempo_csv);
        public static cs_export_to_file export_to_file_xls = new cs_export_to_file(tempo_xls);
        public static cs_export_to_file export_to_file_pde = new cs_export_to_file(tempo_pde);

        public static string source_file = String.Empty;
        public static bool has_trailer = false;
        public static cs_fastbuck_validator input_validator = new cs_fastbuck_validator();
        /// <summary>
        /// The same rule holds here for tempo_ups, declared further up.
        /// </summary>
        public static cs_export_to_file export_to_file = new cs_export_to_file(tempo_ups);
        #endregion

        #region used for retrieving paybills transaction
        public static System.Data.DataSet recds;
        public static System.Data.DataTable recdt = new System.Data.DataTable();
        public static System.Data.DataTable errdt = new System.Data.DataTable();
        public static string searched_acctno;
        public static string rpttag;
        #endregion

        public PayrollClass(string file_path, cs_message msg)
        {
            payroll_input_path = file_path;
            msgposter          = msg;
        }

        public System.Data.DataSet load_fastbuck_record()
        {
            // Set before the load call, which is given only the message poster.
            this.file_path   = payroll_input_path;

            System.Data.DataSet to_return = load_payroll_record(msgposter);
            
            // With no message, or the exact text "BLANK UPS", the dataset is returned as loaded.
            // Any other message clears tables 0 and 1, which needs the dataset to hold at least
            // two tables, and the emptied dataset is still returned.
            if ((get_error_message != String.Empty) && (get_error_message != "BLANK UPS"))
            {
                to_return.Tables[0].Clear();
                to_return.Tables[1].Clear();
                System.Windows.Forms.MessageBox.Show(get_error_message.ToUpperInvariant(), "SYSTEM MESSAGE", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            return to_return;
        }

    }
}
