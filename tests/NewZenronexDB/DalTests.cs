/*
 * Checks the NewZenronexDB data layer with no database behind it, where each call is expected to
 * fall back to a default, and pins the ZenronexActions members to their stored numbers.
 */
using NewZenronexDB;
using Xunit;
using Actions = NewZenronexDB.NewZenronexDBDAL.ZenronexActions;

namespace Tests.NewZenronexDB
{
    public class DalTests
    {
        [Fact]
        public void DalCallsWithoutADatabaseReturnTheirDefaults()
        {
            Assert.Equal("Zenronex", NewZenronexDBDAL.GetCobrandName(3));
            Assert.Empty(NewZenronexDBDAL.GetAllSignals());
            HotlistData hotlist = NewZenronexDBDAL.GetHotListConfig(7);
            Assert.Null(hotlist.SendConfig);
            Assert.False(NewZenronexDBDAL.AgreedEULA(42));
        }

        [Fact]
        public void CallersActionNamesKeepTheStoredNumbers()
        {
            Assert.Equal(1, (int)Actions.Login);
            Assert.Equal(2, (int)Actions.Logout);
            Assert.Equal(11, (int)Actions.GainersLosers);
            Assert.Equal("Logout", NewZenronexDBDAL.ActionToString(Actions.Logout));
            // Both spellings, GainersLosers and GAINERSLOSERS, exist, and DemoMode is expected to
            // be numbered after the latter.
            Assert.True((int)Actions.DemoMode > (int)Actions.GAINERSLOSERS);
        }
    }
}
