// Stand-in for the Lumenera camera API (Lumenera.USB.dll): no camera and no Lumenera SDK are
// on this machine. Written from what the program calls; see README.md.
using System;

namespace Lumenera.USB
{
    /// <summary>
    /// Thrown by the api wrappers when the call they make fails.
    /// </summary>
    public class LucamException : Exception
    {
        public readonly dll.LucamError lucamError;

        public LucamException(dll.LucamError error, string message)
            : base(message)
        {
            lucamError = error;
        }
    }
}
