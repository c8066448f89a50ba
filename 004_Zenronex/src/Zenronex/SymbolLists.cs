/*
 * Keeps the user's named symbol lists in memory, loads them from SymbolLists.txt in the working
 * directory on construction, and writes them back on request. Lists are matched by name through
 * upper-cased comparison, or by a numeric SymbolID that AddList assigns from NextID; NextID is
 * also raised while the file is read. Scanner config strings can have a list ID after the 10001=
 * or 10091= key replaced by that list's symbols. A WinForms timer counts ticks up to the number of
 * lists and then disables itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Web;
using System.IO;

using System.Data.SqlClient;
using System.Data.OleDb;
using System.Runtime.InteropServices;
namespace Zenronex
{
    public class SymbolLists
    {
        /// <summary>
        /// Counts timer ticks; the tick that finds it equal to the list count disables the timer.
        /// </summary>
        private int uploadedLists;
        /// <summary>
        /// The timer field initializer has already run when the constructor body executes, so the
        /// timer exists before it is configured. The lists are loaded first, so the tick handler
        /// compares against the loaded count.
        /// </summary>
        public SymbolLists()
        {
            ReadSymbolListsFromFile();
            // The timer ticks every 2.5 seconds from construction.
            _timerUploadSymbolList.Interval = 2500;
            _timerUploadSymbolList.Enabled = true;
            _timerUploadSymbolList.Tick += new EventHandler(_timerUploadSymbolList_Tick);

        }


        private Timer _timerUploadSymbolList = new Timer();

        /// <summary>
        /// Resets the counter and adds another Tick subscription on top of the constructor's, so
        /// each tick then runs the handler once per subscription. Each run checks the count before
        /// incrementing, so the counter still stops at AllLists.Count.
        /// </summary>
        public void EnableTimer()
        {
            uploadedLists = 0;

            _timerUploadSymbolList.Interval = 5000;
            _timerUploadSymbolList.Enabled = true;
            _timerUploadSymbolList.Tick += new EventHandler(_timerUploadSymbolList_Tick);
        }
        /// <summary>
        /// With 3 lists, three ticks raise the counter to 3 and the fourth tick disables the timer.
        /// </summary>
        public void _timerUploadSymbolList_Tick(object sender, EventArgs eArgs)
        {
            if (this.uploadedLists == AllLists.Count)  
            {
                _timerUploadSymbolList.Enabled = false;
                return;
            }
            // Free users without the ActiveX flag jump straight to the full count, so the next
            // tick disables the timer.
            if (ZenronexUser.Instance.FreeUser && !ZenronexUser.Instance.ActiveXUser)
            {
                this.uploadedLists = this.AllLists.Count;
                return;
            }
            this.uploadedLists++;
        }
        public void SetTimer()
        {
        }
        /// <summary>
        /// Holds SymbolList objects in insertion order; every lookup below scans it linearly.
        /// </summary>
        ArrayList AllLists = new ArrayList();

        /// <summary>
        /// The ID AddList assigns to the next list that needs one.
        /// </summary>
        public int NextID;

        /// <summary>
        /// Lists whose names are blank after trimming are left out.
        /// </summary>
        public List<string> GetAllListNames()
        {
            List<string> listNames = new List<string>();
            foreach (SymbolList symbolList in AllLists)
                if (symbolList.ListName.Trim() != "")
                {
                    listNames.Add(symbolList.ListName);
                }
            return listNames;
        }

        /// <summary>
        /// Returns the symbols of the first list with that ID, or an empty string when none
        /// matches.
        /// </summary>
        public string GetSymbolsFromList(int iListID)
        {
            foreach (SymbolList symbolList in AllLists)
                if (symbolList.SymbolID == iListID)
                {
                    return symbolList.Symbols;
                }
            return "";
        }
        /// <summary>
        /// Handles only one key: a 10001= match returns at once, so 10091= is processed only when
        /// 10001= is absent or its ID is negative. For example "a=1&amp;10001=4&amp;b=2" reads "4"
        /// up to the next "&amp;", swaps in list 4's symbols upper-cased, and removes every space
        /// in the whole string. Any parse error is caught and the string comes back unchanged.
        /// </summary>
        public string ReplaceSymbolListInConfigWithSymbols(string _configStr)
        {
            try
            {
                #region Scanner
                if (_configStr.Contains("10001="))
                { 
                    int iStart = _configStr.IndexOf("10001=") + ("10001=").Length;
                    int iEnd = _configStr.IndexOf("&", iStart);
                    int iListID = -1;
                    // IndexOf returns -1 when no "&" follows, and then the ID runs to the end of
                    // the string.
                    if (iEnd > 0)
                    {
                        iListID = Convert.ToInt32(_configStr.Substring(iStart, iEnd - iStart));
                    }
                    else
                    {
                        iListID = Convert.ToInt32(_configStr.Substring(iStart));
                    }

                    if (iListID >= 0)
                    {
                        // The lookup goes through the shared user instance's lists, not this
                        // object. An unknown ID yields an empty string, leaving "10001=" with
                        // nothing after it.
                        string strSymbols = ZenronexUser.Instance.SymbolLists.GetSymbolsFromList(iListID);
                        return _configStr.Replace("10001=" + iListID.ToString(), "10001=" + strSymbols.ToUpper()).Replace(" ", "");

                    }
                }
                #endregion
                #region ADV Scanner
                if (_configStr.Contains("10091=")) 
                {
                    int iStart = _configStr.IndexOf("10091=") + ("10091=").Length;
                    int iEnd = _configStr.IndexOf("&", iStart);
                    int iListID = -1;
                    if (iEnd > 0)
                    {
                        iListID = Convert.ToInt32(_configStr.Substring(iStart, iEnd - iStart));
                    }
                    else
                    {
                        iListID = Convert.ToInt32(_configStr.Substring(iStart));
                    }

                    if (iListID >= 0)
                    {
                        string strSymbols = ZenronexUser.Instance.SymbolLists.GetSymbolsFromList(iListID);
                        return _configStr.Replace("10091=" + iListID.ToString(), "10091=" + strSymbols.ToUpper()).Replace(" ", "");

                    }
                }
                #endregion
            }
            catch
            {
            }

            return _configStr;

        }

        /// <summary>
        /// Returns the internal list itself, so changes the caller makes show up here.
        /// </summary>
        public ArrayList GetAllLists()
        {
            return AllLists;
        }

        /// <summary>
        /// A name that already exists, compared case-insensitively, is ignored without notice. A
        /// list with an ID of zero or less, or below NextID, is given NextID; otherwise it keeps
        /// its ID and NextID moves past it. With NextID 5, ID 3 becomes 5 and NextID becomes 6; ID
        /// 9 stays 9 and NextID becomes 10.
        /// </summary>
        public void AddList(SymbolList newList)
        {
            //does list name exist
            for (int i = 0; i < AllLists.Count; i++)
                if (((SymbolList)AllLists[i]).ListName.ToUpper() == newList.ListName.ToUpper()) return;

            //need to give this an ID
            if (newList.SymbolID <= 0 || newList.SymbolID < NextID)
            {
                newList.SymbolID = NextID;
                NextID++;
            }
            else
                NextID = newList.SymbolID + 1;


            AllLists.Add(newList);
        }


        /// <summary>
        /// Returns the position in AllLists, not the SymbolID, or -1 when no list matches.
        /// </summary>
        public int GetListIDByName(string listName)
        {
            for (int i = 0; i < AllLists.Count; i++)
                if (((SymbolList)AllLists[i]).ListName.ToUpper() == listName.ToUpper()) return i;

            return -1;
        }

        /// <summary>
        /// Returns "N/A" when no list has that ID.
        /// </summary>
        public string GetListNameByID(int id)
        {

            for (int i = 0; i < AllLists.Count; i++)
                if (((SymbolList)AllLists[i]).SymbolID == id) return ((SymbolList)AllLists[i]).ListName;

            return "N/A";
        }

        public SymbolList GetListByID(int id)
        {
            for (int i = 0; i < AllLists.Count; i++)
                if (((SymbolList)AllLists[i]).SymbolID == id) return ((SymbolList)AllLists[i]);

            return null;
        }

        /// <summary>
        /// Never returns null: a missing name creates an empty list, which AddList gives an ID.
        /// </summary>
        public SymbolList GetListByName(string listName)
        {
            for (int i = 0; i < AllLists.Count; i++)
                if (((SymbolList)AllLists[i]).ListName.ToUpper() == listName.ToUpper()) return ((SymbolList)AllLists[i]);

            //else create a new one
            SymbolList ret = new SymbolList(listName);
            AddList(ret);
            return ret;
        }

        public void DeleteListByName(string listName)
        {
            for (int i = 0; i < AllLists.Count; i++)
                if (((SymbolList)AllLists[i]).ListName.ToUpper() == listName.ToUpper())
                    AllLists.RemoveAt(i);
        }

        public void DeleteListByID(int listID)
        {
            for (int i = 0; i < AllLists.Count; i++)
                if (((SymbolList)AllLists[i]).SymbolID == listID)
                    AllLists.RemoveAt(i);
        }


        /// <summary>
        /// Replaces the symbols of the matching list, or adds a new list holding them.
        /// </summary>
        public void UpdateSymbolListByName(string listName, ArrayList symbols)
        {
            //did we get the list
            for (int i = 0; i < AllLists.Count; i++)
                if (((SymbolList)AllLists[i]).ListName.ToUpper() == listName.ToUpper())
                {
                    ((SymbolList)AllLists[i]).SetSymbols(symbols);
                    return;
                }

            //else create a new one
            SymbolList newList = new SymbolList(listName);
            newList.SetSymbols(symbols);
            AddList(newList);

        }

        /// <summary>
        /// NextID is not reset, so later lists keep getting higher IDs. References obtained earlier
        /// from GetAllLists still point at the old list.
        /// </summary>
        public void DeleteAllLists()
        {
            AllLists = new ArrayList();
        }

        /// <summary>
        /// Writes a marker line "~_~" plus the name, then the ID, then one symbol per line. The
        /// file is overwritten, not appended to.
        /// </summary>
        public void WriteSymbolListsToFile()
        {

            System.IO.StreamWriter sw = null;
            try
            {
                sw = new System.IO.StreamWriter("SymbolLists.txt", false);

                foreach (SymbolList li in AllLists)
                {
                    // Lists with no symbols are left out of the file, so they are lost on the next
                    // load.
                    if (li.GetSymbols().Length != 0)
                    {
                        sw.WriteLine("~_~" + li.ListName);
                        sw.WriteLine(li.SymbolID.ToString());
                        string[] strS = li.GetSymbols();
                        foreach (string str in strS)
                            sw.WriteLine(str);
                    }
                }
            }
            finally
            {
                if (sw != null)
                    sw.Close();
            }
        }

        /// <summary>
        /// Lists read from the file are added to those already held, and AddList skips any name
        /// already present.
        /// </summary>
        public void ReadSymbolListsFromFile()
        {

            System.IO.StreamReader sr = null;
            try
            {
                if (System.IO.File.Exists("SymbolLists.txt"))
                {
                    sr = new System.IO.StreamReader("SymbolLists.txt");

                    SymbolList current = null;
                    while (!sr.EndOfStream)
                    {
                        String input = sr.ReadLine();
                        // The marker may appear anywhere in the line; the name is the text after
                        // it.
                        int i = input.IndexOf("~_~");

                        if (i >= 0) // start new symbol list
                        {
                            // During the loop a finished list is added only if it has symbols, but
                            // the last list is added after the loop even when empty.
                            if (current != null)
                                if (current.GetSymbols().Length > 0)
                                    AddList(current);
                            current = new SymbolList(input.Substring(i + 3));
                            input = sr.ReadLine();
                            // The line after a marker must parse as an integer ID. A symbol line
                            // before the first marker finds no current list and throws
                            // NullReferenceException.
                            current.SymbolID = Convert.ToInt32(input);

                            // Keeps NextID up to the highest ID read, so AddList keeps that ID.
                            // For example, ID 7 with NextID 3 gives 7.
                            if (current.SymbolID > NextID) NextID = current.SymbolID;
                        }
                        else
                            current.AddSymbol(input);
                    }
                    sr.Close();
                    if (current != null)
                        AddList(current);
                }
                else
                {
                    // With no file, the lists are cleared and NextID is left as it was.
                    AllLists.Clear();
                }
            }
            finally
            {
                if (sr != null)
                    sr.Close();
            }

        }
    }
}
