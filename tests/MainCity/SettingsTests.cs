/*
 * Checks that settings changed in the settings window survive into a second session. The first
 * session moves three sliders and the anti-aliasing popup, then closes back to the main menu.
 * Between the sessions, the static effect-level state of CSMultiLevelMatEffect is reset so that it
 * has to be read again. The second session, built with Session(null, true), must show the same
 * values. Afterwards the effect level is set to high again for the tests that follow.
 */
using System.Reflection;
using GameLogic.Config.MultiLevelMatEffect;
using UnityEngine;
using Xunit;

namespace Tests.MainCity
{
    public class SettingsTests
    {
        // player info from the top bar, its settings window: the choices are kept for the next start
        [Fact]
        public void SettingsAreReadBackOnTheNextStart()
        {
            MainThread.Run(() =>
            {
                using (Session s = new Session())
                {
                    OpenSettings(s);
                    Assert.Equal("tester", Session.Label("PlayerInfo(Clone)/Name"));
                    Assert.Equal("30/500", Session.Label("PlayerInfo(Clone)/Exp"));
                    // Each slide must be accepted; the shadow slider is moved to 0.9, and HPBar
                    // and EffectLevel to 0.1.
                    Assert.True(NGUIHost.Slide(Session.Find("SetWnd(Clone)/Shadow/Thumb"), 0.9f));
                    Assert.True(NGUIHost.Slide(Session.Find("SetWnd(Clone)/HPBar/Thumb"), 0.1f));
                    Assert.True(NGUIHost.Slide(Session.Find("SetWnd(Clone)/EffectLevel/Thumb"), 0.1f));
                    Session.Find("SetWnd(Clone)/AntiAliasing").GetComponent<UIPopupList>().value = "4x Multi Sampling";
                    // The shadow slider, moved to 0.9, reads 1 here; the second session checks it
                    // reads 1 again, and the two moved to 0.1 read 0.
                    Assert.Equal(1f, Session.Find("SetWnd(Clone)/Shadow").GetComponent<UISlider>().value);
                    s.Click("SetWnd(Clone)/CloseBtn");
                    s.Click("PlayerInfo(Clone)/ExitBtn");
                    Assert.Null(GameObject.Find("PlayerInfo(Clone)"));
                    Session.Find("UIRootMainline/MainlineWnd/MainLineMenu");
                }
                // a new process would read the effect level from the saved data again
                CSMultiLevelMatEffect.ms_bFirstRun = false;
                // ms_effectComplexLevel is non-public, so it is set by reflection; renaming that
                // field breaks this line only at run time.
                typeof(CSMultiLevelMatEffect).GetField("ms_effectComplexLevel", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, EEffectComplexLevel.none);
                // The second session opens the same window; its slider and popup values must match
                // what the first session left.
                using (Session s = new Session(null, true))
                {
                    OpenSettings(s);
                    Assert.Equal(1f, Session.Find("SetWnd(Clone)/Shadow").GetComponent<UISlider>().value);
                    Assert.Equal(0f, Session.Find("SetWnd(Clone)/HPBar").GetComponent<UISlider>().value);
                    Assert.Equal(0f, Session.Find("SetWnd(Clone)/EffectLevel").GetComponent<UISlider>().value);
                    Assert.Equal("4x Multi Sampling", Session.Find("SetWnd(Clone)/AntiAliasing").GetComponent<UIPopupList>().value);
                }
                // the level a first run gives, for the tests after this one
                CSMultiLevelMatEffect.f_CurEffectComplexLevel = EEffectComplexLevel.eECL_High;
            });
        }

        /// <summary>
        /// Opens the player info from the top bar and then its settings window, with a Step after
        /// each click so the next path exists.
        /// </summary>
        static void OpenSettings(Session s)
        {
            s.Click("UIRootMainline/MainlineWnd/PlayerInfo/PlayerBtn");
            s.Step();
            s.Click("PlayerInfo(Clone)/SetBtn");
            s.Step();
        }
    }
}
