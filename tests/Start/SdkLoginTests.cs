using System.IO;
using Tests.Items;
using UnityEngine;
using Xunit;

namespace Tests.Start
{
    public class SdkLoginTests
    {
        // PlatformID 1: the SDK's sign-in shows what the SDK set wires and its login reaches the server, with no
        // exception on the way (an exception would be written to the crash log)
        [Fact]
        public void TheSdkSignInLogsInWithNoException()
        {
            MainThread.Run(() =>
            {
                using SdkSession s = new SdkSession();
                Assert.Contains(s.f_server.f_lstRecv, rpc => rpc.Key == "SDKMILoginGame");
                Assert.Empty(Directory.GetFiles(Application.persistentDataPath, "gac_err_*.info"));
            });
        }
    }
}
