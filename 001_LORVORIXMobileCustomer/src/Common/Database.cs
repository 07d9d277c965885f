/*
 * Keeps SaveHomeDataModel rows in a local SQLite table through one connection obtained from the
 * platform's ISQLite service. The constructor opens that connection and creates the table, and
 * every other method uses that connection.
 */
using LORVORIX.MobileCustomer.Interface;
using LORVORIX.MobileCustomer.LocalDatabaseModel;
using SQLite;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Common
{
    public class Database
    {

        SQLiteConnection _sqlconnection;
        public Database()
        {
            // The connection comes from whichever ISQLite implementation is registered with
            // DependencyService for the running platform.
            _sqlconnection = DependencyService.Get<ISQLite>().GetConnection();
            try
            {
                _sqlconnection.CreateTable<SaveHomeDataModel>();
            }
            catch
            {

            }
        }
        public void AddDestinationAddress(SaveHomeDataModel saveHomeDataModel)
        {
            _sqlconnection.Insert(saveHomeDataModel);
        }
        public void UpdateUserDestinationAddress(SaveHomeDataModel saveHomeDataModel)
        {
            _sqlconnection.Update(saveHomeDataModel);
        }
        /// <summary>
        /// Deletes the row whose primary key equals id.
        /// </summary>
        public void DeleteManager(int id)
        {
            _sqlconnection.Delete<SaveHomeDataModel>(id);
        }
        public IEnumerable<SaveHomeDataModel> GetUserHomeData()
        {
            // ToList reads the whole table into memory at once.
            return _sqlconnection.Table<SaveHomeDataModel>().Select(t => t).ToList();
        }
        public SaveHomeDataModel GetSpecificUserHomeData(int id)
        {
            // Returns null when no row has that id.
            return _sqlconnection.Table<SaveHomeDataModel>().FirstOrDefault(t => t.SaveHomeDataModelId == id);
        }
    }
}
