/*
 * Reads and writes one file at a time: input is either a StreamReader for text or a buffered byte
 * stream, and output is a buffered byte stream opened with a chosen file mode. A caller opens
 * input with open_input (binary when no mode is given), calls readLine or readBytes until EOF
 * turns true, then calls close_input; output is opened with open_output, filled with put or
 * putLine, and ended with close_output. In binary mode lines are built byte by byte and split on
 * CR LF, the ending putLine writes. The rest are thin helpers over System.IO path and directory
 * calls.
 */
using System;//do not change
using System.Windows.Forms;//do not change
using System.Data;//do not change
namespace PayrollClass{

  public class uplSearch
  {
    public uplSearch()
    {
    }
   

  }
  
  
  
 //file class
  public class io_file {
    public string browsed_filename;
    System.IO.BufferedStream bsin;
    System.IO.StreamReader srin;
    System.IO.BufferedStream srout;

    string infile,outfile;
    bool eof;

    int i_mode;
    int o_write_mode;

    public bool EOF
    {
        get{ return eof;}
    }

    public int write_mode{
      get{ return o_write_mode;}
      set{ o_write_mode = value;}
    }

    public int input_mode{
        get{return i_mode;}
        // Any value outside 0..1 becomes 1, which is BINARY, so 5 or -1 both select binary input.
        set{i_mode = value < 0 | value > 1? 1 : value;}
    }
    
    public bool isReadable{
        // Only the stream for the current mode is checked; one opened under the other mode is not
        // counted.
        get{
            if(input_mode == (int)access_modes.BINARY){
            return (bsin == null)? false : true;
          }else{
            return (srin == null)? false : true;
          }
        }
    }

    public bool isWritable{
        get{ return (srout == null)? false : true;}
    }
    
    //encapsulating different kind of input type
    private bool open_byte_input()
    {
      try
      {
        
        // FileShare.Read lets other readers open the file while this stream holds it.
        bsin = new System.IO.BufferedStream(new System.IO.FileStream(infile, 
          System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read));
        return true;
      }catch{
        return false;
      }
      
    }
    
    private bool open_text_input()
    {
      try
      {
        srin = new System.IO.StreamReader(infile);
        return true;
      }catch{
        return false;
      }
    }
    
    public bool open_input(string filename, int mode){
      infile = filename;
      // The mode passes through the input_mode setter first, so an out-of-range value is already
      // BINARY before the test below.
      input_mode = mode;
      //if not byte input, open it as text input
      if (input_mode != (int)access_modes.BINARY) return open_text_input();
      return open_byte_input();
    }

    public bool open_input(string filename){
      // Only this overload records browsed_filename.
      browsed_filename = filename;
      return open_input(filename, (int)access_modes.BINARY);
    }

    //close all class input stream
    public void close_input(){
      if(input_mode == (int)access_modes.BINARY){
        bsin.Close();
      }else{
        srin.Close();
      }
      // Clearing eof lets the same object read a further file after reopening.
      eof = false;

    }

    
    //open-output
    System.IO.BufferedStream open_output(string filename, System.IO.FileMode fm)
    {
      try
      {
        System.IO.FileStream fs = 
          new System.IO.FileStream(filename, fm, System.IO.FileAccess.Write, System.IO.FileShare.Read);
        return new System.IO.BufferedStream(fs);
      }catch{
        return null;
      }
    }

    public bool open_output(string filename, int write_mode){
      outfile = filename;
      this.write_mode = write_mode;

      System.IO.FileMode f_mode;

      // Append adds to an existing file or creates it, Create truncates, and CreateNew fails on an
      // existing file, so open_output returns false then; any other write_mode returns false
      // without opening.
      if(this.write_mode == (int)write_modes.APPEND) f_mode = System.IO.FileMode.Append;
      else if(this.write_mode == (int)write_modes.CREATE) f_mode = System.IO.FileMode.Create;
      else if(this.write_mode == (int)write_modes.CREATE_NEW) f_mode = System.IO.FileMode.CreateNew;
      else return false;

      //open with specified filemode
      srout = this.open_output(outfile, f_mode);

      //successful when output stream point to a stream
      return (srout == null)? false: true;

    }
    
    //readBytes
    public int readBytes(byte[] b, int offset, int count){
      int bytes_read = bsin.Read(b, offset, count);      
      
      // eof is set only when Read returns 0, so it turns true on the call after the last byte.
      if(bytes_read == 0){
        eof = true;
      }
    
      return bytes_read;
    }
  
