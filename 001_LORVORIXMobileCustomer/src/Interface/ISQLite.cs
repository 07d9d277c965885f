/*
 * Platform hook that hands out an SQLite-net connection to the caller.
 */
using SQLite;

namespace LORVORIX.MobileCustomer.Interface
{
    public interface ISQLite
    {
        SQLiteConnection GetConnection();
    }
}
