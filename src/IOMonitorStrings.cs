/*
 * Holds, as constants, the headings of the details pane and of its buffer, input and output lists.
 */
namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// Texts of the monitor control's detail panes.
    /// </summary>
    internal sealed class IOMonitorStrings
    {
        public const string IOMonDetailsHeader     = "Function Details";
        public const string IOMonBufferContents    = "Buffer Contents:";
        public const string IOMonInBufferContents  = "Input Buffer:";
        public const string IOMonOutBufferContents = "Output Buffer:";

        /// <summary>
        /// The private constructor keeps the class from being instantiated.
        /// </summary>
        private IOMonitorStrings()
        {
        }
    }
}
