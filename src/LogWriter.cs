using System;
using System.IO;

namespace AllaNia
{
    /// <summary>Appends dated lines to the program's log file beside the executable.</summary>
    public class LogWriter
    {
        public static LogWriter Instance { get; } = new LogWriter();

        private readonly object kilit = new object();

        public string DosyaYolu { get; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Entegrasyon.log");

        public void LogInfo(string text)
        {
            lock (kilit)
                File.AppendAllText(DosyaYolu, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + text + Environment.NewLine);
        }
    }
}
