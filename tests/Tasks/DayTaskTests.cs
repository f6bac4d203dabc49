/*
 * Opens the daily task window and checks its task notes and milestone rows. It claims a finished
 * task and a milestone, closes the window, then reopens it and follows an unfinished task's
 * forward button.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Tasks
{
    public class DayTaskTests
    {
        /// <summary>
        /// Returns the i-th child of the Grid under the named panel of the task window, so a test's
        /// expected order rests on the grid's child order.
        /// </summary>
        private static GameObject Child(string sGrid, int i)
        {
            return Session.Find("DayTaskWnd(Clone)/" + sGrid + "/Grid").transform.GetChild(i).gameObject;
        }

        /// <summary>
        /// Fails with the object's name if the click is not taken, then steps once so the handler's
        /// effects are applied before the caller checks them.
        /// </summary>
        private static void Click(Session s, GameObject go)
        {
            Assert.True(NGUIHost.Click(go), "click not taken by " + go.name);
            s.Step();
        }

        // the notes with progress, a finished one claimed (reward, medal), a reached milestone claimed, the window closes; Go
        [Fact]
        public void TheDayTasksShowProgressAndAFinishedOneIsClaimed()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                s.Click("MainLineMenu/DayTaskBtn");
                // Note 0 is the finished task, at 3 of 3; note 1 below is still at 0 of 1.
                Transform memo = Child("MemoPanel", 0).transform;
                Assert.Equal("通关3次副本", memo.Find("Task/Content").GetComponent<UILabel>().text);
                Assert.Equal("(3/3)", memo.Find("Task/Progress").GetComponent<UILabel>().text);
                Assert.Equal("(0/1)", Child("MemoPanel", 1).transform.Find("Task/Progress").GetComponent<UILabel>().text);
                Click(s, memo.Find("Task/ReceiveBtn").gameObject);
                // The claim request carries the task's name as its first value.
                Assert.Equal("副本勇者", s.Expect("DayTaskReceive").Value[0]);
                s.Pump(() => GameObject.Find("RewardWnd(Clone)/Grid/AwardItem(Clone)/Item/Num") != null);
                // Once claimed, the medal is shown and the task subtree is hidden.
                Assert.True(memo.Find("CompleteMedal").gameObject.activeSelf);
                Assert.False(memo.Find("Task").gameObject.activeSelf);
                // The reward window from the claim is removed by hand before the milestone row is
                // clicked.
                Object.Destroy(GameObject.Find("RewardWnd(Clone)"));
                Click(s, Child("TaskPanel", 0).transform.Find("DayTask/ReceiveBtn").gameObject);
                // The milestone claim sends the integer 1 as its first value.
                Assert.Equal(1, s.Expect("DayTaskAwardReceive").Value[0]);
                // The row's Complete mark appears only after the answer arrives, so it is pumped
                // for, not checked at once.
                s.Pump(() => Child("TaskPanel", 0).transform.Find("Complete").gameObject.activeSelf);
                s.Click("DayTaskWnd(Clone)/ExitBtn");
                s.Step();
                Assert.Null(GameObject.Find("DayTaskWnd(Clone)"));
                // an unfinished task's Go leads to its job: 限时杀敌 opens its activity panel
                s.Click("MainLineMenu/DayTaskBtn");
                // The unfinished task is found by its content text, not by its position in the
                // grid.
                Transform memo2 = Session.Find("DayTaskWnd(Clone)/MemoPanel/Grid").transform.Cast<Transform>()
                    .First(t => t.Find("Task/Content").GetComponent<UILabel>().text == "参加1次限时杀敌");
                Click(s, memo2.Find("Task/ForwardBtn").gameObject);
                // Forwarding asks for the activity button, naming the activity as its first value.
                Assert.Equal("threeMinutes", s.Expect("GetShowActivityBtn").Value[0]);
                s.Pump(() => GameObject.Find("ActiviesPanel(Clone)") != null);
                // Opening the activity panel also closes the task window.
                Assert.Null(GameObject.Find("DayTaskWnd(Clone)"));
                s.Step();
                s.Click("ActiviesPanel(Clone)/CloseBtn");
            });
        }
    }
}
