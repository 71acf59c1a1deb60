using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using SQLite;
using SpendingTracker.Models;

namespace SpendingTracker.Database
{
    /// <summary>
    /// The app's one SQLite database (SpendingTrackerApp.DBPath), opened by loadDatabase and shared by the managers.
    /// </summary>
    public static class STDatabase
    {
        public enum Source
        {
            Android,
            Windows,
            iOS,
            iosFile
        }

        static readonly object locker = new object();
        static SQLiteConnection database;

        static SQLiteConnection Database
        {
            get
            {
                if (database == null)
                {
                    loadDatabase();
                }
                return database;
            }
        }

        /// <summary>
        /// Opens the database, creating its tables (and the default data in a new one). Returns true if the database is broken.
        /// </summary>
        public static bool loadDatabase()
        {
            return loadDatabase(SpendingTrackerApp.DBPath);
        }

        /// <summary>
        /// Opens a database restored from an iOS backup file, which has the same tables.
        /// </summary>
        public static bool loadIOSDatabase()
        {
            return loadDatabase(SpendingTrackerApp.DBPath);
        }

        static bool loadDatabase(string path)
        {
            lock (locker)
            {
                unloadDatabase();
                try
                {
                    database = new SQLiteConnection(path, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex);
                    database.CreateTable<Category>();
                    database.CreateTable<Profile>();
                    database.CreateTable<Strategy>();
                    database.CreateTable<RecurringTransaction>();
                    database.CreateTable<Transaction>();
                    if (database.ExecuteScalar<string>("pragma integrity_check") != "ok")
                    {
                        return true;
                    }
                    if (database.Table<Category>().Count() == 0 && database.Table<Profile>().Count() == 0)
                    {
                        seedDefaults();
                    }
                    return false;
                }
                catch (Exception e)
                {
                    Utilities.Utils.logInfo("Can't open database: " + e.Message);
                    unloadDatabase();
                    return true;
                }
            }
        }

        static void seedDefaults()
        {
            database.RunInTransaction(() =>
            {
                database.Insert(new Category() { Name = "Clothes", Type = "Expense", Icon = "172-pricetag", UsedCount = 0 });
                database.Insert(new Category() { Name = "Salary", Type = "Income", Icon = "119-piggy-bank", UsedCount = 0 });
                database.Insert(new Profile() { Name = "Personal", IsDefault = true });
            });
        }

        public static void unloadDatabase()
        {
            lock (locker)
            {
                database?.Close();
                database = null;
            }
        }

        public static T GetItem<T>(int id) where T : IBusinessEntity, new()
        {
            return Database.Find<T>(id);
        }

        public static T GetItem<T>(int? id) where T : IBusinessEntity, new()
        {
            return id == null ? default : GetItem<T>(id.Value);
        }

        public static List<T> GetItems<T>() where T : IBusinessEntity, new()
        {
            return Database.Table<T>().ToList();
        }

        public static TableQuery<T> TableWhere<T>(Expression<Func<T, bool>> predicate) where T : IBusinessEntity, new()
        {
            return Database.Table<T>().Where(predicate);
        }

        /// <summary>
        /// Inserts a new item (setting its Id) or updates an existing one.
        /// </summary>
        public static int SaveItem<T>(T item) where T : IBusinessEntity
        {
            lock (locker)
            {
                if (item.Id != 0 && Database.Update(item) > 0)
                {
                    return item.Id;
                }
                Database.Insert(item);
                return item.Id;
            }
        }

        public static int ExecuteSql(string sql, params object[] args)
        {
            return Database.Execute(sql, args);
        }

        public static T ExecuteScalarStatic<T>(string sql, params object[] args)
        {
            return Database.ExecuteScalar<T>(sql, args);
        }

        public static List<T> QueryStatic<T>(string sql, params object[] args) where T : new()
        {
            return Database.Query<T>(sql, args);
        }

        public static void RunInTransactionStatic(Action action)
        {
            lock (locker)
            {
                Database.RunInTransaction(action);
            }
        }

        static int deleteItem<T>(T item) where T : IBusinessEntity
        {
            if (item == null)
            {
                return 0;
            }
            return Database.Delete<T>(item.Id);
        }

        public static int DeleteTransaction(Transaction transaction) => deleteItem(transaction);

        public static int DeleteRecurringTransaction(RecurringTransaction recurringTransaction) => deleteItem(recurringTransaction);

        public static int DeleteProfile(Profile profile) => deleteItem(profile);

        public static int DeleteCategory(Category category) => deleteItem(category);

        public static int DeleteStrategy(Strategy strategy) => deleteItem(strategy);
    }
}
