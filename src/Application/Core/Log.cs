using System;
using System.IO;

namespace JallaVan.Application.Core
{
    /// <summary>
    /// Records exceptions, each with its time, in log.txt beside the program.
    /// </summary>
    public static class Log
    {
        private static readonly object Lock = new object();

        public static void AddLog(Exception exception)
        {
            lock (Lock)
            {
                File.AppendAllText(
                    Path.Combine(AppContext.BaseDirectory, "log.txt"),
                    $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {exception}{Environment.NewLine}");
            }
        }
    }
}
