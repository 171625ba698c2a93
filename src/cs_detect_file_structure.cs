/*
 * Reads a payroll upload file, works out which of several layouts it follows, and returns a
 * DataSet with a table of accepted rows and a table of rows the validator rejected.
 * load_payroll_record gets a layout tag from a detector and then calls the loader for that tag.
 * Each loader parses a line into the shared _lr_* fields, passes them and the running totals to
 * cs_validator, runs it, and copies the fields into a row. These steps share only instance fields,
 * so they must run in that order for each line. A problem that stops the load is left in
 * error_msg, and much other state lives in static PayrollClass members.
 */
using System;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Globalization;
namespace PayrollClass
{
    /// <summary>
    /// Inherits io_file, yet the detector and every text loader open the file through a new io_file
    /// of their own, so the inherited reader plays no part in a load. The parsed-line fields, the
    /// running totals and the DataSet all live on the instance and are not reset between calls, so
    /// an instance is set up for a single call of load_payroll_record.
    /// </summary>
    public class cs_detect_file_structure : io_file
    {
        StringBuilder sb_err_collection = new StringBuilder();
        /// <summary>
        /// Holds the reason a load or detection stopped; an empty string means nothing stopped it.
        /// The text loaders overwrite it with each is_valid_detail_code result, which is
        /// string.Empty for an accepted code, so only the last message set before a return
        /// survives. Outside code reads it through get_error_message.
        /// </summary>
        private string error_msg = string.Empty;
        /// <summary>
        /// Validator result for the current line. An empty string sends the row to the accepted
        /// table. Any other value sends it to the error table, where the text itself is stored in
        /// the Error column. For trailer lines, a non-empty value is shown in a message box
        /// instead.
        /// </summary>
        private string error_rec = string.Empty;
        /// <summary>
        /// Count of lines handed to the validator during the current load, reset to zero by
        /// load_payroll_record and used as the 1-based line number. When a trailer arrives, _lrows
        /// - 1 is reported as the number of lines before it: with three details and then a trailer,
        /// _lrows is 4 and the count sent is 3.
        /// </summary>
        private int _lrows;
        /// <summary>
        /// Digit-only prefix of the current line, built per layout and passed to the validator as
        /// line_value. In the UPS and CCC loaders its length (38, 40, 44 or 46) selects the column
        /// offsets used to cut the other fields out of the line.
        /// </summary>
        private string _numeric_line_record;
        /// <summary>
        /// Reasons collected by the two construc_numeric_line_* methods when a line has the wrong
        /// length or a non-numeric prefix. Text is only ever appended to it, so within one instance
        /// earlier reasons stay in front of later ones.
        /// </summary>
        private string _line_error_message;
        /// <summary>
        /// Layout tag chosen by load_payroll_record, exactly as the detectors return it: XLS_FILE,
        /// CSV_FILE, EXC_FILE, UPS_FILE, CCC_FILE, PDE_FILE, BLANK_UPS or NOT_VALID.
        /// </summary>
        public string detector_handler;
        /// <summary>
        /// Current line split on commas in the UPS, CCC and PDE loaders. Exactly two parts means
        /// the name follows the fixed columns as LASTNAME,FIRSTNAME: part 0 holds the digits plus
        /// the last name, and part 1 holds the first name.
        /// </summary>
        string[] _array_of_csv_value;
        /// <summary>
        /// Pieces of part 0 once the numeric prefix is cut off; element 0 is used as the last name.
        /// </summary>
        string[] _array_of_account_name;
        int gettotal;
        /// <summary>
        /// Progress sink taken from load_payroll_record's argument. It is assigned after the
        /// detector runs and before dispatch, and the text loaders post their progress messages to
        /// it.
        /// </summary>
        cs_message class_msg;
        /// <summary>
        /// A single validator reused for every line. Its properties are overwritten one by one
        /// rather than recreated. Values such as the trailer fields set by an earlier line
        /// therefore stay visible while later lines are validated.
        /// </summary>
        cs_fastbuck_validator cs_validator = new cs_fastbuck_validator();
        /// <summary>
        /// DataSet returned by load_payroll_record. The tables are added under fixed names, so a
        /// second call on the same instance would add another dtPayroll table, which
        /// DataTableCollection rejects with a DuplicateNameException.
        /// </summary>
        System.Data.DataSet ds = new System.Data.DataSet();
        /// <summary>
        /// Accepted rows and rejected rows. load_payroll_record replaces both with fresh tables on
        /// each call. A BRANCH-mode trailer failure sets them to null, and they are then left out
        /// of the returned DataSet.
        /// </summary>
        System.Data.DataTable dt = new System.Data.DataTable();
        System.Data.DataTable dt_err = new System.Data.DataTable();
        // declare class input variables.
        #region FILE_HEADER
        private string _file_path = "";
        private string _company_name = "";
        private string _company_code = "";
        private string _maintaining_branch = "";
        private string _branch_code = "";
        private string _account_number = "";
        private string _prepared_by = "";
        private string _checked_by = "";
        private string _approver1 = "";
        private string _approver2 = "";
        #endregion
        // declare class output table variable.
        #region LINE_RECORD
        private string _lr_branch_code = "";
        private string _lr_company_code = "";
        private string _lr_payroll_date = "";
        private string _lr_net_amount = "";
        private string _lr_account_number = "";
        private string _lr_fullname = "";
        private string _lr_first_name = "";
        private string _lr_last_name = "";
        private string _lr_middle_name = "";
        private string _lr_code = "";
        private string _lr_exact_line_record = "";
        #endregion
        #region CHECKER_RECORD
        /// <summary>
        /// Running totals kept as text and parsed again on every update. The amount total grows
        /// only for UPS, CCC, CSV and PDE lines; for XLS and EXC input it stays at its starting
        /// value.
        /// </summary>
        private string _chk_total_amount_per_line = "0";
        private string _chk_total_record_per_line = "0";
        /// <summary>
        /// Layout tag copied here by the detectors and read by convert_date_to_readable_form to
        /// choose the date layout. The detector returns early on a blank file before copying, so
        /// BLANK_UPS never lands here.
        /// </summary>
        private string _input_format_desc = String.Empty;
        /// <summary>
        /// Record count declared by the trailer line, taken as text straight from the file and
        /// passed to the validator as trailer_counter.
        /// </summary>
        private string _tr_grand_total_record = "0";
        
        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// Runs before any load. load_payroll_record replaces dt with a freshly built table before
        /// any loader uses it.
        /// </summary>
        public cs_detect_file_structure ()
        {
            if(ds != null)
            {
                ds.Clear();
            }
            if(dt != null)
            { 
                dt.Clear();
            }
        }
        #endregion
        #region PROPERTY_PROCEDURE

        /// <summary>
        /// Path of the payroll file. It must be set before load_payroll_record, because the
        /// detector and every loader open the file from this value.
        /// </summary>
        public string file_path
        {
            get
            {
                return _file_path;
            }
            set
            {
                _file_path = value;
            }
        }
        /// <summary>
        /// The header properties only store and return their fields. The insert methods fill their
        /// rows from PayrollClass members (maintaining_branch, company_name, prepared_by and so
        /// on), not from these values.
        /// </summary>
        public string branch_code
        {
            get
            {
                return _branch_code;
            }
            set
            {
                _branch_code = value;
            }
        }
        public string company_code
        {
            get
            {
                return _company_code;
            }
            set
            {
                _company_code = value;
            }
        }
        public string company_name
        {
            get
            {
                return _company_name;
            }
            set
            {
                _company_name = value;
            }
         }
        public string maintaining_branch
        {
            get
            {
                return _maintaining_branch;
            }
            set
            {
                _maintaining_branch = value;
            }
        }
        public string account_number
        {
            get
            {
                return _account_number;
            }
            set
            {
                _account_number = value;
            }
        }
        public string prepared_by
        {
            get
            {
                return _prepared_by;
            }
            set
            {
                _prepared_by = value;
            }
        }
        public string checked_by
        {
            get
            {
                return _checked_by;
            }
            set
            {
                _checked_by = value;
            }
        }
        public string approver1
        {
            get
            {
                return _approver1;
            }
            set
            {
                _approver1 = value;
            }
        }
        public string approver2
        {
            get
            {
                return _approver2;
            }
            set
            {
                _approver2 = value;
            }
        }
        /// <summary>
        /// Detail-line count kept as text by set_parameters_to_validator and its PDE variant. Lines
        /// with code 99, or 9 in PDE files, are not counted. In the empty-code branch used for
        /// Excel rows, every row is counted.
        /// </summary>
        public string get_total_record_count
        {
            get
            {
                return _chk_total_record_per_line;
            }
            set
            {
                _chk_total_record_per_line = value;
            }
        }
        /// <summary>
        /// Reads and writes the running amount total of the detail lines.
        /// </summary>
        public string get_total_record_amount
        {
            get
            {
                return _chk_total_amount_per_line;
            }
            set
            {
                _chk_total_amount_per_line = value;
            }
        }
        /// <summary>
        /// Read after load_payroll_record. A non-empty value means detection failed or a loader
        /// stopped early, and the returned tables then hold only the rows added before that point.
        /// </summary>
        public string get_error_message
        {
            get
            {
                return error_msg;
            }
        }
        #endregion

        #region PUBLIC_FUNCTION
        /// <summary>
        /// Builds both tables, picks a layout tag and runs the matching loader. XLS is recognised
        /// from the extension alone, compared case-insensitively. Any other extension, XLSX
        /// included, goes through payroll_input_detector, which reads the first line of the file.
        /// </summary>
        public System.Data.DataSet load_payroll_record(cs_message postmsg)
        {
            dt = construct_table_structure();
            dt_err = construct_table_structure2();
            detector_handler = string.Empty;
            if (PayrollClass.extensionname.ToUpper() == "XLS") 
            {
                detector_handler = payroll_input_detector_xls();
            }
            else
            {
                detector_handler = payroll_input_detector();
            }
            class_msg = postmsg;
            _lrows = 0;
            class_msg.post_back_msg("DETECTING FILE STRUCTURE...");
            // On NOT_VALID no loader runs. The empty tables are still returned, and the detector
            // has already put the reason in error_msg.
            if (detector_handler != "NOT_VALID")
            {
                // Published as a static value because set_parameters_to_validator, the insert
                // methods and the amount converters all branch on it.
                PayrollClass.fastback_input_type = detector_handler;
                // Excel input goes to the payroll sheet loader in PAYWISE mode and to the
                // cash-card sheet loader in CASHCARD mode. With XLS_FILE and any other txnMode,
                // none of the tag tests match, and the later extension test still sends an .xls
                // file to the payroll sheet loader.
                if (detector_handler == "XLS_FILE" && PayrollClass.txnMode == "PAYWISE")
                {
                    load_xls_input_source(dt, dt_err);
                }
                else if (detector_handler == "XLS_FILE" && PayrollClass.txnMode == "CASHCARD")
                {
                    load_xls_input_source_cashcard(dt, dt_err);
                }
                else if(detector_handler == "CSV_FILE")
                {
                    load_csv_input_source(dt, dt_err);
                }
                else if (detector_handler == "EXC_FILE")
                {
                    load_exc_input_source(dt, dt_err);
                }
                else if (detector_handler == "UPS_FILE")
                {
                    load_upl_input_source(dt, dt_err);
                }
                else if (detector_handler == "CCC_FILE")
                {
                    load_ccc_input_source(dt, dt_err);
                }
                else if (detector_handler == "PDE_FILE")
                {
                    load_pde_input_source(dt, dt_err);
                }
                else if (detector_handler == "NOT_VALID" || PayrollClass.extensionname.ToUpper() == "XLS")
                {
                    load_xls_input_source(dt, dt_err);
                }
                else if (detector_handler == "BLANK_UPS")
                {
                    class_msg.post_back_msg("BLANK UPS FIle Detected. You may now add your payroll accounts.");
                }
            }
            // dt and dt_err are null here only after a BRANCH-mode trailer failure in a loader;
            // the DataSet is then returned without them.
            if (dt != null)
            {
                dt.TableName = "dtPayroll";
                ds.Tables.Add(dt);
               
            }
            if (dt_err != null)
            {
                dt_err.TableName = "dtPayroll_err";
                ds.Tables.Add(dt_err);
               
            }
            return ds;
        }

