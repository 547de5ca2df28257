/*
 * Keeps a SQLite table of usage chunks, one row per ten-second tick marked rest or active, and
 * answers count and timestamp queries over time ranges. Timestamps are written as text in
 * TimeUtils.TimeFormat with en-US culture, and the range filters and ordering compare those text
 * values. The constructor opens the file, creates the table if missing and prunes it, so a new
 * instance is ready to query. Dispose closes the connection.
 */
using System;
using System.Data.SQLite;
 
using System.Reflection;
using Health.Model;
using Health.SystemHelper;
using log4net;
using log4net.Util;

namespace Health.Logic
{
    public class StatisticsDb
    {
        private static readonly ILog Log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private SQLiteConnection m_dbConnection;
        const string Ids = ("Usage");
        /// <summary>
        /// Fixed culture so formatted timestamps do not vary with the user's regional settings.
        /// </summary>
        System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-us");

        public StatisticsDb(string path)
        {
            m_dbConnection =
                new SQLiteConnection("Data Source=" + path + ";Version=3;");

            m_dbConnection.Open();
            // The table must exist before PruneDatabase deletes from it.
            CreateTable();
            PruneDatabase();
        }

        string GetDateTimeString(DateTime dtConvert)
        {
           return dtConvert.ToString(TimeUtils.TimeFormat, culture);
        }

        /// <summary>
        /// Checks sqlite_master for the table and creates it with two columns only. Rows are
        /// identified by SQLite's implicit rowid, which GetTime_FromLastMovement uses to detect
        /// consecutive inserts.
        /// </summary>
        void CreateTable()
        {
            var command =
                new SQLiteCommand(@"SELECT name FROM sqlite_master WHERE type='table' AND name='UsageChunks'", m_dbConnection);

            using (var reader = command.ExecuteReader())
            {
                if (!reader.HasRows)
                {
                    command =
                        new SQLiteCommand(
                            @"CREATE TABLE UsageChunks (IsRest bit, TStamp DATETIME)",
                            m_dbConnection);
                    command.ExecuteNonQuery();
                }
            }
        }

        internal void Dispose()
        {
            m_dbConnection?.Close();
        }

