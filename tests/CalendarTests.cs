/*
 * Runs the built calendar program in a child process for each case and checks the single line it
 * writes to standard output. Run starts it through dotnet with the program's dll from the test
 * output folder, reads the output as UTF-8 and requires a zero exit code. Each test then compares
 * that line with expected dates, holidays, old-calendar dates and seasonal names, or with the
 * fixed error texts. The letter argument selects the printed items and sets their order, and the
 * date argument is an eight-digit string.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using Xunit;

namespace Calendar.Tests
{
    // Main ends its error paths with Environment.Exit, so every test runs the built program as a
    // user would and reads the line it prints.
    public class CalendarTests
    {
        /// <summary>
        /// Expected message for every malformed argument list; BadArgumentsPrintError appends a
        /// newline before comparing.
        /// </summary>
        const string ArgError = "[ERROR] 引数指定 : [ 半角英字 ( abcdefghijkl ) ] [ 半角数字(８桁) ] ";

        /// <summary>
        /// Returns the program's output unchanged, so a trailing line break stays in it; the error
        /// tests therefore append Environment.NewLine, while the success tests compare without one.
        /// </summary>
        static string Run(params string[] args)
        {
            var start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8,
                UseShellExecute = false,
            };
            // ArgumentList hands each argument over as a separate item, so the program receives it
            // exactly as given, with no shell quoting.
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Calendar.dll"));
            foreach (var arg in args) start.ArgumentList.Add(arg);
            using var process = Process.Start(start);
            // Reading all output before WaitForExit keeps the child from blocking on a full output
            // pipe.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            // Errors exit with 0 too: that is the program's own behaviour.
            Assert.Equal(0, process.ExitCode);
            return output;
        }

        [Fact]
        public void FullReportPrintsAllTwelveItems()
        {
            string line = Run("abcdefghijkl", "20230321");
            const string head = "2023/03/21: 火曜日 春分の日 2460024.5 戊寅 2023/02/30 先勝 春分 彼岸(春)・社日(春) ";
            Assert.StartsWith(head, line);
            Assert.DoesNotContain("\n", line);
            // After the fixed head, the rest must split on spaces into exactly three numbers. They
            // are parsed with the invariant culture so that '.' reads as the decimal point under
            // any test locale.
            string[] numbers = line.Substring(head.Length).Split(' ');
            Assert.Equal(3, numbers.Length);
            Assert.InRange(double.Parse(numbers[0], CultureInfo.InvariantCulture), 359.73, 359.75);
            Assert.InRange(double.Parse(numbers[1], CultureInfo.InvariantCulture), 0, 360);
            Assert.InRange(double.Parse(numbers[2], CultureInfo.InvariantCulture), 28.82, 28.84);
        }

        [Fact]
        public void LettersChooseAndOrderItems()
        {
            Assert.Equal("2000/01/01: 戊午 大安 土曜日", Run("dfa", "20000101"));
        }

        [Theory]
        [InlineData]
        [InlineData("a")]
        public void NoDateMeansToday(params string[] args)
        {
            // The date is captured before the run, so a run that crosses midnight would see a
            // different date.
            DateTime today = DateTime.Now;
            string line = Run(args);
            // Indexes the seven weekday characters by DayOfWeek, where Sunday is 0; for example, a
            // Tuesday gives index 2 and "火".
            Assert.StartsWith(today.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) + ": " + "日月火水木金土"[(int)today.DayOfWeek] + "曜日", line);
        }

        [Theory]
        [InlineData("xyz")]
        [InlineData("a", "2023")]
        [InlineData("20230101", "a")]
        [InlineData("２０２３０３２１")]      // full-width digits
        public void BadArgumentsPrintError(params string[] args)
        {
            // Error output ends with a newline, unlike the success lines.
            Assert.Equal(ArgError + Environment.NewLine, Run(args));
        }

        [Fact]
        public void ImpossibleDatePrintsError()
        {
            Assert.Equal("[ERROR] 妥当な日付ではありません。[ 2023/2/30 ]" + Environment.NewLine, Run("20230230"));
        }

        [Theory]
        [InlineData("20230109", " 成人の日")]     // second Monday
        [InlineData("20230717", " 海の日")]       // third Monday
        [InlineData("20230923", " 秋分の日")]     // equinox
        [InlineData("20230102", " 振替休日")]     // 元日 on a Sunday
        [InlineData("20200506", " 振替休日")]     // Sunday 5/3 moves past 5/4 and 5/5
        [InlineData("20150922", " 国民の休日")]   // between two holidays
        [InlineData("20230110", "")]              // a plain day
        public void Holidays(string date, string expected)
        {
            string line = Run("b", date);
            // Rebuilds "2023/01/09:" from "20230109" and appends the holiday name, or nothing for
            // a plain day.
            Assert.Equal(date.Substring(0, 4) + "/" + date.Substring(4, 2) + "/" + date.Substring(6, 2) + ":" + expected, line);
        }

        [Theory]
        [InlineData("20230121", " 2022/12/30 大安")]  // the year before the lunar new year
        [InlineData("20230122", " 2023/01/01 先勝")]  // lunar new year
        [InlineData("20230324", " 2023/02/03 仏滅")]  // inside the leap second month
        public void OldCalendarAndRokuyo(string date, string expected)
        {
            Assert.EndsWith(":" + expected, Run("ef", date));
        }

        [Theory]
        [InlineData("20230203", " 節分")]
        [InlineData("20230502", " 八十八夜")]
        [InlineData("20230707", " 小暑 七夕")]
        [InlineData("20230720", " 土用入(夏)")]
        [InlineData("20230901", " 二百十日")]
        public void SekkiZassetsuSekku(string date, string expected)
        {
            Assert.EndsWith(":" + expected, Run("ghi", date));
        }
    }
}
