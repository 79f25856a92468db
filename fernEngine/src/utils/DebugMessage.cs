using System.Diagnostics;

namespace fernEngine.utils
{
    public static class DebugMessage
    {
        /// <summary>Writes the message to the debug listeners (the debugger's output window).</summary>
        public static void Add(string message)
        {
            Debug.WriteLine(message);
        }
    }
}