        /// <summary>
        /// Pushes the current line's fields and running totals into cs_validator before a validator
        /// run. An empty _lr_code, which the Excel loaders never change, treats every row as both
        /// detail and trailer. A coded line sets detail fields for any code other than 99 and
        /// trailer fields for code 99. Codes are compared as numbers, so "052", "52" and "099"
        /// behave like 52, 52 and 99.
        /// </summary>
        private void set_parameters_to_validator()
        {
            _lrows = _lrows + 1;
            if (_lr_code == "")
            {

                // The count is kept as text and parsed back with Convert.ToInt32 on every line, so
                // a value set through get_total_record_count must stay a plain integer string.
                _chk_total_record_per_line = Convert.ToString(Convert.ToInt32(_chk_total_record_per_line) + 1);
                if (PayrollClass.fastback_input_type == "UPS_FILE")
                {
                    // UPS amounts are 12 digits with two implied decimals, so they are divided by
                    // 100: "000000150050" adds 1500.5 to the total. CSV amounts already carry a
                    // decimal point and are added as written.
                    _chk_total_amount_per_line = Convert.ToString(Convert.ToDouble(_chk_total_amount_per_line) + (Convert.ToDouble(_lr_net_amount) / 100));
                }
                if (PayrollClass.fastback_input_type == "CSV_FILE")
                {
                    _chk_total_amount_per_line = Convert.ToString(Convert.ToDouble(_chk_total_amount_per_line) + (Convert.ToDouble(_lr_net_amount)));
                }

                cs_validator.detail_code = _lr_code.ToString();
                cs_validator.line_number = _lrows;
                cs_validator.line_value = _numeric_line_record;
                // Excel rows carry no branch or company, so the session defaults firstbranch and
                // firstcompany are sent instead. In this branch the date always comes from
                // firstdate.
                if (PayrollClass.fastback_input_type == "NOT_VALID" || PayrollClass.extensionname.ToUpper() == "XLS" || PayrollClass.extensionname.ToUpper() == "XLSX")
                {
                    cs_validator.detail_brcode = PayrollClass.firstbranch;
                    cs_validator.detail_cocode = PayrollClass.firstcompany;
                }
                else
                {
                    cs_validator.detail_brcode = _lr_branch_code.ToString();
                    cs_validator.detail_cocode = _lr_company_code.ToString();
                }
                cs_validator.detail_paydate = PayrollClass.firstdate;
                cs_validator.detail_amount = _lr_net_amount.ToString();
                cs_validator.detail_account_number = _lr_account_number.ToString();
                cs_validator.detail_last_name = _lr_last_name.ToString();
                cs_validator.detail_first_name = _lr_first_name.ToString();
                cs_validator.detail_code = _lr_code.ToString();
                cs_validator.detail_amount = _lr_net_amount.ToString();
                cs_validator.trailer_counter = _tr_grand_total_record;
                // Because this branch runs for every row, the file count sent with row n is n - 1.
                cs_validator.total_file_recctr = Convert.ToString(_lrows - 1);
                cs_validator.total_file_amount = _chk_total_amount_per_line;
                cs_validator.trailer_brcode = _lr_branch_code.ToString();
                cs_validator.trailer_cocode = _lr_company_code.ToString();
                cs_validator.trailer_paydate = _lr_payroll_date;
                cs_validator.trailer_code = _lr_code.ToString();
            }
            else
            {
                // Convert.ToInt32 accepts "052" and "52" alike, but a code that is not a number
                // throws here. The CSV, UPS and CCC loaders pass the code through
                // is_valid_detail_code before this call.
                if (Convert.ToInt32(_lr_code) != 99)
                {
                    _chk_total_record_per_line = Convert.ToString(Convert.ToInt32(_chk_total_record_per_line) + 1);

                    if (PayrollClass.fastback_input_type == "UPS_FILE")
                    {
                        _chk_total_amount_per_line = Convert.ToString(Convert.ToDouble(_chk_total_amount_per_line) + (Convert.ToDouble(_lr_net_amount) / 100));
                    }
                    if (PayrollClass.fastback_input_type == "CCC_FILE")
                    {
                        _chk_total_amount_per_line = Convert.ToString(Convert.ToDouble(_chk_total_amount_per_line) + (Convert.ToDouble(_lr_net_amount) / 100));
                    }
                    if (PayrollClass.fastback_input_type == "CSV_FILE")
                    {
                        _chk_total_amount_per_line = Convert.ToString(Convert.ToDouble(_chk_total_amount_per_line) + (Convert.ToDouble(_lr_net_amount)));
                    }
                    cs_validator.detail_code = _lr_code.ToString();
                    cs_validator.line_number = _lrows;
                    cs_validator.line_value = _numeric_line_record;
                    // EXC and XLS tags take branch and company from the session defaults. Every
                    // other layout uses the values cut from the line itself.
                    if (PayrollClass.fastback_input_type == "EXC_FILE" || PayrollClass.fastback_input_type =="XLS_FILE")
                    {
                        cs_validator.detail_brcode = PayrollClass.firstbranch;
                        cs_validator.detail_cocode = PayrollClass.firstcompany;
                    }
                    else
                    {

                        cs_validator.detail_brcode = _lr_branch_code.ToString();
                        cs_validator.detail_cocode = _lr_company_code.ToString();
                    }
                    cs_validator.detail_paydate = _lr_payroll_date;
                    cs_validator.detail_amount = _lr_net_amount.ToString();
                    cs_validator.detail_account_number = _lr_account_number.ToString();
                    cs_validator.detail_last_name = _lr_last_name.ToString();
                    cs_validator.detail_first_name = _lr_first_name.ToString();
                }
                // Trailer: the declared count, the counted lines and the amount total reach the
                // validator together. With three detail lines before it, _lrows is 4, so
                // total_file_recctr is "3" and trailer_counter is whatever the trailer declared.
                if (Convert.ToInt32(_lr_code) == 99)
                {
                    cs_validator.detail_code = _lr_code.ToString();
                    cs_validator.detail_amount = _lr_net_amount.ToString();
                    cs_validator.trailer_counter = _tr_grand_total_record;
                    cs_validator.total_file_recctr = Convert.ToString(_lrows - 1);
                    cs_validator.total_file_amount = _chk_total_amount_per_line;
                    cs_validator.trailer_brcode = _lr_branch_code.ToString();
                    cs_validator.trailer_cocode = _lr_company_code.ToString();
                    cs_validator.trailer_paydate = _lr_payroll_date;
                    cs_validator.trailer_code = _lr_code.ToString();
                    cs_validator.line_value = _numeric_line_record;
                }
            }
        }

        /// <summary>
        /// PDE version of the same hand-off. Detail lines carry code 1 and the trailer code 9;
        /// load_pde_input_source never passes in the header (code 0). Every PDE amount is divided
        /// by 100. The detail date sent is the firstdate value the loader placed in
        /// _lr_payroll_date.
        /// </summary>
        private void set_parameters_to_validator_pde()
        {
            _lrows = _lrows + 1;
            if (_lr_code == "")
            {

                _chk_total_record_per_line = Convert.ToString(Convert.ToInt32(_chk_total_record_per_line) + 1);
                if (PayrollClass.fastback_input_type == "PDE_FILE")
                {
                    _chk_total_amount_per_line = Convert.ToString(Convert.ToDouble(_chk_total_amount_per_line) + (Convert.ToDouble(_lr_net_amount) / 100));
                }
                if (PayrollClass.fastback_input_type == "CSV_FILE")
                {
                    _chk_total_amount_per_line = Convert.ToString(Convert.ToDouble(_chk_total_amount_per_line) + (Convert.ToDouble(_lr_net_amount)));
                }

                cs_validator.detail_code = _lr_code.ToString();
                cs_validator.line_number = _lrows;
                cs_validator.line_value = _numeric_line_record;
                if (PayrollClass.fastback_input_type == "NOT_VALID" || PayrollClass.extensionname.ToUpper() == "XLS")
                {
                    cs_validator.detail_brcode = PayrollClass.firstbranch;
                    cs_validator.detail_cocode = PayrollClass.firstcompany;
                }
                else
                {
                    cs_validator.detail_brcode = _lr_branch_code.ToString();
                    cs_validator.detail_cocode = _lr_company_code.ToString();
                }
                cs_validator.detail_paydate = PayrollClass.firstdate;
                cs_validator.detail_amount = _lr_net_amount.ToString();
                cs_validator.detail_account_number = _lr_account_number.ToString();
                cs_validator.detail_last_name = _lr_last_name.ToString();
                cs_validator.detail_first_name = _lr_first_name.ToString();
                cs_validator.detail_code = _lr_code.ToString();
                cs_validator.detail_amount = _lr_net_amount.ToString();
                cs_validator.trailer_counter = _tr_grand_total_record;
                cs_validator.total_file_recctr = Convert.ToString(_lrows - 1);
                cs_validator.total_file_amount = _chk_total_amount_per_line;
                cs_validator.trailer_brcode = _lr_branch_code.ToString();
                cs_validator.trailer_cocode = _lr_company_code.ToString();
                cs_validator.trailer_paydate = _lr_payroll_date;
                cs_validator.trailer_code = _lr_code.ToString();
            }
            else
            {
                // Compared as a number, so "1" counts as a detail, while "9" is the trailer and is
                // not counted.
                if (Convert.ToInt32(_lr_code) != 9)
                {
                    _chk_total_record_per_line = Convert.ToString(Convert.ToInt32(_chk_total_record_per_line) + 1);

                    if (PayrollClass.fastback_input_type == "PDE_FILE")
                    {
                        _chk_total_amount_per_line = Convert.ToString(Convert.ToDouble(_chk_total_amount_per_line) + (Convert.ToDouble(_lr_net_amount) / 100));
                    }

                    cs_validator.detail_code = _lr_code.ToString();
                    cs_validator.line_number = _lrows;
                    cs_validator.line_value = _numeric_line_record;
                    if (PayrollClass.fastback_input_type == "EXC_FILE" || PayrollClass.fastback_input_type == "XLS_FILE")
                    {
                        cs_validator.detail_brcode = PayrollClass.firstbranch;
                        cs_validator.detail_cocode = PayrollClass.firstcompany;
                    }
                    else
                    {

                        cs_validator.detail_brcode = _lr_branch_code.ToString();
                        cs_validator.detail_cocode = _lr_company_code.ToString();
                    }
                    cs_validator.detail_paydate = _lr_payroll_date;
                    cs_validator.detail_amount = _lr_net_amount.ToString();
                    cs_validator.detail_account_number = _lr_account_number.ToString();
                    cs_validator.detail_last_name = _lr_last_name.ToString();
                    cs_validator.detail_first_name = _lr_first_name.ToString();
                }
                if (Convert.ToInt32(_lr_code) == 9)
                {
                    cs_validator.detail_code = _lr_code.ToString();
                    cs_validator.detail_amount = _lr_net_amount.ToString();
                    cs_validator.trailer_counter = _tr_grand_total_record;
                    cs_validator.total_file_recctr = Convert.ToString(_lrows - 1);
                    cs_validator.total_file_amount = _chk_total_amount_per_line;
                    cs_validator.trailer_brcode = _lr_branch_code.ToString();
                    cs_validator.trailer_cocode = _lr_company_code.ToString();
                    cs_validator.trailer_paydate = _lr_payroll_date;
                    cs_validator.trailer_code = _lr_code.ToString();
                    cs_validator.line_value = _numeric_line_record;
                }
            }
        }





        #endregion

