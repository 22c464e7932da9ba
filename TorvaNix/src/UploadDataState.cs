/*
 * Keeps the resume state of one file upload (name, size, offset, session id, two timestamps and
 * customer details) and stores it in a history log that holds one line per file. A caller sets
 * FileName and LogFile before using the log. ReadData looks up that file's line and fills the
 * state, WriteData inserts or replaces the line, and DeleteFromFile removes it. Every line holds
 * ten Separator-joined fields in a fixed order that all three methods share, and when Encrypted is
 * true each line is stored as the Base64 of its UTF-8 text.
 */
using System;
using System.Text;
using System.IO;
using Utilities;
using System.Windows.Forms; 

namespace TorvaNix
{
    public class UploadDataState
    {
        private string m_fileName;
        private long m_offset;
        private long m_fileSize;
        private DateTime m_lastModifiedTime;
        private DateTime m_lastUploadTime;
        private string m_sessionId;
        private string m_logFile;
        /// <summary>
        /// Fields are joined without escaping, so a value that contains this character splits into
        /// extra fields when the line is read back.
        /// </summary>
        private char m_separator = '#';
        private CustomerData m_custData;
        private bool m_validDataFound;

        /// <summary>
        /// All three log methods decode each line before splitting it, so every line must be valid
        /// Base64. A plain-text line makes the decode throw: ReadData then returns false, and
        /// WriteData and DeleteFromFile log the error and leave the log unchanged.
        /// </summary>
        public Boolean Encrypted { get; set; }

        public UploadDataState()
        {
            Encrypted = true;//by default 
        }

        /// <summary>
        /// UTF-8 bytes are taken first so that any character survives the Base64 round trip through
        /// GetDecodedStringFromBase64EncodedString.
        /// </summary>
        private String GetBase64EncodedString(String text)
        {
            byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(text);//basically unicode 
            return System.Convert.ToBase64String(byteArray);
        }

        private String GetDecodedStringFromBase64EncodedString(String base64EncodedString)
        {
            byte[] base64DecodedByteArray = Convert.FromBase64String(base64EncodedString);
            return System.Text.Encoding.UTF8.GetString(base64DecodedByteArray);
        }
        

