using System;
using System.Windows.Forms ;

namespace PayrollClass
{
	/// <summary>
	/// Summary description for cs_message.
	/// </summary>
	public class cs_message
	{
        public          string msg_returned;

        /// <summary>
        /// The handler is static, so every cs_message instance posts to the same subscribers.
        /// </summary>
        private static  post_message postbackmsg_handler;//this is declared as static not non-static
        public static   event post_message postbackmsg{
            // The Synchronized attribute locks add and remove so subscriptions made from different
            // threads do not lose one another.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { postbackmsg_handler += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { postbackmsg_handler -= value; }
        }
  

      	/// <summary>
      	/// Stores the message upper-cased for handlers to read, then raises the event; with no
      	/// subscriber there is no one to raise it to.
      	/// </summary>
      	public void post_back_msg(string msg)
		{
                msg_returned    = msg.ToUpper();
                if (postbackmsg_handler != null) postbackmsg_handler();
		}//end
	}
    public delegate void post_message();

}
