/*
 * Declares two read-only, time-sorted maps of fan and exit values held as double arrays, and one
 * method for reading each from its database file.
 */
namespace Growthanalyzer.Service.Diagram.Data.Interface
{
    using System;
    using System.Collections.Generic;

    public interface IDatabaseRepositoryService
    {
        SortedDictionary<DateTime, double[]> AllFanInformations { get; }
        SortedDictionary<DateTime, double[]> AllExitsInformations { get; }

        void GetAllInforamtionFromExitsDatabaseFile();
        void GetAllInformationFromFanDatabaseFile();
    }
}
