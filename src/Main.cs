/*
 * Reads command-line arguments into an option string of letters a to l and an eight-digit date,
 * and checks whether a year, month and day form a real date. Both classes report bad input by
 * setting err_msg instead of throwing, so the caller must read it after each call. Unexpected
 * exceptions print the stack trace and message, then end the process with exit code 1.
 */
using System;
using System.Text.RegularExpressions;

namespace Calendar
{
    internal class Arg
    {
        public String arg_opt  = null;
        public String arg_date = null;
        public String err_msg  = null;
        /// <summary>
        /// Accepts letters optionally followed by an eight-digit date, or a date alone; for example
        /// {"ab","12345678"} sets both fields, while {"12345678","ab"} sets err_msg. With no
        /// arguments, every field stays null.
        /// </summary>
        public void CheckArg (String[] args)
        {
            try 
            {
                if (args.Length>0) 
                {
                    if (Regex.IsMatch( args[0] , "^[abcdefghijkl]+$")) {
                        arg_opt = args[0];
                        if (args.Length>1) {
                            if (Regex.IsMatch( args[1] , "^[0-9]{8}$")) {
                                arg_date = args[1];
                            } 
                            else {
                                err_msg = "引数指定 : [ 半角英字 ( abcdefghijkl ) ] [ 半角数字(８桁) ] ";
                                return;
                            }
                        }
                    } 
                    else if (Regex.IsMatch( args[0] , "^[0-9]{8}$")) {
                        // A date given first must be the only argument.
                        if (args.Length>1) {
                            err_msg = "引数指定 : [ 半角英字 ( abcdefghijkl ) ] [ 半角数字(８桁) ] ";
                            return;
                        }
                        arg_date = args[0];
                    } 
                    else {
                        err_msg = "引数指定 : [ 半角英字 ( abcdefghijkl ) ] [ 半角数字(８桁) ] ";
                        return;
                    }
                }
            }
            catch (System.Exception ex)
            {
                Console.WriteLine("[例外発生]");
                Console.WriteLine(ex.StackTrace);
                Console.WriteLine(ex.Message);
                System.Environment.Exit(1);
            }
        }
    }
    
    internal class Check
    {
        public String err_msg = null;
        public void ValidateDate ( int date_y, int date_m, int date_d )
        {
            // DateTime.Parse follows the current culture; an impossible day such as 2023, 2, 30
            // gives "2023/2/30", which throws FormatException and sets err_msg.
            string fd = String.Format( "{0}/{1}/{2}", date_y, date_m, date_d );
            try
            {
                DateTime.Parse( fd ) ;
            }
            catch (FormatException)
            {
                // 妥当な日付でない
                err_msg = "妥当な日付ではありません。[ " + fd + " ]" ;
            }
            catch (Exception other)
            {
                Console.WriteLine("[例外発生]");
                Console.WriteLine(other.StackTrace);
                Console.WriteLine(other.Message);
                System.Environment.Exit(1);
            }
        }
    }
}
