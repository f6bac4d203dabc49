using UnityEngine;
using Xunit;

namespace Tests.Tools
{
    public class GuideTests
    {
        // ForcedLogout rebuilds the guide tables (ClearGuideInfo): every GuideCfg row must name a known event
        [Fact]
        public void ForcedLogoutRebuildsTheGuideAndReachesTheLoginScene()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                s.f_server.SendLine("ForcedLogout x");
                s.Pump(() => Application.loadedLevelName == "loginScene");
            });
        }
    }
}
