/*
 * Holds the most recent test commands for stress testing in public fields. SaveCoreCmd builds a
 * fresh Gac2GasTestRpc1 from its arguments, and SaveShellCmd copies six shell-command values. Each
 * call overwrites what was stored before.
 */
using GameLogic.StressTest;
using GameEngine.NetWork.TCP;
using UnityEngine;
using GameEngine;

namespace GameLogic.Rpc
{
    public class CSTestNetClientObj
    {
        // 压力测试用
        public bool TEST_isPauseCmd;
        /// <summary>
        /// 保存的核心通讯命令
        /// </summary>
        public Gac2GasTestRpc1 TEST_CoreCmd;

        public bool TEST_sp1;
        public float TEST_sp2;
        public int TEST_sp3;
        public string TEST_sp4;
        public uint TEST_sp5;
        public sbyte TEST_sp6;

        /// <summary>
        /// 保存核心通讯命令
        /// </summary>
        public void SaveCoreCmd(int id, string user, string pass, float age, bool adult)
        {
            // The command is created with new rather than through CreateCoreCmd, so each save
            // replaces the stored object instead of changing the previous one.
            TEST_CoreCmd = new Gac2GasTestRpc1();
            TEST_CoreCmd.id = id;
            TEST_CoreCmd.user = user;
            TEST_CoreCmd.pass = pass;
            TEST_CoreCmd.age = age;
            TEST_CoreCmd.adult = adult;
        }

        /// <summary>
        /// 保存外壳命令
        /// </summary>
        public void SaveShellCmd(bool sp1, float sp2, int sp3, string sp4, uint sp5, sbyte sp6)
        {
            TEST_sp1 = sp1;
            TEST_sp2 = sp2;
            TEST_sp3 = sp3;
            TEST_sp4 = sp4;
            TEST_sp5 = sp5;
            TEST_sp6 = sp6;
        }
    }
}