        public void Print()
        {
            var command =
                new SQLiteCommand(
                    $"select * from UsageChunks order by TStamp DESC",
                    m_dbConnection);
            int i = 0;
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    i++;
                }
            }
        }

        /// <summary>
        /// Insert failures are logged, not thrown, so Process goes on with counts from the rows
        /// that do exist.
        /// </summary>
        public void AddChunk(UsageChunk chunk)
        {
            try
            {

                var dtString = GetDateTimeString(chunk.TStamp);
                var command =
                    new SQLiteCommand(
                        "INSERT into UsageChunks (IsRest, TStamp) " +
                        "values(@isRest, @tStamp)",
                        m_dbConnection);
                // The boolean is stored as 1 or 0, matching the IsRest = 1 and IsRest = 0 filters
                // in the count queries.
                command.Parameters.AddWithValue("@isRest", chunk.IsRest == true ? 1 : 0);
                command.Parameters.AddWithValue("@tStamp", dtString);
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message);
            }
        }

        /// <summary>
        /// Counts rest rows strictly after since and up to now; both bounds are formatted the same
        /// way as stored timestamps.
        /// </summary>
        public int RestCount(DateTime since)
        {
            var dtString = GetDateTimeString(since);
            var tEnd = GetDateTimeString(TimeUtils.Now());
            var command =
                new SQLiteCommand(
                    "SELECT COUNT(*) FROM UsageChunks WHERE " +
                    "TStamp > @since AND Tstamp <= @end AND IsRest = 1",
                    m_dbConnection);
            command.Parameters.AddWithValue("@since", dtString);
            command.Parameters.AddWithValue("@end", tEnd);

            return Convert.ToInt32(command.ExecuteScalar());
        }

        /// <summary>
        /// Same range as RestCount, but for active rows; callers multiply the result by
        /// ActivityStep to get seconds.
        /// </summary>
        public int ActiveCount(DateTime since)
        {
            var dtString = GetDateTimeString(since);
            var tEnd = GetDateTimeString(TimeUtils.Now());
            var command =
                new SQLiteCommand(
                    "SELECT COUNT(*) from UsageChunks WHERE TStamp > @since AND Tstamp <= @end AND IsRest = 0",
                    m_dbConnection);
            command.Parameters.AddWithValue("@since", dtString);
            command.Parameters.AddWithValue("@end", tEnd);

            
            return Convert.ToInt32(command.ExecuteScalar());
        }

        /// <summary>
        /// Returns the timestamp of the offset-th active row after since, counting from 1. An
        /// offset of zero or less, or fewer rows than offset, returns since. Example: offset 3 with
        /// active rows at t1, t2, t3 and t4 returns t3.
        /// </summary>
        public DateTime GetActivityIndexOffset(DateTime since, int offset)
        { var dtString = GetDateTimeString(since);
            var command =
                new SQLiteCommand(
                    @"select * from UsageChunks
                      WHERE TStamp > @since AND IsRest = 0
                     ORDER BY TStamp ASC",
                    m_dbConnection);
            command.Parameters.AddWithValue("@since", dtString);

            using (var reader = command.ExecuteReader())
            {
                bool items = false;
                while (offset > 0)
                {
                    items = reader.Read();
                    offset--;
                }
               
                if (items && (reader.StepCount > 0))
                {
                    return DateTime.Parse(reader["TStamp"].ToString());

                }
            }

            return since;
        }

        /// <summary>
        /// Scans active rows after since in time order and returns where the first run of span rows
        /// with consecutive rowids begins. Consecutive rowids mean no other row was inserted
        /// between them. Example with span 2 and active rowids 5, 8, 9: row 5 sets the candidate,
        /// row 8 breaks the run and becomes the candidate, and row 9 continues it, so the time of
        /// row 8 is returned. With no such run, since is returned.
        /// </summary>
        public DateTime GetTime_FromLastMovement(DateTime since, int span)
        {
            var dtString = GetDateTimeString(since);
            var tEnd = GetDateTimeString(TimeUtils.Now());
            var command =
                new SQLiteCommand(
                    @"select rowid, * from UsageChunks
                      WHERE TStamp > @since AND Tstamp <= @end AND IsRest = 0
                     ORDER BY TStamp ASC",
                    m_dbConnection);
            command.Parameters.AddWithValue("@since", dtString);
            command.Parameters.AddWithValue("@end", tEnd);
          
            

            using (var reader = command.ExecuteReader())
            {
                // The loop is bounded by a separate active count over the same range and skips
                // further work once Read returns false.
                var count = ActiveCount(since);
                if (count > 0)
                {
                    var lastTime = since;
                    DateTime tReturn;

                    int activeIndex = 0;
                    int lastActiveIndex = 0;
                    int consecutiveActive = 0;
                    bool firstRead = true;

                    for (int i = 0; i < count; i++)
                    {
                        var read = reader.Read();

                        if (read)
                        {
                            var ordinal = reader.GetOrdinal("TStamp");
                            var s = reader.GetString(ordinal);
                            if (firstRead)
                            {
                                firstRead = false;
                                lastTime = TimeUtils.Parse(s);
                                activeIndex = Convert.ToInt32(reader["ROWID"].ToString());
                            }
                            else
                            {
                                tReturn = TimeUtils.Parse(s);
                                lastActiveIndex = activeIndex;
                                activeIndex = Convert.ToInt32(reader["ROWID"].ToString());
                                if (activeIndex == (lastActiveIndex + 1))
                                {
                                    consecutiveActive++;
                                }
                                else
                                {
                                    consecutiveActive = 0;
                                    lastTime = tReturn;
                                }
                            }
                            // With span 1 the first row already satisfies this test, and its own
                            // time is returned.
                            if (consecutiveActive >=(span-1))
                            {
                                return lastTime;
                            }
                        }
                    }
                }
            }

            return since;
        }

        /// <summary>
        /// Removes rows stamped after now and rows older than seven days, then VACUUM rewrites the
        /// file to reclaim the freed space.
        /// </summary>
        public void PruneDatabase()
        {
            var tStamp = GetDateTimeString(TimeUtils.Now());
            var command =
                new SQLiteCommand(@"Delete from UsageChunks WHERE TStamp > @tStamp", m_dbConnection);
            command.Parameters.AddWithValue("@tStamp", tStamp);
            var reader = command.ExecuteReader();

            var oldDate = TimeUtils.Now() - TimeSpan.FromDays(7);
            var oldDateString = GetDateTimeString(oldDate);
            command = new SQLiteCommand(@"Delete from UsageChunks WHERE TStamp < @oldDate", m_dbConnection);
            command.Parameters.AddWithValue("@oldDate", oldDateString);
            reader = command.ExecuteReader();

            command = new SQLiteCommand(@"VACUUM", m_dbConnection);
            command.ExecuteNonQuery();
        }
    }
}
