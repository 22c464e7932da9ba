/*
 * Uploads a random company file to a local SupportServer through FileTransferUpload, run
 * synchronously on the test thread, and compares the bytes the server stored under the session
 * name with the source. Run collects the status of every progress report, so the first and last
 * states can be checked. HasHoursLeft picks out the reports that carry a time estimate, which the
 * tests use to count progress or to cancel partway. The cases are a whole upload, a cancel
 * followed by a resume from a saved UploadDataState, a server copy holding other bytes, and no
 * server at all.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using TorvaNix;
using Utilities;
using Xunit;

namespace DBRepairTool.Tests
{
    public class UploadTests : TempFolder
    {
        private readonly string m_uploadUrl = Environment.GetEnvironmentVariable("CYNORIX_UPLOAD_URL");
        private readonly Stubs.SupportServer m_server;

        public UploadTests()
        {
            int port = FreePort();
            m_server = new Stubs.SupportServer(port, Path.Combine(m_dir, "server"));
            m_server.Start();
            Environment.SetEnvironmentVariable("CYNORIX_UPLOAD_URL", "http://127.0.0.1:" + port + "/FileTransfer.ashx");
        }

        public override void Dispose()
        {
            m_server.Stop();
            Environment.SetEnvironmentVariable("CYNORIX_UPLOAD_URL", m_uploadUrl);
            base.Dispose();
        }

        internal static int FreePort()
        {
            // Binding port 0 lets the system pick a free loopback port; it is read back and
            // released, so the caller can bind it or leave it closed.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private string MakeFile(int size)
        {
            byte[] data = new byte[size];
            // Seeded with the size, so a file of a given size has the same bytes on every run.
            new Random(size).NextBytes(data);
            string path = Path.Combine(m_dir, "company.qbw");
            File.WriteAllBytes(path, data);
            return path;
        }

        private string OnServer(string session)
        {
            // The server stores each session's bytes in a file named after the session under
            // server/uploads.
            return Path.Combine(m_dir, "server", "uploads", session);
        }

        private static FileTransferUpload NewUpload(string file, string session, long offset)
        {
            // Each upload gets a new Guid; the session names the server file, and the offset is
            // where sending begins, 0 for a fresh upload.
            return new FileTransferUpload { Guid = Guid.NewGuid().ToString(), AutoSetChunkSize = true, SessionId = session, FileOffset = offset, LocalFilePath = file, IncludeHashVerification = true };
        }

        private static List<string> Run(FileTransferUpload ftu)
        {
            List<string> statuses = new List<string>();
            ftu.ProgressChanged += (s, e) => statuses.Add(Util.ParseStatusString(e.UserState.ToString(), FileTransferUpload.PROGRESS_STATUS_TAG));
            // The start offset is passed as the work argument; the run finishes before the call
            // returns, so statuses is complete by then.
            ftu.RunWorkerSync(new DoWorkEventArgs(ftu.FileOffset));
            return statuses;
        }

        private static bool HasHoursLeft(ProgressChangedEventArgs e)
        {
            return Util.ParseStatusString(e.UserState.ToString(), FileTransferUpload.HOURS_LEFT_TAG).Length > 0;
        }

        [Fact]
        public void FileArrivesWholeInSeveralChunks()
        {
            string file = MakeFile(300 * 1024);
            FileTransferUpload ftu = NewUpload(file, "s1", 0);
            int progressReports = 0;
            // Counts only the progress reports that carry an hours-left estimate.
            ftu.ProgressChanged += (s, e) => progressReports += HasHoursLeft(e) ? 1 : 0;
            double speed = 0;
            ftu.RunWorkerCompleted += (s, e) => speed = ftu.AverageUploadSpeed();

            List<string> statuses = Run(ftu);

            Assert.Equal(FileTransferUpload.UPLOAD_STARTED, statuses[0]);
            Assert.Equal(FileTransferUpload.UPLOAD_COMPLETED, statuses[statuses.Count - 1]);
            // 300 KB is sent in several chunks, so at least one report with an estimate is
            // expected, and the average speed must be positive.
            Assert.True(progressReports > 0 && speed > 0);
            Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(OnServer("s1")));
        }

        [Fact]
        public void CancelledUploadSavesItsOffsetAndResumesToTheSameFile()
        {
            string file = MakeFile(300 * 1024);
            FileTransferUpload ftu = NewUpload(file, "s2", 0);
            // Cancels at the first report with an estimate, so part of the file is sent: the
            // offset ends between 1 and one byte short of the file size.
            ftu.ProgressChanged += (s, e) => { if (HasHoursLeft(e)) ftu.CancelAsync(); };
            List<string> statuses = Run(ftu);
            Assert.Equal(FileTransferUpload.UPLOAD_CANCELLED, statuses[statuses.Count - 1]);
            Assert.InRange(ftu.FileOffset, 1, 300 * 1024 - 1);

            // The cancelled run's offset and session are saved with the file's real size and a
            // current upload time, so the record reads back as found.
            UploadDataState saved = new UploadDataState { LogFile = Path.Combine(m_dir, "upload.log"), FileName = file, FileSize = 300 * 1024, FileOffset = ftu.FileOffset, SessionID = ftu.SessionId, LastModifiedDate = DateTime.Now, LastUploadTime = DateTime.Now };
            saved.CustomerData = new CustomerData { EmailID = "ann@mail.example", FirstName = "Ann", LastName = "Lee", PhoneNumber = "5550100000" };
            saved.WriteData();
            UploadDataState read = new UploadDataState { LogFile = saved.LogFile, FileName = file };
            Assert.True(read.ReadData() && read.DataFound);

            // A new upload from the saved session and offset reports a resume first instead of a
            // start, and ends with the server copy equal to the whole source.
            statuses = Run(NewUpload(file, read.SessionID, read.FileOffset));
            Assert.Equal(FileTransferUpload.UPLOAD_RESUME, statuses[0]);
            Assert.Equal(FileTransferUpload.UPLOAD_COMPLETED, statuses[statuses.Count - 1]);
            Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(OnServer("s2")));
        }

        [Fact]
        public void ServerHoldingOtherBytesGivesHashMismatch()
        {
            string file = MakeFile(100 * 1024);
            // The server already holds 1000 zero bytes for s3, while the local file's first 1000
            // bytes are random, so resuming at 1000 ends in a hash mismatch.
            File.WriteAllBytes(OnServer("s3"), new byte[1000]);

            List<string> statuses = Run(NewUpload(file, "s3", 1000));

            Assert.Equal(FileTransferUpload.UPLOAD_HASHMISMATCH, statuses[statuses.Count - 1]);
        }

        [Fact]
        public void NoServerGivesMaxRetriesAndKeepsTheOffset()
        {
            // A released port, so every request fails to connect.
            Environment.SetEnvironmentVariable("CYNORIX_UPLOAD_URL", "http://127.0.0.1:" + FreePort() + "/");
            FileTransferUpload ftu = NewUpload(MakeFile(100 * 1024), "s4", 0);

            List<string> statuses = Run(ftu);

            Assert.Equal(FileTransferUpload.UPLOAD_MAXRETRIES, statuses[statuses.Count - 1]);
            // No bytes were accepted, so the offset stays at its starting 0.
            Assert.Equal(0, ftu.FileOffset);
        }
    }
}
