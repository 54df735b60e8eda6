using System;

namespace Calendar {
    class Calendar {
        public const string OPTION = "abcdefghijkl";
        static void Main(string[] args) {
            string opt;             //option
            int year, month, day;   //year, month, day

            Arg arg = new Arg();
            arg.CheckArg(args);     //Check the argument
            //if there has an error , output error messages and finish 
            if (arg.err_msg != null) {
                Console.WriteLine( "[ERROR] " + arg.err_msg );
                // Exits with code 0 even on error, so callers cannot tell failure from success by
                // exit status.
                Environment.Exit(0);
            }

            // If the OPT has not specified, All options are valid
            if (arg.arg_opt == null) {
                // Each letter stands for one output option; with no letters given, every option is
                // enabled.
                opt = OPTION;
            }
            else {
                opt = arg.arg_opt;
            }

            // if the date has been specified, parse the date
            // if the date has not specified, current datetime is set
            if (arg.arg_date == null) {
                // Now is read once, so a run across midnight cannot mix parts of two dates.
                DateTime now = DateTime.Now;
                year = now.Year;
                month = now.Month;
                day = now.Day;
            } else {
                // Assumes the date argument is at least eight digits in YYYYMMDD form; a shorter
                // or non-numeric string makes Substring or Parse throw here.
                year = Int32.Parse( arg.arg_date.Substring(0,4));
                month = Int32.Parse(arg.arg_date.Substring(4, 2));
                day = Int32.Parse(arg.arg_date.Substring(6, 2));
                        }
            //Check the date
            Check ck = new Check();
            ck.ValidateDate(year, month, day);
            //if there has an error , output error messages and finish 
            if (ck.err_msg != null) {
                Console.WriteLine("[ERROR] " + ck.err_msg);
                Environment.Exit(0);
            }

            //Calculate the calendar
            Calc calc;
            calc = new Calc(year, month, day, opt);
            // The Julian day must be set before the get_ calls, which read dbl_jd rather than the
            // year, month and day.
            calc.dbl_jd = calc.gc_to_jd(year, month, day, 0, 0, 0);
            calc.get_yobi();
            calc.get_holiday();
            calc.get_kanshi();
            calc.get_old_calendar();
            calc.get_sekki24();
            calc.get_zassetsu();
            calc.get_sekku();
            //Output the result
            calc.disp_cal();
        }
    }
}
