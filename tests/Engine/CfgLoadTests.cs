/*
 * Checks CSCfgLoad.LoadTxtData on a table registered in memory: each line after the header becomes
 * one dictionary keyed by the header names.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using Xunit;

namespace Tests.Engine
{
    public class CfgLoadTests
    {
        [Fact]
        public void ATableReadsAsOneDictionaryPerLineAfterTheHeaderWithEmptyAndMissingCellsBlank()
        {
            MainThread.Run(() =>
            {
                // The text uses CRLF line endings and contains a blank line. Row "1" has an empty
                // middle cell, and row "2" is short by one cell.
                CSCfgLoad.SetCfgRes("Tests/CfgLoadTable", "id\tname\tlist\r\nint\tstring\tlstS\r\n\r\n1\t\ta,b\r\n2\tbob\r\n");
                List<Dictionary<string, string>> rows = CSCfgLoad.LoadTxtData("Tests/CfgLoadTable");

                // The blank line is dropped, leaving the type line and two data rows.
                Assert.Equal(3, rows.Count);
                Assert.Equal("int", rows[0]["id"]);         // record 0: the line every config skips
                Assert.Equal(new[] { "1", "", "a,b" }, new[] { rows[1]["id"], rows[1]["name"], rows[1]["list"] });
                Assert.Equal(new[] { "2", "bob", "" }, new[] { rows[2]["id"], rows[2]["name"], rows[2]["list"] });
                // A table that was never registered gives an empty list, not null or an exception.
                Assert.Empty(CSCfgLoad.LoadTxtData("Tests/NoSuchTable"));
            });
        }
    }
}
