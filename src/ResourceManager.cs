using System;
using System.IO;
using System.Security.Policy;
using System.Media;
using DebugStuff;

namespace FenvaTra
{
 // READ   https://learn.microsoft.com/en-us/dotnet/standard/garbage-collection/implementing-dispose

 public class ResourceManager : IDisposable
    {
        // Other managed resource this class uses.  
        private Stream _resource;
        private bool _disposed;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// When disposing is true, this logs, releases the stream, closes the main window and ends
        /// the process; when false, it only clears the stream reference and marks the object
        /// disposed.
        /// </summary>
        public void Dispose(bool disposing)
        {
            // Protect against multiple dispose calls.
            if (!_disposed)
            {
                // If disposing equals true, dispose all managed and unmanaged resources.
                if (disposing)
                {
                    // Start debug process flow

                    MyDebug.DPrint(Global.sprintf("disposing"));
                    MyDebug.DPrint("Exiting Process. Cleaning up.");

                    // Flush before the stream is released and the process ends below.
                    MyDebug.FlushDebugTrace("disposing");

                    // Release file
                    _resource?.Dispose();

                    MyDebug.myConsoleWrite("Resources Cleaned Up/Saved.");
                    MyDebug.myConsoleWrite("Resources Cleaned Up/Saved.");
                    MyDebug.myConsoleWrite("Resources Cleaned Up/Saved.");
                    MyDebug.myConsoleWrite("Resources Cleaned Up/Saved.");
                    MyDebug.myConsoleWrite("Resources Cleaned Up/Saved.");
                    MyDebug.myConsoleWrite("Resources Cleaned Up/Saved.");

                    // end debug process flow
                    MyDebug.DPrint("Resources Cleaned Up/Saved");

                    // close the form gracefully
                    APP._myMainWindow.Close();

                    // Attempt to Break out of the App
                    Environment.Exit(0);
                }

                // Note disposing has been done.
                _resource = null;
                // Reached only when disposing is false, because the disposing branch ends the
                // process through Environment.Exit first.
                _disposed = true;
            }
        }
    }
}
