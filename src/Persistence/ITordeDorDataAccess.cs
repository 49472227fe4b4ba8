using System;
using System.Threading.Tasks;

namespace TordeDor.Persistence
{
    /// <summary>
    /// Reads and writes whole graph tables. LoadAsync returns the table stored at the given path,
    /// and SaveAsync writes the given table to the named file.
    /// </summary>
    public interface ITordeDorDataAccess
    {
        // Adat betöltése fájlból
        Task<GraphTable> LoadAsync(String path);
        // Adat mentése fájlba
        Task SaveAsync(String path, GraphTable table);
    }
}