    /// <summary>
    /// Each byte becomes the char with the same code, so bytes above 0x7F are not decoded with the
    /// Default encoding that putLine encodes with.
    /// </summary>
    private string readBytes(){
      System.Text.StringBuilder sb = new System.Text.StringBuilder();   
      if(eof) return null;  
      bool is_cr = false;
    
      while(true){
        // At end of file Read fills nothing, b stays 0, and readBytes has set EOF.
        byte[] b= {0};
        readBytes(b, 0, 1);

      // A line ends only at a CR followed by LF. A CR that is not followed by LF is dropped, and
      // LF on its own is kept as an ordinary character. So "A\r\nB" yields "A", then "B". An
      // empty line is passed over, so null means end of file only.
      if(EOF || (is_cr && b[0] == 0x0a)){ if(EOF || sb.Length > 0) break; is_cr = false; } //eof or new line
            else if(b[0] == 0x0d){
                is_cr = true;
            }else{
                sb.Append(System.Convert.ToChar(b[0]));
              if(is_cr) is_cr = false;
            }
      }
    
       //any read
      if(sb.ToString().Length < 1) return null;
      // Text gathered before end of file is returned; the next call returns null because eof is
      // already set.
      return sb.ToString();
    
    }
  
    public string readLine(){

      try
      {
        // StreamReader.ReadLine ends a line at CR, LF or CR LF, unlike the binary path.
        if(input_mode == (int)access_modes.TEXT){
          string line = srin.ReadLine();      
		  if(line == null) {
            eof = true;
          }

	  return line;
        }else{
          return readBytes();
        }
      }catch(Exception){
	return null;
      }
    }

    //put
    public void put(byte[] b, int offset, int count){
      srout.Write(b, offset, count);
    }
  
    public byte[] stringToByte(string s){      
      return System.Text.Encoding.Default.GetBytes(s);
    }
  
    //putline
    public void putLine(string buff){
      // Upload files end each line with CR LF on every platform, the pair that readBytes
      // splits on.
      byte[] b = stringToByte(buff + "\r\n");
		    this.put(b, 0, b.Length);
    }

    //close output
    public void close_output(){
      // Flush pushes buffered bytes to the file before it is closed.
      srout.Flush();
      srout.Close();
    }

    public string OutPutFileName{
      get{return outfile;}
    }

    public string InputFileName{
      get{return infile;}
    }
  
    //file methods

    public bool exist(string path){
      return System.IO.File.Exists(path);
    }
	
	public string getFileExtension(string path){
      if(path != null && path != string.Empty ) {
        string ext = System.IO.Path.GetExtension(path);
        // GetExtension keeps the leading dot, so "a/b.txt" gives ".txt" and then "txt"; a path
        // with no extension gives empty.
        if(ext.Length > 0) return ext.Substring(1);
      }
      return string.Empty;
    }
  
    public string getDirectory(string path){
      return System.IO.Path.GetDirectoryName(path);
    }
  
    public string getFilename(string path){
      return System.IO.Path.GetFileName(path);
    }
  
    public string getPathSeparator(string path){
      return System.IO.Path.DirectorySeparatorChar.ToString();
    }
  
    public bool directoryExist(string path){
      return System.IO.Directory.Exists(path);
    }
  
    public System.IO.DirectoryInfo createDirectory(string path){
      // An existing directory is wrapped as is; otherwise it is created.
      return directoryExist(path)? new System.IO.DirectoryInfo(path): System.IO.Directory.CreateDirectory(path);
    }
  
    public string getFilenameNoExt(string path){
      return System.IO.Path.GetFileNameWithoutExtension(path);
    }
  
    public string byteArrayToString(byte[] b){
      return this.byteArrayToString(b, 0, b.Length);
    }
  
    public string byteArrayToString(byte[] b, int index, int count){
	    char[] c = new char[count];
      int decoded = System.Text.Encoding.Default.GetChars(b, index, count, c, 0);
      // Only the decoded chars are kept, so multi-byte sequences that yield fewer chars than count
      // leave no trailing nulls.
      return new string(c, 0, decoded);
    }

    //declare enum
    public enum access_modes{
      /// <summary>
      /// TEXT is 0 and BINARY is 1, the range the input_mode setter allows.
      /// </summary>
      TEXT,
      BINARY
    };

    public enum write_modes{
      CREATE,
      CREATE_NEW,
      APPEND
    };

    //constructor
    public io_file(){
      // Until set, i_mode and o_write_mode stay 0, meaning TEXT and CREATE.
      eof = false;
    }    
  }
}
