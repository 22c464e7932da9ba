/*
 * Runs one DBRepairCore through login, diagnosis, status and repair on a company file written into
 * the per-test folder, and checks the ints and strings it returns. In both tests ValidateUserIdPwd
 * comes first on the same m_core; IsFileFixable, the status texts and RepairCompanyFile are read
 * only after DiagnoseFileProblem.
 */
using System;
using System.IO;
using Xunit;

namespace DBRepairTool.Tests
{
    // Login, diagnosis and repair in the order Controller runs them, against the company-file engine stand-in.
    public class DBRepairCoreTests : TempFolder
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test starts with a fresh core
        /// and no state from another test's diagnosis.
        /// </summary>
        private readonly DBRepairCore.DBRepairCore m_core = new DBRepairCore.DBRepairCore();

        /// <summary>
        /// Every call overwrites the same Company.QBW, so a test holds one company file at a time.
        /// </summary>
        private string MakeFile(string text)
        {
            string path = Path.Combine(m_dir, "Company.QBW");
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Logs in as Admin with an empty password and a message callback that ignores its
        /// argument; the tests read 1 as success and 0 as failure.
        /// </summary>
        private int Login(string file)
        {
            return m_core.ValidateUserIdPwd(msg => { }, file, "Admin", "");
        }

        // The problem and solution texts of the last diagnosis.
        private string[] Status(string file)
        {
            string problem = "", solution = "";
            m_core.GetFileDiagnosticStatus(file, ref problem, ref solution);
            return new[] { problem, solution };
        }

        [Fact]
        public void GoodFileHasNoProblemAndMissingFileFailsLogin()
        {
            string file = MakeFile("company data\n");
            Assert.Equal(1, Login(file));
            Assert.Equal("Success", m_core.DiagnoseFileProblem(file));
            Assert.False(m_core.IsFileFixable());
            // A clean diagnosis leaves both the problem and the solution text empty.
            Assert.Equal(new[] { "", "" }, Status(file));

            // Login fails for a path that was never written.
            Assert.Equal(0, Login(Path.Combine(m_dir, "Missing.QBW")));
        }

        /// <summary>
        /// The first row puts the damage marker line between ordinary lines and is expected to be
        /// repaired; the empty file is diagnosed as failed too but is not fixable, so repair and
        /// the diagnosis after it both stay Failed.
        /// </summary>
        [Theory]
        [InlineData("company data\r\nFILEDIAG-DAMAGED\r\nmore data\r\n", true)]
        [InlineData("", false)]
        public void DamagedFileFailsAndOnlyAFixableOneIsRepaired(string text, bool fixable)
        {
            string file = MakeFile(text), after = fixable ? "Success" : "Failed";
            Assert.Equal(1, Login(file));
            Assert.Equal("Failed", m_core.DiagnoseFileProblem(file));
            Assert.Equal(fixable, m_core.IsFileFixable());
            // After a failed diagnosis neither status text may be empty.
            Assert.DoesNotContain("", Status(file));

            // Repair is followed by a fresh diagnosis of the same file, so a repaired file must
            // then read back as Success.
            Assert.Equal(after, m_core.RepairCompanyFile(false));
            Assert.Equal(after, m_core.DiagnoseFileProblem(file));
        }
    }
}
