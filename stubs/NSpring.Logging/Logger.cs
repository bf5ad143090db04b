// Stand-in for the NSpring logging library: a file logger with the calls this product makes.
// It is not the real library.
using System;
using System.Collections.Generic;
using System.IO;

namespace NSpring.Logging
{
    public sealed class Level
    {
        private Level(string name) { Name = name; }
        public string Name { get; private set; }
        public static readonly Level Info = new Level("Info");
        public static readonly Level Exception = new Level("Exception");
        public override string ToString() => Name;
    }

    /// <summary>
    /// Writes one line per event to a file. The format's fields: {ts} the time stamp, {z} the
    /// offset from UTC, {ln} the level name ({ln:Nw} its first N letters), {msg} the message.
    /// </summary>
    public class Logger
    {
        private readonly string _fileName;
        private readonly string _format;
        private readonly List<string> _buffer = new List<string>();
        private bool _open;

        private Logger(string fileName, string format)
        {
            _fileName = fileName;
            _format = format;
        }

        public static Logger CreateFileLogger(string fileName, string format) => new Logger(fileName, format);

        /// <summary>With buffering, lines are written when BufferSize of them are waiting, and at Close.</summary>
        public bool IsBufferingEnabled { get; set; }
        public int BufferSize { get; set; } = 1;

        public void Open()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_fileName)));
            _open = true;
        }

        public void Close()
        {
            Flush();
            _open = false;
        }

        public void Log(Level level, string message)
        {
            if (!_open)
                throw new InvalidOperationException("The logger is not open");
            DateTime now = DateTime.Now;
            string name = level.Name;
            string line = _format
                .Replace("{ts}", now.ToString("yyyy-MM-dd HH:mm:ss.fff"))
                .Replace("{z}", now.ToString("zzz"))
                .Replace("{msg}", message);
            int at = line.IndexOf("{ln");
            if (at >= 0)
            {
                int end = line.IndexOf('}', at);
                string spec = line.Substring(at, end - at + 1);
                int width;
                if (spec.StartsWith("{ln:") && int.TryParse(spec.Substring(4, spec.Length - 6), out width) && width < name.Length)
                    name = name.Substring(0, width);
                line = line.Replace(spec, name);
            }
            _buffer.Add(line);
            if (!IsBufferingEnabled || _buffer.Count >= BufferSize)
                Flush();
        }

        private void Flush()
        {
            if (_buffer.Count == 0)
                return;
            File.AppendAllLines(_fileName, _buffer);
            _buffer.Clear();
        }
    }
}