        #region PRIVATE_FUNCTION
        /// <summary>
        /// Loads the comma layout: code, company, date, amount, account and, for code 52 details,
        /// last and first name. Each line is checked for code and field count, parsed, validated
        /// and written to one of the tables. Any structural problem sets error_msg and returns at
        /// once, keeping the rows already written. Reaching the end of the file while has_trailer
        /// is still false is also an error.
        /// </summary>
        private void load_csv_input_source(System.Data.DataTable dt, System.Data.DataTable dt_err)
        {
            io_file reader = new io_file();
            bool is_loop = true;
            string line = string.Empty;
            string[] split_str;
            int iLines = 0;
            int iLastRows = 0;

            class_msg.post_back_msg("GENERIC INPUT FILE....");
            if (reader != null)
            {
                if (reader.open_input(file_path))
                {
                    try
                    {
                    while (is_loop)
                    {
                        line = reader.readLine();
                        if (line != null) 
                        {
                            // iLines counts physical lines from 1; the progress text shows them
                            // from 0.
                            iLines = iLines + 1;
                            iLastRows = iLines - 1;
                            class_msg.post_back_msg("READING RECORD NUMBER: " + iLastRows);
                            _lr_exact_line_record = line;
                            split_str = line.Split(',');
                            
                            // Checked before the length checks, so a line of spaces or any other
                            // leading value ends the load as an invalid structure.
                            if (split_str[0].ToString() != "52" && split_str[0].ToString() != "99")
                            {
                                


                                error_msg = "INVALID FILE STRUCTURE.  Please provide the client with the correct file layout" + System.Environment.NewLine + "and advise them to submit a new Payroll File in accordance with the prescribed layout!XX" + System.Environment.NewLine + System.Environment.NewLine;
                       
                                return;
                            }
                            // A 52 detail needs exactly seven fields, since the next check rejects
                            // more. A 99 trailer may have fewer, but fields 1 to 4 are read below,
                            // so it needs at least five.
                            if (split_str.Length < 7 && split_str[0].ToString() == "52")
                            {
                                error_msg = "INVALID PAYROLL FILE STRUCTURE.  Employee last name and first name must be indicated and must" + System.Environment.NewLine + "be separated by a COMMA.  Please advise client and request for the correct Payroll File.XXX";
                                return;
                            }
                            if (split_str.Length > 7)
                            {
                                error_msg = "INVALID FILE STRUCTURE.  Please provide the client with the correct file layout" + System.Environment.NewLine + "and advise them to submit a new Payroll File in accordance with the prescribed layout!" + System.Environment.NewLine + System.Environment.NewLine;
                                return;
                            }
                            if (line != string.Empty && split_str.Length > 0)
                            {
                                _lr_code = split_str[0].ToString().Trim();
                                _lr_company_code = split_str[1].ToString().Trim().Replace("\\", "");
                                _lr_company_code = split_str[1].ToString().Trim().Replace("\"", "");
                                _lr_payroll_date = split_str[2].ToString().Trim();
                                _lr_net_amount = split_str[3].ToString().Trim();
                                _lr_account_number = split_str[4].ToString().Trim();
                                // Builds the digit string for the validator by joining code,
                                // company, date, amount without its decimal point, and account.
                                // Code "52", company "1234", amount "1500.50" and account
                                // "001234567890" give "521234", then the date, then
                                // "150050001234567890".
                                _numeric_line_record = _lr_code + _lr_company_code + _lr_payroll_date + _lr_net_amount.Replace(".", "") + _lr_account_number;

                                if (_lr_code == "52")
                                {
                                    _lr_last_name = split_str[5].ToString().Trim().Replace("\\", "");
                                    _lr_last_name = split_str[5].ToString().Trim().Replace("\"", "");
                                    _lr_first_name = split_str[6].ToString().Trim().Replace("\\", "");
                                    _lr_first_name = split_str[6].ToString().Trim().Replace("\"", "");
                                    // Names are joined as LAST,FIRST with no space; the insert
                                    // methods upper-case the result later.
                                    _lr_fullname = _lr_last_name.Trim() + "," + _lr_first_name.Trim();
                                }
                                else
                                {
                                    _lr_last_name = string.Empty;
                                    _lr_first_name = string.Empty;
                                    _lr_fullname = string.Empty;
                                }
                                if (_lr_code == "99")
                                {

                                    // On a trailer the fifth field holds the declared record
                                    // count, not an account, so the account is cleared before the
                                    // validator sees it.
                                    _tr_grand_total_record = split_str[4].ToString().Trim();
                                    _lr_account_number = string.Empty;
                                    PayrollClass.has_trailer = true;
                                }
                                // is_valid_detail_code returns an empty string for an accepted
                                // code. Any other result ends the load with that text as the
                                // error.
                                error_msg = cs_validator.is_valid_detail_code(_lr_code);
                                if (error_msg != string.Empty)
                                {
                                   
                                     return;
                                }
                       
                                // In BRANCH mode the first line's company code becomes the session
                                // company code. insert_record_to_table writes that value to the
                                // BrName column and compares it with dbm_mode for the service fee.
                                if (PayrollClass.run_mode == "BRANCH" && iLines == 1)
                                {
                                    PayrollClass.company_code = _lr_company_code;

                                }

                                if (split_str.Length > 7)
                                {
                                    _lr_middle_name = split_str[7].ToString();
                                }
                                if (_lr_middle_name != null && _lr_middle_name != string.Empty)
                                {
                                    _lr_fullname = _lr_fullname + " " + _lr_middle_name + "."; 
                                }
                                set_parameters_to_validator();

                                if (error_msg != string.Empty)
                                {
                                    return;
                                }
                                error_rec = string.Empty;
                                error_rec = cs_validator.execute_fastbuck_validator();
                                // Detail lines become rows; the trailer produces no row. A trailer
                                // that fails validation is shown to the user. In BRANCH mode both
                                // tables are also emptied and set to null, so the caller gets no
                                // data; in other run modes the load continues.
                                if (Convert.ToInt32(split_str[0].ToString()) == 52)
                                {
                                    if (error_rec == string.Empty)
                                    {
                                        insert_record_to_table(dt);
                                    }
                                    else
                                    {
                                        insert_record_err_to_table(dt_err);
                                    }

                                }
                                else
                                {
                                    if (error_rec != string.Empty)
                                    {
                                        DialogResult res = MessageBox.Show(error_rec, "ELRANIX Upload File Generator System");
                                        if (PayrollClass.run_mode == "BRANCH")
                                        {
                                            this.dt.Clear();
                                            this.dt = null;
                                            this.dt_err.Clear();
                                            this.dt_err = null;
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // End of file. The has_trailer flag, set when a 99 line was read,
                            // decides whether the file counts as complete.
                            is_loop = false;

                                if (PayrollClass.has_trailer == false)
                                {
                                    error_msg = "INVALID FILE STUCTURE.  File has no Trailer Record. " + System.Environment.NewLine + "Please request client to submit correct Payroll File.";
                                    return;
                                }

                        }
                    }
                    }
                    finally
                    {
                        // Runs on every return above, so the reader is closed even when a check
                        // ends the load partway through.
                        reader.close_input();
                    }
                }
            }
            }
        
        /// <summary>
        /// Loads the four-field comma layout: account, last name, first name, amount. No validator
        /// runs. A line whose account field is 10, 12 or 16 characters long is written out, and any
        /// other line is passed over silently. A parse or index failure ends the load with an
        /// invalid-structure error, keeping the rows already written.
        /// </summary>
        private void load_exc_input_source(System.Data.DataTable dt, System.Data.DataTable dt_err)
        {
            io_file reader = new io_file();
            bool is_loop = true;
            string line = string.Empty;
            string[] split_str;
            int iLines = 0;
            class_msg.post_back_msg("COMMA SEPARATED INPUT FILE....");
            if (reader != null)
            {
                if (reader.open_input(file_path))
                {
                    try
                    {
                    while (is_loop)
                    {
                        line = reader.readLine();
                        if (line != null) //loop until end of file.
                        {
                            iLines = iLines + 1;
                            class_msg.post_back_msg("READING RECORD NUMBER: " + (iLines -1));
                            _lr_exact_line_record = line;
                            try
                            {
                                split_str = line.Split(','); // split comma separated fields.

                                // The parses act as a numeric test: a non-numeric account or
                                // amount throws into the catch below. The amount is parsed as an
                                // Int32 after its point is removed, so "1500.50" becomes 150050,
                                // and any amount above 21474836.47 overflows and is reported as a
                                // bad structure.
                                string accountno = split_str[0].ToString().Trim();
                                long int_accountno = Int64.Parse(accountno) - Int64.Parse(accountno);

                                string amt = split_str[3].ToString().Trim();
                                int no_int_amt = int.Parse((amt).Replace(".", "")) - int.Parse((amt).Replace(".", ""));

                                if (int_accountno == 0 || no_int_amt == 0)
                                {
                                    // The length test uses the untrimmed field, so an account with
                                    // surrounding spaces fails it and the line is dropped.
                                    if (split_str[0].Length == 12 || split_str[0].Length == 10 || split_str[0].Length == 16)
                                    {
                                        _lr_account_number = split_str[0].ToString().Trim();
                                        PayrollClass.getaccount = _lr_account_number;
                                        _lr_last_name = split_str[1].ToString().Trim().Replace("\\", "");
                                        _lr_last_name = split_str[1].ToString().Trim().Replace("\"", "");
                                        _lr_first_name = split_str[2].ToString().Trim().Replace("\\", "");
                                        _lr_first_name = split_str[2].ToString().Trim().Replace("\"", "");
                                        _lr_fullname = _lr_last_name.Trim() + "," + _lr_first_name.Trim();
                                        _lr_net_amount = split_str[3].ToString().Trim();

                                        _numeric_line_record = _lr_net_amount.Replace(".", "") + _lr_account_number;

                                        // This layout has no company or date columns, so every
                                        // line uses the session defaults.
                                        PayrollClass.company_code = PayrollClass.firstcompany;
                                        _lr_payroll_date = PayrollClass.firstdate;

                                        // A 16-digit account is a cash card and goes through the
                                        // cash-card insert methods. Each kept line is written to
                                        // both the accepted table and the error table.
                                        if (_lr_account_number.Length == 16)
                                        {
                                            insert_record_to_table_cash(dt);
                                            insert_record_err_to_table_cash(dt_err);
                                        }
                                        else
                                        {
                                            insert_record_to_table(dt);
                                            insert_record_err_to_table(dt_err);
                                        }
                                    }
                                }
                                   
                                      
                                
                            }
                            catch
                            {
                                // Reached on an index, format or overflow error from any field of
                                // this line.
                                error_msg = "INVALID FILE STUCTURE.";
                                MessageBox.Show("INVALID FILE STUCTURE.");
                                return;
                            }
                        }
                        else
                        {
                            is_loop = false;
                            break;
                        }
                    }
                    }
                    finally
                    {
                        reader.close_input();
                    }
                }
            }
            else
            {
                is_loop = false;

                if (PayrollClass.has_trailer == false)
                {
                    error_msg = "INVALID FILE STUCTURE.  File has no Trailer Record. " + System.Environment.NewLine + "Please request client to submit correct Payroll File.";
                }
            }
        }
        
        /// <summary>
        /// Loads the fixed-width UPS layout. Each line starts with a three-digit code: 052 for
        /// payroll detail, 323 for cash-card detail and 099 for the trailer. The length of the
        /// numeric prefix from construc_numeric_line_record fixes the column map. A name may follow
        /// either as 20-character fixed columns or as LAST,FIRST after a comma. Each line is
        /// validated, and detail lines become rows.
        /// </summary>
        private void load_upl_input_source(System.Data.DataTable dt, System.Data.DataTable dt_err)
        {
            io_file reader = new io_file();
            bool is_loop = true;
            string line;
            int iLines = 0;
            // Reset for each load; set when any line carries a comma-separated name.
            PayrollClass.is_ups_with_csv_acct_once = false;
            class_msg.post_back_msg("UPS INPUT FILE....");
            if (reader != null)
            {
                if (reader.open_input(file_path))
                {
                    try
                    {
                    while (is_loop)
                    {
                        line = reader.readLine();
                        class_msg.post_back_msg("READING FILE RECORD NUMBER: " + (iLines - 1));
                        if (line != null)
                        {

                            PayrollClass.is_ups_with_csv_accountname = false;
                            _array_of_csv_value = null;
                            // A line with exactly one comma is in the comma-name form.
                            // construc_numeric_line_record reads this flag and then relaxes its
                            // fixed-length check.
                            _array_of_csv_value = line.Split(',');
                            if (_array_of_csv_value != null)
                            {
                                if (_array_of_csv_value.Length == 2)
                                {
                                    PayrollClass.is_ups_with_csv_accountname = true;
                                    PayrollClass.is_ups_with_csv_acct_once = true;
                                }
                            }

                            // Whitespace-only lines are skipped and not counted. Any other line
                            // shorter than three characters makes Substring throw. Nothing in this
                            // method catches that, so the exception reaches the caller once the
                            // finally block has closed the reader.
                            if (line.Trim().Length > 0)
                            {
                                iLines = iLines + 1;
                                error_msg = cs_validator.is_valid_detail_code(line.Substring(0, 3));
                                if (error_msg != string.Empty)
                                {
                                    return;
                                }
                                // An empty result means the line failed the layout checks. The
                                // load stops only when a reason was recorded in
                                // _line_error_message, and that reason is appended to the generic
                                // text.
                                _numeric_line_record = construc_numeric_line_record(line);
                                if (_numeric_line_record == string.Empty)
                                {
                                    if (PayrollClass.run_mode == "CLIENT")
                                    {
                                        error_msg = "INVALID FILE STRUCTURE!" + System.Environment.NewLine + "Please refer to the File Layout provided by the Bank.";
                                    }
                                    else
                                    {
                                        error_msg = "INVALID FILE STRUCTURE.  Please provide the client with the correct file layout" + System.Environment.NewLine + "and advise them to submit a new Payroll File in accordance with the prescribed layout!" + System.Environment.NewLine + System.Environment.NewLine;
                                    }
                                    if (_line_error_message != null && _line_error_message != string.Empty)
                                    {
                                        error_msg = error_msg + _line_error_message;
                                        return;
                                    }
                                }
                                _lr_code = line.Substring(0, 3);
                                // Trailer columns follow the prefix length. At 38 characters: code
                                // 3, branch 3, company 4, date 6, amount 12, count 10. At 40
                                // characters, branch takes 4 and company 5, which moves the date
                                // to column 12 and the amount to column 18.
                                if (line.Substring(0, 3) == "099")
                                {
                                    if (_numeric_line_record.Length == 38)
                                    {
                                        _lr_branch_code = line.Substring(3, 3);
                                        _lr_company_code = line.Substring(6, 4);
                                        _lr_payroll_date = line.Substring(10, 6);
                                        _lr_net_amount = line.Substring(16, 12);
                                    }
                                    if (_numeric_line_record.Length == 40)
                                    {
                                        _lr_branch_code = line.Substring(3, 4);
                                        _lr_company_code = line.Substring(7, 5);
                                        _lr_payroll_date = line.Substring(12, 6);
                                        _lr_net_amount = line.Substring(18, 12);
                                    }
                                }

                                if (line.Substring(0, 3) == "052")
                                {
                                    // Detail columns by prefix length. 38 is code 3, branch 3,
                                    // company 4, date 6, amount 12 and a 10-digit account at 28.
                                    // 40 is the same with a 12-digit account. 46 uses branch 4,
                                    // company 5 and a 16-digit account starting at 30.
                                    if (_numeric_line_record.Length == 40)
                                    {
                                        _lr_account_number = line.Substring(28, 12);
                                        _lr_branch_code = line.Substring(3, 3);
                                        _lr_company_code = line.Substring(6, 4);
                                        _lr_payroll_date = line.Substring(10, 6);
                                        _lr_net_amount = line.Substring(16, 12);
                                    }
                                    if (_numeric_line_record.Length == 38)
                                    {
                                        _lr_account_number = line.Substring(28, 10);
                                        _lr_branch_code = line.Substring(3, 3);
                                        _lr_company_code = line.Substring(6, 4);
                                        _lr_payroll_date = line.Substring(10, 6);
                                        _lr_net_amount = line.Substring(16, 12);
                                    }

                                    if (_numeric_line_record.Length == 46)
                                    {
                                        _lr_account_number = line.Substring(30, 16);
                                        _lr_branch_code = line.Substring(3, 4);
                                        _lr_company_code = line.Substring(7, 5);
                                        _lr_payroll_date = line.Substring(12, 6);
                                        _lr_net_amount = line.Substring(18, 12);

                                    }

                                    // Names follow the prefix. In fixed form the last name is the
                                    // next 20 characters and the first name is the rest, so an
                                    // 80-character line has the last name at 40 to 59 and the
                                    // first name at 60 to 79. In comma form the text after the
                                    // prefix is the last name and the text after the comma is the
                                    // first name. A blank first name is replaced by the last name.
                                    if (_numeric_line_record.Length == 40)
                                    {
                                        if (_array_of_csv_value.Length == 2)
                                        {
                                            _array_of_account_name = _array_of_csv_value[0].Substring(40).Split(',');
                                            _lr_last_name = _array_of_account_name[0];
                                            _lr_first_name = _array_of_csv_value[1];
                                            if (_lr_first_name.Trim() == string.Empty)
                                            {
                                                _lr_first_name = _array_of_account_name[0];
                                            }
                                            _lr_fullname = _lr_last_name + ", " + _lr_first_name;

                                        }
                                        else
                                        {
                                            _lr_last_name = line.Substring(40, 20).Trim();
                                            _lr_first_name = line.Substring(60, line.Length - 60).Trim();
                                            _lr_fullname = _lr_last_name + ", " + _lr_first_name;
                                        }
                                    }
                                    else if (_numeric_line_record.Length == 38)
                                    {
                                        if (_array_of_csv_value.Length == 2)
                                        {
                                            _array_of_account_name = _array_of_csv_value[0].Substring(38).Split(',');
                                            _lr_last_name = _array_of_account_name[0];
                                            _lr_first_name = _array_of_csv_value[1];
                                            if (_lr_first_name.Trim() == string.Empty)
                                            {
                                                _lr_first_name = _array_of_account_name[0];
                                            }
                                            _lr_fullname = _lr_last_name + ", " + _lr_first_name;

                                        }
                                        else
                                        {
                                            _lr_last_name = line.Substring(38, 20).Trim();
                                            _lr_first_name = line.Substring(58, line.Length - 58).Trim();
                                            _lr_fullname = _lr_last_name + ", " + _lr_first_name;
                                        }
                                    }
                                    else if (_numeric_line_record.Length == 46)
                                    {
                                        if (_array_of_csv_value.Length == 2)
                                        {
                                            _array_of_account_name = _array_of_csv_value[0].Substring(46).Split(',');
                                            _lr_last_name = _array_of_account_name[0];
                                            _lr_first_name = _array_of_csv_value[1];
                                            if (_lr_first_name.Trim() == string.Empty)
                                            {
                                                _lr_first_name = _array_of_account_name[0];
                                            }
                                            _lr_fullname = _lr_last_name + ", " + _lr_first_name;

                                        }
                                        else
                                        {
                                            _lr_last_name = line.Substring(46, 20).Trim();
                                            _lr_first_name = line.Substring(66, line.Length - 66).Trim();
                                            _lr_fullname = _lr_last_name + ", " + _lr_first_name;
                                        }
                                    }




                                    _lr_code = line.Substring(0, 3);
                                }
                                else if (line.Substring(0, 3) == "323")
                                {
                                    // Cash-card lines use the 3/4/6/12 columns, and their accounts
                                    // are always 16 digits at column 28.
                                    _lr_branch_code = line.Substring(3, 3);
                                    _lr_company_code = line.Substring(6, 4);
                                    _lr_payroll_date = line.Substring(10, 6);
                                    _lr_net_amount = line.Substring(16, 12);
                                    _lr_account_number = line.Substring(28, 16);
                                    // The 323 prefix is 44 digits: 3+3+4+6+12 columns plus the
                                    // 16-digit account. In fixed form the names start at 58, so
                                    // characters 44 to 57 are skipped. On a 98-character line the
                                    // last name is 58 to 77 and the first name 78 to 97.
                                    if (_numeric_line_record.Length == 44)
                                    {
                                        if (_array_of_csv_value.Length == 2)
                                        {
                                            _array_of_account_name = _array_of_csv_value[0].Substring(44).Split(',');
                                            _lr_last_name = _array_of_account_name[0];
                                            _lr_first_name = _array_of_csv_value[1];
                                            if (_lr_first_name.Trim() == string.Empty)
                                            {
                                                _lr_first_name = _array_of_account_name[0];
                                            }
                                            _lr_fullname = _lr_last_name + ", " + _lr_first_name;
                                        }
                                        else
                                        {
                                            _lr_last_name = line.Substring(58, 20).Trim();
                                            _lr_first_name = line.Substring(78, line.Length - 78).Trim();
                                            _lr_fullname = _lr_last_name + ", " + _lr_first_name;
                                        }

                                    }
                                    else if (_numeric_line_record.Length == 38)
                                    {
                                        if (_array_of_csv_value.Length == 2)
                                        {
                                            _array_of_account_name = _array_of_csv_value[0].Substring(38).Split(',');
                                            _lr_last_name = _array_of_account_name[0];
                                            _lr_first_name = _array_of_csv_value[1];
                                            if (_lr_first_name.Trim() == string.Empty)
                                            {
                                                _lr_first_name = _array_of_account_name[0];
                                            }
                                            _lr_fullname = _lr_last_name + ", " + _lr_first_name;

                                        }
                                        else
                                        {
                                            _lr_last_name = line.Substring(38, 20).Trim();
                                            _lr_first_name = line.Substring(58, line.Length - 58).Trim();
                                            _lr_fullname = _lr_last_name + ", " + _lr_first_name;
                                        }
                                    }
                                    _lr_code = line.Substring(0, 3);
                                }
                                else
                                {
                                    // Codes other than 052/323/099 never reach here because
                                    // is_valid_detail_code rejected them above. For 099 this sets
                                    // the declared record count from the last 10 columns (28 to 37,
                                    // or 30 to 39 on a 40-character trailer).
                                    if (Convert.ToInt32(line.Substring(0, 3)) == 99)
                                    {
                                        _lr_account_number = string.Empty;
                                        _lr_last_name = string.Empty;
                                        _lr_first_name = string.Empty;
                                        _lr_fullname = string.Empty;
                                        _tr_grand_total_record = line.Substring(line.Length - 10, 10);
                                        PayrollClass.has_trailer = true;
                                    }
                                }

                                // All three codes go through the validator. The trailer call also
                                // passes the declared count and the amount total built up from the
                                // detail lines.
                                set_parameters_to_validator();
                                error_rec = string.Empty;
                                error_rec = cs_validator.execute_fastbuck_validator();
                                // 052 and 323 lines both become rows in the same payroll tables.
                                // Only trailer failures are shown in a message box, and in BRANCH
                                // mode they also drop both tables and end the load.
                                if (Convert.ToInt32(line.Substring(0, 3)) == 52)
                                {
                                    if (error_rec == string.Empty)
                                    {
                                        insert_record_to_table(dt);
                                    }
                                    else
                                    {
                                        insert_record_err_to_table(dt_err);
                                    }
                                }
                                else if (Convert.ToInt32(line.Substring(0, 3)) == 323)
                                {
                                    if (error_rec == string.Empty)
                                    {
                                        insert_record_to_table(dt);
                                    }
                                    else
                                    {
                                        insert_record_err_to_table(dt_err);
                                    }

                                }
                                else
                                {
                                    if (error_rec != string.Empty)
                                    {
                                        if (error_rec != string.Empty)
                                        {
                                            MessageBox.Show(error_rec, "ELRANIX Upload File Generator System");
                                            if (PayrollClass.run_mode == "BRANCH")
                                            {
                                                this.dt.Clear();
                                                this.dt = null;
                                                this.dt_err.Clear();
                                                this.dt_err = null;
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // End of file. Without a trailer the wording depends on run mode:
                            // CLIENT gets the short text, and every other mode gets the longer
                            // one.
                            is_loop = false;

                                if (PayrollClass.has_trailer == false)
                                {
                                    if (PayrollClass.run_mode == "CLIENT")
                                    {
                                        error_msg = "INVALID FILE STRUCTURE. File has no Trailer Record!";
                                    }
                                    else
                                    {
                                        error_msg = "INVALID FILE STUCTURE.  File has no Trailer Record. " + System.Environment.NewLine + "Please request client to submit correct Payroll File.";
                                    }
                                    return;
                                }

                            break;
                        }
                    }
                    }
                    finally
                    {
                        reader.close_input();
                    }
                }
            }
        }

        /// <summary>
        /// Loads the fixed-width cash-card layout: 323 detail lines and a 099 trailer, with the
        /// same three-digit code check and prefix rules as the UPS loader. Rows are written through
        /// the cash-card insert methods. These pad accounts to 16 digits, and their amount
        /// formatting divides CCC amounts by 100.
        /// </summary>
        private void load_ccc_input_source(System.Data.DataTable dt, System.Data.DataTable dt_err)
        {
            io_file reader = new io_file();
            bool is_loop = true;
            string line;

            int iLines = 0;
            PayrollClass.is_ups_with_csv_acct_once = false;
            class_msg.post_back_msg("CCC INPUT FILE....");
            if (reader != null)
            {
                if (reader.open_input(file_path))
                {
                    try
                    {
                    while (is_loop)
                    {
                        line = reader.readLine();
                        class_msg.post_back_msg("READING FILE RECORD NUMBER: " + iLines);
                        if (line != null)
                        {

                            PayrollClass.is_ups_with_csv_accountname = false;
                            _array_of_csv_value = null;
                            _array_of_csv_value = line.Split(',');
                            if (_array_of_csv_value != null)
                            {
                                if (_array_of_csv_value.Length == 2)
                                {
                                    PayrollClass.is_ups_with_csv_accountname = true;
                                    PayrollClass.is_ups_with_csv_acct_once = true;
                                }
                            }

                            if (line.Trim().Length > 0)
                            {
                                iLines = iLines + 1;
                                error_msg = cs_validator.is_valid_detail_code(line.Substring(0, 3));
                                if (error_msg != string.Empty)
                                {
                                    return;
                                }
                                _numeric_line_record = construc_numeric_line_record(line);
                                if (_numeric_line_record == string.Empty)
                                {
                                    if (PayrollClass.run_mode == "CLIENT")
                                    {
                                        error_msg = "INVALID FILE STRUCTURE!" + System.Environment.NewLine + "Please refer to the File Layout provided by the Bank.";
                                    }
                                    else
                                    {
                                        error_msg = "INVALID FILE STRUCTURE.  Please provide the client with the correct file layout" + System.Environment.NewLine + "and advise them to submit a new Payroll File in accordance with the prescribed layout!" + System.Environment.NewLine + System.Environment.NewLine;
                                    }
                                    if (_line_error_message != null && _line_error_message != string.Empty)
                                    {
                                        error_msg = error_msg + _line_error_message;
                                        return;
                                    }
                                }

                                // These columns are cut before the code is examined, so every
                                // line, the trailer included, is read with the branch 3, company
                                // 4, date 6, amount 12 offsets.
                                _lr_branch_code = line.Substring(3, 3);
                                _lr_company_code = line.Substring(6, 4);
                                _lr_payroll_date = line.Substring(10, 6);
                                _lr_net_amount = line.Substring(16, 12);

                                _lr_code = line.Substring(0, 3);

                                // In BRANCH mode the first line seeds the session branch and company.
                                if (PayrollClass.run_mode == "BRANCH" && iLines == 1)
                                {
                                    PayrollClass.branch_code = _lr_branch_code;
                                    PayrollClass.company_code = _lr_company_code;

                                }

                                // A 323 account is 16 digits at column 28. Names are handled as in
                                // the UPS loader's 323 branch.
                                if (line.Substring(0, 3) == "323")
                                {
                                    _lr_account_number = line.Substring(28, 16);

                                    if (_numeric_line_record.Length == 44)
                                    {
                                        if (_array_of_csv_value.Length == 2)
                                        {
                                            _array_of_account_name = _array_of_csv_value[0].Substring(44).Split(',');
                                            _lr_last_name = _array_of_account_name[0];
                                            _lr_first_name = _array_of_csv_value[1];
                                            if (_lr_first_name.Trim() == string.Empty)
                                            {
                                                _lr_first_name = _array_of_account_name[0];
                                            }
                                            _lr_fullname = _lr_last_name + ", " + _lr_first_name;
                                        }
                                        else
                                        {
                                            _lr_last_name = line.Substring(58, 20).Trim();
                                            _lr_first_name = line.Substring(78, line.Length - 78).Trim();
                                            _lr_fullname = _lr_last_name + ", " + _lr_first_name;
                                        }

                                    }
                                    else if (_numeric_line_record.Length == 38)
                                    {
                                        if (_array_of_csv_value.Length == 2)
                                        {
                                            _array_of_account_name = _array_of_csv_value[0].Substring(38).Split(',');
                                            _lr_last_name = _array_of_account_name[0];
                                            _lr_first_name = _array_of_csv_value[1];
                                            if (_lr_first_name.Trim() == string.Empty)
                                            {
                                                _lr_first_name = _array_of_account_name[0];
                                            }
                                            _lr_fullname = _lr_last_name + ", " + _lr_first_name;

                                        }
                                        else
                                        {
                                            _lr_last_name = line.Substring(38, 20).Trim();
                                            _lr_first_name = line.Substring(58, line.Length - 58).Trim();
                                            _lr_fullname = _lr_last_name + ", " + _lr_first_name;
                                        }
                                    }
                                    _lr_code = line.Substring(0, 3);
                                }
                                else
                                {
                                    if (Convert.ToInt32(line.Substring(0, 3)) == 99)
                                    {
                                        _lr_account_number = string.Empty;
                                        _lr_last_name = string.Empty;
                                        _lr_first_name = string.Empty;
                                        _lr_fullname = string.Empty;
                                        // The declared count is the 10 characters from column 28,
                                        // right after the 12-digit amount.
                                        _tr_grand_total_record = line.Substring(28, 10);
                                        PayrollClass.has_trailer = true;
                                    }
                                }

                                set_parameters_to_validator();
                                error_rec = string.Empty;
                                error_rec = cs_validator.execute_fastbuck_validator();
                                // 052 and 323 lines are both written through the cash-card
                                // inserts, so their rejected rows carry TransCode 323.
                                if (Convert.ToInt32(line.Substring(0, 3)) == 52)
                                {
                                    if (error_rec == string.Empty)
                                    {
                                        insert_record_to_table_cash(dt);
                                    }
                                    else
                                    {
                                        insert_record_err_to_table_cash(dt_err);
                                    }
                                }
                                else if (Convert.ToInt32(line.Substring(0, 3)) == 323)
                                {
                                    if (error_rec == string.Empty)
                                    {
                                        insert_record_to_table_cash(dt);
                                    }
                                    else
                                    {
                                        insert_record_err_to_table_cash(dt_err);
                                    }

                                }
                                else
                                {
                                    if (error_rec != string.Empty)
                                    {
                                        if (error_rec != string.Empty)
                                        {
                                            MessageBox.Show(error_rec, "ELRANIX Upload File Generator System");
                                            if (PayrollClass.run_mode == "BRANCH")
                                            {
                                                this.dt.Clear();
                                                this.dt = null;
                                                this.dt_err.Clear();
                                                this.dt_err = null;
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            is_loop = false;

                            if (PayrollClass.has_trailer == false)
                            {
                                if (PayrollClass.run_mode == "CLIENT")
                                {
                                    error_msg = "INVALID FILE STRUCTURE. File has no Trailer Record!";
                                }
                                else
                                {
                                    error_msg = "INVALID FILE STUCTURE.  File has no Trailer Record. " + System.Environment.NewLine + "Please request client to submit correct Payroll File.";
                                }
                                return;
                            }

                            break;
                        }
                    }
                    }
                    finally
                    {
                        reader.close_input();
                    }
                }
            }
        }
              
        /// <summary>
        /// Loads the PDE layout, whose lines start with a one-digit code: 0 for header, 1 for
        /// detail and 9 for trailer. A detail holds a 10-digit account from column 1 and an
        /// 11-digit amount from column 11. The trailer holds a 5-digit count at column 23. Date,
        /// branch and company come from the session defaults, and names are fixed placeholder text.
        /// </summary>
        private void load_pde_input_source(System.Data.DataTable dt, System.Data.DataTable dt_err)
        {
            io_file reader = new io_file();
            bool is_loop = true;
            string line;

            int iLines = 0;
            PayrollClass.is_ups_with_csv_acct_once = false;
            class_msg.post_back_msg("PDE INPUT FILE....");
            if (reader != null)
            {
                if (reader.open_input(file_path))
                {
                    try
                    {
                    while (is_loop)
                    {
                        line = reader.readLine();
                        class_msg.post_back_msg("READING FILE RECORD NUMBER: " + (iLines - 2));
                        if (line != null)
                        {
                            // Lines starting with any other character are ignored. Empty lines never
                            // get here, as readLine passes over them.
                            if (line.Substring(0, 1) == "0" || line.Substring(0, 1) == "1" || line.Substring(0, 1) == "9")
                            {
                                PayrollClass.is_ups_with_csv_accountname = false;
                                _array_of_csv_value = null;
                                _array_of_csv_value = line.Split(',');
                                if (_array_of_csv_value != null)
                                {
                                    if (_array_of_csv_value.Length == 2)
                                    {
                                        PayrollClass.is_ups_with_csv_accountname = true;
                                        PayrollClass.is_ups_with_csv_acct_once = true;
                                    }
                                }

                                if (line.Trim().Length > 0)
                                {
                                    iLines = iLines + 1;
                                    // Only the first character is passed to
                                    // is_valid_detail_pde_code here, whereas the detector passes
                                    // it two characters.
                                    error_msg = cs_validator.is_valid_detail_pde_code(line.Substring(0, 1));
                                    if (error_msg != string.Empty)
                                    {
                                        return;
                                    }
                                    _numeric_line_record = construc_numeric_line_pde_record(line);
                                    if (_numeric_line_record == string.Empty)
                                    {
                                        if (PayrollClass.run_mode == "CLIENT")
                                        {
                                            error_msg = "INVALID FILE STRUCTURE!" + System.Environment.NewLine + "Please refer to the File Layout provided by the Bank.";
                                        }
                                        else
                                        {
                                            error_msg = "INVALID FILE STRUCTURE.  Please provide the client with the correct file layout" + System.Environment.NewLine + "and advise them to submit a new Payroll File in accordance with the prescribed layout!" + System.Environment.NewLine + System.Environment.NewLine;
                                        }
                                        if (_line_error_message != null && _line_error_message != string.Empty)
                                        {
                                            error_msg = error_msg + _line_error_message;
                                            return;
                                        }
                                    }

                                    // PDE lines carry no date, branch or company, so every line
                                    // takes the session defaults.
                                    _lr_payroll_date = PayrollClass.firstdate;
                                    _lr_branch_code = PayrollClass.firstbranch;
                                    _lr_company_code = PayrollClass.firstcompany;

                                    if (line.Substring(0, 1) == "0")
                                    {
                                        _lr_code = line.Substring(0, 1);

                                    }

                                    if (line.Substring(0, 1) == "1")
                                    {
                                        _lr_account_number = line.Substring(1, 10);
                                        // Amounts are 11 digits with two implied decimals:
                                        // "00000150050" is shown as 1,500.50 by
                                        // convert_amount_to_readable_form.
                                        _lr_net_amount = line.Substring(11, 11);
                                        _lr_code = line.Substring(0, 1);

                                        _lr_last_name = "No last mame in file";
                                        _lr_first_name = "No first name in file";
                                        _lr_fullname = _lr_last_name + ", " + _lr_first_name;

                                        _lr_code = line.Substring(0, 1);
                                    }
                                    else
                                    {
                                        if (line.Substring(0, 1) == "9")
                                        {
                                            _lr_account_number = string.Empty;
                                            _lr_last_name = string.Empty;
                                            _lr_first_name = string.Empty;
                                            _lr_fullname = string.Empty;
                                            // The declared count is five characters starting at
                                            // column 23, which is why
                                            // construc_numeric_line_pde_record requires trailers
                                            // of at least 28 characters.
                                            _tr_grand_total_record = line.Substring(23, 5);
                                            PayrollClass.has_trailer = true;
                                            _lr_code = line.Substring(0, 1);
                                        }
                                    }

                                    // The header only has its length checked. Details and the
                                    // trailer go to execute_fastbuck_validator_pde, and only
                                    // details become rows.
                                    if (_lr_code == "1" || _lr_code == "9")
                                    {
                                        set_parameters_to_validator_pde();
                                        error_rec = string.Empty;
                                        error_rec = cs_validator.execute_fastbuck_validator_pde();
                                        if (line.Substring(0, 1) == "1")
                                        {
                                            if (error_rec == string.Empty)
                                            {
                                                insert_record_to_table(dt);
                                            }
                                            else
                                            {
                                                insert_record_err_to_table(dt_err);
                                            }
                                        }
                                        else
                                        {
                                            if (error_rec != string.Empty)
                                            {
                                                if (error_rec != string.Empty)
                                                {
                                                    MessageBox.Show(error_rec, "ELRANIX Upload File Generator System");
                                                    if (PayrollClass.run_mode == "BRANCH")
                                                    {
                                                        this.dt.Clear();
                                                        this.dt = null;
                                                        this.dt_err.Clear();
                                                        this.dt_err = null;
                                                        return;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            is_loop = false;

                            if (PayrollClass.has_trailer == false)
                            {
                                if (PayrollClass.run_mode == "CLIENT")
                                {
                                    error_msg = "INVALID FILE STRUCTURE. File has no Trailer Record!";
                                }
                                else
                                {
                                    error_msg = "INVALID FILE STUCTURE.  File has no Trailer Record. " + System.Environment.NewLine + "Please request client to submit correct Payroll File.";
                                }
                                return;
                            }

                        }
                    }
                    }
                    finally
                    {
                        reader.close_input();
                    }
                }
            }
        }

        /// <summary>
        /// Reads the payroll Excel sheet through the ACE OLE DB provider with HDR=NO, so columns
        /// are named F1 to F4: account, last name, first name and amount. Each row up to the count
        /// bound is validated and written to one table or the other.
        /// </summary>
        private void load_xls_input_source(System.Data.DataTable dt, System.Data.DataTable dt_err)
        {
            string filename = file_path;
            string connectionstring;
         
            if (System.IO.File.Exists(filename))
            {

                try
                {
                    connectionstring = string.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source='" + filename.ToString() + "';Extended Properties='Excel 12.0;HDR=NO;IMEX=2;'");

                    OleDbConnection oconn = new OleDbConnection(connectionstring);
                    oconn.Open();

                    DataTable dtsheet = oconn.GetSchema("Tables");
                    // Row 0 of the schema table is taken as the sheet, and column 2 of that row is
                    // TABLE_NAME. When there are several sheets, the provider decides which one
                    // comes first.
                    DataRow schemaRow = dtsheet.Rows[0];
                    dtsheet.Select();
                    string sheet1 = schemaRow[2].ToString();
                    // The connection is needed only for the schema. Each adapter opens and closes
                    // its own connection from the same string when Fill runs.
                    oconn.Close();

                    // Only the first four columns are read; any later columns in the sheet are
                    // ignored.
                    string Query = string.Format("select F1,F2,F3,F4 from [{0}]", sheet1);

                    OleDbDataAdapter oda = new OleDbDataAdapter(Query, connectionstring);

                    string Countquerystring = string.Format("select count(F4) from [{0}]", sheet1);

                    OleDbDataAdapter count = new OleDbDataAdapter(Countquerystring, connectionstring);

                    // This local DataSet shadows the field ds, so the sheet data never reaches the
                    // DataSet that load_payroll_record returns.
                    DataSet ds = new DataSet();

                    oda.Fill(ds);

                    DataSet DataPayCount = new DataSet();
                    count.Fill(DataPayCount);

                    // count(F4) skips blank amounts, while the data rows include them, so each
                    // blank amount met moves the loop bound one row on; rows after the last amount
                    // are left out.
                    int getcount = int.Parse(DataPayCount.Tables[0].Rows[0][0].ToString());
                    // The count is published as PayrollClass.linecount before the loop raises its
                    // own bound.
                    PayrollClass.linecount = getcount;

                    for (int i = 0; i < getcount; i++)
                    {
                        if (ds.Tables[0].Rows[i][3] == DBNull.Value) getcount++;
                        _lr_account_number = ds.Tables[0].Rows[i][0].ToString();
                        PayrollClass.getaccount = _lr_account_number;
                        _lr_last_name = ds.Tables[0].Rows[i][1].ToString();
                        _lr_first_name = ds.Tables[0].Rows[i][2].ToString();
                        _lr_fullname = _lr_last_name.Trim() + "," + _lr_first_name.Trim();
                        _lr_net_amount = ds.Tables[0].Rows[i][3].ToString();

                        _numeric_line_record = _lr_net_amount.Replace(".", "") + _lr_account_number;

                        PayrollClass.company_code = PayrollClass.firstcompany;
                        _lr_payroll_date = PayrollClass.firstdate;
                        PayrollClass.branch_code = PayrollClass.firstbranch;

                        // Missing values only raise a warning; the row is still validated and
                        // written.
                        if (_lr_account_number == "" || _lr_first_name == "" || _lr_last_name == "" || _lr_net_amount == "")
                        {
                            MessageBox.Show("INVALID Excel File Structure.Account Number/First Name/Last Name Should be Supplied");
                        }
                        // This loader does not set _lr_code. On a fresh instance,
                        // set_parameters_to_validator therefore takes its empty-code branch,
                        // counting each row and filling detail and trailer fields alike.
                        set_parameters_to_validator();
                        error_rec = string.Empty;
                        error_rec = cs_validator.execute_fastbuck_validator();



                        if (error_rec == string.Empty)
                        {
                            insert_record_to_table(dt);
                        }
                        else
                        {
                            if (error_rec != string.Empty)
                            {
                                    insert_record_err_to_table(dt_err);
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // Any failure (provider missing, locked file, bad row) ends the load and is
                    // reported through error_msg, so the caller drops the rows added before it.
                    error_msg = ex.Message;
                    MessageBox.Show(ex.Message + ex.StackTrace);
                }
            }
            else
            {
                MessageBox.Show("No File is Selected");

            }

        }

        /// <summary>
        /// Cash-card version. It reads an Excel 97-2003 sheet through the Jet OLE DB provider,
        /// validates with execute_fastbuck_validator_cash and writes through the cash-card insert
        /// methods. Any failure is reported only as "Wrong File Format", and the exception text is
        /// not kept.
        /// </summary>
        private void load_xls_input_source_cashcard(System.Data.DataTable dt, System.Data.DataTable dt_err)
        {
            string filename = file_path;
            string connectionstring;

            if (System.IO.File.Exists(filename))
            {

                try
                {
                    connectionstring = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source='" + filename.ToString() + "';Extended Properties='Excel 8.0;HDR=NO;IMEX=1;'");

                    OleDbConnection oconn = new OleDbConnection(connectionstring);
                    oconn.Open();

                    DataTable dtsheet = oconn.GetSchema("Tables");
                    DataRow schemaRow = dtsheet.Rows[0];
                    dtsheet.Select();
                    string sheet1 = schemaRow[2].ToString();
                    oconn.Close();

                    string Query = string.Format("select F1,F2,F3,F4 from [{0}]", sheet1);

                    OleDbDataAdapter oda = new OleDbDataAdapter(Query, connectionstring);

                    string Countquerystring = string.Format("select count(F1) from [{0}]", sheet1);

                    OleDbDataAdapter count = new OleDbDataAdapter(Countquerystring, connectionstring);

                    DataSet ds = new DataSet();

                    oda.Fill(ds);

                    DataSet DataPayCount = new DataSet();
                    count.Fill(DataPayCount);

                    // Rows are counted by the account column F1 here, not by the amount column as
                    // in the payroll sheet loader.
                    int getcount = int.Parse(DataPayCount.Tables[0].Rows[0][0].ToString());
                    PayrollClass.linecount = getcount;

                    for (int i = 0; i < getcount; i++)
                    {
                        // As in the payroll loader, a blank account moves the bound one row on.
                        if (ds.Tables[0].Rows[i][0] == DBNull.Value) getcount++;
                        _lr_account_number = ds.Tables[0].Rows[i][0].ToString();
                        PayrollClass.getaccount = _lr_account_number;
                        _lr_last_name = ds.Tables[0].Rows[i][1].ToString();
                        _lr_first_name = ds.Tables[0].Rows[i][2].ToString();
                        _lr_fullname = _lr_last_name.Trim() + "," + _lr_first_name.Trim();
                        _lr_net_amount = ds.Tables[0].Rows[i][3].ToString();

                        _numeric_line_record = _lr_net_amount.Replace(".", "") + _lr_account_number;

                        PayrollClass.company_code = PayrollClass.firstcompany;
                        _lr_payroll_date = PayrollClass.firstdate;
                        PayrollClass.branch_code = PayrollClass.firstbranch;

                        if (_lr_account_number == "" || _lr_first_name == "" || _lr_last_name == "" || _lr_net_amount == "")
                        {
                            MessageBox.Show("INVALID FILE STRUCTURE. File has invalid Record!");
                        }
                        set_parameters_to_validator();
                        error_rec = string.Empty;
                        error_rec = cs_validator.execute_fastbuck_validator_cash();



                        if (error_rec == string.Empty)
                        {
                            insert_record_to_table_cash(dt);
                        }
                        else
                        {
                                insert_record_err_to_table_cash(dt_err);
                        }
                    }
                }
                catch
                {
                    error_msg = "Wrong File Format";
                    MessageBox.Show("Wrong File Format");
                }
            }
            else
            {
                MessageBox.Show("No File is Selected");

            }

        }

        /// <summary>
        /// Accepted-row schema in which every column is typed string. The insert methods use other
        /// casings ("accountno", "brcode"), which still resolve because DataRow lookup by name
        /// falls back to a case-insensitive match.
        /// </summary>
        private System.Data.DataTable construct_table_structure()
        {
            System.Data.DataTable dt_pr = new System.Data.DataTable();
            dt_pr.Columns.Add(new System.Data.DataColumn("BrCode", System.Type.GetType("System.String")));
            dt_pr.Columns.Add(new System.Data.DataColumn("BrName", System.Type.GetType("System.String")));
            dt_pr.Columns.Add(new System.Data.DataColumn("Date", System.Type.GetType("System.String")));
            dt_pr.Columns.Add(new System.Data.DataColumn("Amount", System.Type.GetType("System.String")));
            dt_pr.Columns.Add(new System.Data.DataColumn("AccountNo", System.Type.GetType("System.String")));
            dt_pr.Columns.Add(new System.Data.DataColumn("emp_name", System.Type.GetType("System.String")));
            dt_pr.Columns.Add(new System.Data.DataColumn("maint_branch", System.Type.GetType("System.String")));
            dt_pr.Columns.Add(new System.Data.DataColumn("comp_name", System.Type.GetType("System.String")));
            dt_pr.Columns.Add(new System.Data.DataColumn("dacct_no", System.Type.GetType("System.String")));
            dt_pr.Columns.Add(new System.Data.DataColumn("prepby", System.Type.GetType("System.String")));
            dt_pr.Columns.Add(new System.Data.DataColumn("checkby", System.Type.GetType("System.String")));
            dt_pr.Columns.Add(new System.Data.DataColumn("app1", System.Type.GetType("System.String")));
            dt_pr.Columns.Add(new System.Data.DataColumn("app2", System.Type.GetType("System.String")));
            dt_pr.Columns.Add(new System.Data.DataColumn("SourceFile", System.Type.GetType("System.String")));
	        dt_pr.Columns.Add(new System.Data.DataColumn("ServiceFee", System.Type.GetType("System.String")));
            dt_pr.Columns.Add(new System.Data.DataColumn("Currency", System.Type.GetType("System.String")));
            dt_pr.Columns.Add(new System.Data.DataColumn("CurrCode", System.Type.GetType("System.String")));

            return dt_pr;
        }

        /// <summary>
        /// Rejected-row schema with 14 string columns. Error carries the validator's message, and
        /// TransCode carries the record type ("052" or "323") chosen by the insert method.
        /// </summary>
        private System.Data.DataTable construct_table_structure2()
        {
            System.Data.DataTable dt_err = new System.Data.DataTable();
            dt_err.Columns.Add(new System.Data.DataColumn("TransCode", System.Type.GetType("System.String")));
            dt_err.Columns.Add(new System.Data.DataColumn("BrchCode", System.Type.GetType("System.String")));
            dt_err.Columns.Add(new System.Data.DataColumn("CompCode", System.Type.GetType("System.String")));
            dt_err.Columns.Add(new System.Data.DataColumn("CompName", System.Type.GetType("System.String")));
            dt_err.Columns.Add(new System.Data.DataColumn("PayDate", System.Type.GetType("System.String")));
            dt_err.Columns.Add(new System.Data.DataColumn("Amount", System.Type.GetType("System.String")));
            dt_err.Columns.Add(new System.Data.DataColumn("AccountNo", System.Type.GetType("System.String")));
            dt_err.Columns.Add(new System.Data.DataColumn("EmpName", System.Type.GetType("System.String")));
            dt_err.Columns.Add(new System.Data.DataColumn("Error", System.Type.GetType("System.String")));
            dt_err.Columns.Add(new System.Data.DataColumn("DAcct_No", System.Type.GetType("System.String")));
            dt_err.Columns.Add(new System.Data.DataColumn("SourceFile", System.Type.GetType("System.String")));
            dt_err.Columns.Add(new System.Data.DataColumn("Maint_Branch", System.Type.GetType("System.String")));
            dt_err.Columns.Add(new System.Data.DataColumn("prepby", System.Type.GetType("System.String")));
            dt_err.Columns.Add(new System.Data.DataColumn("app1", System.Type.GetType("System.String")));
            return dt_err;
        }

        /// <summary>
        /// Fills an accepted row from the current _lr_* fields and the PayrollClass session values,
        /// converting amount and date to display form. UPS accounts are left-padded to 16 digits,
        /// so "001234567890" is stored as "0000001234567890". BrName receives the session company
        /// code. AcceptChanges leaves the new row in the Unchanged state.
        /// </summary>
        private void insert_record_to_table(System.Data.DataTable dt)
        {
            System.Data.DataRow dr_new = dt.NewRow();
            string _lr_account_number2;
            if(PayrollClass.fastback_input_type == "UPS_FILE")
            {
                _lr_account_number2 = _lr_account_number.PadLeft(16,'0');
            }
            else
            {
                _lr_account_number2 = _lr_account_number;
            }
            dr_new["accountno"] = _lr_account_number2;
            dr_new["emp_name"] = _lr_fullname.Trim().ToUpper();
            dr_new["amount"] = convert_amount_to_readable_form(_lr_net_amount.Trim());
            dr_new["date"] = convert_date_to_readable_form(_lr_payroll_date.Trim());
            dr_new["dacct_no"] = PayrollClass.debit_account_no;
            dr_new["maint_branch"] = PayrollClass.maintaining_branch;
            dr_new["comp_name"] = PayrollClass.company_name;
            dr_new["prepby"] = PayrollClass.prepared_by;
            dr_new["checkby"] = PayrollClass.checked_by;
            dr_new["app1"] = PayrollClass.approver_1;
            dr_new["app2"] = PayrollClass.approver_2;
            dr_new["brcode"] = PayrollClass.branch_code;
            dr_new["brname"] = PayrollClass.company_code;
            dr_new["SourceFile"] = PayrollClass.source_file;

			// A service fee is set only in BRANCH mode when dbm_mode equals the session company
			// code; otherwise the column gets 0.
			if (PayrollClass.run_mode == "BRANCH" && PayrollClass.dbm_mode == PayrollClass.company_code)
			{
				dr_new["ServiceFee"] = PayrollClass.service_fee;
			}
			else
			{
				dr_new["ServiceFee"] = 0;
			}

            // Any currency other than USD, an empty value included, is written as PESO with code
            // P.
            if (PayrollClass.currency == "USD")
                dr_new["Currency"] = "DOLLAR";
            else
                dr_new["Currency"] = "PESO";

            if (PayrollClass.currency == "USD")
                dr_new["CurrCode"] = "$";
            else
                dr_new["CurrCode"] = "P";


            dt.Rows.Add(dr_new);
            dt.AcceptChanges();

        }

        /// <summary>
        /// Cash-card counterpart. Padding to 16 digits applies only to CCC files, and amounts go
        /// through convert_amount_to_readable_form_cash, which divides only CCC amounts by 100.
        /// </summary>
        private void insert_record_to_table_cash(System.Data.DataTable dt)
        {
            System.Data.DataRow dr_new = dt.NewRow();
            string _lr_account_number2;
            if (PayrollClass.fastback_input_type == "CCC_FILE")
            {
                _lr_account_number2 = _lr_account_number.PadLeft(16, '0');
            }
            else
            {
                _lr_account_number2 = _lr_account_number;
            }
            dr_new["accountno"] = _lr_account_number2;
            dr_new["emp_name"] = _lr_fullname.Trim().ToUpper();
            dr_new["amount"] = convert_amount_to_readable_form_cash(_lr_net_amount.Trim());
            dr_new["date"] = convert_date_to_readable_form(_lr_payroll_date.Trim());
            dr_new["dacct_no"] = PayrollClass.debit_account_no;
            dr_new["maint_branch"] = PayrollClass.maintaining_branch;
            dr_new["comp_name"] = PayrollClass.company_name;
            dr_new["prepby"] = PayrollClass.prepared_by;
            dr_new["checkby"] = PayrollClass.checked_by;
            dr_new["app1"] = PayrollClass.approver_1;
            dr_new["app2"] = PayrollClass.approver_2;
            dr_new["brcode"] = PayrollClass.branch_code;
            dr_new["brname"] = PayrollClass.company_code;
            dr_new["SourceFile"] = PayrollClass.source_file;

            if (PayrollClass.run_mode == "BRANCH" && PayrollClass.dbm_mode == PayrollClass.company_code)
            {
                dr_new["ServiceFee"] = PayrollClass.service_fee;
            }
            else
            {
                dr_new["ServiceFee"] = 0;
            }

            if (PayrollClass.currency == "USD")
                dr_new["Currency"] = "DOLLAR";
            else
                dr_new["Currency"] = "PESO";

            if (PayrollClass.currency == "USD")
                dr_new["CurrCode"] = "$";
            else
                dr_new["CurrCode"] = "P";


            dt.Rows.Add(dr_new);
            dt.AcceptChanges();

        }

        /// <summary>
        /// Fills a rejected row. TransCode is always "052", whatever the line's code. For XLS and
        /// XLSX files the branch, company and date come from the session defaults rather than the
        /// line. The account is stored unpadded, unlike in the accepted table.
        /// </summary>
        private void insert_record_err_to_table(System.Data.DataTable dt_err)
        {
            System.Data.DataRow dr_new = dt_err.NewRow();
            
            if (PayrollClass.extensionname.ToUpper() == "XLS" || PayrollClass.extensionname.ToUpper() == "XLSX")
            {
                dr_new["TransCode"] = "052";
                dr_new["BrchCode"] = PayrollClass.firstbranch;
                dr_new["Compcode"] = PayrollClass.firstcompany;
            }
            else
            {
                dr_new["TransCode"] = "052";
                dr_new["BrchCode"] = _lr_branch_code;
                dr_new["Compcode"] = _lr_company_code;
            }
            dr_new["CompName"] = PayrollClass.company_name;
            if (PayrollClass.extensionname.ToUpper() == "XLS" || PayrollClass.extensionname.ToUpper() == "XLSX")
            {
                dr_new["PayDate"] = PayrollClass.firstdate;
            }
            else
            {
                dr_new["PayDate"] = _lr_payroll_date.Trim();
            }
            dr_new["Amount"] = convert_amount_to_readable_form(_lr_net_amount.Trim());
            dr_new["AccountNo"] = _lr_account_number;
            dr_new["EmpName"] = _lr_fullname.Trim().ToUpper();
            dr_new["Error"] = error_rec;
            dr_new["DAcct_No"] = PayrollClass.debit_account_no;
            dr_new["SourceFile"] = PayrollClass.source_file;
            dr_new["Maint_Branch"] = PayrollClass.maintaining_branch;
            dr_new["prepby"] = PayrollClass.prepared_by;
            dr_new["app1"] = PayrollClass.approver_1;

            dt_err.Rows.Add(dr_new);
            dt_err.AcceptChanges();
            
        }
        /// <summary>
        /// Cash-card rejected row with TransCode "323". Only the XLS extension switches to the
        /// session defaults here; XLSX rows use the fields from the line.
        /// </summary>
        private void insert_record_err_to_table_cash(System.Data.DataTable dt_err)
        {
            System.Data.DataRow dr_new = dt_err.NewRow();

            string _lr_account_number2 = _lr_account_number;
            
            if (PayrollClass.extensionname.ToUpper() == "XLS")
            {
                dr_new["TransCode"] = "323";
                dr_new["BrchCode"] = PayrollClass.firstbranch;
                dr_new["Compcode"] = PayrollClass.firstcompany;
            }
            else
            {
                dr_new["TransCode"] = "323";
                dr_new["BrchCode"] = _lr_branch_code;
                dr_new["Compcode"] = _lr_company_code;
            }
            dr_new["CompName"] = PayrollClass.company_name;
            if (PayrollClass.extensionname.ToUpper() == "XLS")
            {
                dr_new["PayDate"] = PayrollClass.firstdate;
            }
            else
            { 
                dr_new["PayDate"] = _lr_payroll_date.Trim();
            }
            dr_new["Amount"] = convert_amount_to_readable_form_cash(_lr_net_amount.Trim());
            dr_new["AccountNo"] = _lr_account_number2;
            dr_new["EmpName"] = _lr_fullname.Trim().ToUpper();
            dr_new["Error"] = error_rec;
            dr_new["DAcct_No"] = PayrollClass.debit_account_no;
            dr_new["SourceFile"] = PayrollClass.source_file;
            dr_new["Maint_Branch"] = PayrollClass.maintaining_branch;
            dr_new["prepby"] = PayrollClass.prepared_by;
            dr_new["app1"] = PayrollClass.approver_1;

            dt_err.Rows.Add(dr_new);
            dt_err.AcceptChanges();

        }     
        

        /// <summary>
        /// Turns a stored date into display form. CSV/EXC/XLS/PDE dates are yyyyMMdd and become
        /// "MM/dd/yyyy" text. Other layouts (UPS/CCC) use MMddyy, which is parsed and rendered
        /// the same way. For example, "031524" gives 03/15/2024.
        /// </summary>
        private string convert_date_to_readable_form(string date_to_parse)
        {
            string date_readble = string.Empty;
            // Empty input and the NOT_VALID tag both give an empty string. A date too short for
            // its Substring calls throws, and so does an impossible day or month in ParseExact;
            // neither exception is caught here, so both pass through the insert methods.
            if (date_to_parse != string.Empty)
            {
                if (_input_format_desc != "NOT_VALID")
                {
                    if (_input_format_desc == "CSV_FILE" || _input_format_desc == "EXC_FILE" || _input_format_desc == "XLS_FILE" || _input_format_desc == "PDE_FILE")
                    {
                        date_readble = date_to_parse.Substring(4, 2).ToString() + "/" + date_to_parse.Substring(6, 2).ToString() + "/" + date_to_parse.Substring(0, 4).ToString();
                    }
                    else
                    {
                        date_readble = date_to_parse.Substring(0, 2).ToString() + "/" + date_to_parse.Substring(2, 2).ToString() + "/" + date_to_parse.Substring(4, 2).ToString();
                    }
                }
                if (date_readble != null && date_readble.Trim().Length > 0)
                {
                    if (_input_format_desc == "CSV_FILE" || _input_format_desc == "EXC_FILE" || _input_format_desc == "XLS_FILE" || _input_format_desc == "PDE_FILE")
                    {

                    }
                    else
                    {
                        // The six-digit form is first rearranged to MM/dd/yy and then parsed. The
                        // invariant culture's two-digit-year rule expands the year before it is
                        // written with four digits.
                        date_readble = DateTime.ParseExact(date_readble, "MM/dd/yy", CultureInfo.InvariantCulture, DateTimeStyles.None).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
                    }
                }
            }
            return date_readble;
        }

        /// <summary>
        /// Formats an amount for display. UPS and PDE amounts have two implied decimals and are
        /// divided by 100 first; other layouts already carry a point. "#,###.00" adds thousands
        /// separators and writes no leading zero, so 1500.5 gives "1,500.50" and 0.5 gives ".50".
        /// Null, empty or unparsable input gives an empty string.
        /// </summary>
        private string convert_amount_to_readable_form(string amt)
        {
            string amount;
            try
            {
                if (amt != null && amt != string.Empty)
                {
                    if (PayrollClass.fastback_input_type == "UPS_FILE" || PayrollClass.fastback_input_type == "PDE_FILE")
                    {
                        amount =Convert.ToString(Convert.ToDouble(amt) / 100); ;
                        double total = Convert.ToDouble(amount); 
                        amount = total.ToString("#,###.00");

                    }
                    else
                    {
                        amount = Convert.ToDouble(amt).ToString("#,###.00");
                    }
                    return amount;
                }
                else
                {
                    return string.Empty;
                }
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Same formatting for cash-card rows, except that only CCC amounts are divided by 100.
        /// Cash-card amounts from Excel or EXC input are formatted as written.
        /// </summary>
        private string convert_amount_to_readable_form_cash(string amt)
        {
            string amount;
            try
            {
                if (amt != null && amt != string.Empty)
                {
                    if (PayrollClass.fastback_input_type == "CCC_FILE")
                    {
                        amount = Convert.ToString(Convert.ToDouble(amt) / 100); ;
                        double total = Convert.ToDouble(amount); 
                        amount = total.ToString("#,###.00");

                    }
                    else
                    {
                        amount = Convert.ToDouble(amt).ToString("#,###.00");
                    }
                    return amount;
                }
                else
                {
                    return string.Empty;
                }
            }
            catch
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Drops leading zeros by converting through Int64: "000123" gives "123". Blank,
        /// non-numeric or out-of-range input gives an empty string.
        /// </summary>
        private string convert_account_actual_length(string account_no)
        {
            try
            {
                if (account_no != null && account_no.Trim().Length > 0)
                {
                    return Convert.ToInt64(account_no).ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
            catch
            {
                return string.Empty;
            }
        }


        /// <summary>
        /// Checks a UPS or CCC line's length for its code and returns the numeric prefix, or an
        /// empty string with a reason appended to _line_error_message. Fixed 052 lines are 78, 80
        /// or 86 characters: a 38, 40 or 46-character prefix plus 40 characters of names. 323 lines
        /// are 96 or 98 characters with a 44-character prefix. 099 trailers of 38 or 40 characters
        /// are returned whole, with no digit check.
        /// </summary>
        private string construc_numeric_line_record(string actual_line_record)
        {
            string get_lin = string.Empty;
            if (actual_line_record != null)
            {
                if (actual_line_record.Substring(0, 3) == "099")
                {
                    if (actual_line_record.Length == 38)
                    {
                        get_lin = actual_line_record.Substring(0, 38);
                    }
                    if (actual_line_record.Length == 40)
                    {
                        get_lin = actual_line_record.Substring(0, 40);
                    }
                    if (actual_line_record.Length != 38 && actual_line_record.Length != 40)
                    {
                        _line_error_message = _line_error_message + "trailer line record length must be 38." + System.Environment.NewLine;
                        _line_error_message = _line_error_message + "actual trailer line record length: " + actual_line_record.Length + System.Environment.NewLine;
                        _line_error_message = _line_error_message + "actual trailer line record: '" + actual_line_record + "'" + System.Environment.NewLine + System.Environment.NewLine;
                        return string.Empty;
                    }
                }
                if (actual_line_record.Substring(0, 3) == "052")
                {
                    if (actual_line_record.Length != 78 && actual_line_record.Length != 80 && actual_line_record.Length != 86)
                    {
                        // A detail with a comma-separated name has a variable length, so its
                        // numeric part is sized by how far the digits run: 46, 40 or 38.
                        if(!PayrollClass.is_ups_with_csv_accountname)
                        {
                            _line_error_message = _line_error_message + "detail line record length must be 78, 80 or 86." + System.Environment.NewLine;
                            _line_error_message = _line_error_message + "actual detail line record length: " + actual_line_record.Length + System.Environment.NewLine;
                            _line_error_message = _line_error_message + "actual detail line record: '" + actual_line_record + "'" + System.Environment.NewLine + System.Environment.NewLine;
                            return string.Empty;
                        }
                        else
                        {
                            // With a long comma-form line whose first 46 characters are all
                            // digits, the 46 map wins. A line with a letter at position 42 fails
                            // that test and is then tried at 40.
                            if (actual_line_record.Length > 46 && return_valid_numeric_line_record(actual_line_record.Substring(0, 46)))
                            {
                                return actual_line_record.Substring(0, 46).ToString();
                            }
                            else if (actual_line_record.Length > 40 && return_valid_numeric_line_record(actual_line_record.Substring(0, 40)))
                            {
                                return actual_line_record.Substring(0, 40).ToString();

                            }
                            else if (actual_line_record.Length > 38 && return_valid_numeric_line_record(actual_line_record.Substring(0, 38)))
                            {
                                return actual_line_record.Substring(0, 38).ToString();
                            }
                            
                        }


                    }


                    // For a fixed-length line the prefix must pass IsNumeric. On failure, the
                    // reason and the offending prefix are appended.
                    if (actual_line_record.Length == 80)
                    {
                        get_lin = actual_line_record.Substring(0, 40);
                        if (!return_valid_numeric_line_record(get_lin))
                        {
                            _line_error_message = _line_error_message + "detail line record from transaction code up to account number must be in numeric format." + System.Environment.NewLine;
                            
                            _line_error_message = _line_error_message + "actual detail line record: '" + get_lin + "'" + System.Environment.NewLine + System.Environment.NewLine;
                            return string.Empty;
                        }
                    }
                    if (actual_line_record.Length == 78)
                    {
                        get_lin = actual_line_record.Substring(0, 38);
                        if (!return_valid_numeric_line_record(get_lin))
                        {
                            _line_error_message = _line_error_message + "trailer line record from transaction code up to to total record count must be in numeric format." + System.Environment.NewLine;
                            
                            _line_error_message = _line_error_message + "actual trailer line record: '" + get_lin + "'" + System.Environment.NewLine + System.Environment.NewLine;
                            return string.Empty;
                        }
                    }
                    if (actual_line_record.Length == 86)
                    {
                        get_lin = actual_line_record.Substring(0, 46);
                        if (!return_valid_numeric_line_record(get_lin))
                        {
                            _line_error_message = _line_error_message + "trailer line record from transaction code up to to total record count must be in numeric format." + System.Environment.NewLine;

                            _line_error_message = _line_error_message + "actual trailer line record: '" + get_lin + "'" + System.Environment.NewLine + System.Environment.NewLine;
                            return string.Empty;
                        }
                    }
                }

                if (actual_line_record.Substring(0, 3) == "323")
                {
                    if (actual_line_record.Length != 96 && actual_line_record.Length != 98)
                    {
                        if (!PayrollClass.is_ups_with_csv_accountname)
                        {
                            _line_error_message = _line_error_message + "detail line record length must be 78 or 80." + System.Environment.NewLine;
                            _line_error_message = _line_error_message + "actual detail line record length: " + actual_line_record.Length + System.Environment.NewLine;
                            _line_error_message = _line_error_message + "actual detail line record: '" + actual_line_record + "'" + System.Environment.NewLine + System.Environment.NewLine;
                            return string.Empty;
                        }
                        else
                        {
                            // With a comma-separated name on a 323 line, the first 44 characters
                            // are returned without a numeric check.
                            return actual_line_record.Substring(0, 44).ToString();
                        }                      



                    }
                    // A 96-character line has the same 44 numeric columns and a shorter first name.
                    if (actual_line_record.Length == 98 || actual_line_record.Length == 96)
                    {
                        get_lin = actual_line_record.Substring(0, 44);
                        if (!return_valid_numeric_line_record(get_lin))
                        {
                            _line_error_message = _line_error_message + "detail line record from transaction code up to account number must be in numeric format." + System.Environment.NewLine;
                            _line_error_message = _line_error_message + "actual detail line record: '" + get_lin + "'" + System.Environment.NewLine + System.Environment.NewLine;
                            return string.Empty;
                        }
                    }
                    if (actual_line_record.Length == 78)
                    {
                        get_lin = actual_line_record.Substring(0, 42);
                        if (!return_valid_numeric_line_record(get_lin))
                        {
                            _line_error_message = _line_error_message + "trailer line record from transaction code up to to total record count must be in numeric format." + System.Environment.NewLine;
                            _line_error_message = _line_error_message + "actual trailer line record: '" + get_lin + "'" + System.Environment.NewLine + System.Environment.NewLine;
                            return string.Empty;
                        }
                    }

                }
                

            }
            // Lines whose code is not 099, 052 or 323 end here with an empty result and no reason
            // recorded.
            return get_lin;
        }

        /// <summary>
        /// PDE counterpart: checks minimum lengths for header (13), credit (22) and trailer (28)
        /// and returns the leading digits (12, 22 or 27 characters).
        /// </summary>
        private string construc_numeric_line_pde_record(string actual_line_record)
        {
            string get_lin = string.Empty;
            if (actual_line_record != null)
            {

                if (actual_line_record.Substring(0, 1) == "0")
                {
                    // A header needs at least 13 characters, but only the first 12 are returned.
                    if (actual_line_record.Length >= 13)
                    {
                        get_lin = actual_line_record.Substring(0, 12);
                    }
                    if (actual_line_record.Length < 13)
                    {
                        _line_error_message = _line_error_message + "header line record length must be aleast 13." + System.Environment.NewLine;
                        _line_error_message = _line_error_message + "actual header line record length: " + actual_line_record.Length + System.Environment.NewLine;
                        _line_error_message = _line_error_message + "actual header line record: '" + actual_line_record + "'" + System.Environment.NewLine + System.Environment.NewLine;
                        return string.Empty;
                    }
                }



                if (actual_line_record.Substring(0, 1) == "1")
                {
                    // A detail needs 22 characters: code 1, account 10 and amount 11. Only those
                    // are returned, so any text after them is ignored.
                    if (actual_line_record.Length >= 22)
                    {
                        get_lin = actual_line_record.Substring(0, 22);
                    }
                    if (actual_line_record.Length < 22)
                    {
                        _line_error_message = _line_error_message + "transaction line record length must be aleast 22." + System.Environment.NewLine;
                        _line_error_message = _line_error_message + "actual transaction line record length: " + actual_line_record.Length + System.Environment.NewLine;
                        _line_error_message = _line_error_message + "actual transaction line record: '" + actual_line_record + "'" + System.Environment.NewLine + System.Environment.NewLine;
                        return string.Empty;
                    }
                }

                if (actual_line_record.Substring(0, 1) == "9")
                {
                    if (actual_line_record.Length >= 28)
                    {
                        get_lin = actual_line_record.Substring(0, 27);
                    }
                    if (actual_line_record.Length < 28)
                    {
                        _line_error_message = _line_error_message + "trailer line record length must be aleast 23." + System.Environment.NewLine;
                        _line_error_message = _line_error_message + "actual trailer line record length: " + actual_line_record.Length + System.Environment.NewLine;
                        _line_error_message = _line_error_message + "actual trailer line record: '" + actual_line_record + "'" + System.Environment.NewLine + System.Environment.NewLine;
                        return string.Empty;
                    }
                }

            }
            return get_lin;
        }
        /// <summary>
        /// PayrollClass.input_validator.IsNumeric decides. Null, empty input and any exception all
        /// count as not numeric.
        /// </summary>
        private bool return_valid_numeric_line_record(string s)
        {
            try
            {
                if (s != null && s != string.Empty)
                {
                    return PayrollClass.input_validator.IsNumeric(s);
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Excel files are not inspected and the tag is fixed. Copying it to _input_format_desc
        /// makes dates take the yyyyMMdd path.
        /// </summary>
        private string payroll_input_detector_xls()
        {
            string format_desc = "XLS_FILE";
            _input_format_desc = format_desc;
            return format_desc;
        }

        /// <summary>
        /// Decides the layout from the first line alone. With commas: six or more fields give
        /// CSV_FILE for a txt extension or XLS_FILE for an Excel one; four fields give EXC_FILE for
        /// a csv extension; three or fewer give UPS_FILE or PDE_FILE from a 052 or 00 start.
        /// Without commas, outside csv files, the start decides: 052 UPS, 00 or 01 PDE, 323 CCC.
        /// Extensions match only in all-lower or all-upper case.
        /// </summary>
        private string payroll_input_detector()
        {
            io_file reader = new io_file();
            string format_desc = "NOT_VALID";
            string line = string.Empty;
            string[] split_str = null;
            try
            {
                if (reader.open_input(file_path))
                {
                    line = reader.readLine();
                    if (line == null)
                    {
                        // A file with no line returns BLANK_UPS before error_msg or
                        // _input_format_desc are touched.
                        return "BLANK_UPS";
                    }
                    else
                    {
                        if (line.IndexOf(',') != -1)
                        {
                            split_str = line.Split(','); // split comma separated fields.

                            // Each comma form also needs is_valid_detail_code to accept its first
                            // field. For the CSV layout that field is the record code.
                            if (split_str.Length >= 6)
                            {
                                if (PayrollClass.extensionname == "TXT"|| PayrollClass.extensionname == "txt")
                                {
                                    if (cs_validator.is_valid_detail_code(split_str[0].ToString()) == string.Empty)
                                    {
                                        format_desc = "CSV_FILE";
                                    }
                                }
                                // A comma text line with an Excel extension gets XLS_FILE, which
                                // load_payroll_record then hands to an Excel loader.
                                if ((PayrollClass.extensionname == "XLS" || PayrollClass.extensionname == "xls" || PayrollClass.extensionname == "XLSX" || PayrollClass.extensionname == "xlsx") && cs_validator.is_valid_detail_code(split_str[0].ToString()) == string.Empty)
                                    {
                                        format_desc = "XLS_FILE";
                                
                                }

                            }
                            else if (split_str.Length == 4)
                            {
                                // In the four-field form the first field, which holds the account
                                // number in that layout, is the value checked by
                                // is_valid_detail_code.
                                if ((PayrollClass.extensionname == "CSV" || PayrollClass.extensionname == "csv") && cs_validator.is_valid_detail_code(split_str[0].ToString()) == string.Empty)
                                {
                                    format_desc = "EXC_FILE";
                                }        

                            }
                            else if (split_str.Length <= 3 && line.Substring(0, 3) == "052")
                            {
                                if (cs_validator.is_valid_detail_code(line.Substring(0, 3)) == string.Empty)
                                {
                                    format_desc = "UPS_FILE";
                                }
                            }
                            else if (split_str.Length <= 3 && line.Substring(0, 2) == "00")
                            {
                                // The comma PDE form needs the line to start with 00, and those
                                // two characters are passed to is_valid_detail_pde_code.
                                if (cs_validator.is_valid_detail_pde_code(line.Substring(0, 2)) == string.Empty)
                                {
                                    format_desc = "PDE_FILE";
                                }
                            }
                        }
                        else
                        {
                            if ((PayrollClass.extensionname != "CSV" && PayrollClass.extensionname !="csv") && split_str == null)
                            {
                                // Each test looks at the start of the line. A line shorter than
                                // three characters throws from Substring, and the exception leaves
                                // through the catch below.
                                if (line.Substring(0, 3).IndexOf("052") != -1)
                                {
                                    format_desc = "UPS_FILE";
                                }
                                if (line.Substring(0, 2).IndexOf("00") != -1 || line.Substring(0, 2).IndexOf("01") != -1)
                                {
                                    format_desc = "PDE_FILE";
                                }
                                if (line.Substring(0, 3).IndexOf("323") != -1)
                                {
                                    format_desc = "CCC_FILE";
                                }
                            }
                        }
                            

                            
                           
                        }
                    }
                // Only this method writes the detection error, and the wording differs in CLIENT
                // mode.
                if(format_desc  == "NOT_VALID")
                {
                    if (PayrollClass.run_mode == "CLIENT")
                    {
                        error_msg = "INVALID FILE STRUCTURE!" + System.Environment.NewLine + "Please refer to the  File Layout provided by the Bank.";
                    }
                    else
                    {
                        error_msg = "INVALID FILE STRUCTURE.  Please provide the client with the correct file layout" + System.Environment.NewLine + "and advise them to submit a new Payroll File in accordance with the prescribed layout.";
                    }

                 }
                _input_format_desc = format_desc;
                return format_desc;
                }
            catch(Exception x)
            {
                // Any exception, the Substring failures above included, goes back to
                // load_payroll_record's caller after the finally block has run.
                throw x;
            }
            finally
            {
                // Closed on every way out, the blank-file return and a failed read included.
                if (reader != null)
                {
                    if (reader.isReadable) reader.close_input();
                    reader = null;
                }
                
            }
        }


        #endregion

    }
}
