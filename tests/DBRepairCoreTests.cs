using System;
using System.IO;
using Xunit;

namespace DBRepairTool.Tests
{
    // Login, diagnosis and repair in the order Controller runs them, against the company-file engine stand-in.
    public class DBRepairCoreTests : TempFolder
    {
        private readonly DBRepairCore.DBRepairCore m_core = new DBRepairCore.DBRepairCore();

        private string MakeFile(string text)
        {
            string path = Path.Combine(m_dir, "Company.QBW");
            File.WriteAllText(path, text);
            return path;
        }

        private int Login(string file)
        {
            return m_core.ValidateUserIdPwd(msg => { }, file, "Admin", "");
        }

        [Fact]
        public void GoodFileHasNoProblemAndMissingFileFailsLogin()
        {
            string file = MakeFile("company data\n");
            Assert.Equal(1, Login(file));
            Assert.Equal("Success", m_core.DiagnoseFileProblem(file));
            Assert.False(m_core.IsFileFixable());
            Assert.Equal("", m_core.GetResultForTracking());

            Assert.Equal(0, Login(Path.Combine(m_dir, "Missing.QBW")));
            Assert.False(m_core.IsFileFixable());
            Assert.Equal(0, m_core.RepairLogin());
        }

        [Fact]
        public void DamagedFileIsRepairedAndThenDiagnosesClean()
        {
            string file = MakeFile("company data\r\nFILEDIAG-DAMAGED\r\nmore data\r\n");
            Assert.Equal(1, Login(file));
            Assert.Equal("Failed", m_core.DiagnoseFileProblem(file));
            Assert.True(m_core.IsFileFixable());
            string problem = "", solution = "";
            m_core.GetFileDiagnosticStatus(file, ref problem, ref solution);
            Assert.Contains("FILEDIAG-DAMAGED", problem);
            Assert.Equal("Repair the company file.", solution);
            Assert.Equal(problem, m_core.GetResultForTracking());

            Assert.Equal("Success", m_core.RepairCompanyFile(false));
            Assert.Equal("company data\r\nmore data\r\n", File.ReadAllText(file));
            Assert.Equal("Success", m_core.DiagnoseFileProblem(file));
            m_core.GetFileDiagnosticStatus(file, ref problem, ref solution);
            Assert.Equal("", problem + solution);
        }

        [Fact]
        public void EmptyFileStaysDamagedAndNotFixable()
        {
            string file = MakeFile("");
            Assert.Equal(1, Login(file));
            Assert.Equal("Failed", m_core.DiagnoseFileProblem(file));
            Assert.False(m_core.IsFileFixable());
            Assert.Equal("Failed", m_core.RepairCompanyFile(false));
            Assert.Equal("Failed", m_core.DiagnoseFileProblem(file));
            string problem = "", solution = "";
            m_core.GetFileDiagnosticStatus(file, ref problem, ref solution);
            Assert.Contains("empty", problem);
            Assert.Contains("backup", solution);
        }
    }
}
