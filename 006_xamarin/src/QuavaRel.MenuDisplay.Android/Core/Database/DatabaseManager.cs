/*
 * Creates an SQLite database file under the personal folder and provides static helpers that read
 * and write saved profiles and per-IP cached text. CreateDatabase must run first, because it sets
 * the shared file path that every other method reads; until then that path is null. Each helper
 * opens its own connection, does one operation and disposes the connection, so no connection is
 * held between calls. At setup, a sum of device-ID bytes is stored once in InfoClass, and on later
 * runs a different sum drops the Profile table.
 */
using SQLite;
using Diagnostic.Core;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using QuavaRel.DiagnosticApp.Core.ProfileManagers;

namespace QuavaRel.DiagnosticApp.Core.Database {

    public static class DatabaseManager {

        /// <summary>
        /// Full path of the database file. It stays null until CreateDatabase assigns it, so
        /// calling any other method first would open a connection with a null path.
        /// </summary>
        private static string _connectionString = null;

        static DatabaseManager() {
        }

        public static void CreateDatabase() {

            string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

            // On iOS the file goes in ../Library/ relative to the personal folder. Other platforms
            // put it directly in the personal folder.
            if (CommonSingleton.Instance.CommonInterface.IsIos) {
                _connectionString = Path.Combine(Path.Combine(path, @"../Library/"), "sh16.db3");
            } else {
                _connectionString = Path.Combine(path, "sh16.db3");
            }
            Console.WriteLine(_connectionString);
            try {
                // The second argument, true, makes sqlite-net store DateTime values as ticks.
                // Every helper below passes the same value so that all connections read dates the
                // same way.
                using (var connection = new SQLiteConnection(_connectionString, true)) {
                    #region Profile
                    try {
                        // CreateTable creates the table only when it is missing and otherwise
                        // keeps the existing rows, so running setup again does not erase saved
                        // data.
                        connection.CreateTable<Profile>();
                    }
                    catch (Exception) {

                        throw;
                    }
                    #endregion

                    #region FtpCache
                    try {
                        connection.CreateTable<FtpCachedData>();
                    } catch(Exception) {
                        throw;
                    }
                    #endregion

                    #region Info
                    try {
                        connection.CreateTable<InfoClass>();

                        // Sums the DeviceId bytes at indexes 2 through 10, which is nine bytes in
                        // all, so DeviceId needs at least 11 entries. For example, nine bytes of
                        // value 1 give a sum of 9.
                        int sumVal = 0;
                        for (int i = 2; i <= 10; i++) {
                            sumVal += CommonSingleton.Instance.CommonInterface.DeviceId[i];
                        }

                        List<InfoClass> infos = connection.Query<InfoClass>("SELECT * FROM InfoClass");
                        // Only the first InfoClass row is compared. If its stored sum differs, the
                        // Profile table is dropped and is not recreated here. If no row exists,
                        // the current sum is inserted, so the first run always records it.
                        if (infos.Count > 0 && infos[0] != null) {
                            if (infos[0].Info != sumVal) {
                                connection.DropTable<Profile>();
                            }
                        } else {
                            InfoClass info = new InfoClass();
                            info.Info = sumVal;
                            connection.Insert(info);
                        }

                        infos = connection.Query<InfoClass>("SELECT * FROM InfoClass");

                    } catch (Exception) {
                        throw;
                    }
                    #endregion
                }
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Inserts the profile as a new row. An insert that violates a table constraint surfaces as
        /// an exception that is rethrown unchanged.
        /// </summary>
        public static void AddProfile(Profile newProfile) {
            using (var connection = new SQLiteConnection(_connectionString, true)) {
                try {
                    connection.Insert(newProfile);
                } catch (Exception) {
                    throw;
                }
            }
        }

        public static List<Profile> GetAllProfiles() {
            using (var connection = new SQLiteConnection(_connectionString, true)) {
                try {
                    return connection.Query<Profile>("SELECT * FROM Profile");
                }
                catch {
                    throw;
                }
            }
        }

        /// <summary>
        /// Deletes by primary key, using a stub Profile that carries only the ID. No other field of
        /// the stub is read.
        /// </summary>
        public static void RemoveProfile( int id ) {
            using (var connection = new SQLiteConnection(_connectionString, true)) {
                try {
                    connection.Delete(new Profile() {
                        ID = id,
                    });
                }
                catch {
                    throw;
                }
            }
        }

        public static void UpdateProfile( Profile profile ) {
            using (var connection = new SQLiteConnection(_connectionString, true)) {
                try {
                    connection.Update(profile);
                }
                catch {
                    throw;
                }
            }
        }

        /// <summary>
        /// Upserts keyed by IP. A new row gets only LayoutXml and leaves OsPrp null. An existing
        /// row keeps its OsPrp and has LayoutXml replaced.
        /// </summary>
        public static void SetLayoutXmlData( string ip, string data ) {
            using (var connection = new SQLiteConnection(_connectionString, true)) {
                try {
                    FtpCachedData cached_data = connection.Find<FtpCachedData>(ip);
                    if(cached_data == null) {
                        connection.Insert(new FtpCachedData() { Ip = ip, LayoutXml = data });
                    } else {
                        cached_data.LayoutXml = data;
                        connection.Update(cached_data);
                    }

                } catch {
                    throw;
                }
            }
        }

        /// <summary>
        /// Mirrors SetLayoutXmlData. A new row gets only OsPrp, while an existing row keeps its
        /// LayoutXml and has OsPrp replaced.
        /// </summary>
        public static void SetOsPrpData( string ip, string data ) {
            using (var connection = new SQLiteConnection(_connectionString, true)) {
                try {
                    FtpCachedData cached_data = connection.Find<FtpCachedData>(ip);
                    if (cached_data == null) {
                        connection.Insert(new FtpCachedData() { Ip = ip, OsPrp = data});
                    } else {
                        cached_data.OsPrp = data;
                        connection.Update(cached_data);
                    }

                }
                catch {
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the row whose Ip key matches. If there is no such row, Find returns null rather
        /// than throwing.
        /// </summary>
        public static FtpCachedData GetCachedFtpData(string ip) {
            using (var connection = new SQLiteConnection(_connectionString, true)) {
                try {
                    return connection.Find<FtpCachedData>(ip);
                } catch {
                    throw;
                }
            }
        }
    }

    /// <summary>
    /// Holds one cached record per IP address, with the IP as primary key. The two strings are
    /// written independently by SetOsPrpData and SetLayoutXmlData.
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class FtpCachedData {
        [PrimaryKey]
        public string Ip { get; set; }
        public string OsPrp { get; set; }
        public string LayoutXml { get; set; }
    }

    /// <summary>
    /// Table with no primary key that holds the device-ID byte sum CreateDatabase compares on each
    /// run.
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class InfoClass {
        public Int32 Info { get; set; }
    }

}
