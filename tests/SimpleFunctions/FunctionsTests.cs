/*
 * Exercises the Functions helper class: encryption round trips, date parsing, validation, string
 * cutting, SQL and HTML formatting, text file export, and mail sending. Most tests call one method
 * with chosen inputs and compare exact outputs. The mail test starts a small SMTP server on the
 * loopback address and runs the sender in a separate AppDomain, so that its configuration file can
 * name that server.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SimpleFunctions;
using Xunit;

namespace Tests.SimpleFunctions
{
    public class FunctionsTests
    {
        /// <summary>
        /// xUnit builds a new test instance for each test, so every test gets a fresh Functions
        /// object.
        /// </summary>
        private readonly Functions f = new Functions();

        [Fact]
        public void EncryptedStringDecryptsWithItsKeyOnly()
        {
            string secret = f.EncryptString("custID=1234|pw", "the key");

            Assert.NotEqual("custID=1234|pw", secret);
            Assert.Equal("custID=1234|pw", f.DecryptString(secret, "the key"));
            // A wrong key or input that is not cipher text gives an empty string rather than an
            // exception.
            Assert.Equal("", f.DecryptString(secret, "another key"));
            Assert.Equal("", f.DecryptString("not a cipher text", "the key"));
        }

        [Fact]
        public void DateHelpersKnowLeapYearsAndMonthLengths()
        {
            // The strings are month/day/year. 2024 is a leap year, so February has 29 days,
            // against 28 in 2023.
            Assert.Equal(29, f.DaysInMonth("02/10/2024"));
            Assert.Equal(28, f.DaysInMonth("02/10/2023"));
            Assert.Equal(30, f.DaysInMonth("11/01/2023"));
            // Text that cannot be parsed as a date gives 0 days.
            Assert.Equal(0, f.DaysInMonth("not a date"));
            // A true flag picks the earlier of the two dates and false the later, whatever order
            // they are passed in.
            Assert.Equal(new DateTime(2020, 1, 1), f.MinMaxOfDates(new DateTime(2021, 1, 1), new DateTime(2020, 1, 1), true));
            Assert.Equal(new DateTime(2021, 1, 1), f.MinMaxOfDates(new DateTime(2021, 1, 1), new DateTime(2020, 1, 1), false));
            Assert.Equal("26-Dec-2001", f.ConvertDateToOracleFormat("12/26/2001"));
        }

        [Fact]
        public void ValidationChecksRoutingNumbersEmailsAndPhones()
        {
            Assert.True(f.ValidateRoutingNumber("021000021"));
            Assert.False(f.ValidateRoutingNumber("021000022"));
            Assert.False(f.ValidateRoutingNumber("000000000"));
            Assert.False(f.ValidateRoutingNumber("02100002"));
            Assert.False(f.ValidateRoutingNumber("02100002x"));

            // The surrounding spaces are accepted, but a space inside the address is not.
            Assert.True(f.IsValidEmail(" a.b@c.com "));
            Assert.False(f.IsValidEmail("ab@cdcom"));
            Assert.False(f.IsValidEmail("a b@c.com"));
            // A single-letter final part after the dot is rejected.
            Assert.False(f.IsValidEmail("a@b.c"));

            Assert.True(f.ValidPhoneNumber("(212) 555-0100"));
            // A number without its area code is rejected.
            Assert.False(f.ValidPhoneNumber("555-0100"));
        }

        [Fact]
        public void StringHelpersCutAndStripCharacters()
        {
            Assert.Equal("123", f.RemoveCharacters("$1,2$3", "$,"));
            // false returns the part before the first separator and true returns the rest after
            // it.
            Assert.Equal("test", f.ParseValue("test_file.txt", "_", false));
            Assert.Equal("file.txt", f.ParseValue("test_file.txt", "_", true));
            // The result is a one-based position: in "a-b-c-d" the third "-" is at zero-based
            // index 5, so 6 is returned. "a-b" has only one "-", so asking for the second gives 0.
            Assert.Equal(6, f.FindCharInString("a-b-c-d", "-", 3));
            Assert.Equal(0, f.FindCharInString("a-b", "-", 2));
            Assert.Equal("2125550100", f.StripNonNumericCharacters("(212) 555-0100"));
            // A carriage return becomes a line break tag, and a tab becomes three non-breaking
            // spaces.
            Assert.Equal("a<br>b&nbsp;&nbsp;&nbsp;c", f.ReplaceHardReturn("a\rb\tc"));
        }

        [Fact]
        public void FormatForSqlQuotesTextAndMapsEmptyValuesToNull()
        {
            Assert.Equal("NULL", f.FormatForSQL(DBNull.Value));
            Assert.Equal("NULL", f.FormatForSQL(null));
            Assert.Equal("NULL", f.FormatForSQL(""));
            // 31 Dec 1899 is treated as an empty date and written as NULL.
            Assert.Equal("NULL", f.FormatForSQL(new DateTime(1899, 12, 31)));
            // With the flag set, zero is treated as empty; without it, zero is written as a
            // number.
            Assert.Equal("NULL", f.FormatForSQL(0, true));
            Assert.Equal("0", f.FormatForSQL(0));
            // The apostrophe is removed rather than doubled, and then the text is wrapped in
            // single quotes.
            Assert.Equal("'Obrien'", f.FormatForSQL("O'brien"));

            Assert.Equal("", f.FormatValue(DBNull.Value));
            // The flag makes a zero value format as an empty string, matching FormatForSQL's
            // handling of zero.
            Assert.Equal("", f.FormatValue(0.0, true));
            Assert.Equal("12", f.FormatValue(12));
        }

        /// <summary>
        /// Two rows, where the second row's price is DBNull, to show how each output handles a
        /// missing value.
        /// </summary>
        private static DataTable Table()
        {
            var d = new DataTable();
            d.Columns.Add("sym");
            d.Columns.Add("price", typeof(double));
            d.Rows.Add("MSFT", 101.5);
            d.Rows.Add("IBM", DBNull.Value);
            return d;
        }

        [Fact]
        public void HtmlTableHasHeaderRowsAndBlankCells()
        {
            string html = f.GenerateHTMLTableStringFromDataTable(Table(), true, 1, "c");

            // Column names are upper-cased in the header row, every cell carries the given class,
            // and the DBNull price becomes &nbsp;.
            Assert.Equal("<table border='1' width=''><tr><th class = 'c'>SYM</th><th class = 'c'>PRICE</th></tr>"
                + "<tr><td class = 'c'>MSFT</td><td class = 'c'>101.5</td></tr>"
                + "<tr><td class = 'c'>IBM</td><td class = 'c'>&nbsp;</td></tr></table>", html);
            // A table with no columns or rows gives null, not an empty table tag.
            Assert.Null(f.GenerateHTMLTableStringFromDataTable(new DataTable()));
        }

        [Fact]
        public void TextFileIsPipeDelimitedWithHeader()
        {
            // The folder does not exist beforehand, so TextFileFromDataTable has to create it
            // before writing the file.
            string dir = Path.Combine(Path.GetTempPath(), "sf-" + Guid.NewGuid().ToString("N"));
            string file = Path.Combine(dir, "out.txt");
            try
            {
                Assert.True(f.TextFileFromDataTable(file, Table(), true));
                // Every field, the last one included, is followed by a pipe; rows end in CRLF, and
                // a DBNull field is left empty.
                Assert.Equal("SYM|PRICE|\r\nMSFT|101.5|\r\nIBM||\r\n", File.ReadAllText(file));
            }
            finally
            {
                if (Directory.Exists(dir))
                    Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void SendEmailDeliversThroughTheConfiguredSmtpServer()
        {
            // Port 25 is the standard SMTP port, so the sender connects there with no port
            // setting.
            var listener = new TcpListener(IPAddress.Loopback, 25);
            listener.Start();
            string received = null;
            // The server runs on its own thread because SendEmail blocks until the SMTP exchange
            // is done.
            var server = new Thread(() => received = Smtp(listener));
            server.Start();

            // The SMTP server is read from the appSettings of the running program's .config file.
            string config = Path.GetTempFileName();
            File.WriteAllText(config, "<configuration><appSettings><add key=\"SMTP_SERVER\" value=\"127.0.0.1\" /></appSettings></configuration>");
            // The child AppDomain loads the assemblies from this program's folder but reads its
            // appSettings from the temporary config file.
            var domain = AppDomain.CreateDomain("smtp", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            string error;
            try
            {
                // Sender derives from MarshalByRefObject, so Send runs inside the child domain,
                // and only the returned string crosses back.
                var sender = (Sender)domain.CreateInstanceAndUnwrap(typeof(Sender).Assembly.FullName, typeof(Sender).FullName);
                error = sender.Send();
            }
            finally
            {
                // Unloading the domain comes before deleting the file, which may still be in use
                // while the domain is loaded.
                AppDomain.Unload(domain);
                File.Delete(config);
            }
            // The wait is capped at 10 s, so a client that never sends QUIT cannot hang the test.
            server.Join(10000);
            listener.Stop();

            Assert.Equal("", error);
            Assert.Contains("RCPT TO: <trader@example.com>", received);
            Assert.Contains("Subject: Mad Picks alert", received);
            Assert.Contains("NEW LONG MSFT", received);
        }

        public class Sender : MarshalByRefObject
        {
            public string Send()
            {
                // ErrorMessage starts empty, so an empty value afterwards means SendEmail reported
                // no error.
                var f = new Functions { ErrorMessage = "" };
                f.SendEmail("NEW LONG MSFT", "Mad Picks alert", "trader@example.com", "alerts@example.com");
                return f.ErrorMessage;
            }
        }

        // A minimal SMTP server: answers each command and returns all that the client sent.
        private static string Smtp(TcpListener listener)
        {
            // Every line the client sends is collected, commands and message body alike.
            var all = new StringBuilder();
            using (TcpClient client = listener.AcceptTcpClient())
            using (var stream = client.GetStream())
            using (var reader = new StreamReader(stream, Encoding.ASCII))
            using (var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
            {
                // A read that waits longer than 10 s for the client fails instead of blocking
                // forever.
                client.ReceiveTimeout = 10000;
                writer.WriteLine("220 localhost");
                bool data = false;
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    all.AppendLine(line);
                    // Inside DATA, lines are only recorded until the lone "." that ends the
                    // message, and that line is answered with 250.
                    if (data)
                    {
                        if (line == ".") { data = false; writer.WriteLine("250 queued"); }
                    }
                    else if (line.StartsWith("DATA")) { data = true; writer.WriteLine("354 go on"); }
                    else if (line.StartsWith("QUIT")) { writer.WriteLine("221 bye"); break; }
                    else writer.WriteLine("250 ok");
                }
            }
            // The transcript is returned once the client sends QUIT or closes the connection.
            return all.ToString();
        }
    }
}
