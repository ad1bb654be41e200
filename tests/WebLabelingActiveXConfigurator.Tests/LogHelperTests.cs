/*
 * Drives the shared LogHelper through a clear, nested indents, a blank line and a disabled
 * stretch, then reads the file back.
 */
using System.IO;
using Xunit;

namespace WebLabelingActiveXConfigurator.Tests
{
    public class LogHelperTests
    {
        [Fact]
        public void Lines_follow_the_indent_and_nothing_is_written_while_disabled()
        {
            LogHelper log = LogHelper.Instance;
            log.Enabled = true;
            log.Log("before clear");
            log.Clear();
            Assert.Equal(string.Empty, File.ReadAllText(log.FilePath));

            log.Log("a");
            log.Indent();
            log.Log("b");
            log.Log();
            log.Indent();
            log.Log("c");
            log.Unindent();
            log.Unindent();
            log.Enabled = false;
            log.Log("hidden");
            log.Enabled = true;
            log.Log("d");

            // "c" is at level 2, so it gets eight spaces; the blank line stays unindented;
            // "hidden" is absent because Enabled was false.
            Assert.Equal(new[] { "a", "    b", "", "        c", "d" }, File.ReadAllLines(log.FilePath));
        }
    }
}