        /// <summary>
        /// Scans the log for the first line whose first field exactly equals FileName (a
        /// case-sensitive match) and loads fields 1 to 9 into this instance. Later duplicate lines
        /// are ignored. Returns false when the log is absent, no line matches, or any exception
        /// occurs, such as a null FileName, a matching line with fewer than ten fields, or a number
        /// or date that does not parse.
        /// </summary>
        public Boolean ReadData()
        {
            String line;
            String[] lineArray;
            FileInfo fInfo;

            try
            {
                if (File.Exists(m_logFile))
                {
                    using (StreamReader sr = new StreamReader(m_logFile))
                    {
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (Encrypted)
                            {
                                line = GetDecodedStringFromBase64EncodedString(line);
                            }

                            // Field order is file name, size, offset, session id, last-modified
                            // time, last-upload time, email, first name, last name and phone,
                            // matching the order WriteData joins them in.
                            lineArray = line.Split(m_separator);
                            if (m_fileName.Equals(lineArray[0]))
                            {
                                // The text is parsed as an unsigned number and then cast, so a
                                // field with a minus sign throws and the read returns false.
                                m_fileSize = (Int64)Convert.ToUInt64(lineArray[1]);
                                m_offset = (Int64)Convert.ToUInt64(lineArray[2]);
                                m_sessionId = lineArray[3];
                                // Both dates were written with DateTime's default ToString, which
                                // uses the current culture, and Convert.ToDateTime also parses
                                // with the current culture, so both reads depend on that same
                                // culture.
                                m_lastModifiedTime = Convert.ToDateTime(lineArray[4]);
                                m_lastUploadTime = Convert.ToDateTime(lineArray[5]);

                                //Add customer data to the instance
                                if (m_custData == null)
                                {
                                    // An existing CustomerData is filled in place rather than
                                    // replaced, which is why ResetData sets it to null first.
                                    m_custData = new CustomerData();
                                }
                                m_custData.EmailID = lineArray[6];
                                m_custData.FirstName = lineArray[7];
                                m_custData.LastName = lineArray[8];
                                m_custData.PhoneNumber = lineArray[9];
                                
                                
                                //Check if the file already exists
                                if (File.Exists(m_fileName))
                                {
                                    // The record can only become valid when the local file still
                                    // exists and its current length equals the recorded size.
                                    fInfo = new FileInfo(m_fileName);
                                    if (fInfo.Length == m_fileSize)
                                    {
                                        // For example, an upload logged at 10:00 yesterday is
                                        // still valid at 09:00 today (23 hours later) but not at
                                        // 11:00 (25 hours later).
                                        if (DateTime.Now.Subtract(m_lastUploadTime).TotalHours <= 24)
                                        {
                                            m_validDataFound = true;//Important => this tracks the status of the record read from file
                                        }
                                    }
                                }
                                // A true result with DataFound still false means the record exists
                                // but is older than 24 hours or its file no longer matches.
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Reached for a missing log, no matching line, or a swallowed exception, and the
            // caller cannot tell these cases apart.
            return false;
        }

        /// <summary>
        /// Saves the current state as FileName's line. If the log exists, it is copied line by line
        /// into a temporary file, replacing every matching line or appending the new one if none
        /// matched, and that copy then overwrites the log. Otherwise a new log is created holding
        /// just this line. Exceptions, including one from a null CustomerData, are only logged.
        /// </summary>
        public void WriteData()
        {
            try
            {
                // DeleteFromFile uses this same temporary path.
                String tempFile = Application.StartupPath + @"\" + "temphist.txt";
                String line, lineToWrite;
                Boolean found = false;

                lineToWrite = m_fileName + Separator +
                             m_fileSize.ToString() + Separator +
                             m_offset.ToString() + Separator +
                             m_sessionId + Separator +
                             m_lastModifiedTime + Separator +
                             m_lastUploadTime + Separator +
                             m_custData.EmailID + Separator +
                             m_custData.FirstName + Separator +
                             m_custData.LastName + Separator +
                             m_custData.PhoneNumber;

                // File.Delete does not throw when the file is absent, so this step only removes a
                // leftover copy from an earlier run.
                File.Delete(tempFile);

                //If the history file already exists, an update will be done
                //Otherwise a new file will created with a new entry
                if (File.Exists(m_logFile))
                {
                    using (StreamWriter sw = new StreamWriter(tempFile))
                    {
                        using (StreamReader sr = new StreamReader(m_logFile))
                        {

                            while ((line = sr.ReadLine()) != null)
                            {
                                if (Encrypted)
                                {
                                    line = GetDecodedStringFromBase64EncodedString(line);
                                }
                                // A line is this file's record when its first field equals the
                                // whole file name, as ReadData matches it. If several lines match,
                                // each is replaced by the same new line.
                                if (m_fileName.Equals(line.Split(m_separator)[0]))
                                {
                                    found = true;
                                    line = lineToWrite;
                                }

                                if (Encrypted)
                                {
                                    line = GetBase64EncodedString(line);
                                }
                                sw.WriteLine(line);
                            }

                            if (!found)
                            {
                                if (Encrypted)
                                {
                                    lineToWrite = GetBase64EncodedString(lineToWrite);
                                }
                                sw.WriteLine(lineToWrite);
                            }
                        }
                    }

                    // The copy runs only after the using blocks have finished and closed both
                    // streams, so an exception while reading leaves the original log unchanged.
                    File.Copy(tempFile, m_logFile, true);
                    File.Delete(tempFile);
                }
                else
                {
                    // This branch runs only when no log exists yet, so the new file holds this
                    // single record.
                    using (StreamWriter sw = new StreamWriter(m_logFile))
                    {
                        if (Encrypted)
                        {
                            lineToWrite = GetBase64EncodedString(lineToWrite);
                        }
                        sw.WriteLine(lineToWrite);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteToLog(ex.ToString());
            }
        }

        /// <summary>
        /// Clears all state before another file is looked up. ReadData never sets DataFound back to
        /// false, so without this reset a true value from an earlier file would carry over.
        /// </summary>
        public void ResetData()
        {
            m_fileName = "";
            m_logFile = "";
            m_sessionId = "";
            m_fileSize = 0;
            m_offset = 0;
            // ReadData overwrites both times from the log before its 24-hour check, so these
            // values are never compared there.
            m_lastModifiedTime = DateTime.MaxValue;
            m_lastUploadTime = DateTime.MaxValue;
            // Makes ReadData create a new CustomerData, so an instance handed out earlier through
            // the CustomerData property is not overwritten with another file's details.
            m_custData = null;//Important Step
            m_validDataFound = false;
        }

        /// <summary>
        /// Rewrites the log without the record for FileName, and clears the offset held here so that
        /// the next upload starts from zero. Errors are logged and the log is left as it was.
        /// </summary>
        public void DeleteFromFile()
        {
            // This is the same temporary path WriteData uses, and it is cleared before the
            // rewrite.
            String tempFile = Application.StartupPath + "\\" + "temphist.txt";
            String line;

            try
            {
                File.Delete(tempFile);

                if (File.Exists(m_logFile))
                {
                    using (StreamWriter sw = new StreamWriter(tempFile))
                    {
                        using (StreamReader sr = new StreamReader(m_logFile))
                        {
                            while ((line = sr.ReadLine()) != null)
                            {
                                if (Encrypted)
                                {
                                    line = GetDecodedStringFromBase64EncodedString(line);
                                }

                                // Only the line whose first field equals the file name is dropped.
                                if (!m_fileName.Equals(line.Split(m_separator)[0]))
                                {
                                    if (Encrypted)
                                    {
                                        line = GetBase64EncodedString(line);
                                    }
                                    sw.WriteLine(line);
                                }
                            }
                        }
                    }

                    File.Copy(tempFile, m_logFile, true);
                    File.Delete(tempFile);
                }
                // Runs even when no log exists, but is skipped if anything above throws.
                m_offset = 0;
            }
            catch (Exception ex)
            {
                Logger.WriteToLog(ex.ToString());
            }
        }

        #region ClassProperties
        public String FileName
        {
            get { return m_fileName; }
            set { m_fileName = value; }
        }

        public Int64 FileSize
        {
            get { return m_fileSize; }
            set { m_fileSize = value; }
        }

        public Int64 FileOffset
        {
            get { return m_offset; }
            set { m_offset = value; }
        }

        public String SessionID
        {
            get { return m_sessionId; }
            set { m_sessionId = value; }
        }

        public DateTime LastModifiedDate
        {
            get { return m_lastModifiedTime; }
            set { m_lastModifiedTime = value; }
        }

        /// <summary>
        /// Changing this after lines have been written makes all three log methods split existing
        /// lines differently, so those records stop matching FileName.
        /// </summary>
        public Char Separator
        {
            get { return m_separator; }
            set { m_separator = value; }
        }

        public DateTime LastUploadTime
        {
            get { return m_lastUploadTime; }
            set { m_lastUploadTime = value; }
        }

        /// <summary>
        /// Only ReadData's validity check sets this to true, and only ResetData or this setter
        /// clears it.
        /// </summary>
        public Boolean DataFound
        {
            get { return m_validDataFound; }
            set { m_validDataFound = value; }
        }

        public String LogFile
        {
            get { return m_logFile; }
            set { m_logFile = value; }
        }

        public CustomerData CustomerData
        {
            get { return m_custData; }
            set { m_custData = value; }
        }
        #endregion
    }

}
