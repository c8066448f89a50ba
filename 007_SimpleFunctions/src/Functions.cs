/*
 * Gathers helpers for date checks, string cleanup, validation, value formatting for SQL text and
 * display, HTML and delimited-text export of DataTable rows, file moves and appends, mail sending
 * and Blowfish string encryption, most built on the Visual Basic runtime's 1-based Strings.Mid and
 * Information.IsDate. The helpers call each other: DaysInMonth relies on IsLeapYear,
 * ValidPhoneNumber on StripNonNumericCharacters, FormatForSQL on RemoveCharacters,
 * TextFileFromDataTable on WriteLine, and SendEmail on CreateEmailAttachment. The only shared
 * state is the public ErrorMessage field, which the file-export and mail methods fill with an
 * exception message, so a caller reads it right after the call that failed. Several methods return
 * null rather than an empty string when they produce nothing.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.IO;
using System.Data;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.Mail;
using eco.security.cryptography.blowfish;

namespace SimpleFunctions;

public class Functions
{
    /// <summary>
    /// Holds the last failure text from TextFileFromDataTable, SendEmail and CreateEmailAttachment;
    /// TextFileFromDataTable resets it to empty on success, while the mail methods write it only on
    /// failure.
    /// </summary>
    public string ErrorMessage;

    public Functions()
    {
    }

    /// <summary>
    /// Builds February 29 of the input's year as a month/day/year string and asks IsDate whether it
    /// exists, e.g. 2024 gives 02/29/2024, a real date, so true, while 1900 gives false; the result
    /// depends on the current culture reading that string month-first, and an unparseable strDate
    /// makes DateType.FromString throw.
    /// </summary>
    public bool IsLeapYear(string strDate)
    {
        bool functionReturnValue = default;

        string newDate = "02/29/" + DateAndTime.Year(DateType.FromString(strDate));

        if (Information.IsDate(newDate))
            functionReturnValue = true;

        return functionReturnValue;
    }

    /// <summary>
    /// Returns the day count of the month in strDate, taking February from IsLeapYear, e.g.
    /// 02/10/2023 gives 28; input that IsDate rejects skips the switch and returns 0.
    /// </summary>
    public int DaysInMonth(string strDate)
    {
        int functionReturnValue = default;

        if (Information.IsDate(strDate))
        {
            switch (DateAndTime.Month(DateType.FromString(strDate)))
            {
                case 1:
                    {
                        functionReturnValue = 31;
                        break;
                    }

                case 2:
                    {
                        if (IsLeapYear(strDate))
                            functionReturnValue = 29;
                        else
                        {
                            functionReturnValue = 28;
                        }

                        break;
                    }

                case 3:
                    {
                        functionReturnValue = 31;
                        break;
                    }

                case 4:
                    {
                        functionReturnValue = 30;
                        break;
                    }

                case 5:
                    {
                        functionReturnValue = 31;
                        break;
                    }

                case 6:
                    {
                        functionReturnValue = 30;
                        break;
                    }

                case 7:
                    {
                        functionReturnValue = 31;
                        break;
                    }

                case 8:
                    {
                        functionReturnValue = 31;
                        break;
                    }

                case 9:
                    {
                        functionReturnValue = 30;
                        break;
                    }

                case 10:
                    {
                        functionReturnValue = 31;
                        break;
                    }

                case 11:
                    {
                        functionReturnValue = 30;
                        break;
                    }

                case 12:
                    {
                        functionReturnValue = 31;
                        break;
                    }
            }
        }

        return functionReturnValue;
    }

    /// <summary>
    /// Returns the earlier date when GetMin is true, otherwise the later one; when both are equal
    /// Date1 is returned in either mode.
    /// </summary>
    public DateTime MinMaxOfDates(DateTime Date1, DateTime Date2, bool GetMin)
    {
        if (GetMin)
        {
            if (DateTime.Compare(Date1, Date2) <= 0)
                return Date1;
            else
            {
                return Date2;
            }
        }
        else
        {
            if (DateTime.Compare(Date1, Date2) >= 0)
                return Date1;
            else
            {
                return Date2;
            }
        }
    }

    // This function determine if a Bank ABA routing number is valid
    public bool ValidateRoutingNumber(string strABA)
    {
        // Rejects anything not exactly nine characters long or not accepted by IsNumeric, then
        // weights the digits 3, 7, 1 repeating and requires the weighted sum to be a nonzero
        // multiple of 10; e.g. 011000015 gives 0+7+1+0+0+0+0+7+5 = 20, so true, while 000000000
        // sums to 0 and is rejected by the t != 0 test.
        double t;

        // Make sure it is nine digit long 
        if (Strings.Len(strABA) != 9)
            return false;
        if (!Information.IsNumeric(strABA))
            return false;
        t = (DoubleType.FromString(Strings.Mid(strABA, 1, 1))) * 3.0d;
        t += (DoubleType.FromString(Strings.Mid(strABA, 2, 1))) * 7.0d;
        t += (DoubleType.FromString(Strings.Mid(strABA, 3, 1))) * 1.0d;
        t += (DoubleType.FromString(Strings.Mid(strABA, 4, 1))) * 3.0d;
        t += (DoubleType.FromString(Strings.Mid(strABA, 5, 1))) * 7.0d;
        t += (DoubleType.FromString(Strings.Mid(strABA, 6, 1))) * 1.0d;
        t += (DoubleType.FromString(Strings.Mid(strABA, 7, 1))) * 3.0d;
        t += (DoubleType.FromString(Strings.Mid(strABA, 8, 1))) * 7.0d;
        t += (DoubleType.FromString(Strings.Mid(strABA, 9, 1))) * 1.0d;
        if (t % 10.0d == 0.0d & t != 0.0d)
            return true;
        return false;
    }

    /// <summary>
    /// Stamps the current local time as month, day, four-digit year, hour, minute and second with
    /// no separators, 14 characters in all; two calls within the same second yield the same ID.
    /// </summary>
    public string GenerateDateTimeID()
    {
        return Strings.Format(DateAndTime.Now, "MMddyyyyhhmmss");
    }

    public bool IsValidEmail(string strEmail)
    {
        strEmail = Strings.Trim(strEmail);
        if (Strings.InStr(strEmail, "@", CompareMethod.Binary) == 0)
            return false;
        if (Strings.InStr(strEmail, ".", CompareMethod.Binary) == 0)
            return false;
        if (Strings.InStr(strEmail, " ", CompareMethod.Binary) != 0)
            return false;
        if (Strings.Len(strEmail) < 7)
            return false;
        return true;
    }

    public string StripNonNumericCharacters(string strValue)
    {
        int i;
        string returnValue = default;
        // Walks the string one character at a time and keeps each character IsNumeric accepts,
        // e.g. (012) 345-6789 becomes 0123456789; returnValue starts as null, so input with no
        // kept character returns null, not an empty string.
        var loopTo = Strings.Len(strValue) - 1;
        for (i = 0; i <= loopTo; i++)
        {
            if (Information.IsNumeric(Strings.Mid(strValue, i + 1, 1)))
                returnValue += Strings.Mid(strValue, i + 1, 1);
        }

        return returnValue;
    }

    // expects: strItem = "$123," | strCharactor = "$^,"
    public string RemoveCharacters(string strItem, string strCharacter)
    {
        int i, n;
        // One slot per character of strCharacter; with an empty strCharacter the array is empty,
        // the inner loop never runs and strItem comes back unchanged.
        var arrCharList = new string[Strings.Len(strCharacter) - 1 + 1];
        string strChar, strTmp, strReturn = default;

        // break header into array
        int loopTo = Strings.Len(strCharacter) - 1;
        for (i = 0; i <= loopTo; i++)
            arrCharList[i] = Strings.Mid(strCharacter, i + 1, 1);

        // step through chars and build new header if a match
        // is not found, skip the non-match char
        var loopTo1 = Strings.Len(strItem);
        // Each character of strItem is checked against every entry of arrCharList and blanked on a
        // binary, case-sensitive match, so the example above yields 123; an empty strItem leaves
        // strReturn null.
        for (i = 1; i <= loopTo1; i++)
        {
            strTmp = Strings.Mid(strItem, i, 1);
            var loopTo2 = Information.UBound(arrCharList, 1);
            for (n = 0; n <= loopTo2; n++)
            {
                strChar = arrCharList[n];
                if (StringType.StrCmp(strTmp, strChar, false) != 0)
                    strTmp = strTmp;
                // if matched overwrite the character it with nothing
                else
                    strTmp = "";
            }

            strReturn += strTmp;
        }

        return strReturn;
    }

    // returns a date string in Oracle format
    // ex: 12/26/2001 -> 26-DEC-2001
    public string ConvertDateToOracleFormat(string strDate)
    {
        // Returns null when IsDate rejects the input; otherwise day, abbreviated month name from
        // the current culture and four-digit year are joined by hyphens.
        string functionReturnValue = default;
        if (Information.IsDate(strDate))
            functionReturnValue = Strings.Format(DateType.FromString(strDate), "dd-MMM-yyyy");
        return functionReturnValue;
    }

    // returns the specified value
    // Strip it off of the right of the text
    // expects:
    // strValue = "test_file;txt"	strCharactor = "_"		bolFromRight = false return "test"
    public string ParseValue(string strValue, string strCharactor, bool bolFromRight)
    {
        // Collects characters until the first strCharactor is met, reading left to right, or right
        // to left when bolFromRight is true, so the example above with bolFromRight true gives
        // file;txt; if strCharactor never appears the whole string is returned, and an empty input
        // returns null.
        int i;
        string strTest, strNew = default;
        int intLenValue = Strings.Len(strValue);
        if (intLenValue > 0)
        {
            var loopTo = intLenValue;
            for (i = 1; i <= loopTo; i++)
            {
                if (bolFromRight)
                    strTest = Strings.Mid(strValue, intLenValue - i + 1, 1);
                else
                {
                    strTest = Strings.Mid(strValue, i, 1);
                }

                if (StringType.StrCmp(strTest, strCharactor, false) == 0)
                    return strNew;
                // Prepending when reading from the right keeps the collected characters in their
                // original order.
                strNew = bolFromRight ? strTest + strNew : strNew + strTest;
            }
        }

        return strNew;
    }

    /// <summary>
    /// Returns the 1-based position of the intOccurrance-th match of strChar, e.g. a,b,c with a
    /// comma and 2 gives 4; it returns 0 for empty input, for fewer matches than asked, or for an
    /// intOccurrance of zero or less, since the count starts at 1 and only rises.
    /// </summary>
    public int FindCharInString(string strValue, string strChar, int intOccurrance)
    {
        int i, OccuranceCount = default;
        int intLenValue = Strings.Len(strValue);
        if (intLenValue > 0)
        {
            var loopTo = intLenValue;
            for (i = 1; i <= loopTo; i++)
            {
                if (StringType.StrCmp(Strings.Mid(strValue, i, 1), strChar, false) == 0)
                {
                    OccuranceCount = OccuranceCount + 1;
                    if (OccuranceCount == intOccurrance)
                        return i;
                }
            }

            return 0;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Builds an HTML table string with an optional upper-cased header row and one row per DataRow,
    /// every cell carrying the optional class attribute; a table without rows yields null even when
    /// a header is requested.
    /// </summary>
    public string GenerateHTMLTableStringFromDataTable(DataTable datDataTable, bool bolIncludeHeader = false, int intBorderSize = 0, string strContentClassName = "", string strDateFormat = "", string strTableWidth = "")
    {
        string functionReturnValue = default;
        int c, r;
        string contentClass = default;
        // contentClass stays null when no class name is given, which leaves tags such as <td >
        // with an empty attribute slot.
        if (StringType.StrCmp(strContentClassName, "", false) != 0)
            contentClass = "class = '" + strContentClassName + "'";
        string strResults = default, strRow, strColumn = default;
        if (datDataTable.Rows.Count > 0)
        {
            if (bolIncludeHeader)
            {
                strResults = "<tr>";

                // column headers
                var loopTo = datDataTable.Columns.Count - 1;
                for (c = 0; c <= loopTo; c++)
                    strResults = strResults + "<th " + contentClass + ">" + Strings.UCase(datDataTable.Columns[c].ColumnName.ToString()) + "</th>";

                // close the row
                strResults += "</tr>";
            }

            var loopTo1 = datDataTable.Rows.Count - 1;
            for (r = 0; r <= loopTo1; r++)
            {
                // init the row container
                strRow = "<tr>";
                // DBNull cells become a non-breaking space so the cell keeps its height; date
                // formatting applies only when strDateFormat is non-empty and IsDate accepts the
                // cell value, and all other cells are converted to text and HTML-encoded.
                var loopTo2 = datDataTable.Columns.Count - 1;
                for (c = 0; c <= loopTo2; c++)
                {
                    // init the data cell
                    if (datDataTable.Rows[r][c] == DBNull.Value)
                        strColumn = "<td " + contentClass + ">&nbsp;</td>";
                    else if (StringType.StrCmp(strDateFormat, "", false) != 0)
                    {
                        if (Information.IsDate(RuntimeHelpers.GetObjectValue(datDataTable.Rows[r][c])))
                        {
                            strColumn = "<td " + contentClass + ">" + Strings.Format(RuntimeHelpers.GetObjectValue(datDataTable.Rows[r][c]), strDateFormat) + "</td>";
                        }
                        else
                        {
                            strColumn = "<td " + contentClass + ">" + HttpUtility.HtmlEncode(Conversions.ToString(datDataTable.Rows[r][c])) + "</td>";
                        }
                    }
                    else
                    {
                        strColumn = "<td " + contentClass + ">" + HttpUtility.HtmlEncode(Conversions.ToString(datDataTable.Rows[r][c])) + "</td>";
                    }

                    strRow += strColumn;
                }

                // close the row
                strRow += "</tr>";

                // append row to results
                strResults += strRow;
            }

            // The width attribute is always written, empty when strTableWidth is empty, and the
            // border value is intBorderSize converted to text.
            functionReturnValue = "<table border='" + Conversions.ToString(intBorderSize) + "' width='" + strTableWidth + "'>" + strResults + "</table>";
        }

        return functionReturnValue;
    }

    public bool ValidPhoneNumber(string strLine)
    {
        // Counts only the characters StripNonNumericCharacters keeps, so any punctuation is
        // allowed and exactly ten remaining digits are required; input with no digits has length 0
        // and fails.
        strLine = StripNonNumericCharacters(strLine);
        if (Strings.Len(strLine) == 10)
            return true;
        return false;
    }

    /// <summary>
    /// Adds up the character codes from Strings.Asc, e.g. AB gives 65 + 66 = 131; order is ignored,
    /// so BA gives the same value, and the checked addition throws OverflowException instead of
    /// wrapping once the sum passes int.MaxValue.
    /// </summary>
    public int ConvertStringToNumericValue(string strValue)
    {
        int i, intAccumulator = default;

        // Confirm something was passed
        if (StringType.StrCmp(strValue, "", false) == 0)
            return 0;

        // walk the string and get the sum value of each character
        var loopTo = Strings.Len(strValue);
        for (i = 1; i <= loopTo; i++)
            intAccumulator = checked(intAccumulator + Strings.Asc(Strings.Mid(strValue, i, 1)));
        return intAccumulator;
    }

    // formats a passed value for an SQL statement
    public string FormatForSQL(object valValue, bool bolTreatZeroAsNull = false)
    {
        // Turns a value into SQL literal text by exact runtime type: DBNull and null become NULL,
        // DateTime values on or before 1900-01-01 become NULL and later ones are quoted in the
        // current culture's text form, int, double and decimal are written unquoted with zero
        // mapped to NULL only when bolTreatZeroAsNull is set, an empty string becomes NULL, and
        // other values are quoted.
        string functionReturnValue = default;

        // wrap in error handler to handle any conversion issues
        var funcs = new Functions();

        // Any exception from the type tests or conversions is caught and the method returns null,
        // since functionReturnValue was never assigned.
        try
        {
            // handle dbnull values
            if (valValue is DBNull)
            {
                functionReturnValue = "NULL";
                return functionReturnValue;
            }

            // handle null values that come in as not being dbnull
            if (valValue is null)
            {
                functionReturnValue = "NULL";
                return functionReturnValue;
            }

            // if the value is a date, return a properly formatted date			
            else if (ReferenceEquals(valValue.GetType(), typeof(DateTime)))
            {
                // The comparison includes equality, so 1900-01-01 itself also returns NULL.
                if (DateTime.Compare(DateType.FromObject(valValue), new DateTime(1900, 1, 1)) <= 0)
                {
                    functionReturnValue = "NULL";
                    return functionReturnValue;
                }
                else
                {
                    functionReturnValue = "'" + Conversions.ToString(valValue) + "'";
                    return functionReturnValue;
                }
            }

            // check if value is an integer
            else if (ReferenceEquals(valValue.GetType(), typeof(int)))
            {
                // Both flags must hold, so 0 with bolTreatZeroAsNull gives NULL and without it
                // gives 0; nonzero values are always written as they are.
                if (Conversions.ToBoolean(Operators.AndObject(bolTreatZeroAsNull, Operators.ConditionalCompareObjectEqual(valValue, 0, false))))
                {
                    functionReturnValue = "NULL";
                    return functionReturnValue;
                }
                else
                {
                    functionReturnValue = valValue.ToString();
                    return functionReturnValue;
                }
            }

            // check if value is a decimal
            else if (ReferenceEquals(valValue.GetType(), typeof(double)))
            {
                if (Conversions.ToBoolean(Operators.AndObject(bolTreatZeroAsNull, Operators.ConditionalCompareObjectEqual(valValue, 0, false))))
                {
                    functionReturnValue = "NULL";
                    return functionReturnValue;
                }
                else
                {
                    functionReturnValue = Conversions.ToString(valValue);
                    return functionReturnValue;
                }
            }

            else if (ReferenceEquals(valValue.GetType(), typeof(decimal)))
            {
                if (Conversions.ToBoolean(Operators.AndObject(bolTreatZeroAsNull, Operators.ConditionalCompareObjectEqual(valValue, 0, false))))
                {
                    functionReturnValue = "NULL";
                    return functionReturnValue;
                }
                else
                {
                    functionReturnValue = valValue.ToString();
                    return functionReturnValue;
                }
            }

            // told to treat empty value as null
            // if empty then return null
            else if (Operators.ConditionalCompareObjectEqual(valValue, "", false))
            {
                // An empty string yields NULL rather than an empty quoted literal.
                functionReturnValue = "NULL";
                return functionReturnValue;
            }
            else
            {
                // Single quotes are removed by RemoveCharacters rather than doubled, so it's
                // becomes 'its'.
                functionReturnValue = "'" + funcs.RemoveCharacters(Conversions.ToString(valValue), "'") + "'";
            }
        }
        catch (Exception ex)
        {

            // return nothing in the event of an error
            return functionReturnValue;
        }

        return functionReturnValue;
    }

    // formats a passed value for display on screen as a string
    public string FormatValue(object valValue, bool bolTreatZeroAsNull = false)
    {
        // wrap in error handler to handle any conversion issues
        try
        {
            // handle dbnull values
            if (valValue is DBNull)
            {
                // Mirrors FormatForSQL for screen output: every case that gives NULL there gives
                // an empty string here, numbers and later dates become plain text, other values
                // are returned as text without quoting or quote removal, and any exception also
                // yields an empty string.
                return "";
            }

            // handle null values that come in as not being dbnull
            else if (valValue is null)
            {
                return "";
            }

            // if the value is a date, return a properly formatted date
            else if (ReferenceEquals(valValue.GetType(), typeof(DateTime)))
            {
                // Dates on or before 1900-01-01 are shown blank, the same cut-off FormatForSQL
                // uses.
                if (DateTime.Compare(DateType.FromObject(valValue), new DateTime(1900, 1, 1)) <= 0)
                    return "";
                else
                    return Conversions.ToString(valValue);
            }

            // check if value is an integer
            else if (ReferenceEquals(valValue.GetType(), typeof(int)))
            {
                if (Conversions.ToBoolean(Operators.AndObject(bolTreatZeroAsNull, Operators.ConditionalCompareObjectEqual(valValue, 0, false))))
                    return "";
                else
                    return valValue.ToString();
            }

            // check if value is a decimal
            else if (ReferenceEquals(valValue.GetType(), typeof(double)))
            {
                if (Conversions.ToBoolean(Operators.AndObject(bolTreatZeroAsNull, Operators.ConditionalCompareObjectEqual(valValue, 0, false))))
                    return "";
                else
                    return Conversions.ToString(valValue);
            }

            // check if value is a decimal
            else if (ReferenceEquals(valValue.GetType(), typeof(decimal)))
            {
                if (Conversions.ToBoolean(Operators.AndObject(bolTreatZeroAsNull, Operators.ConditionalCompareObjectEqual(valValue, 0, false))))
                    return "";
                else
                    return valValue.ToString();
            }

            else if (Operators.ConditionalCompareObjectEqual(valValue, "", false))
            {
                return "";
            }
            // otherwise return the object as string
            else
            {
                return Conversions.ToString(valValue);
            }
        }
        catch (Exception ex)
        {

            // return nothing in the event of an error
            return "";
        }
    }

    // returns a filename from a file path
    public string GetFileNameFromPath(string strValue, bool bolWithExtension)
    {
        // Path.GetFileName keeps the extension, e.g. report.txt from C:\data\report.txt, while the
        // other branch gives report.
        if (bolWithExtension)
            return Path.GetFileName(strValue);
        return Path.GetFileNameWithoutExtension(strValue);
    }

    public string GetFilePathFromFileString(string strValue)
    {
        // Appends a backslash to the directory part, e.g. C:\data\report.txt gives C:\data\, so
        // callers can join a file name directly.
        return Path.GetDirectoryName(strValue) + @"\";
    }

    /// <summary>
    /// Always returns null; its work is appending strLine plus CR LF to strFileName, creating a
    /// missing directory and an empty file first, through the VB runtime's fixed file number 1,
    /// which is opened and closed within each call.
    /// </summary>
    public object WriteLine(string strFileName, string strLine)
    {
        object functionReturnValue = default;

        // if file does not exist, create it
        if (!string.IsNullOrEmpty(Path.GetDirectoryName(strFileName)) && !Directory.Exists(Path.GetDirectoryName(strFileName)))
            Directory.CreateDirectory(Path.GetDirectoryName(strFileName));
        // CreateNew makes an empty file that FileOpen then opens in Append mode.
        if (!File.Exists(strFileName))
        {
            var fs = new FileStream(strFileName, FileMode.CreateNew);
            fs.Close();
        }

        // open pipe,...
        FileSystem.FileOpen(1, strFileName, OpenMode.Append, OpenAccess.Write);

        // write to file,...
        FileSystem.Print(1, strLine + "\r\n");

        // close pipe
        FileSystem.FileClose(1);
        return functionReturnValue;
    }

    /// <summary>
    /// Appends to strFileName, without truncating it, an optional upper-cased header line and one
    /// line per row with every field followed by strSeparator, e.g. values 1 and x give 1|x|,
    /// DBNull becoming an empty field; returns true and clears ErrorMessage on success, also when
    /// the table has no rows and nothing is written, and on any exception stores its message and
    /// returns false.
    /// </summary>
    public bool TextFileFromDataTable(string strFileName, DataTable d, bool bolIncludeHeader, string strSeparator = "|")
    {
        string strLine = default, strData = default;
        bool functionReturnValue = default;
        int c, r;
        try
        {
            if (d.Rows.Count > 0)
            {
                if (bolIncludeHeader)
                {
                    var loopTo = d.Columns.Count - 1;
                    for (c = 0; c <= loopTo; c++)
                        strData = strData + Strings.UCase(d.Columns[c].ColumnName.ToString()) + strSeparator;
                    WriteLine(strFileName, strData);
                }

                var loopTo1 = d.Rows.Count - 1;
                for (r = 0; r <= loopTo1; r++)
                {
                    var loopTo2 = d.Columns.Count - 1;
                    for (c = 0; c <= loopTo2; c++)
                    {
                        if (d.Rows[r][c] == DBNull.Value)
                            strData = "";
                        else
                        {
                            strData = Conversions.ToString(d.Rows[r][c]);
                        }

                        strLine = strLine + strData + strSeparator;
                    }

                    WriteLine(strFileName, strLine);
                    // Reset so the next row starts a fresh line; strData needs no reset because
                    // each cell overwrites it.
                    strLine = "";
                }
            }

            ErrorMessage = "";
            functionReturnValue = true;
        }
        catch (Exception ex)
        {
            ErrorMessage = ex.Message;
        }

        return functionReturnValue;
    }

    // Replace "hard" Return with HTML tags
    public string ReplaceHardReturn(string strMessage)
    {
        // Vertical tab and carriage return each become <br> and a tab becomes three non-breaking
        // spaces; line feed is copied unchanged, so a CR LF pair becomes <br> followed by the line
        // feed. An empty message returns null.
        int i;
        string strChar, strReturn = default;
        var loopTo = Strings.Len(strMessage);
        for (i = 1; i <= loopTo; i++)
        {
            strChar = Strings.Mid(strMessage, i, 1);
            if (StringType.StrCmp(strChar, "\v", false) == 0 | StringType.StrCmp(strChar, "\r", false) == 0)
                strReturn += "<br>";
            else if (StringType.StrCmp(strChar, "\t", false) == 0)
                strReturn += "&nbsp;&nbsp;&nbsp;";
            else
            {
                strReturn += strChar;
            }
        }

        return strReturn;
    }

    public bool MoveFile(string strFileName, string strDestination)
    {
        bool functionReturnValue = default;
        // Paths equal when ignoring case are treated as the same file and return false without
        // touching anything; otherwise an existing destination is deleted first so File.Move can
        // take its name, and a missing source or any exception returns false.
        if (StringType.StrCmp(Strings.UCase(strDestination), Strings.UCase(strFileName), false) != 0)
        {
            try
            {
                if (File.Exists(strFileName))
                {
                    if (File.Exists(strDestination))
                        File.Delete(strDestination);
                    File.Move(strFileName, strDestination);
                    functionReturnValue = true;
                }
                else
                    functionReturnValue = false;
            }
            catch (Exception ex)
            {
                functionReturnValue = false;
            }
        }

        return functionReturnValue;
    }

    /// <summary>
    /// Builds a System.Web.Mail message, attaches strAttachment and each existing file path in the
    /// first column of AttachmentList, then sends through LocalConstants.SMTP_SERVER; the return
    /// value is always null, so callers learn of failure only from ErrorMessage.
    /// </summary>
    public object SendEmail(string strMessage, string strSubject, string strRecipient, string strSenderEmail, bool bolUseEco1SMTP = false, string strAttachment = "", string strFormat = "", string strCC = "", string strBCC = "", DataTable AttachmentList = null)
    {
        object functionReturnValue = default;

        MailMessage objMsg = new MailMessage();
        int i;
        try
        {
            objMsg.Body = strMessage;
            objMsg.From = strSenderEmail;
            objMsg.Subject = strSubject;
            objMsg.To = strRecipient;
            if (StringType.StrCmp(strCC, "", false) != 0)
                objMsg.Cc = strCC;
            if (StringType.StrCmp(strBCC, "", false) != 0)
                objMsg.Bcc = strBCC;
            // Only the exact, case-sensitive text HTML switches the body format; any other
            // strFormat leaves the default.
            if (StringType.StrCmp(strFormat, "HTML", false) == 0)
                objMsg.BodyFormat = MailFormat.Html;
            if (StringType.StrCmp(strAttachment, "", false) != 0)
            {
                if (File.Exists(strAttachment))
                    objMsg.Attachments.Add(CreateEmailAttachment(strAttachment));
            }

            if (AttachmentList is object)
            {
                var loopTo = AttachmentList.Rows.Count - 1;
                for (i = 0; i <= loopTo; i++)
                {
                    if (File.Exists(Conversions.ToString(AttachmentList.Rows[i][0])))
                        objMsg.Attachments.Add(CreateEmailAttachment(Conversions.ToString(AttachmentList.Rows[i][0])));
                }
            }
        }
        catch (Exception ex)
        {
            // A failure while building the message or adding attachments returns before any send
            // is attempted.
            ErrorMessage = "Could not attach attachment: " + ex.Message;
            return functionReturnValue;
        }

        // The server is set on the static SmtpMail class, so it applies to every send in the
        // process.
        SmtpMail.SmtpServer = LocalConstants.SMTP_SERVER;
        try
        {
            SmtpMail.Send(objMsg);
        }
        catch (Exception ex)
        {
            ErrorMessage = "Could not send email: " + ex.Message;
        }

        return functionReturnValue;
    }

    private MailAttachment CreateEmailAttachment(string strFileLocation)
    {
        // Returns null when the file is missing or the MailAttachment constructor throws,
        // recording the exception text in ErrorMessage in the latter case.
        MailAttachment functionReturnValue = default;
        try
        {
            if (File.Exists(strFileLocation))
            {
                var Attachment = new MailAttachment(strFileLocation);
                functionReturnValue = Attachment;
            }
        }
        catch (Exception ex)
        {
            ErrorMessage = "Could not attach requested file: " + ex.Message;
        }

        return functionReturnValue;
    }

    public string DecryptString(string strValue, string strDecryptionKey)
    {
        // The constructor sits outside the try, so its exceptions reach the caller; Decrypt
        // failures yield an empty string, and Burn runs in finally whether decryption succeeds or
        // throws, after the return value is computed.
        var objBlowfish = new BlowfishSimple(strDecryptionKey);
        try
        {
            var functionReturnValue = objBlowfish.Decrypt(strValue);
            return functionReturnValue;
        }
        catch (Exception ex)
        {
            return "";
        }
        finally
        {
            objBlowfish.Burn();
        }
    }

    public string EncryptString(string strValue, string strEncryptionKey)
    {
        // Same pattern as DecryptString: encryption failures give an empty string, Burn always
        // runs once the object exists, and constructor exceptions propagate.
        var objBlowfish = new BlowfishSimple(strEncryptionKey);
        try
        {
            strValue = objBlowfish.Encrypt(strValue);
            return strValue;
        }
        catch (Exception ex)
        {
            return "";
        }
        finally
        {
            objBlowfish.Burn();
        }
    }
}
