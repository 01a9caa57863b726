/*
 * Declares the database service: a settable SQLite connection and database name, read-only sets of
 * fan, exit and basic fan data, and two write flags. Its operations connect, create, import,
 * export the whole database or the part between two times, and query data between two times.
 */
namespace Growthanalyzer.Service.Database.Interface
{
    using System;
    using System.Collections.Generic;
    using System.Data.SQLite;
    using Growthanalyzer.Data.Models;

    public interface IDatabaseService
    {
        SQLiteConnection SQLite { get; set; }
        string Database { get; set; }
        HashSet<FanData> FanDatas { get; }
        HashSet<ExitData> ExitDatas { get; }
        HashSet<FanBasicData> BasicDatas { get; }
        bool IsWriteData { get; }
        bool IsWriteErrors { get; }

        void Connect();
        void Create(string realTimeData);
        string Export(string database);
        string Export(string database, DateTime start, DateTime end);
        void GetBetweenTwoTimes(DateTime start, DateTime end);
        HashSet<Growthanalyzer.Data.Models.Filter> GetDataForFilter(DateTime start, DateTime end);
        void Import(string realTimeData);
    }
}
