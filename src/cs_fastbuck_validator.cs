using System;
using System.Text;
using System.Data;
using System.Globalization;

namespace PayrollClass
{
    /// <summary>
    /// Performs no parsing of its own: every check works on whatever string values are currently
    /// assigned to the properties, and values stay in place from one call to the next until the
    /// caller overwrites them.
    /// </summary>
    public class cs_fastbuck_validator
    {
        /// <summary>
        /// Raw text of the current line; it is checked against a maximum length chosen by the
        /// transaction code and, for fixed-width input types, it must consist of digits.
        /// </summary>
        private string _line_value;
        /// <summary>
        /// A value of 1 makes validate_detail_paydate_format store this line's date as the shared
        /// payroll date that later lines must equal.
        /// </summary>
        private int _line_number;

        /// <summary>
        /// Detail fields are kept as text and converted by each check, so "052" and "52" pass the
        /// numeric code checks alike but differ in exact string comparisons such as the company and
        /// branch code checks.
        /// </summary>
        private string _detail_code;
        private string _detail_brcode;
        private string _detail_cocode;
        private string _detail_paydate;
        private string _detail_amount;
        private string _detail_account_number;
        private string _detail_last_name;
        private string _detail_first_name;

        /// <summary>
        /// trailer_counter and total_file_recctr are converted to integers and compared by
        /// validate_file_total_recctr, and total_file_amount is compared with detail_amount by
        /// validate_file_total_amount.
        /// </summary>
        private string _trailer_counter;
        private string _total_file_amount;
        private string _total_file_recctr;

        /// <summary>
        /// Trailer header fields are compared one by one with the detail_ field of the same name
        /// when a trailer line is checked.
        /// </summary>
        private string _trailer_brcode;
        private string _trailer_cocode;
        private string _trailer_paydate;
        private string _trailer_code;
        private string _trailer_amount;

        /// <summary>
        /// Decides whether trailer checks run at all: validate_file_trailer converts it to a number
        /// and needs 99, while validate_file_trailer_pde needs the exact text "9".
        /// </summary>
        public string trailer_code
        {
            get { return _trailer_code; }
            set { _trailer_code = value; }
        }
        public string trailer_brcode
        {
            get { return _trailer_brcode; }
            set { _trailer_brcode = value; }
        }
        public string trailer_cocode
        {
            get { return _trailer_cocode; }
            set { _trailer_cocode = value; }
        }
        public string trailer_paydate
        {
            get { return _trailer_paydate; }
            set { _trailer_paydate = value; }
        }
        public string line_value
        {
            get
            {
                return _line_value;
            }
            set
            {
                _line_value = value;
            }
        }
        public int line_number
        {
            get
            {
                return _line_number;
            }
            set
            {
                _line_number = value;
            }
        }
        /// <summary>
        /// Selects the length limit and which account and name checks run. For non-spreadsheet
        /// files the runners pass it to Convert.ToInt32, so at that point it must be null, which
        /// converts to 0, or numeric text that fits in an Int32.
        /// </summary>
        public string detail_code
        {
            get
            {
                return _detail_code;
            }
            set
            {
                _detail_code = value;
            }
        }
        public string detail_brcode
        {
            get
            {
                return _detail_brcode;
            }
            set
            {
                _detail_brcode = value;
            }
        }
        public string detail_cocode
        {
            get
            {
                return _detail_cocode;
            }
            set
            {
                _detail_cocode = value;
            }
        }
        public string detail_paydate
        {
            get
            {
                return _detail_paydate;
            }
            set
            {
                _detail_paydate = value;
            }
        }
        public string detail_amount
        {
            get
            {
                return _detail_amount;
            }
            set
            {
                _detail_amount = value;
            }
        }
        /// <summary>
        /// For XLS files the _cash and _pde runners read its Length directly, so it must be
        /// non-null before those runners are called.
        /// </summary>
        public string detail_account_number
        {
            get
            {
                return _detail_account_number;
            }
            set
            {
                _detail_account_number = value;
            }
        }
        public string detail_last_name
        {
            get
            {
                return _detail_last_name;
            }
            set
            {
                _detail_last_name = value;
            }
        }
        public string detail_first_name
        {
            get
            {
                return _detail_first_name;
            }
            set
            {
                _detail_first_name = value;
            }
        }
        public string trailer_counter
        {
            get
            {
                return _trailer_counter;
            }
            set
            {
                _trailer_counter = value;
            }
        }
        public string total_file_amount
        {
            get
            {
                return _total_file_amount;
            }
            set
            {
                _total_file_amount = value;
            }
        }
        public string total_file_recctr
        {
            get
            {
                return _total_file_recctr;
            }
            set
            {
                _total_file_recctr = value;
            }
        }

        /// <summary>
        /// Sets nothing, so every field is null until the caller assigns it.
        /// </summary>
        public cs_fastbuck_validator()
        {

        }

        /// <summary>
        /// Checks a transaction code for the extension names "UPS" and "CCC", compared exactly and
        /// case-sensitively. Null or blank codes are accepted, and so is any code under another
        /// extension name. The code is compared as a number, so "052", "52" and "+52" are all
        /// accepted under "UPS".
        /// </summary>
        public string is_valid_detail_code(string code)
        {
            if (PayrollClass.extensionname == "UPS")
            {
                if (code != null && code.ToString().Trim() != string.Empty && code.Trim().Length > 0)
                {
                    if (this.IsNumeric(code))
                    {
                        // A digit string too long for Int32 can still pass IsNumeric through its
                        // per-character fallback, and Convert.ToInt32 then throws
                        // OverflowException instead of returning a message.
                        if ((Convert.ToInt32(code) != 52) && (Convert.ToInt32(code) != 99))
                        {
                            return "Invalid Transaction code! Must be 052 or 099";
                        }
                    }
                    else
                    {
                        return "Invalid transaction code! It must be in numeric value!";
                    }
                }
                return string.Empty;
            }

            // Reached for every extension other than "UPS", because the "UPS" branch always
            // returns. Here 323 takes the place of 52.
            if (PayrollClass.extensionname == "CCC")
            {
                if (code != null && code.ToString().Trim() != string.Empty && code.Trim().Length > 0)
                {
                    if (this.IsNumeric(code))
                    {
                        if ((Convert.ToInt32(code) != 323) && (Convert.ToInt32(code) != 99))
                        {
                            return "Invalid Transaction code! Must be 323 or 099";
                        }
                    }
                    else
                    {
                        return "Invalid transaction code! It must be in numeric value!";
                    }
                }

            }

            // Any other extension name, and a blank or null code under "CCC", ends here with no
            // error.
            return string.Empty;
        }

        /// <summary>
        /// Accepts numeric codes 0, 1 or 9 whatever the extension, and also accepts a null or blank
        /// code. For example "09" converts to 9 and passes, while "2" returns the range message.
        /// </summary>
        public string is_valid_detail_pde_code(string code)
        {
            if (code != null && code.ToString().Trim() != string.Empty && code.Trim().Length > 0)
            {
                if (this.IsNumeric(code))
                {
                    if ((Convert.ToInt32(code) != 1) && Convert.ToInt32(code) != 0 && (Convert.ToInt32(code) != 9))
                    {
                        return "Invalid Transaction code! Must be 0, 1 or 9";
                    }
                }
                else
                {
                    return "Invalid transaction code! It must be in numeric value!";
                }
            }
            return string.Empty;


        }

