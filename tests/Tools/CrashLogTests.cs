using System.IO;
using System.Linq;
using GameEngine.NetWork.TCP;
using UnityEngine;
using Xunit;

namespace Tests.Tools
{
    public class CrashLogTests
    {
        // an error with a stack (a server error report without its markers) is written to gac_err_*.info
        [Fact]
        public void AnErrorIsWrittenToTheCrashLogInThePlayersDataFolder()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                s.f_server.SendCore(new CGas2GacGC_Tell_Error { strError = "badformat" });
                string sFolder = Application.persistentDataPath;
                s.Pump(() => Directory.GetFiles(sFolder, "gac_err_*.info").Any(f => File.ReadAllText(f).Contains("badformat")));
                Assert.NotEmpty(Directory.GetFiles(sFolder, "gac_err_*.comm"));
            });
        }
    }
}
