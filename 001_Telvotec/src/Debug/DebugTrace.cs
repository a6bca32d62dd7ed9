/*
 * Static helpers built on System.Diagnostics.StackTrace; GetMethodInfo formats one stack frame as
 * "file(line): Type.Method", and the WriteLine and WriteStackTrace overloads capture a stack
 * trace.
 */
using System.Diagnostics;

namespace Telvotec.Debug
{
    public static class DebugTrace
    {
        private static string GetMethodInfo()
        {
            StackTrace lTrace = new StackTrace( true );
            // Frame 0 is GetMethodInfo and frame 1 its caller, so index 2 names whoever called
            // that caller; file and line come back empty without debug symbols.
            StackFrame lFrame = lTrace.GetFrame( 2 );
            return string.Format( "{0}({1}): {2}.{3}", lFrame.GetFileName(), lFrame.GetFileLineNumber(), lFrame.GetMethod().DeclaringType.Name, lFrame.GetMethod().Name );

        }

        public static void WriteLine()
        {
            StackTrace lTrace = new StackTrace( false );

        }

        public static void WriteLine( string str )
        {
            StackTrace lTrace = new StackTrace( false );

        }

        public static void WriteLine( string str, params object[] args )
        {
            StackTrace lTrace = new StackTrace( false );

        }

        public static void WriteStackTrace()
        {
            StackTrace lTrace = new StackTrace( 2, true );
        }
    }
}
