/*
 * Checks the debug displays a server message turns on, by searching the GUI elements the host
 * records as drawn. An error report sent from the server must add a Gas button, which opens a
 * window listing the error. The switches are turned off in finally.
 */
using System.Linq;
using GameEngine.NetWork.TCP;
using GameLogic.Config;
using UnityEngine;
using Xunit;

namespace Tests.Tools
{
    public class DebugDisplayTests
    {
        /// <summary>
        /// Prefix match, since the Texture and Log labels carry more text after their prefixes.
        /// </summary>
        static bool Drawn(string sKind, string sText)
        {
            return UnityHost.GuiDrawn.Any(kv => kv.Key == sKind && kv.Value.StartsWith(sText));
        }

        // RetBIsOpenDebugMsg turns on the log and texture displays; a server error report shows under Gas
        [Fact]
        public void AfterRetBIsOpenDebugMsgTheDisplaysAndTheServersErrorsShow()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                try
                {
                    s.f_server.SendLine("RetBIsOpenDebugMsg");
                    // The config flag is set first; the displays are only drawn on later frames.
                    s.Pump(() => CSGacConfig.f_Inst.f_bIsGasRetOpenDebugToolsMsg);
                    s.Pump(() => Drawn("Label", "Texture: ") && Drawn("Label", "[Log] "));
                    s.f_server.SendCore(new CGas2GacGC_Tell_Error { strError = "类型：空引用 堆栈：at Foo.Bar()" });
                    s.Pump(() => Drawn("Button", "Gas"));
                    UnityHost.PressButton("Gas");
                    // The error's type part after 类型： is listed as entry "1. 空引用".
                    s.Pump(() => Drawn("Window", "服务端报错") && Drawn("Button", "1. 空引用"));
                    // The clear button's caption has line breaks between its characters, and the
                    // press must match it exactly.
                    UnityHost.PressButton("清\n理\n信\n息");
                    s.Wait(0.1f);
                }
                finally
                {
                    DebugSwitches.Off();
                }
            });
        }
    }
}
