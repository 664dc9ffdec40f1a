/*
 * Checks that high scores persist: stats set on a started app survive closing and are read back by
 * a new App. It also checks that the store finds a stat by index string or by player name, and
 * reads a missing file as empty.
 */
using System.IO.IsolatedStorage;
using DataStats;
using Microsoft.Phone.Shell;
using Xunit;

namespace ReflexX.Tests
{
    public class HighScoreTests
    {
        [Fact]
        public void ClosingWritesWhatTheNextStartReads()
        {
            App app = Phone.Start();
            app.Stats = StatsDB.SampleData(2);
            PhoneApplicationService.Current.Close();

            StatsDB read = new App().Stats;
            Assert.Equal(2, read.Info.Count);
            Assert.Equal("10", read["Player 2"].Score);
            Assert.Equal("10 Sec", read["Player 2"].Type);
        }

        [Fact]
        public void StatIsFoundByRankOrByNameAndAMissingFileGivesANewStore()
        {
            StatsDB db = StatsDB.SampleData(3);
            Assert.Same(db.Info[1], db["1"]);
            Assert.Same(db.Info[2], db["Player 3"]);
            // With three stats the indexes run from 0 to 2, so "3" finds nothing.
            Assert.Null(db["3"]);

            IsolatedStorageFile.GetUserStoreForApplication().DeleteFile("highScore.xml");
            Assert.Empty(StatsDB.ReadDB().Info);
        }
    }
}
