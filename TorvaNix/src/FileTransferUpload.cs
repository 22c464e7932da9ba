using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Utilities;

namespace TorvaNix
{
    /// <summary>
    /// Uploads a file to the support server in chunks under SessionId, starting at FileOffset, so
    /// that an interrupted upload resumes where it stopped. FileOffset always holds the bytes the
    /// server has accepted. Each report through ProgressChanged carries a status string: the status
    /// between PROGRESS_STATUS_TAG tags and, while uploading, the hours left between HOURS_LEFT_TAG
    /// tags (read back with Util.ParseStatusString). Only a completed upload reports 100 percent.
    /// </summary>
    public class FileTransferUpload : BackgroundWorker
    {
        public static string PROGRESS_STATUS_TAG = "STATUS";
        public static string HOURS_LEFT_TAG = "HOURSLEFT";

        public static string UPLOAD_STARTED = "Starting file upload...";
        public static string UPLOAD_RESUME = "Resuming file upload...";
        private const string UPLOAD_PROGRESS = "Uploading file...";
        public static string UPLOAD_CHECKINGHASH = "Verifying the uploaded file...";
        public static string UPLOAD_COMPLETED = "File upload completed.";
        public static string UPLOAD_CANCELLED = "File upload cancelled.";
        public static string UPLOAD_MAXRETRIES = "Sorry, we can't reach the upload server.";
        public static string UPLOAD_HASHMISMATCH = "Sorry, the uploaded file does not match yours. Please upload it again.";

        // The upload service; the CYNORIX_UPLOAD_URL environment variable points elsewhere.
        private const string UPLOAD_URL = "https://cynorix.example/CYNORIXService/FileTransfer.ashx";
        private const int MAX_RETRIES = 3;
        private const int RETRY_WAIT_MS = 1000;
        private const int DEFAULT_CHUNK_SIZE = 64 * 1024;
        private const int MIN_CHUNK_SIZE = 16 * 1024;
        private const int MAX_CHUNK_SIZE = 4 * 1024 * 1024;

        private long m_bytesSent;
        private Stopwatch m_sendTime = new Stopwatch();

        public string Guid { get; set; }
        public string SessionId { get; set; }
        public long FileOffset { get; set; }
        public string LocalFilePath { get; set; }
        public bool AutoSetChunkSize { get; set; }
        public bool IncludeHashVerification { get; set; }

        public FileTransferUpload()
        {
            WorkerReportsProgress = true;
            WorkerSupportsCancellation = true;
        }

        /// <summary>
        /// Runs the whole upload on the calling thread; the events are raised on it too. e.Result
        /// gets the final status.
        /// </summary>
        public void RunWorkerSync(DoWorkEventArgs e)
        {
            Exception error = null;
            try
            {
                e.Result = Upload();
                e.Cancel = UPLOAD_CANCELLED.Equals(e.Result);
            }
            catch (Exception x)
            {
                Logger.WriteToLog("FileTransferUpload: " + x.ToString());
                error = x;
            }
            OnRunWorkerCompleted(new RunWorkerCompletedEventArgs(e.Result, error, e.Cancel));
        }

        /// <summary>
        /// Kilobytes per second over the time spent sending in this run.
        /// </summary>
        public double AverageUploadSpeed()
        {
            double seconds = m_sendTime.Elapsed.TotalSeconds;
            return seconds > 0 ? Math.Round(m_bytesSent / 1024.0 / seconds, 2) : 0;
        }

        private string Upload()
        {
            string url = (Environment.GetEnvironmentVariable("CYNORIX_UPLOAD_URL") ?? UPLOAD_URL) + "?session=" + Uri.EscapeDataString(SessionId);
            int chunkSize = DEFAULT_CHUNK_SIZE;

            using (FileStream fs = File.OpenRead(LocalFilePath))
            {
                long size = fs.Length;
                Report(FileOffset > 0 ? UPLOAD_RESUME : UPLOAD_STARTED, Percent(size), null);

                while (FileOffset < size && !CancellationPending)
                {
                    byte[] chunk = new byte[Math.Min(chunkSize, size - FileOffset)];
                    fs.Seek(FileOffset, SeekOrigin.Begin);
                    fs.Read(chunk, 0, chunk.Length);

                    long started = m_sendTime.ElapsedMilliseconds;
                    m_sendTime.Start();
                    string answer = Send(url + "&offset=" + FileOffset, chunk);
                    m_sendTime.Stop();
                    if (answer == null)
                    {
                        return Report(UPLOAD_MAXRETRIES, Percent(size), null);
                    }
                    FileOffset += chunk.Length;
                    m_bytesSent += chunk.Length;

                    // An automatic chunk takes about one second at the speed of the last one.
                    if (AutoSetChunkSize)
                    {
                        long ms = Math.Max(1, m_sendTime.ElapsedMilliseconds - started);
                        chunkSize = (int)Math.Max(MIN_CHUNK_SIZE, Math.Min(MAX_CHUNK_SIZE, chunk.Length * 1000L / ms));
                    }

                    if (FileOffset < size)
                    {
                        double bytesPerHour = m_bytesSent / m_sendTime.Elapsed.TotalHours;
                        Report(UPLOAD_PROGRESS, Percent(size), ((int)((size - FileOffset) / bytesPerHour)).ToString());
                    }
                }

                if (CancellationPending)
                {
                    return Report(UPLOAD_CANCELLED, Percent(size), null);
                }

                if (IncludeHashVerification)
                {
                    Report(UPLOAD_CHECKINGHASH, Percent(size), null);
                    string serverHash = Send(url, null);
                    if (serverHash == null)
                    {
                        return Report(UPLOAD_MAXRETRIES, Percent(size), null);
                    }
                    fs.Seek(0, SeekOrigin.Begin);
                    if (!serverHash.Trim().Equals(Hash(fs), StringComparison.OrdinalIgnoreCase))
                    {
                        return Report(UPLOAD_HASHMISMATCH, 0, null);
                    }
                }
                return Report(UPLOAD_COMPLETED, 100, null);
            }
        }

        // 100 tells the upload screen that the upload is complete, so other reports stop at 99.
        private int Percent(long size)
        {
            return (int)Math.Min(99, FileOffset * 100 / size);
        }

        private string Report(string status, int percent, string hoursLeft)
        {
            string message = "<" + PROGRESS_STATUS_TAG + ">" + status + "</" + PROGRESS_STATUS_TAG + ">";
            if (hoursLeft != null)
            {
                message += "<" + HOURS_LEFT_TAG + ">" + hoursLeft + "</" + HOURS_LEFT_TAG + ">";
            }
            ReportProgress(percent, message);
            return status;
        }

        /// <summary>
        /// Posts a chunk, or with no data asks for the server's hash of the session's file. Returns
        /// the answer, or null when every try failed.
        /// </summary>
        private string Send(string url, byte[] data)
        {
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    using (WebClient client = new WebClient())
                    {
                        return data == null ? client.DownloadString(url) : Encoding.ASCII.GetString(client.UploadData(url, data));
                    }
                }
                catch (WebException x)
                {
                    Logger.WriteToLog("FileTransferUpload: try " + attempt + " of " + url + " failed: " + x.Message);
                    if (attempt == MAX_RETRIES)
                    {
                        return null;
                    }
                    Thread.Sleep(RETRY_WAIT_MS * attempt);
                }
            }
        }

        private static string Hash(Stream stream)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return BitConverter.ToString(sha.ComputeHash(stream)).Replace("-", "");
            }
        }
    }
}
