// Stand-in for the maker's AbLog library, which no registry serves: a logger that appends
// timestamped lines to one file.
using AbLog.Commons.Interfaces;
using System;
using System.IO;

namespace AbLog
{
    public class FileLog : IAbLog
    {
        private readonly string _filePath;
        private readonly object _lock = new object();

        public FileLog(string filePath)
        {
            _filePath = filePath;
            Directory.CreateDirectory(Path.GetDirectoryName(_filePath));
        }

        public void Debug(object message) => Write("DEBUG", message);

        public void Info(object message) => Write("INFO", message);

        public void Error(object message) => Write("ERROR", message);

        public void Error(object message, Exception exception) => Write("ERROR", message + Environment.NewLine + exception);

        private void Write(string level, object message)
        {
            lock (_lock)
            {
                File.AppendAllText(_filePath, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {level} {message}{Environment.NewLine}");
            }
        }
    }
}
