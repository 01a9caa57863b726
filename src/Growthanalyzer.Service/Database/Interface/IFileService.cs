/*
 * Declares creating a named database and importing a fan database file, plus two write flags.
 */
namespace Growthanalyzer.Service.Database.Interface
{
    public interface IFileService
    {
        bool IsWriteData { get; }
        bool IsWriteErrors { get; }

        void CreateNewDatabase(string databaseName);
        void ImportInfoInDatabase(string fanDatabaseFile);
    }
}