        /// <summary>
        /// Standard runner. It checks line length, digits-only content, company code, amount and
        /// pay date, then checks account and names according to the file kind, and finally the
        /// trailer. The branch code is not checked by this runner. Every check runs before any
        /// result is used, so a check that throws aborts the whole call.
        /// </summary>
        public string execute_fastbuck_validator()
        {
            string fb_v_line_value = this.validate_line_value();
            string fb_v_line_value_n = this.validate_line_value_ifnumeric();
            string fb_v_cocode = this.validate_detail_cocode();
            string fb_v_amount = this.validate_detail_amount();
            string fb_v_paydate = this.validate_detail_paydate_format();
            string fb_v_if_trailer = this.validate_file_trailer();
            string fb_v_accountno, fb_v_lastname, fb_v_firstname;
            fb_v_accountno = null;
            fb_v_lastname = null;
            fb_v_firstname = null;

            // For spreadsheet input every row is treated as a detail row, so the account and both
            // names are always checked with the standard account rules.
            if (PayrollClass.extensionname.ToUpper() == "XLS" || PayrollClass.extensionname.ToUpper() == "XLSX")
            {
                fb_v_accountno = this.validate_detail_account_number();
                fb_v_lastname = this.validate_detail_last_name();
                fb_v_firstname = this.validate_detail_first_name();

            }
            else
            {
                // For other files, code 52 uses the check-digit account rules, code 323 only needs
                // a 16-digit account, and any other code, such as a 99 trailer, skips the account
                // and name checks.
                if (Convert.ToInt32(detail_code) == 52)
                {
                    fb_v_accountno = this.validate_detail_account_number();
                    fb_v_lastname = this.validate_detail_last_name();
                    fb_v_firstname = this.validate_detail_first_name();
                }
                else if (Convert.ToInt32(detail_code) == 323)
                {
                    fb_v_accountno = this.validate_detail_account_number_cash();
                    fb_v_lastname = this.validate_detail_last_name();
                    fb_v_firstname = this.validate_detail_first_name();
                }
                else
                {
                    fb_v_accountno = string.Empty;
                    fb_v_lastname = string.Empty;
                    fb_v_firstname = string.Empty;
                }

            }

            // Messages are appended in a fixed order: line length, digits, company, amount, date,
            // account, last name, first name. Each is followed by Environment.NewLine, so two
            // errors give two terminated lines.
            StringBuilder fb_v_all_error = new StringBuilder();

            if (fb_v_line_value != null && fb_v_line_value != string.Empty)
            {
                fb_v_all_error.Append(fb_v_line_value).Append(Environment.NewLine);
            }

            if (fb_v_line_value_n != null && fb_v_line_value_n != string.Empty)
            {
                fb_v_all_error.Append(fb_v_line_value_n).Append(Environment.NewLine);
            }
            if (fb_v_cocode != null && fb_v_cocode != string.Empty)
            {
                fb_v_all_error.Append(fb_v_cocode).Append(Environment.NewLine);
            }
            if (fb_v_amount != null && fb_v_amount != string.Empty)
            {
                fb_v_all_error.Append(fb_v_amount).Append(Environment.NewLine);
            }
            if (fb_v_paydate != null && fb_v_paydate != string.Empty)
            {
                fb_v_all_error.Append(fb_v_paydate).Append(Environment.NewLine);
            }
            if (fb_v_accountno != null && fb_v_accountno != string.Empty)
            {
                fb_v_all_error.Append(fb_v_accountno).Append(Environment.NewLine);
            }
            if (fb_v_lastname != null && fb_v_lastname != string.Empty)
            {
                fb_v_all_error.Append(fb_v_lastname).Append(Environment.NewLine);
            }
            if (fb_v_firstname != null && fb_v_firstname != string.Empty)
            {
                fb_v_all_error.Append(fb_v_firstname).Append(Environment.NewLine);
            }

            // A non-empty trailer result is returned alone and the detail messages collected above
            // are dropped.
            if (fb_v_if_trailer != null && fb_v_if_trailer != string.Empty)
            {
                return fb_v_if_trailer;
            }
            else
            {
                return fb_v_all_error.ToString();
            }


        }

        /// <summary>
        /// Variant for the _cash file kind. It uses the _cash length limits and adds the branch
        /// code check. For "XLS" only, the account rule is chosen by length: a 16-character account
        /// gets the plain 16-digit check, and any other length gets the check-digit rules. An
        /// "XLSX" extension is handled by the detail-code branch.
        /// </summary>
        public string execute_fastbuck_validator_cash()
        {
            string fb_v_line_value = this.validate_line_value_cash();
            string fb_v_line_value_n = this.validate_line_value_ifnumeric();
            string fb_v_brcode = this.validate_detail_brcode_cash();
            string fb_v_cocode = this.validate_detail_cocode();
            string fb_v_amount = this.validate_detail_amount();
            string fb_v_paydate = this.validate_detail_paydate_format();
            string fb_v_if_trailer = this.validate_file_trailer();
            string fb_v_accountno, fb_v_lastname, fb_v_firstname;

            if (PayrollClass.extensionname.ToUpper() == "XLS")
            {
                // Reads Length directly, so a null account number throws here.
                if (detail_account_number.Length == 16)
                {
                    fb_v_accountno = this.validate_detail_account_number_cash();
                }
                else
                { 
                    fb_v_accountno = this.validate_detail_account_number();
                }

                fb_v_lastname = this.validate_detail_last_name();
                fb_v_firstname = this.validate_detail_first_name();

            }
            else
            {
                // Same code-to-rule mapping as the standard runner: 52 uses check digits, 323
                // needs 16 digits, and anything else skips the checks.
                if (Convert.ToInt32(detail_code) == 52)
                {
                    fb_v_accountno = this.validate_detail_account_number();
                    fb_v_lastname = this.validate_detail_last_name();
                    fb_v_firstname = this.validate_detail_first_name();
                }
                else if (Convert.ToInt32(detail_code) == 323)
                {
                    fb_v_accountno = this.validate_detail_account_number_cash();
                    fb_v_lastname = this.validate_detail_last_name();
                    fb_v_firstname = this.validate_detail_first_name();
                }
                else
                {
                    fb_v_accountno = string.Empty;
                    fb_v_lastname = string.Empty;
                    fb_v_firstname = string.Empty;
                }

            }

            StringBuilder fb_v_all_error = new StringBuilder();

            if (fb_v_line_value != null && fb_v_line_value != string.Empty)
            {
                fb_v_all_error.Append(fb_v_line_value).Append(Environment.NewLine);
            }
            if (fb_v_line_value_n != null && fb_v_line_value_n != string.Empty)
            {
                fb_v_all_error.Append(fb_v_line_value_n).Append(Environment.NewLine);
            }
            if (fb_v_brcode != null && fb_v_brcode != string.Empty)
            {
                fb_v_all_error.Append(fb_v_brcode).Append(Environment.NewLine);
            }
            if (fb_v_cocode != null && fb_v_cocode != string.Empty)
            {
                fb_v_all_error.Append(fb_v_cocode).Append(Environment.NewLine);
            }
            if (fb_v_amount != null && fb_v_amount != string.Empty)
            {
                fb_v_all_error.Append(fb_v_amount).Append(Environment.NewLine);
            }
            if (fb_v_paydate != null && fb_v_paydate != string.Empty)
            {
                fb_v_all_error.Append(fb_v_paydate).Append(Environment.NewLine);
            }
            if (fb_v_accountno != null && fb_v_accountno != string.Empty)
            {
                fb_v_all_error.Append(fb_v_accountno).Append(Environment.NewLine);
            }
            if (fb_v_lastname != null && fb_v_lastname != string.Empty)
            {
                fb_v_all_error.Append(fb_v_lastname).Append(Environment.NewLine);
            }
            if (fb_v_firstname != null && fb_v_firstname != string.Empty)
            {
                fb_v_all_error.Append(fb_v_firstname).Append(Environment.NewLine);
            }

            if (fb_v_if_trailer != null && fb_v_if_trailer != string.Empty)
            {
                return fb_v_if_trailer;
            }
            else
            {
                return fb_v_all_error.ToString();
            }

        }

