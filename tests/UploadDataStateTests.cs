/*
 * Writes and reads UploadDataState records in a single log in the test folder, one record per
 * company file, found by the file's path. Write fills every field before WriteData. Read sets only
 * the log, the file name and the encryption flag before ReadData, so every other value it shows
 * came from the log. The tests check that a record is found only for its own file, only while the
 * recorded size matches, and only while its upload time is under 24 hours old; deleting one record
 * keeps the others, and a plain log is not read as encrypted.
 */
using System;
using System.IO;
using TorvaNix;
using Xunit;

namespace DBRepairTool.Tests
{
    public class UploadDataStateTests : TempFolder
    {
        private string MakeFile(string name, int size)
        {
            string path = Path.Combine(m_dir, name);
            // Zero bytes of the given length; only the size matters to the record checks.
            File.WriteAllBytes(path, new byte[size]);
            return path;
        }

        private UploadDataState Write(string file, long size, DateTime lastUpload, bool encrypted = true)
        {
            UploadDataState state = new UploadDataState();
            state.Encrypted = encrypted;
            state.LogFile = Path.Combine(m_dir, "upload.log");
            state.FileName = file;
            // The recorded size may differ from the file's real size, which is how the size test
            // makes a record that no longer matches.
            state.FileSize = size;
            // A fixed offset, so a read can be checked against it.
            state.FileOffset = 1024;
            state.SessionID = "session-" + Path.GetFileName(file);
            state.LastModifiedDate = DateTime.Now;
            state.LastUploadTime = lastUpload;
            state.CustomerData = new CustomerData { EmailID = "a@b.example", FirstName = "Ann", LastName = "Lee", PhoneNumber = "555" };
            state.WriteData();
            return state;
        }

        private UploadDataState Read(string file, bool encrypted = true)
        {
            UploadDataState state = new UploadDataState();
            state.Encrypted = encrypted;
            state.LogFile = Path.Combine(m_dir, "upload.log");
            state.FileName = file;
            state.ReadData();
            return state;
        }

        [Fact]
        public void RecordIsReadBackForItsOwnFileOnly()
        {
            // b's path holds a's whole name: writing a's record must leave b's alone.
            string a = MakeFile("a.qbw", 10), b = MakeFile("a.qbw.old", 20);
            Write(b, 20, DateTime.Now);
            Write(a, 10, DateTime.Now);

            // b is read after a's record was written, and must still give b's own session, offset
            // and customer fields.
            UploadDataState read = Read(b);
            Assert.True(read.DataFound);
            Assert.Equal("session-a.qbw.old", read.SessionID);
            Assert.Equal(1024, read.FileOffset);
            Assert.Equal("Ann", read.CustomerData.FirstName);
            Assert.Equal("a@b.example", read.CustomerData.EmailID);
        }

        [Fact]
        public void DataFoundOnlyWhileSizeMatchesAndWithin24Hours()
        {
            string same = MakeFile("same.qbw", 10), changed = MakeFile("changed.qbw", 10), old = MakeFile("old.qbw", 10);
            // 23 hours back is inside the window and 25 is outside it; the changed file is
            // recorded as 11 bytes while it holds 10.
            Write(same, 10, DateTime.Now.AddHours(-23));
            Write(changed, 11, DateTime.Now);
            Write(old, 10, DateTime.Now.AddHours(-25));

            Assert.True(Read(same).DataFound);
            Assert.False(Read(changed).DataFound);
            Assert.False(Read(old).DataFound);
        }

        [Fact]
        public void DeleteFromFileDropsThatRecordAndKeepsTheOthers()
        {
            string a = MakeFile("a.qbw", 10), b = MakeFile("a.qbw.old", 20);
            UploadDataState first = Write(a, 10, DateTime.Now);
            Write(b, 20, DateTime.Now);

            first.DeleteFromFile();
            // DeleteFromFile also resets this state's offset to 0.
            Assert.Equal(0, first.FileOffset);

            UploadDataState gone = new UploadDataState { LogFile = first.LogFile, FileName = a };
            // ReadData's return value reports that no record was found for a.
            Assert.False(gone.ReadData());
            // The other record in the same log survives the delete.
            Assert.True(Read(b).DataFound);
        }

        [Fact]
        public void PlainLogIsNotReadBackAsEncrypted()
        {
            string a = MakeFile("a.qbw", 10);
            Write(a, 10, DateTime.Now, encrypted: false);

            Assert.True(Read(a, encrypted: false).DataFound);
            UploadDataState encrypted = Read(a, encrypted: true);
            // The same log read with encryption on finds nothing.
            Assert.False(encrypted.DataFound);
        }
    }
}
