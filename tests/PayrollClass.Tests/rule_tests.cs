/*
 * Exercises cs_fastbuck_validator directly: the account check digit and the cash-card length, the
 * detail validator's amount and pay-date checks, and the table checks on branch, company, account
 * and date. One load also shows company and account failures landing in dtPayroll_err in file
 * order.
 */
using System.Data;
using Xunit;
using static PayrollClass.Tests.payroll_test_helper;

namespace PayrollClass.Tests
{
    /// <summary>
    /// The checks in cs_fastbuck_validator that the loads rest on.
    /// </summary>
    public class rule_tests
    {
        [Fact]
        public void account_validator_checks_the_check_digit_and_the_cash_length()
        {
            cs_fastbuck_validator validator = new cs_fastbuck_validator();
            // Accounts of 10, 12 and 16 digits all pass.
            foreach (string account in new[] { "1234567892", "2345678916", "123456789018", "1234567890123454", "4000000000000019" })
            {
                Assert.True(validator.account_validator(account), account);
            }
            // This differs from the valid 1234567892 only in its last digit.
            Assert.False(validator.account_validator("1234567899"));
            Assert.True(validator.account_validator("0000000000000019"));
            PayrollClass.fastback_input_type = "CSV_FILE";
            // With CSV_FILE set, the 16-digit form is cut to its last 10 digits.
            Assert.Equal("0000000019", validator.convert_account_to_fixed_len("0000000000000019"));

            Assert.True(validator.account_validator_cash("1234567890123454"));
            // A 10-digit account with a valid check digit is still refused by the cash check,
            // while a 16-digit one passes.
            Assert.False(validator.account_validator_cash("1234567892"));
        }

        [Fact]
        public void comma_lines_with_another_company_or_a_bad_account_go_to_dtPayroll_err()
        {
            // The 5678 line fails on its company and the 1234567899 line on its check digit; only
            // the third loads. The trailer's 1850.75 is 100.00 + 250.25 + 1500.50, counting the
            // rejected lines too.
            setup("CLIENT", "TXT");
            DataSet ds = load(write_file("rules.txt",
                comma52("5678", "100.00", "1234567892", "REYES", "ANA"),
                comma52("1234", "250.25", "1234567899", "SANTOS", "MARIA"),
                comma52("1234", "1500.50", "2345678916", "DELA CRUZ", "JUAN"),
                comma99("1234", "1850.75", 3)));

            Assert.Equal(new[] { "2345678916" }, column(ds.Tables["dtPayroll"], "AccountNo"));
            string[] errors = column(ds.Tables["dtPayroll_err"], "Error");
            Assert.StartsWith("Company Code Error!", errors[0]);
            // Trim is needed because this message carries padding around it.
            Assert.Equal("Invalid Account Number!", errors[1].Trim());
        }

        [Fact]
        public void validator_refuses_a_zero_amount_and_in_branch_mode_a_past_pay_date()
        {
            setup("CLIENT", "TXT");
            // Set by hand because no load runs here, and setup leaves it null.
            PayrollClass.fastback_input_type = "CSV_FILE";
            cs_fastbuck_validator validator = new cs_fastbuck_validator();
            validator.detail_code = "52";
            validator.line_number = 1;
            validator.line_value = "521234" + ymd + "01234567892";
            validator.detail_cocode = "1234";
            validator.detail_paydate = ymd;
            validator.detail_amount = "0";
            validator.detail_account_number = "1234567892";
            validator.detail_last_name = "DELA CRUZ";
            validator.detail_first_name = "JUAN";
            // A zero amount is refused even in CLIENT mode.
            Assert.StartsWith("Invalid amount", validator.execute_fastbuck_validator());

            // run_mode stays BRANCH for the rest of this test; the next test's setup resets it.
            PayrollClass.run_mode = "BRANCH";
            validator.detail_amount = "100";
            validator.detail_paydate = System.DateTime.Today.AddDays(-1).ToString("yyyyMMdd");
            Assert.StartsWith("INVALID DATE ON FILE.", validator.execute_fastbuck_validator());
            validator.detail_paydate = ymd;
            // An empty string means every check passed.
            Assert.Equal(string.Empty, validator.execute_fastbuck_validator());
            validator.detail_account_number = "1234567899";
            Assert.Contains("Invalid Account Number!", validator.execute_fastbuck_validator_cash());
        }

        [Fact]
        public void loaded_table_checks_match_branch_company_account_and_date()
        {
            setup("CLIENT", "TXT");
            DataTable dt = load(write_file("checks.txt", comma_file_lines())).Tables["dtPayroll"];
            // Taken from PayrollClass.input_validator after the load.
            cs_fastbuck_validator validator = PayrollClass.input_validator;

            Assert.True(validator.is_valid_branch_and_company(dt));
            // The table is compared against the current statics, so changing company_code after
            // the load makes the same table fail.
            PayrollClass.company_code = "5678";
            Assert.False(validator.is_valid_branch_and_company(dt));

            // The comma load holds "1234567892" as loaded, and the lookup finds it only after the
            // value is rewritten in its 16-digit padded form.
            Assert.False(validator.check_if_account_exist(dt, "1234567892"));
            dt.Rows[0]["AccountNo"] = "0000001234567892";
            Assert.True(validator.check_if_account_exist(dt, "1234567892"));

            // Passes only when payroll_date_scr equals the rows' Date; a day later fails.
            PayrollClass.payroll_date_scr = pay_date;
            Assert.True(validator.is_valid_pay_date(dt));
            PayrollClass.payroll_date_scr = pay_date.AddDays(1);
            Assert.False(validator.is_valid_pay_date(dt));
        }
    }
}