        /// <summary>
        /// Variant for the _pde file kind. It uses the _pde length limits, branch check and trailer
        /// check, which needs trailer code "9". Spreadsheet handling matches the _cash runner.
        /// </summary>
        public string execute_fastbuck_validator_pde()
        {
            string fb_v_line_value = this.validate_line_value_pde();
            string fb_v_line_value_n = this.validate_line_value_ifnumeric();
            string fb_v_brcode = this.validate_detail_brcode_pde();
            string fb_v_cocode = this.validate_detail_cocode();
            string fb_v_amount = this.validate_detail_amount();
            string fb_v_paydate = this.validate_detail_paydate_format();
            string fb_v_if_trailer = this.validate_file_trailer_pde();
            string fb_v_accountno, fb_v_lastname, fb_v_firstname;

            if (PayrollClass.extensionname.ToUpper() == "XLS")
            {
                if (detail_account_number.Length == 16)
                {
                    fb_v_accountno = this.validate_detail_account_number_cash();
                }
                else
                {
                    fb_v_accountno = this.validate_detail_account_number();
                }

                fb_v_lastname = this.validate_detail_last_name();
                fb_v_firstname = this.validate_detail_first_name();

            }
            else
            {
                // Only code 1 lines get an account check. Both _pde name checks return nothing, so
                // missing names are not reported for this kind.
                if (Convert.ToInt32(detail_code) == 1)
                {
                    fb_v_accountno = this.validate_detail_account_number();
                    fb_v_lastname = this.validate_detail_last_name_pde();
                    fb_v_firstname = this.validate_detail_first_name_pde();
                }
                else
                {
                    fb_v_accountno = string.Empty;
                    fb_v_lastname = string.Empty;
                    fb_v_firstname = string.Empty;
                }

            }

            StringBuilder fb_v_all_error = new StringBuilder();

            if (fb_v_line_value != null && fb_v_line_value != string.Empty)
            {
                fb_v_all_error.Append(fb_v_line_value).Append(Environment.NewLine);
            }
            if (fb_v_line_value_n != null && fb_v_line_value_n != string.Empty)
            {
                fb_v_all_error.Append(fb_v_line_value_n).Append(Environment.NewLine);
            }
            if (fb_v_brcode != null && fb_v_brcode != string.Empty)
            {
                fb_v_all_error.Append(fb_v_brcode).Append(Environment.NewLine);
            }
            if (fb_v_cocode != null && fb_v_cocode != string.Empty)
            {
                fb_v_all_error.Append(fb_v_cocode).Append(Environment.NewLine);
            }
            if (fb_v_amount != null && fb_v_amount != string.Empty)
            {
                fb_v_all_error.Append(fb_v_amount).Append(Environment.NewLine);
            }
            if (fb_v_paydate != null && fb_v_paydate != string.Empty)
            {
                fb_v_all_error.Append(fb_v_paydate).Append(Environment.NewLine);
            }
            if (fb_v_accountno != null && fb_v_accountno != string.Empty)
            {
                fb_v_all_error.Append(fb_v_accountno).Append(Environment.NewLine);
            }
            if (fb_v_lastname != null && fb_v_lastname != string.Empty)
            {
                fb_v_all_error.Append(fb_v_lastname).Append(Environment.NewLine);
            }
            if (fb_v_firstname != null && fb_v_firstname != string.Empty)
            {
                fb_v_all_error.Append(fb_v_firstname).Append(Environment.NewLine);
            }

            if (fb_v_if_trailer != null && fb_v_if_trailer != string.Empty)
            {
                return fb_v_if_trailer;
            }
            else
            {
                return fb_v_all_error.ToString();
            }

        }

        /// <summary>
        /// Maximum line lengths by code: 52 allows up to 46 characters, 323 up to 44 and 99 up to
        /// 40. Shorter lines pass. For example, a 47-character line with code "052" returns
        /// "Invalid record structure!".
        /// </summary>
        private string validate_line_value()
        {
            // In BRANCH run mode the length check is skipped entirely.
            if (PayrollClass.run_mode == "BRANCH")
            {
                return string.Empty;
            }

            // Only the exact empty string is skipped. A null code converts to 0, matches none of
            // the codes below and gets the transaction-code message.
            if (this.detail_code == "")
            {
                return string.Empty;
            }
            if (Convert.ToInt32(this.detail_code) == 52)
            {
                if (this.line_value.Length <= 46)
                {
                    return string.Empty;
                }
                else
                {
                    return "Invalid record structure!";
                }
            }
            if (Convert.ToInt32(this.detail_code) == 323)
            {
                if (this.line_value.Length <= 44)
                {
                    return string.Empty;
                }
                else
                {
                    return "Invalid record structure!";
                }
            }
            if (Convert.ToInt32(this.detail_code) == 99)
            {
                if (this.line_value.Length <= 40)
                {
                    return string.Empty;
                }
                else
                {
                    return "Invalid record structure!";
                }
            }

            // Any other numeric code, including 323 under the "UPS" rules, does not reach this
            // line because 323 is handled above. Only codes outside 52, 323 and 99 get here.
            return "Invalid transaction code! Must be 052 or 099";

        }

        /// <summary>
        /// Same as validate_line_value, except that code 52 lines are limited to 40 characters
        /// and code 99 lines to 38.
        /// </summary>
        private string validate_line_value_cash()
        {
            if (PayrollClass.run_mode == "BRANCH")
            {
                return string.Empty;
            }

            if (this.detail_code == "")
            {
                return string.Empty;
            }
            if (Convert.ToInt32(this.detail_code) == 52)
            {
                if (this.line_value.Length <= 40)
                {
                    return string.Empty;
                }
                else
                {
                    return "Invalid record structure!";
                }
            }
            if (Convert.ToInt32(this.detail_code) == 323)
            {
                if (this.line_value.Length <= 44)
                {
                    return string.Empty;
                }
                else
                {
                    return "Invalid record structure!";
                }
            }
            if (Convert.ToInt32(this.detail_code) == 99)
            {
                if (this.line_value.Length <= 38)
                {
                    return string.Empty;
                }
                else
                {
                    return "Invalid record structure!";
                }
            }

            return "Invalid transaction code! Must be 323 or 099";


        }

        /// <summary>
        /// Maximum lengths: code 1 allows up to 23 characters and code 9 up to 28. Other codes
        /// return the transaction-code message, and BRANCH mode and a blank code skip the check.
        /// </summary>
        private string validate_line_value_pde()
        {
            if (PayrollClass.run_mode == "BRANCH")
            {
                return string.Empty;
            }

            if (this.detail_code == "")
            {
                return string.Empty;
            }
            if (Convert.ToInt32(this.detail_code) == 1)
            {
                if (this.line_value.Length <= 23)
                {
                    return string.Empty;
                }
                else
                {
                    return "Invalid record structure!";
                }
            }

            if (Convert.ToInt32(this.detail_code) == 9)
            {
                if (this.line_value.Length <= 28)
                {
                    return string.Empty;
                }
                else
                {
                    return "Invalid record structure!";
                }
            }

            return "Invalid transaction code! Must be 1 or 9";

        }

        /// <summary>
        /// For fixed-width input the whole raw line must pass IsNumeric, so any space, letter or
        /// punctuation inside it reports a bad structure. CSV_FILE, XLS_FILE and NOT_VALID inputs
        /// skip this check.
        /// </summary>
        private string validate_line_value_ifnumeric()
        {
            if (PayrollClass.fastback_input_type == "CSV_FILE" ||
                PayrollClass.fastback_input_type == "XLS_FILE")
            {
                return string.Empty;
            }

            if (PayrollClass.fastback_input_type == "NOT_VALID")
            {
                return string.Empty;
            }

            // IsNumeric returns true for an empty line through its character-by-character
            // fallback. A null line gives false.
            if (this.IsNumeric(this._line_value))
            {
                return string.Empty;
            }
            else
            {
                return "Invalid record structure!";
            }
        }

