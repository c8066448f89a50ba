/*
 * Contracts for building a DataTable from a typed list, attaching a logger, writing log lines,
 * reading symbols from a file into an ArrayList, and updating an item from a newer one.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Zenronex
{
    public interface IDataTableConverter<T>
    {
        DataTable GetDataTable(List<T> items);
    }

    internal interface ILoggable
    {
        void SetLogger(ILogger logger);
    }

    internal interface ILogger
    {
        void WriteLog(string msg);
        void WriteLogWithTime(string msg);
    }

    public interface ISymbolReader
    {
        ArrayList ReadSymbolFromFile(string file);
    }

    public interface UpdatableItem<T>
    {
        void Update(T newitem);
    }
}
