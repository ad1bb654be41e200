/*
 * Keeps one process-wide log through the Instance singleton, whose private constructor fixes
 * FilePath once from the executing assembly's location. Callers turn Enabled on, may Clear the
 * file, then call Log with Indent and Unindent around nested steps. Every write and every clear
 * takes the same lock, and nothing touches the disk while Enabled is false.
 */
using System;
using System.IO;
using System.Reflection;

namespace WebLabelingActiveXConfigurator
{
    /// <summary>
    /// The program's one log: a text file beside its own assembly, named after it with ".log".
    /// Each line is written to the file at once, since auto mode ends through Application.Exit().
    /// </summary>
    internal class LogHelper
    {
        #region Constants

        /// <summary>
        /// Spaces per indent level: at level 2 a line gets 8 leading spaces.
        /// </summary>
        private const int IndentSize = 4;

        #endregion

        #region Static Members

        private static readonly LogHelper instance = new LogHelper();

        public static LogHelper Instance { get { return (instance); } }

        #endregion

        #region Members

        private readonly object syncRoot = new object();

        /// <summary>
        /// Shared by all callers; only Indent and Unindent change it.
        /// </summary>
        private int indentLevel;

        #endregion

        #region Properties

        /// <summary>
        /// While false, nothing is written.
        /// </summary>
        public bool Enabled { get; set; }

        public string FilePath { get; private set; }

        #endregion

        #region Constructor

        private LogHelper()
        {
            string assemblyPath = Assembly.GetExecutingAssembly().Location;

            FilePath = Path.Combine(
                Path.GetDirectoryName(assemblyPath),
                Path.GetFileNameWithoutExtension(assemblyPath) + ".log");
        }

        #endregion

        #region Methods

        public void Clear()
        {
            lock (syncRoot)
            {
                if (Enabled)
                {
                    // Truncates or creates the file; while disabled, the old contents stay.
                    File.WriteAllText(FilePath, string.Empty);
                }
            }
        }

        public void Log()
        {
            // Goes straight to Write, so a blank line carries no indent at any level.
            Write(string.Empty);
        }

        public void Log(string text)
        {
            Write(new string(' ', IndentSize * indentLevel) + text);
        }

        public void Indent()
        {
            indentLevel++;
        }

        public void Unindent()
        {
            // Extra Unindent calls stop at zero, so the next Indent always starts from level 1.
            if (indentLevel > 0)
            {
                indentLevel--;
            }
        }

        private void Write(string line)
        {
            lock (syncRoot)
            {
                if (Enabled)
                {
                    // The file is opened and closed for each line, so no line waits in a buffer.
                    File.AppendAllText(FilePath, line + Environment.NewLine);
                }
            }
        }

        #endregion
    }
}