        private string validate_detail_brcode()
        {
            if (PayrollClass.fastback_input_type == "CSV_FILE")
            {
                return string.Empty;
            }
            if (PayrollClass.fastback_input_type == "EXC_FILE")
            {
                return string.Empty;
            }
            if (!this.IsNumeric(this.detail_brcode))
            {
                return "Invalid branch code! Must be in numeric value!";
            }
            if (PayrollClass.run_mode == "CLIENT")
            {
                if (this.detail_brcode != PayrollClass.branch_code)
                {
                    return "Branch Code Error! " + Environment.NewLine + "Main Screen Branch Code Is: " + PayrollClass.branch_code + " File Branch Code Is: " + this.detail_brcode + ".";
                }
            }
            else if (PayrollClass.run_mode == "BRANCH")  // if Run Mode is branch
            {
                if (this.detail_brcode != PayrollClass.branch_code)
                {
                    return "Invalid Branch Code! " + Environment.NewLine + "Multiple Branch Code Found on file.";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// The numeric and branch-match checks apply only when the input type is CCC_FILE; every
        /// other type returns no error. The comparison is exact text, so a file code "001" does not
        /// match a screen code "1".
        /// </summary>
        private string validate_detail_brcode_cash()
        {
            if (PayrollClass.fastback_input_type == "CSV_FILE")
            {
                return string.Empty;
            }
            if (PayrollClass.fastback_input_type == "EXC_FILE")
            {
                return string.Empty;
            }
            if (PayrollClass.fastback_input_type == "CCC_FILE")
            {
                if (!this.IsNumeric(this.detail_brcode))
                {
                    return "Invalid branch code! Must be in numeric value!";
                }
                // CLIENT mode reports both codes so the user can see the mismatch. In BRANCH mode
                // a differing code is reported as the file holding more than one branch code.
                if (PayrollClass.run_mode == "CLIENT")
                {
                    if (this.detail_brcode != PayrollClass.branch_code)
                    {
                        return "Branch Code Error! " + Environment.NewLine + "Main Screen Branch Code Is: " + PayrollClass.branch_code + " File Branch Code Is: " + this.detail_brcode + ".";
                    }
                }
                else if (PayrollClass.run_mode == "BRANCH")  // if Run Mode is branch
                {
                    if (this.detail_brcode != PayrollClass.branch_code)
                    {
                        return "Invalid Branch Code! " + Environment.NewLine + "Multiple Branch Code Found on file.";
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Same rules as validate_detail_brcode_cash, applied only when the input type is PDE_FILE.
        /// </summary>
        private string validate_detail_brcode_pde()
        {
            if (PayrollClass.fastback_input_type == "CSV_FILE")
            {
                return string.Empty;
            }
            if (PayrollClass.fastback_input_type == "EXC_FILE")
            {
                return string.Empty;
            }
            if (PayrollClass.fastback_input_type == "PDE_FILE")
            {
                if (!this.IsNumeric(this.detail_brcode))
                {
                    return "Invalid branch code! Must be in numeric value!";
                }
                if (PayrollClass.run_mode == "CLIENT")
                {
                    if (this.detail_brcode != PayrollClass.branch_code)
                    {
                        return "Branch Code Error! " + Environment.NewLine + "Main Screen Branch Code Is: " + PayrollClass.branch_code + " File Branch Code Is: " + this.detail_brcode + ".";
                    }
                }
                else if (PayrollClass.run_mode == "BRANCH")  // if Run Mode is branch
                {
                    if (this.detail_brcode != PayrollClass.branch_code)
                    {
                        return "Invalid Branch Code! " + Environment.NewLine + "Multiple Branch Code Found on file.";
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Every input type requires a numeric company code. CLIENT and BRANCH modes also require
        /// exact text equality with PayrollClass.company_code, so leading zeros matter; any other
        /// run mode checks only that the value is numeric.
        /// </summary>
        private string validate_detail_cocode()
        {
            if (!this.IsNumeric(this.detail_cocode))
            {
                return "Invalid company code. Must be in numeric value";
            }

            if (PayrollClass.run_mode == "CLIENT")
            {
                if (this.detail_cocode != PayrollClass.company_code)
                {
                    return "Company Code Error!" + Environment.NewLine + "Main Screen Company Code Is: " + PayrollClass.company_code + " File Company Code Is: " + this.detail_cocode + ".";
                }
            }
            else if (PayrollClass.run_mode == "BRANCH")  // if Run Mode is branch
            {
                if (this.detail_cocode != PayrollClass.company_code)
                {
                    return "Invalid Company Code!" + Environment.NewLine + "Multiple Company Code Found on file.";
                }
            }

            return string.Empty;

        }

        /// <summary>
        /// The amount must convert to a number that does not round to 0.00, and after scaling it
        /// must be positive. UPS_FILE and PDE_FILE amounts are in cents: "150000" becomes 1500.00.
        /// For example "-5" passes is_valid_amount but then fails the positive test, while "0.004"
        /// rounds to zero and fails first. Conversion uses the current culture.
        /// </summary>
        private string validate_detail_amount()
        {
            if (!this.is_valid_amount(this.detail_amount))
            {
                return "Invalid amount";
            }

            double fb_v_totals;

            if (PayrollClass.fastback_input_type == "UPS_FILE" || PayrollClass.fastback_input_type == "PDE_FILE")
            {
                fb_v_totals = Convert.ToDouble(this.detail_amount) / 100;
            }
            else
            {
                fb_v_totals = Convert.ToDouble(this.detail_amount);
            }

            if (fb_v_totals <= 0)
            {
                return "Invalid amount. Cannot accept ZERO amount or Negative amount";
            }

            return string.Empty;

        }

        /// <summary>
        /// Parses the pay date with format MMddyy for UPS_FILE and CCC_FILE and yyyyMMdd for every
        /// other type. Any ParseExact failure is caught below and becomes "Invalid date format!"
        /// followed directly by the exception text.
        /// </summary>
        private string validate_detail_paydate_format()
        {
            try
            {
                DateTime line_paydate;
                if (line_number == 1)
                {
                    if (PayrollClass.fastback_input_type == "UPS_FILE" || PayrollClass.fastback_input_type == "CCC_FILE")
                    {
                        PayrollClass.payroll_date = DateTime.ParseExact(this.detail_paydate, "MMddyy", CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        PayrollClass.payroll_date = DateTime.ParseExact(this.detail_paydate, "yyyyMMdd", CultureInfo.InvariantCulture);
                    }

                }

                // On lines after the first this test runs before parsing, so letters give the
                // numeric message rather than the format message.
                if (!this.IsNumeric(this.detail_paydate))
                {
                    return "Invalid date! It must be numeric!";
                }

                if (PayrollClass.fastback_input_type == "UPS_FILE")
                {
                    line_paydate = DateTime.ParseExact(this.detail_paydate, "MMddyy", CultureInfo.InvariantCulture);

                }
                else if (PayrollClass.fastback_input_type == "CCC_FILE")
                {
                    line_paydate = DateTime.ParseExact(this.detail_paydate, "MMddyy", CultureInfo.InvariantCulture);
                }
                else
                {
                    line_paydate = DateTime.ParseExact(this.detail_paydate, "yyyyMMdd", CultureInfo.InvariantCulture);

                }

                // BRANCH mode also rejects a stored payroll date earlier than today's local date.
                // That test reads the stored date, not this line's date, and runs before the
                // equality test.
                if (PayrollClass.run_mode == "BRANCH")
                {
                    if (PayrollClass.payroll_date.Date < DateTime.Now.Date) // past date
                    {
                        return @"INVALID DATE ON FILE.  Payroll date must be equal to or greater than today's date." + Environment.NewLine +
                               @"Please advise client and request for a correct Payroll File.";
                    }
                    if (line_paydate != PayrollClass.payroll_date)
                    {
                        return "Invalid Date! It must be the same as the date on file!";
                    }
                }
                else
                {
                    if (line_paydate != PayrollClass.payroll_date)
                    {    
                        return "Invalid Date! It must be the same as the date on file!";
                    }
                }
                
                return string.Empty;
            }
            catch (System.Exception ex)
            {
                return "Invalid date format!" + ex.Message;

            }
        }

        /// <summary>
        /// Delegates to account_validator, so a blank account passes here.
        /// </summary>
        private string validate_detail_account_number()
        {
            if (this.account_validator(this.detail_account_number))
            {
                return string.Empty;
            }
            return "Invalid Account Number!";
        }

        /// <summary>
        /// Delegates to account_validator_cash, so a blank account fails here.
        /// </summary>
        private string validate_detail_account_number_cash()
        {
            if (this.account_validator_cash(this.detail_account_number))
            {
                return string.Empty;
            }
            return "Invalid Account Number!";
        }

        /// <summary>
        /// Only the exact empty string counts as missing; a null or all-space name passes.
        /// validate_detail_first_name follows the same rule.
        /// </summary>
        private string validate_detail_last_name()
        {
            if (this.detail_last_name == string.Empty)
            {
                return "Employee Last Name missing!";
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns no error, so last names are not required for _pde code 1 lines; the first-name
        /// variant below does the same.
        /// </summary>
        private string validate_detail_last_name_pde()
        {
            return string.Empty;
        }

        private string validate_detail_first_name_pde()
        {
            return string.Empty;
        }

        private string validate_detail_first_name()
        {
            if (this.detail_first_name == string.Empty)
            {
                return "Employee First Name missing!";
            }
            return string.Empty;
        }

        /// <summary>
        /// Compares the detail_amount currently assigned, scaled by 1/100 for UPS_FILE and
        /// PDE_FILE, with total_file_amount, using exact double equality. For example a UPS_FILE
        /// amount "150000" gives 1500, which matches a total of "1500.00". A null value converts to
        /// 0.
        /// </summary>
        private string validate_file_total_amount()
        {
            double _detail_amount = 0, _file_total_amount;
            _file_total_amount = Convert.ToDouble(this.total_file_amount);

            if (PayrollClass.fastback_input_type == "UPS_FILE" || PayrollClass.fastback_input_type == "PDE_FILE")
            {
                _detail_amount = Convert.ToDouble(this.detail_amount) / 100;
            }
            else
            {
                _detail_amount = Convert.ToDouble(this.detail_amount);
            }

            if (_detail_amount == _file_total_amount)
            {
                return string.Empty;
            }
            else
            {
                // In CLIENT mode the mismatch message adds that the trailer amount will be
                // recomputed when the new file is written.
                if (PayrollClass.run_mode == "CLIENT")
                {
                    return "Trailer Amount and Total File Amount mismatch!" + Environment.NewLine + "Trailer Amount will be re-computed based from actual file content upon creation of new file!";
                }
                return "Trailer Amount and Total File Amount mismatch!";
            }

        }
        /// <summary>
        /// Both counters are converted before the input type is checked, so non-numeric counter
        /// text throws FormatException even for CSV_FILE and EXC_FILE, which otherwise skip the
        /// comparison. A null counter converts to 0.
        /// </summary>
        private string validate_file_total_recctr()
        {
            int _detail_ctr, _file_total_ctr;
            _detail_ctr = Convert.ToInt32(this.trailer_counter);
            _file_total_ctr = Convert.ToInt32(this.total_file_recctr);

            if (PayrollClass.fastback_input_type == "CSV_FILE")
            {
                return string.Empty;
            }
            else if (PayrollClass.fastback_input_type == "EXC_FILE")
            {
                return string.Empty;
            }
            else
            {
                if (_detail_ctr == _file_total_ctr)
                {
                    return string.Empty;
                }
                else
                {
                    // In CLIENT mode the mismatch message adds that the counter will be recomputed
                    // when the new file is written.
                    if (PayrollClass.run_mode == "CLIENT")
                    {
                        return "Trailer line counter and total file line counter mismatch!" + Environment.NewLine + "Trailer line counter will be re-computed based from actual file content upon creation of new file!";

                    }
                    return "Trailer line counter and total file line counter mismatch!";
                }
            }
        }
        /// <summary>
        /// Trailer checks for the _pde file kind. They are skipped for an "XLS" extension and run
        /// only when trailer_code is exactly "9". Each mismatch appends a message, and the function
        /// returns the concatenation, which is empty if everything matches.
        /// </summary>
        private string validate_file_trailer_pde()
        {
            string fb_v_validate_all = string.Empty;

            if (PayrollClass.extensionname.ToUpper() == "XLS")
            {
                return string.Empty;
            }

            if (this.trailer_code != null && this.trailer_code == "9")
            {
                // PDE_FILE trailers compare company code, branch code and pay date with the detail
                // fields currently assigned, then the amount and record count. CLIENT mode adds a
                // note after each mismatch saying the value will be regenerated.
                if (PayrollClass.fastback_input_type == "PDE_FILE")
                {
                    if (this.trailer_cocode != this.detail_cocode)
                    {
                        fb_v_validate_all = fb_v_validate_all + "Trailer line company code: " + this.trailer_cocode + " does not match with detail line company code: " + this.detail_cocode + Environment.NewLine;

                        if (PayrollClass.run_mode == "CLIENT")
                        {
                            fb_v_validate_all = fb_v_validate_all + "New trailer company code will be generated based from the indicated company code upon creation of new file!";
                        }
                    }

                    if (this.trailer_brcode != this.detail_brcode)
                    {
                        fb_v_validate_all = fb_v_validate_all + "Trailer line branch code: " + this.trailer_brcode + " does not match with detail line branch code: " + this.detail_brcode + Environment.NewLine;
                        if (PayrollClass.run_mode == "CLIENT")
                        {
                            fb_v_validate_all = fb_v_validate_all + "New trailer branch code will be generated based from the indicated branch code upon creation of new file!";
                        }
                    }
                    if (this.trailer_paydate != this.detail_paydate)
                    {
                        fb_v_validate_all = fb_v_validate_all + "Trailer line pay date: " + this.trailer_paydate + " does not match with detail line pay date: " + this.detail_paydate + Environment.NewLine;
                        if (PayrollClass.run_mode == "CLIENT")
                        {
                            fb_v_validate_all = fb_v_validate_all + "New trailer pay date will be generated based from the indicated pay date upon creation of new file!";
                        }
                    }

                    fb_v_validate_all = fb_v_validate_all + this.validate_file_total_amount();
                    fb_v_validate_all = fb_v_validate_all + this.validate_file_total_recctr();
                }

                // CSV_FILE and EXC_FILE trailers skip the branch code and the CLIENT notes. Any
                // other input type returns an empty result even when the trailer code matches.
                if (PayrollClass.fastback_input_type == "CSV_FILE" || PayrollClass.fastback_input_type == "EXC_FILE")
                {
                    if (this.trailer_cocode != this.detail_cocode)
                    {
                        fb_v_validate_all = fb_v_validate_all + "Trailer line company code: " + this.trailer_cocode + " does not match with detail line company code: " + this.detail_cocode + Environment.NewLine;
                    }

                    if (this.trailer_paydate != this.detail_paydate)
                    {
                        fb_v_validate_all = fb_v_validate_all + "Trailer line pay date: " + this.trailer_paydate + " does not match with detail line pay date: " + this.detail_paydate + Environment.NewLine;
                    }

                    fb_v_validate_all = fb_v_validate_all + this.validate_file_total_amount();
                    fb_v_validate_all = fb_v_validate_all + this.validate_file_total_recctr();
                }

                return fb_v_validate_all;
            }

            return string.Empty;
        }

        /// <summary>
        /// Trailer checks for the standard and _cash runners. They are skipped for "XLS" and "XLSX"
        /// extensions and run when trailer_code converts to 99, so both "099" and "99" qualify.
        /// Non-numeric trailer_code text throws FormatException, which is not caught here.
        /// </summary>
        private string validate_file_trailer()
        {
            string fb_v_validate_all = string.Empty;

            if (PayrollClass.extensionname.ToUpper() == "XLS" || PayrollClass.extensionname.ToUpper() == "XLSX")
            {
                return string.Empty;
            }

            if (this.trailer_code != null && Convert.ToInt32(this.trailer_code) == 99)
            {
                // UPS_FILE trailers compare company code, branch code and pay date with the detail
                // fields currently assigned, then the total amount and record count. CLIENT mode
                // adds regeneration notes.
                if (PayrollClass.fastback_input_type == "UPS_FILE")
                {
                    if (this.trailer_cocode != this.detail_cocode)
                    {
                        fb_v_validate_all = fb_v_validate_all + "Trailer line company code: " + this.trailer_cocode + " does not match with detail line company code: " + this.detail_cocode + Environment.NewLine;

                        if (PayrollClass.run_mode == "CLIENT")
                        {
                            fb_v_validate_all = fb_v_validate_all + "New trailer company code will be generated based from the indicated company code upon creation of new file!";
                        }
                    }

                    if (this.trailer_brcode != this.detail_brcode)
                    {
                        fb_v_validate_all = fb_v_validate_all + "Trailer line branch code: " + this.trailer_brcode + " does not match with detail line branch code: " + this.detail_brcode + Environment.NewLine;
                        if (PayrollClass.run_mode == "CLIENT")
                        {
                            fb_v_validate_all = fb_v_validate_all + "New trailer branch code will be generated based from the indicated branch code upon creation of new file!";
                        }
                    }
                    if (this.trailer_paydate != this.detail_paydate)
                    {
                        fb_v_validate_all = fb_v_validate_all + "Trailer line pay date: " + this.trailer_paydate + " does not match with detail line pay date: " + this.detail_paydate + Environment.NewLine;
                        if (PayrollClass.run_mode == "CLIENT")
                        {
                            fb_v_validate_all = fb_v_validate_all + "New trailer pay date will be generated based from the indicated pay date upon creation of new file!";
                        }
                    }

                    fb_v_validate_all = fb_v_validate_all + this.validate_file_total_amount();
                    fb_v_validate_all = fb_v_validate_all + this.validate_file_total_recctr();
                }

                // CSV_FILE and EXC_FILE trailers skip the branch code and notes. Other types, such
                // as CCC_FILE, get no trailer checks and return an empty string.
                if (PayrollClass.fastback_input_type == "CSV_FILE" || PayrollClass.fastback_input_type == "EXC_FILE")
                {
                    if (this.trailer_cocode != this.detail_cocode)
                    {
                        fb_v_validate_all = fb_v_validate_all + "Trailer line company code: " + this.trailer_cocode + " does not match with detail line company code: " + this.detail_cocode + Environment.NewLine;
                    }

                    if (this.trailer_paydate != this.detail_paydate)
                    {
                        fb_v_validate_all = fb_v_validate_all + "Trailer line pay date: " + this.trailer_paydate + " does not match with detail line pay date: " + this.detail_paydate + Environment.NewLine;
                    }

                    fb_v_validate_all = fb_v_validate_all + this.validate_file_total_amount();
                    fb_v_validate_all = fb_v_validate_all + this.validate_file_total_recctr();
                }

                return fb_v_validate_all;
            }


            return string.Empty;
        }

        /// <summary>
        /// long.Parse accepts surrounding white space and a leading sign, so " 12" and "-12" count
        /// as numeric. Any failure, including overflow of a long digit string, falls back to
        /// isnumeric_by_content. For example "" fails parsing and then passes the fallback, because
        /// the loop never runs.
        /// </summary>
        public bool IsNumeric(string num)
        {
            try
            {

                long.Parse(num);
                return true;
            }
            catch
            {
                return this.isnumeric_by_content(num);
            }
        }

        /// <summary>
        /// Parses each character on its own, so only strings made entirely of digits pass, whatever
        /// their length; signs and spaces fail. A null argument throws inside the try and gives
        /// false.
        /// </summary>
        private bool isnumeric_by_content(string num)
        {
            int ctr = 0;
            try
            {
                for (ctr = 0; ctr <= (num.Length - 1) ; ctr++)
                {
                    long.Parse(num.Substring(ctr, 1));
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns false when the text cannot be converted or rounds to 0.00 away from zero. For
        /// example "0.005" rounds to 0.01 and passes, "0.004" fails, and null converts to 0 and
        /// fails. Negative amounts pass.
        /// </summary>
        public bool is_valid_amount(string amt)
        {
            try
            {
                if (Math.Round(Convert.ToDouble(amt), 2, MidpointRounding.AwayFromZero) == 0)
                {
                    return false;
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// True when any row has brcode equal to the trimmed PayrollClass.branch_code and, in the
        /// same row, brname equal to the trimmed PayrollClass.company_code. Column values are
        /// compared untrimmed, and a null or empty table gives false.
        /// </summary>
        public bool is_valid_branch_and_company(DataTable dt)
        {
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    for (int ctr = 0; ctr <= dt.Rows.Count - 1; ctr = ctr + 1)
                    {
                        if (dt.Rows[ctr]["brcode"].ToString() == PayrollClass.branch_code.Trim())
                        {
                            if (dt.Rows[ctr]["brname"].ToString() == PayrollClass.company_code.Trim())
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;

        }

        /// <summary>
        /// The account is zero-padded on the left to 16 characters before comparison, so "12345"
        /// matches an accountno of "0000000000012345". A null or empty table gives false, and a
        /// null account_no throws when any row is present.
        /// </summary>
        public bool check_if_account_exist(DataTable dt, string account_no)
        {
            if (dt != null)
            {
                for (int ctr = 0; ctr <= dt.Rows.Count - 1; ctr = ctr + 1)
                {
                    if (dt.Rows[ctr]["accountno"].ToString() == account_no.PadLeft(16, '0'))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Only the first row's date column is compared, as text, with payroll_date_scr formatted
        /// as MM/dd/yyyy; the slash follows the current culture's date separator. An empty table
        /// counts as valid, and a null table does not.
        /// </summary>
        public bool is_valid_pay_date(DataTable dt)
        {
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows[0]["date"].ToString() == PayrollClass.payroll_date_scr.ToString("MM/dd/yyyy"))
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Trims the name and, when it is longer than 20 characters, keeps the first 19 and trims
        /// again. Only the exact extension name "UPS" then pads to 20 characters and upper-cases
        /// the result. For example a 25-character name becomes 19 characters plus one trailing
        /// space. A null name gives an empty string.
        /// </summary>
        public string pad_employee_name(string s)
        {
            if (s != null)
            {
                s = s.Trim();
                if (s.Length > 20)
                {
                    s = s.Substring(0, 19).Trim();
                }

                if (PayrollClass.extensionname == "UPS")
                {
                    return s.PadRight(20).ToUpper();
                }
                else
                {
                    return s;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Same as pad_employee_name except that it keeps 20 characters when shortening, and the
        /// exact extension name "CCC" selects padding and upper-casing.
        /// </summary>
        public string pad_employee_name_cash(string s)
        {
            if (s != null)
            {
                s = s.Trim();
                if (s.Length > 20)
                {
                    s = s.Substring(0, 20).Trim();
                }

                if (PayrollClass.extensionname == "CCC")  //PadRight
                {
                    return s.PadRight(20).ToUpper();
                }
                else
                {
                    return s;
                }
            }

            return string.Empty;
        }
        /// <summary>
        /// For UPS_FILE the count is zero-padded on the left to 10 characters, so "37" becomes
        /// "0000000037". Longer text is not truncated, and other input types return it unchanged.
        /// </summary>
        public string convert_total_record_ctr(string totals)
        {
            if (totals != null)
            {
                if (PayrollClass.fastback_input_type == "UPS_FILE")
                {
                    return totals.PadLeft(10, '0');
                }
                else
                {
                    return totals;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Same as convert_total_record_ctr, with CCC_FILE selecting the padding.
        /// </summary>
        public string convert_total_record_ctr_cash(string totals)
        {
            if (totals != null)
            {
                if (PayrollClass.fastback_input_type == "CCC_FILE")
                {
                    return totals.PadLeft(10, '0');
                }
                else
                {
                    return totals;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// For CSV_FILE and EXC_FILE, strips leading zero groups from 16- and 12-character
        /// accounts. For example "0000000000123456" loses four zeros to become "000000123456",
        /// whose first six characters are zero, so it becomes "0000123456". Every other input type
        /// zero-pads on the left to 16 characters. A null account gives an empty string.
        /// </summary>
        public string convert_account_to_fixed_len(string acct)
        {
            if (acct != null)
            {

                if (PayrollClass.fastback_input_type == "CSV_FILE" || PayrollClass.fastback_input_type == "EXC_FILE")
                {

                    // The prefix tests use Convert.ToInt64, so a non-digit character in a tested
                    // prefix throws FormatException.
                    int acctno1 = acct.Length;  //16-digit
                    if (acctno1.Equals(16))
                    {
                        if ((Convert.ToInt64(acct.Substring(0, 2))) != 0)
                        {
                            acct = acct.Substring(0, 16);
                        }
                        // When the first four characters are zeros, a 16-character value is cut to
                        // its last 12. The next test then looks at that 12-character value.
                        if ((Convert.ToInt64(acct.Substring(0, 4))) == 0)
                        {
                            acct = acct.Substring(4, 12);
                        }
                        // Reached with a 12-character value whose first six characters are zeros;
                        // characters 3 to 12 are kept, giving 10.
                        if ((Convert.ToInt64(acct.Substring(0, 6))) == 0)
                        {
                            acct = acct.Substring(2, 10);
                        }

                    }

                    int acctno2 = acct.Length;  //12-digit
                    // A 12-character value starting with "00" keeps its last 10 characters. For
                    // example "001234567890" becomes "1234567890".
                    if (acctno2.Equals(12))
                    {
                        if ((Convert.ToInt64(acct.Substring(0, 2))) != 0)
                        {
                            acct = acct.ToString();
                        }
                        else
                        {
                            acct = acct.Substring(2, 10);
                        }
                    }

                    // Values of 10 characters or fewer, and lengths other than 16 and 12, are
                    // returned unchanged.
                    int acctno = acct.Length;  //10-digit
                    if (acctno.Equals(10) || acct.Length < 10)
                    {
                        acct = acct.ToString();
                    }


                    return acct;
                }
                else
                {
                    return acct.PadLeft(16, '0');
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// For XLS_FILE, parsing to Int64 drops leading zeros, so "0000001234567890" becomes
        /// "1234567890". Non-digit or overflowing text throws. Other input types zero-pad on the
        /// left to 16 characters.
        /// </summary>
        public string convert_account_to_fixed_len_cash(string acct)
        {
            if (acct != null)
            {
                if (PayrollClass.fastback_input_type == "XLS_FILE")
                {
                    return Int64.Parse(acct).ToString();
                }
                else
                {
                    return acct.PadLeft(16, '0');
                }
            }

            return string.Empty;
        }
        /// <summary>
        /// Non-UPS_FILE amounts that round to zero are returned as given. Otherwise commas and
        /// ".00" are removed, so "1,500.00" becomes "1500" and "1,500.50" becomes "1500.50".
        /// </summary>
        public string convert_amount_to_fixed_len(string amt)
        {
            if (amt != null)
            {
                if (PayrollClass.fastback_input_type != "UPS_FILE")
                {
                    if (Math.Round(Convert.ToDouble(amt), 2, MidpointRounding.AwayFromZero) == 0)
                    {
                        return amt;
                    }
                    else
                    {
                        return ((amt.Replace(",", "")).Replace(".00", ""));
                    }
                }
                else
                {
                    // UPS_FILE amounts are turned into cents and zero-padded to 12 characters, so
                    // "1500.50" becomes "000000150050".
                    return Convert.ToString(Convert.ToDouble(amt) * 100).PadLeft(12, '0');
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Same as convert_amount_to_fixed_len, with CCC_FILE selecting the cents form.
        /// </summary>
        public string convert_amount_to_fixed_len_cash(string amt)
        {
            if (amt != null)
            {
                if (PayrollClass.fastback_input_type != "CCC_FILE")
                {
                    if (Math.Round(Convert.ToDouble(amt), 2, MidpointRounding.AwayFromZero) == 0)
                    {
                        return amt;
                    }
                    else
                    {
                        return ((amt.Replace(",", "")).Replace(".00", ""));
                    }
                }
                else
                {
                    return Convert.ToString(Convert.ToDouble(amt) * 100).PadLeft(12, '0');
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Splits on every comma, so "DOE,JOHN" gives two elements, and a name without a comma
        /// gives a one-element array. A null name returns null.
        /// </summary>
        public string[] convert_name_to_array(string name)
        {
            if (name != null)
            {
                return name.Split(',');
            }
            return null;
        }

        /// <summary>
        /// Turns a whole number of cents into text with a decimal point: "150050" gives "1500" +
        /// "." + "50", which is "1500.50". The empty string is returned as is.
        /// </summary>
        public string convert_validamount(string amt)
        {
            if (amt == "")
                return amt;
            else
            {
                double num = Convert.ToDouble(amt);
                // Values below 1, including every negative amount, bypass the cents split: "0"
                // gives "0", and "-500" gives "-500".
                if (num < 1)
                {
                    return num.ToString();
                }
                else
                {
                    // One or two digits are cents alone, so "5" becomes "0.05".
                    amt = amt.PadLeft(3, '0');
                    return Convert.ToDouble(amt.Substring(0, amt.Length - 2)).ToString().Replace(".0", " ").Trim() + '.' + amt.Substring((amt.Length - 2), 2);
                }
            }
        }

       
        /// <summary>
        /// A blank account counts as valid; any non-digit character makes it invalid. After leading
        /// zero groups are stripped and short values are padded, validity is decided by check-digit
        /// rules for 10, 12 or 16 digits. Any other resulting length is invalid. Text of 20 or more
        /// digits makes Convert.ToInt64 throw OverflowException.
        /// </summary>
        public bool account_validator(string accountno)
        {
            int oddvalue = 0;
            int evenvalue = 0;
            int lvvalue = 0;
            int mlvalue = 0;
            int mu3lvalue = 0;
            // Digit weights for the tries below, indexed from the first digit. odd covers all 10
            // digits, plist and plist2 cover the first 9, even and splist the first 11 of 12, and
            // plist3 the first 15 of 16.
            int[] odd = { 4, 3, 2, 7, 6, 5, 4, 3, 2, 1 };
            int[] even = { 4, 3, 2, 1, 2, 3, 4, 5, 6, 7, 8 };
            int[] splist = { 5, 5, 5, 5, 7, 9, 9, 9, 9, 9, 9 };
            int[] plist = { 5, 4, 3, 2, 6, 5, 4, 3, 2 };
            int[] plist3 = { 3, 3, 5, 5, 5, 5, 7, 9, 9, 9, 9, 9, 9, 9, 9 };
            int[] plist2 = { 5, 4, 3, 2, 6, 5, 4, 3, 2 };

            //BLANK
            if (accountno == string.Empty)
                return true;

            if (!isnumeric_by_content(accountno))
            {
                return false;
            }

             // Same leading-zero stripping as convert_account_to_fixed_len: a 16-digit value whose
             // first four digits are zero drops them, and a 12-digit value starting with "00"
             // keeps its last 10.
             int xls_acctno1 = accountno.Length;  //16-digit
             if (xls_acctno1.Equals(16))
             {
                 if ((Convert.ToInt64(accountno.Substring(0, 2))) != 0)
                 {
                     accountno = accountno.Substring(0, 16);
                 }
                 if ((Convert.ToInt64(accountno.Substring(0, 4))) == 0)
                 {
                     accountno = accountno.Substring(4, 12);
                 }
                 if ((Convert.ToInt64(accountno.Substring(0, 6))) == 0)
                 {
                     accountno = accountno.Substring(2, 10);
                 }

             }

             int xls_acctno2 = accountno.Length;  //12-digit
             if (xls_acctno2.Equals(12))
             {
                 if ((Convert.ToInt64(accountno.Substring(0, 2))) != 0)
                 {
                     accountno = accountno.ToString();
                 }
                 else
                 {
                     accountno = accountno.Substring(2, 10);
                 }
             }

             int xls_acctno = accountno.Length;  //10-digit
             if (xls_acctno.Equals(10) || accountno.Length < 10)
             {
                 accountno = accountno.ToString();
             }

             // An all-zero account is rejected even though the empty string was accepted above.
             if (Convert.ToInt64(accountno) == 0) { return false; }

             // Values shorter than 10 digits are zero-padded on the left, so "12345" is checked as
             // "0000012345".
             if (accountno.Length < 10){
                 accountno = accountno.PadLeft(10, '0');}

             int acctno = accountno.Length;  //10-digit
                      if (acctno.Equals(10))
            {
                // First try: the weighted sum of all 10 digits, with the last digit weighted 1,
                // must be divisible by 11.
                for (int ctr = 0; ctr <= (odd.Length - 1) ; ctr++)
                {
                    oddvalue = oddvalue + (Convert.ToInt32((accountno.Substring(ctr, 1))) * odd[ctr]);
                }

                if (oddvalue % 11 == 0) { return true; } 


                // Second try: the weighted sum of the first nine digits, plus six times the fourth
                // digit when that digit is 2, 8 or 9, is taken mod 11, and 11 minus the remainder
                // must equal the last digit. For "1234567895" the sum is 160, the fourth digit 4
                // adds nothing, 160 mod 11 is 6 and 11 − 6 = 5, which matches.
                int p = Convert.ToInt32(accountno.Substring(3, 1));
                int lv = 0, totalx3 = 0, actposx3 = 0;
                for (int ctr = 0; ctr <= (plist.Length - 1); ctr++)
                {
                    evenvalue = evenvalue +
                                (Convert.ToInt32(accountno.Substring(ctr, 1)) * plist[ctr]);
                }

                if (p.Equals(2) || p.Equals(8) || p.Equals(9))
	                    {
                            lv = p * 6;
                        }

                totalx3 = evenvalue + lv;

                actposx3 = totalx3 % 11;

                // A remainder of 0 or 1 gives 11 or 10, which no single digit equals, so this try
                // fails for those values.
                int m = 11 - actposx3;

                if (Convert.ToInt32(accountno.Substring(9, 1)) == m) { return true; }

                int resultx2 =0, balx2 =0, spvaluex2 = 0;
                spvaluex2 = Convert.ToInt32(accountno.Substring(9, 1));

                // Third try: sums the first nine digits with the same weights as the second try
                // but without the fourth-digit term, and then applies the same 11-minus-remainder
                // test.
                for (int ctr = 0; ctr <= (plist2.Length - 1); ctr++)
                {
                    mlvalue = mlvalue + (Convert.ToInt32(accountno.Substring(ctr, 1)) * plist[ctr]);
                }

               resultx2 = mlvalue % 11;

               balx2 = 11 - resultx2;
             

               if (spvaluex2 == balx2) { return true; }




            }

            int acctno1 = accountno.Length;  //12-digit
            // Only one of the 10-, 12- and 16-digit blocks can apply, so the sums start here from
            // zero.
            if (acctno1.Equals(12))
            {
                // first try
                double oddvalue1 = 0;   
                // First 12-digit try: the last digit must equal the weighted sum of the first 11
                // digits mod 10. For "123456789018" the sum is 178, giving 8, which matches.
                for (int ctr = 0; ctr <= (even.Length - 1) ; ctr++)
                {
                    oddvalue = oddvalue + (Convert.ToInt32((accountno.Substring(ctr, 1))) * even[ctr]);
                }

                // Takes the fractional part of sum/10, rounds it to one decimal and multiplies by
                // ten: 178 gives 17.8, then 0.8, then 8.
                oddvalue1 = (Convert.ToDouble(oddvalue)) / 10;
                oddvalue1 = oddvalue1 - Math.Floor(oddvalue1);
                oddvalue1 = Math.Round(oddvalue1, 1) * 10;

                if ((accountno.Substring(11, 1).ToString()) == Convert.ToString(oddvalue1))
                { return true; }

                //second try

                int spvalue1=0, balvalue=0;
                // Second try: the last digit must equal 10 minus the weighted sum mod 10, with 0
                // accepted when that difference is 10.
                spvalue1 = Convert.ToInt32(accountno.Substring(11, 1));

                for (int ctr = 0; ctr <= (splist.Length - 1) ; ctr++)
                {
                    evenvalue = evenvalue + (Convert.ToInt32((accountno.Substring(ctr, 1))) * splist[ctr]);
                }

                lvvalue = evenvalue % 10;
                balvalue = 10 - lvvalue;

                if (spvalue1 == balvalue)
                {
                    return true;
                }
                if (spvalue1 == 0 && balvalue == 10)
                { return true; }
            }

            // A 16-digit value survives stripping only when its first four digits are not all
            // zero. Its last digit must equal 10 minus the weighted sum of the first 15 digits mod
            // 10, with 0 accepted for 10.
            if (accountno.Length.Equals(16))
            {
                int balvalue2 = 0, plist3value = 0, spvalue3=0  ;

              
                spvalue3 = Convert.ToInt32(accountno.Substring(15, 1));

                for (int ctr = 0; ctr <= (plist3.Length - 1) ; ctr++)
                {
                    mu3lvalue = mu3lvalue + (Convert.ToInt32(accountno.Substring(ctr, 1)) * plist3[ctr]);
                }
                plist3value = mu3lvalue % 10;
                balvalue2 = 10 - plist3value;

                if (spvalue3 == balvalue2) { return true; }

                if (spvalue3 == 0 && balvalue2 == 10) { return true; }

            }
            // Reached when every applicable try fails or when the length after padding is 11, 13,
            // 14, 15 or more than 16.
            return false;
        }


        /// <summary>
        /// Unlike account_validator, a blank account is rejected. Otherwise the account must be
        /// exactly 16 digits, with no check-digit test, so "1234567890123456" passes and
        /// "123456789012345" fails.
        /// </summary>
        public bool account_validator_cash(string accountno)
        {
            //BLANK
            if (accountno == string.Empty)
                return false;

            if (!isnumeric_by_content(accountno))
            {
                return false;
            }

               int acctno = accountno.Length;  //16-digit
               if (!acctno.Equals(16))
                {
                    return false;
                }
               return true;
        }
    }
}
