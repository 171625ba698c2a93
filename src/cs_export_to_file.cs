/*
 * Writes a payroll DataTable to a bank upload file: one detail record per row, then a totals
 * record carrying the summed amount and the record count. Each of the four export methods follows
 * the same steps. It creates the file if needed, sets the shared PayrollClass.extensionname and
 * fastback_input_type fields from the path's extension, and opens the file in CREATE mode. It then
 * writes the rows and the totals record through the inherited putLine, and closes the file in a
 * finally block. The _cash methods use record type 323 and the _cash formatting helpers, and the
 * "2" methods choose the layout from the path instead of the shared field.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace PayrollClass
{
    /// <summary>
    /// Summary description for export_to_file.
    /// </summary>
    public class cs_export_to_file: io_file
    {
       /// <summary>
       /// Target path; each export method overwrites it with its paths argument, so the value given
       /// to the constructor is used only until the first export call.
       /// </summary>
       string path_and_file;
       /// <summary>
       /// Row cursor kept as instance state rather than a local; each export method resets it to 0
       /// before its loop, so one instance must not run two exports at the same time.
       /// </summary>
       int irows;

   	    /// <summary>
   	    /// Only stores the path; no file is touched until an export method runs.
   	    /// </summary>
   	    public             cs_export_to_file(string file_path)  
        {
            path_and_file=file_path;
        }//end :export_to_file
        /// <summary>
        /// export to different format with condition employee name to alot of bank company
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="paths"></param>
        public void export_to_file(DataTable dt,string paths)
        {
            // Receive the two parts returned by convert_name_to_array for the current row; element
            // 0 is always written before element 1.
            string l_fname,f_fname;
            string[] l_name;

            // Running amount total is kept as a string and reparsed on every row; it starts at "0"
            // so an empty table still produces a totals record showing zero.
            string sum_total="0";
            int sumctr=0;



            // The argument replaces the path stored by the constructor, and exist, open_output and
            // the extension checks below all use this new value.
            path_and_file    =paths;
            // The first open in CREATE mode is only a creation step and is closed at once, so the
            // exist check below can decide whether writing should go ahead.
            if (!exist(path_and_file) )
            {
				if (open_output(path_and_file,(int)write_modes.CREATE)) // create the file if it doesnt exist
                    close_output();
            }

            // If the file still does not exist after the creation step, the method returns without
            // writing anything and without changing the shared extension fields.
            if (exist(path_and_file) )
            {        

                string xpath = path_and_file.ToString();	

                // EndsWith here is case-sensitive and checks only the all-upper and all-lower
                // spellings, so a path ending in ".Txt" matches none of these blocks, and both
                // shared fields then keep whatever values they held before this call.
                if (xpath.EndsWith(".TXT") == true || xpath.EndsWith(".txt") == true)
                {  
                       // TXT maps to "CSV_FILE" and CSV maps to "EXC_FILE"; these values stay in
                       // the shared fields after the method returns.
                       PayrollClass.extensionname       ="TXT" ;
                       PayrollClass.fastback_input_type ="CSV_FILE";
                }
                if (xpath.EndsWith(".CSV")==true || xpath.EndsWith(".csv")==true)
                {  
                      PayrollClass.extensionname       ="CSV";
                      PayrollClass.fastback_input_type ="EXC_FILE";
                } 
                // UPS and XLS get no branch of their own below, so both fall through to the
                // fixed-width layout.
                if (xpath.EndsWith(".UPS")==true || xpath.EndsWith(".ups")==true)
                {  
	                   PayrollClass.extensionname       ="UPS";
                       PayrollClass.fastback_input_type ="UPS_FILE";
                } 

                if (xpath.EndsWith(".XLS")==true || xpath.EndsWith(".xls")==true)
                {  
                       PayrollClass.extensionname       ="XLS";
                       PayrollClass.fastback_input_type ="XLS_FILE";
                } 
		
            	// Opening in CREATE mode here comes after the creation step above, and the whole write,
            	// including the totals record, happens only when this open succeeds.
            	if (open_output(path_and_file,(int)write_modes.CREATE)) // open the file
            	{         
            		          try
            		          {
            		          // With an empty table, Rows.Count-1 is -1 and the loop body never
            		          // runs, so only the totals record is written, with a total of "0"
            		          // and a count of 0.
            		          irows=0;
            		          while (irows <= dt.Rows.Count-1)
                              {				 
                                  // Needs at least two elements back; with fewer, the index on the
                                  // next lines throws, the finally block closes the file, and
                                  // neither the remaining rows nor the totals record are written.
                                  l_name = PayrollClass.input_validator.convert_name_to_array(dt.Rows[irows]["emp_name"].ToString());
                                  l_fname = l_name[0].ToString();
                                  f_fname = l_name[1].ToString();
                                	
    	                                                                
                              // The layout follows the shared field, not xpath, so the record
                              // format comes from the last extension that matched.
                              if (PayrollClass.extensionname == "TXT" || PayrollClass.extensionname=="txt")  
                              { 
                                // Comma-separated detail record: "52", company code left-padded
                                // with zeros to five characters (for example "123" becomes
                                // "00123"), payroll date as yyyyMMdd, the formatted amount and
                                // account, then the two padded name parts.
                                putLine("52,"+ PayrollClass.company_code.PadLeft(5,'0') +","+PayrollClass.payroll_date.ToString("yyyyMMdd") 
                                          + ","+PayrollClass.input_validator.convert_amount_to_fixed_len(dt.Rows[irows]["Amount"].ToString()) 
                                          + ","+ PayrollClass.input_validator.convert_account_to_fixed_len(dt.Rows[irows]["accountno"].ToString()) 
                                          + ","+ PayrollClass.input_validator.pad_employee_name(l_fname)                                           
                                          + ","+ PayrollClass.input_validator.pad_employee_name(f_fname)                                         
                                          );                                                                                                 
                              }
                              else if (PayrollClass.extensionname == "CSV" || PayrollClass.extensionname=="csv")
                              {        
                                // Builds the same record as the TXT branch, so TXT and CSV output
                                // differ only in the fastback_input_type value set above.
                                putLine("52,"+ PayrollClass.company_code.PadLeft(5,'0') +","+PayrollClass.payroll_date.ToString("yyyyMMdd") 
                                          + ","+PayrollClass.input_validator.convert_amount_to_fixed_len(dt.Rows[irows]["Amount"].ToString()) 
                                          + ","+ PayrollClass.input_validator.convert_account_to_fixed_len(dt.Rows[irows]["accountno"].ToString()) 
                                          + ","+ PayrollClass.input_validator.pad_employee_name(l_fname)                                           
                                          + ","+ PayrollClass.input_validator.pad_employee_name(f_fname)                                         
                                          );    
                              }
                              else
                              {       
                                	// Fixed-width record with no separators: "052", branch code
                                	// zero-padded to four characters (for example "12" becomes
                                	// "0012"), company code padded to five, date as MMddyy, then
                                	// amount, account and the two name parts as the helpers return
                                	// them.
                                	putLine("052" + PayrollClass.branch_code.PadLeft(4,'0') + PayrollClass.company_code.PadLeft(5,'0')
                                        + PayrollClass.payroll_date.ToString("MMddyy") 
                                        + PayrollClass.input_validator.convert_amount_to_fixed_len(dt.Rows[irows]["Amount"].ToString()) 
                                        + PayrollClass.input_validator.convert_account_to_fixed_len(dt.Rows[irows]["accountno"].ToString()) 
                                        + PayrollClass.input_validator.pad_employee_name(l_fname) 
                                        + PayrollClass.input_validator.pad_employee_name(f_fname) 
                                        );
                              }     
                                  // Counts only rows that reached this point, so the count in the
                                  // totals record always equals the number of detail records
                                  // written.
                                  sumctr++;
                                  // Reads the column as "amount" while the record used "Amount";
                                  // DataTable column lookup falls back to a case-insensitive
                                  // match, so both reach the same column. Parsing uses the current
                                  // culture, for example "0" + "1500.50" gives "1500.5", then +
                                  // "200" gives "1700.5".
                                  sum_total = Convert.ToString(Convert.ToDouble(sum_total) + Convert.ToDouble(dt.Rows[irows]["amount"].ToString()));
                                
                                  irows++;           
                              }  
                              

                              #region TRAILER
                              // The totals record follows the same layout choice as the detail
                              // records, so a file never mixes the comma and fixed-width formats.
                              if (PayrollClass.extensionname == "TXT" || PayrollClass.extensionname=="txt")
                              { 
                                // Comma totals record: "99", padded company code, date, formatted
                                // total, formatted count, and a trailing ",," that leaves two
                                // empty fields.
                                putLine( "99,"
                                             +PayrollClass.company_code.PadLeft(5,'0')
                                              +","+ PayrollClass.payroll_date.ToString("yyyyMMdd") 
                                              +"," + PayrollClass.input_validator.convert_amount_to_fixed_len(sum_total.ToString()) 
                                              +"," + PayrollClass.input_validator.convert_total_record_ctr(sumctr.ToString())   
                                              +",," 
                                             );                                                                                                 
                              }
                              else if (PayrollClass.extensionname == "CSV" || PayrollClass.extensionname=="csv")
                              {       
                                putLine( "99,"
                                              + PayrollClass.company_code.PadLeft(5,'0')
                                              +"," + PayrollClass.payroll_date.ToString("yyyyMMdd") 
                                              +"," + PayrollClass.input_validator.convert_amount_to_fixed_len(sum_total.ToString()) 
                                              +"," + PayrollClass.input_validator.convert_total_record_ctr(sumctr.ToString())   
                                              +",," 

                                           );  
                              }
                              else
                              {       
                                     // Fixed-width totals record: "099" with the same padded
                                     // branch, company and MMddyy date as the detail records,
                                     // followed by the total and the count.
                                     putLine("099" 
                                              + PayrollClass.branch_code.PadLeft(4,'0')
                                              + PayrollClass.company_code.PadLeft(5,'0')
                                              + PayrollClass.payroll_date.ToString("MMddyy") 
                                              + PayrollClass.input_validator.convert_amount_to_fixed_len(sum_total.ToString()) 
                                              + PayrollClass.input_validator.convert_total_record_ctr(sumctr.ToString())                                                                        
                                           );  
                               
                              }
                             #endregion
             
                              }
                              finally
                              {
                                  // Closing is needed to finish the output, so it runs even when
                                  // a row throws mid-loop.
                                  close_output();
                              }
            	}// end of file open
            }
        }

    /// <summary>
    /// Cash variant of export_to_file. Detail records use type 323, branch and company codes are
    /// written without zero-padding, and CCC replaces UPS as a recognised extension. It relies on
    /// the same create, check, open and close sequence.
    /// </summary>
    public void export_to_file_cash(DataTable dt,string paths)
    {
        string l_fname,f_fname;
        string[] l_name;

        string sum_total="0";
        int sumctr=0;



        // Replaces the stored path, exactly as in export_to_file.
        path_and_file    =paths;
        // The file is created only as a separate step here; writing starts only after the exist
        // check below.
        if (!exist(path_and_file) )
        {
            if (open_output(path_and_file,(int)write_modes.CREATE)) // create the file if it doesnt exist
                close_output();
        }

        if (exist(path_and_file) )
        {        

            string xpath = path_and_file.ToString();	
            // Same case-sensitive suffix checks; CCC and XLS paths both fall through to the
            // fixed-width branch below.
            if (xpath.EndsWith(".TXT") || xpath.EndsWith(".txt"))
            {  
                   PayrollClass.extensionname       ="TXT" ;
                   PayrollClass.fastback_input_type ="CSV_FILE";
            }
            if (xpath.EndsWith(".CSV") || xpath.EndsWith(".csv"))
            {  
                  PayrollClass.extensionname       ="CSV";
                  PayrollClass.fastback_input_type ="EXC_FILE";
            } 
            if (xpath.EndsWith(".CCC")||xpath.EndsWith(".ccc"))
            {  
                  // CCC maps to "CCC_FILE" in the shared field, and that value stays after this
                  // method returns.
                  PayrollClass.extensionname       ="CCC";
                  PayrollClass.fastback_input_type ="CCC_FILE";
            } 

            if (xpath.EndsWith(".XLS")||xpath.EndsWith(".xls"))
            {  
                   PayrollClass.extensionname       ="XLS";
                   PayrollClass.fastback_input_type ="XLS_FILE";
            } 
	
            // Writing happens only when this second open succeeds; if it fails, the method writes
            // nothing and raises no error.
            if (open_output(path_and_file,(int)write_modes.CREATE)) // open the file
            {         
            		  try
            		  {
            		  irows=0;
            		  // Same loop bounds as in export_to_file; an empty table writes only a zero
            		  // totals record.
            		  while (irows <= dt.Rows.Count-1)
                      {				 
                          // Same two-element requirement on the name array as in the other export
                          // methods.
                          l_name = PayrollClass.input_validator.convert_name_to_array(dt.Rows[irows]["emp_name"].ToString());
                          l_fname = l_name[0].ToString();
                          f_fname = l_name[1].ToString();
                        	
                                                            
                      // This TXT branch formats with the non-cash helpers, while the CSV branch
                      // below uses the _cash helpers, so TXT and CSV records from this method can
                      // differ in field widths.
                      if (PayrollClass.extensionname == "TXT" || PayrollClass.extensionname=="txt")  
                      { 
                        // company_code is written as stored, with no PadLeft, unlike the non-cash
                        // methods.
                        putLine("323,"+ PayrollClass.company_code 
                                  + ","+PayrollClass.payroll_date.ToString("yyyyMMdd") 
                                  + ","+PayrollClass.input_validator.convert_amount_to_fixed_len(dt.Rows[irows]["Amount"].ToString()) 
                                  + ","+ PayrollClass.input_validator.convert_account_to_fixed_len(dt.Rows[irows]["accountno"].ToString()) 
                                  + ","+ PayrollClass.input_validator.pad_employee_name(l_fname)                                           
                                  + ","+ PayrollClass.input_validator.pad_employee_name(f_fname)                                         
                                  );                                                                                                 
                      }
                      else if (PayrollClass.extensionname == "CSV" || PayrollClass.extensionname=="csv")
                      {        
                        // Same field order as the TXT branch, but every value goes through a _cash
                        // helper.
                        putLine("323,"+ PayrollClass.company_code 
                                  + ","+PayrollClass.payroll_date.ToString("yyyyMMdd") 
                                  + ","+PayrollClass.input_validator.convert_amount_to_fixed_len_cash(dt.Rows[irows]["Amount"].ToString()) 
                                  + ","+ PayrollClass.input_validator.convert_account_to_fixed_len_cash(dt.Rows[irows]["accountno"].ToString()) 
                                  + ","+ PayrollClass.input_validator.pad_employee_name_cash(l_fname)                                           
                                  + ","+ PayrollClass.input_validator.pad_employee_name_cash(f_fname)                                         
                                  );    
                      }
                      else
                      {       
                        // Fixed-width cash record: "323", unpadded branch and company codes,
                        // MMddyy date, the _cash amount and account, a run of fourteen spaces,
                        // then the two _cash name parts.
                        putLine("323" + PayrollClass.branch_code + PayrollClass.company_code 
                                + PayrollClass.payroll_date.ToString("MMddyy") 
                                + PayrollClass.input_validator.convert_amount_to_fixed_len_cash(dt.Rows[irows]["Amount"].ToString()) 
                                + PayrollClass.input_validator.convert_account_to_fixed_len_cash(dt.Rows[irows]["accountno"].ToString()) 
                                + "              " 
                                + PayrollClass.input_validator.pad_employee_name_cash(l_fname) 
                                + PayrollClass.input_validator.pad_employee_name_cash(f_fname) 
                                );
                      }     
                          // Counts rows written so far, for the totals record.
                          sumctr++;
                          // Same culture-dependent string total as in export_to_file; a
                          // non-numeric amount throws here after the detail record for that row
                          // has already been written.
                          sum_total = Convert.ToString(Convert.ToDouble(sum_total) + Convert.ToDouble(dt.Rows[irows]["amount"].ToString()));
                        
                          irows++;           
                      }  
                      

                      #region TRAILER
                      // The comma-layout totals records use the non-cash amount and count helpers
                      // even in this cash method, and do not pad the company code.
                      if (PayrollClass.extensionname == "TXT" || PayrollClass.extensionname=="txt")
                      { 
                        putLine( "99,"
                                     +PayrollClass.company_code
                                      +","+ PayrollClass.payroll_date.ToString("yyyyMMdd") 
                                      +"," + PayrollClass.input_validator.convert_amount_to_fixed_len(sum_total.ToString()) 
                                      +"," + PayrollClass.input_validator.convert_total_record_ctr(sumctr.ToString())   
                                      +",," 
                                     );                                                                                                 
                      }
                      else if (PayrollClass.extensionname == "CSV" || PayrollClass.extensionname=="csv")
                      {       
                        putLine( "99,"
                                      + PayrollClass.company_code
                                      +"," + PayrollClass.payroll_date.ToString("yyyyMMdd") 
                                      +"," + PayrollClass.input_validator.convert_amount_to_fixed_len(sum_total.ToString()) 
                                      +"," + PayrollClass.input_validator.convert_total_record_ctr(sumctr.ToString())   
                                      +",," 

                                   );  
                      }
                      else
                      {       
                             // Only the fixed-width totals record uses the _cash total and count
                             // helpers, matching the _cash helpers used in its detail records.
                             putLine("099" 
                                      + PayrollClass.branch_code
                                      + PayrollClass.company_code
                                      + PayrollClass.payroll_date.ToString("MMddyy") 
                                      + PayrollClass.input_validator.convert_amount_to_fixed_len_cash(sum_total.ToString()) 
                                      + PayrollClass.input_validator.convert_total_record_ctr_cash(sumctr.ToString())                                                                        
                                   );  
                       
                      }
                     #endregion
     
                      }
                      finally
                      {
                          // Runs on both success and exception, so the output is closed even if
                          // the totals record was never written.
                          close_output();
                      }
            	}// end of file open
            }
        }



        /// <summary>
        /// Same output as export_to_file, but the detail and totals layout is chosen from xpath
        /// directly. Earlier values in the shared extension field therefore cannot affect the
        /// format here, and XLS gets no extension mapping.
        /// </summary>
        public void export_to_file2(DataTable dt,string paths)
    {
        string l_fname,f_fname;
        string[] l_name;

        string sum_total="0";
        int sumctr=0;

        // Replaces the stored path, exactly as in export_to_file.
        path_and_file    =paths;
        if (!exist(path_and_file) )
        {
            if (open_output(path_and_file,(int)write_modes.CREATE)) // create the file if it doesnt exist
                close_output();
        }

        if (exist(path_and_file) )
        {        

            string xpath = path_and_file.ToString();	

            // Only TXT, CSV and UPS update the shared fields here; any other suffix leaves them
            // unchanged but still gets the fixed-width layout below.
            if (xpath.EndsWith(".TXT") == true || xpath.EndsWith(".txt") == true)
            {  
                   PayrollClass.extensionname       ="TXT" ;
                   PayrollClass.fastback_input_type ="CSV_FILE";
            }
            if (xpath.EndsWith(".CSV")==true || xpath.EndsWith(".csv")==true)
            {  
                  PayrollClass.extensionname       ="CSV";
                  PayrollClass.fastback_input_type ="EXC_FILE";
            } 
            if (xpath.EndsWith(".UPS")==true || xpath.EndsWith(".ups")==true)
            {  
	                   PayrollClass.extensionname       ="UPS";
                       PayrollClass.fastback_input_type ="UPS_FILE";
            } 

       
		
            // Writing happens only when this open succeeds.
            if (open_output(path_and_file,(int)write_modes.CREATE)) // open the file
            {         
            		  try
            		  {
            		  irows=0;
            		  // Empty table: no detail records, then a totals record with zero total and
            		  // zero count.
            		  while (irows <= dt.Rows.Count-1)
                      {				 
                          // Needs at least two name elements, as in the other export methods.
                          l_name = PayrollClass.input_validator.convert_name_to_array(dt.Rows[irows]["emp_name"].ToString());
                          l_fname = l_name[0].ToString();
                          f_fname = l_name[1].ToString();
                    	
                                                        
                          // Tests the path suffix again instead of reading extensionname, so the
                          // layout depends only on this call's path.
                          if (xpath.EndsWith(".TXT")==true || xpath.EndsWith(".txt")==true)
                          { 
                            putLine("52,"+ PayrollClass.company_code.PadLeft(5,'0') +","+PayrollClass.payroll_date.ToString("yyyyMMdd") 
                                      + ","+PayrollClass.input_validator.convert_amount_to_fixed_len(dt.Rows[irows]["Amount"].ToString()) 
                                      + ","+ PayrollClass.input_validator.convert_account_to_fixed_len(dt.Rows[irows]["accountno"].ToString()) 
                                      + ","+ PayrollClass.input_validator.pad_employee_name(l_fname)                                           
                                      + ","+ PayrollClass.input_validator.pad_employee_name(f_fname)                                         
                                      );                                                                                                 
                          }
                          else if (xpath.EndsWith(".CSV")==true || xpath.EndsWith(".csv")==true)
                          {        
                            putLine("52,"+ PayrollClass.company_code.PadLeft(5,'0') +","+PayrollClass.payroll_date.ToString("yyyyMMdd") 
                                      + ","+PayrollClass.input_validator.convert_amount_to_fixed_len(dt.Rows[irows]["Amount"].ToString()) 
                                      + ","+ PayrollClass.input_validator.convert_account_to_fixed_len(dt.Rows[irows]["accountno"].ToString()) 
                                      + ","+ PayrollClass.input_validator.pad_employee_name(l_fname)                                           
                                      + ","+ PayrollClass.input_validator.pad_employee_name(f_fname)                                         
                                      );    
                          }
                          else
                          {       
                                                    
                            	// Reached by UPS and by any suffix other than TXT or CSV, and
                            	// writes the same padded fixed-width record as export_to_file.
                            	putLine("052" + PayrollClass.branch_code.PadLeft(4,'0') + PayrollClass.company_code.PadLeft(5,'0')
                                    + PayrollClass.payroll_date.ToString("MMddyy") 
                                    + PayrollClass.input_validator.convert_amount_to_fixed_len(dt.Rows[irows]["Amount"].ToString()) 
                                    + PayrollClass.input_validator.convert_account_to_fixed_len(dt.Rows[irows]["accountno"].ToString()) 
                                    + PayrollClass.input_validator.pad_employee_name(l_fname) 
                                    + PayrollClass.input_validator.pad_employee_name(f_fname) 
                                    );
                          }     
                          // Counter and running total are advanced only after putLine, so they
                          // match the records already written.
                          sumctr++;
                          // Same case-insensitive column lookup and current-culture parsing as in
                          // export_to_file.
                          sum_total = Convert.ToString(Convert.ToDouble(sum_total) + Convert.ToDouble(dt.Rows[irows]["amount"].ToString()));
                        
                          irows++;           
                      }  
                      

                      #region TRAILER
                      // Uses the same path test as the detail loop, so the totals record always
                      // matches the detail layout.
                      if (xpath.EndsWith(".TXT")==true || xpath.EndsWith(".txt")==true)
                      { 
                            // Like the detail records, this totals record pads the company code
                            // to five digits.
                            putLine( "99,"
                                         +PayrollClass.company_code.PadLeft(5,'0')
                                          +","+ PayrollClass.payroll_date.ToString("yyyyMMdd") 
                                          +"," + PayrollClass.input_validator.convert_amount_to_fixed_len(sum_total.ToString()) 
                                          +"," + PayrollClass.input_validator.convert_total_record_ctr(sumctr.ToString())   
                                          +",," 
                                         );                                                                                                 
                      }
                      else if (xpath.EndsWith(".CSV")==true || xpath.EndsWith(".csv")==true)
                      {       
                        // Same comma totals record as the TXT branch, ending with two empty
                        // fields.
                        putLine( "99,"
                                      + PayrollClass.company_code.PadLeft(5,'0')
                                      +"," + PayrollClass.payroll_date.ToString("yyyyMMdd") 
                                      +"," + PayrollClass.input_validator.convert_amount_to_fixed_len(sum_total.ToString()) 
                                      +"," + PayrollClass.input_validator.convert_total_record_ctr(sumctr.ToString())   
                                      +",," 

                                   );  
                      }
                      else
                      {       
                             // Fixed-width totals record padded exactly like the fixed-width
                             // detail records above.
                             putLine("099" 
                                      + PayrollClass.branch_code.PadLeft(4,'0')
                                      + PayrollClass.company_code.PadLeft(5,'0')
                                      + PayrollClass.payroll_date.ToString("MMddyy") 
                                      + PayrollClass.input_validator.convert_amount_to_fixed_len(sum_total.ToString()) 
                                      + PayrollClass.input_validator.convert_total_record_ctr(sumctr.ToString())                                                                        
                                   );  
                       
                      }
                      #endregion
     
                      }
                      finally
                      {
                          // Closes the output whether the loop and totals record finished or
                          // threw.
                          close_output();
                      }
            	}// end of file open
            }
        }

    /// <summary>
    /// Cash variant of export_to_file2: the layout is chosen from the path, detail records use type
    /// 323 and the _cash helpers in every branch, and CCC is the only extension besides TXT and CSV
    /// mapped into the shared fields.
    /// </summary>
    public void export_to_file2_cash(System.Data.DataTable dt,string paths)
    {
        string l_fname,f_fname;
        string[] l_name;

        string sum_total="0";
        int sumctr=0;

        // Replaces the stored path, exactly as in export_to_file.
        path_and_file    =paths;
        if (!exist(path_and_file) )
        {
            if (open_output(path_and_file,(int)write_modes.CREATE)) // create the file if it doesnt exist
                close_output();
        }

        if (exist(path_and_file) )
        {        

            // xpath is used again below to pick the layout, so the shared fields set here only
            // inform other readers of them.
            string xpath = path_and_file.ToString();
            if (xpath.EndsWith(".TXT")==true || xpath.EndsWith(".txt")==true)
            {  
                   PayrollClass.extensionname       ="TXT" ;
                   PayrollClass.fastback_input_type ="CSV_FILE";
            }
            if (xpath.EndsWith(".CSV")==true || xpath.EndsWith(".csv")==true)
            {  
                  PayrollClass.extensionname       ="CSV";
                  PayrollClass.fastback_input_type ="EXC_FILE";
            } 
            // A CCC path is mapped here, and because the layout tests below check only TXT and
            // CSV, it ends up in the fixed-width branch.
            if (xpath.EndsWith(".CCC")==true || xpath.EndsWith(".ccc")==true)
            {  
	                   PayrollClass.extensionname       ="CCC";
                       PayrollClass.fastback_input_type ="CCC_FILE";
            } 




            // Writing happens only when this open succeeds.
            if (open_output(path_and_file,(int)write_modes.CREATE)) // open the file
            {         
                        try
                        {
                        irows=0;
                        // Empty table: only a totals record with "0" total and zero count is
                        // written.
                        while (irows <= dt.Rows.Count-1)
                        {				 
                              // Same two-element requirement on the name array as in the other
                              // export methods.
                              l_name = PayrollClass.input_validator.convert_name_to_array(dt.Rows[irows]["emp_name"].ToString());
                              l_fname = l_name[0].ToString();
                              f_fname = l_name[1].ToString();

                                                    
                              // Unlike export_to_file_cash, both comma layouts here use the _cash
                              // helpers, so TXT and CSV records from this method are identical.
                              if (xpath.EndsWith(".TXT")==true || xpath.EndsWith(".txt")==true)
                              { 
                                    putLine("323," + PayrollClass.company_code 
                                              + "," + PayrollClass.payroll_date.ToString("yyyyMMdd") 
                                              + "," + PayrollClass.input_validator.convert_amount_to_fixed_len_cash(dt.Rows[irows]["Amount"].ToString()) 
                                              + "," + PayrollClass.input_validator.convert_account_to_fixed_len_cash(dt.Rows[irows]["accountno"].ToString()) 
                                              + "," + PayrollClass.input_validator.pad_employee_name_cash(l_fname)                                           
                                              + "," + PayrollClass.input_validator.pad_employee_name_cash(f_fname)                                         
                                          );                                                                                                 
                              }
                              else if (xpath.EndsWith(".CSV")==true || xpath.EndsWith(".csv")==true)
                              {        
                                    putLine("323," + PayrollClass.company_code 
                                              + "," + PayrollClass.payroll_date.ToString("yyyyMMdd") 
                                              + "," + PayrollClass.input_validator.convert_amount_to_fixed_len_cash(dt.Rows[irows]["Amount"].ToString()) 
                                              + "," + PayrollClass.input_validator.convert_account_to_fixed_len_cash(dt.Rows[irows]["accountno"].ToString()) 
                                              + "," + PayrollClass.input_validator.pad_employee_name_cash(l_fname)                                           
                                              + "," + PayrollClass.input_validator.pad_employee_name_cash(f_fname)                                         
                                          );    
                              }
                              else
                              {       
                                                        
                                    // Fixed-width cash record: unpadded branch and company codes,
                                    // MMddyy date, _cash amount and account, fourteen spaces, then
                                    // the two _cash name parts.
                                    putLine("323" + PayrollClass.branch_code + PayrollClass.company_code
                                        + PayrollClass.payroll_date.ToString("MMddyy") 
                                        + PayrollClass.input_validator.convert_amount_to_fixed_len_cash(dt.Rows[irows]["Amount"].ToString()) 
                                        + PayrollClass.input_validator.convert_account_to_fixed_len_cash(dt.Rows[irows]["accountno"].ToString()) 
                                        + "              " 
                                        + PayrollClass.input_validator.pad_employee_name_cash(l_fname) 
                                        + PayrollClass.input_validator.pad_employee_name_cash(f_fname) 
                                        );
                              }     
                              // Counter and running total are advanced only after putLine, so they
                              // match the records already written.
                              sumctr++;
                              // Same string total and current-culture parsing as the other
                              // methods; a parse failure here stops the export before the totals
                              // record.
                              sum_total = Convert.ToString(Convert.ToDouble(sum_total) + Convert.ToDouble(dt.Rows[irows]["amount"].ToString()));

                              irows++;           
                        }  
                          

                        #region TRAILER
                        // Comma totals records use the non-cash amount and count helpers and the
                        // unpadded company code, followed by two empty trailing fields.
                        if (xpath.EndsWith(".TXT")==true || xpath.EndsWith(".txt")==true)
                        { 
                            putLine( "99,"
                                         +PayrollClass.company_code
                                          +","+ PayrollClass.payroll_date.ToString("yyyyMMdd") 
                                          +"," + PayrollClass.input_validator.convert_amount_to_fixed_len(sum_total.ToString()) 
                                          +"," + PayrollClass.input_validator.convert_total_record_ctr(sumctr.ToString())   
                                          +",," 
                                         );                                                                                                 
                        }
                        else if (xpath.EndsWith(".CSV")==true || xpath.EndsWith(".csv")==true)
                        {       
                            putLine( "99,"
                                          + PayrollClass.company_code
                                          +"," + PayrollClass.payroll_date.ToString("yyyyMMdd") 
                                          +"," + PayrollClass.input_validator.convert_amount_to_fixed_len(sum_total.ToString()) 
                                          +"," + PayrollClass.input_validator.convert_total_record_ctr(sumctr.ToString())   
                                          +",," 

                                       );  
                        }
                        else
                        {       
                                 // The fixed-width totals record uses the _cash total and count
                                 // helpers, as in export_to_file_cash.
                                 putLine("099" 
                                          + PayrollClass.branch_code
                                          + PayrollClass.company_code
                                          + PayrollClass.payroll_date.ToString("MMddyy") 
                                          + PayrollClass.input_validator.convert_amount_to_fixed_len_cash(sum_total.ToString()) 
                                          + PayrollClass.input_validator.convert_total_record_ctr_cash(sumctr.ToString())                                                                        
                                       );  
                           
                        }
                        #endregion
     
                        }
                        finally
                        {
                            // Runs on both normal completion and exception, so the file is always
                            // closed once the open above has succeeded.
                            close_output();
                        }
            	}// end of file open
            }
        }




    }
}
