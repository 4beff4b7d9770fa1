/*
 * Exercises the logging helpers once by hand: it logs the joined arguments, throws and catches an
 * exception, reports it both as a plain error and as a structured exception record, then prints
 * the log folder.
 */
using System;

namespace LogServer.Example
{
    /// <summary>
    /// A caller's part: writes the command-line text, then reports an exception it catches.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            // With no arguments, string.Join returns an empty string, so an empty message is still
            // logged.
            Log4NetHelper.Log(string.Join(" ", args));
            try
            {
                throw new InvalidOperationException("The example failed on purpose.");
            }
            catch (Exception ex)
            {
                Log4NetHelper.Log("The example caught an exception.", ex);
                ExceptionLogHelper.Log(new ExceptionLogMessage
                {
                    ActionName = "Example.Main",
                    Operationer = Environment.UserName,
                    IP = "localhost",
                    Header = "User-Agent: LogServer.Example",
                    Url = "/example"
                }, ex);
            }
            // The path is built from the run folder, not the working directory, because that is
            // where the log folder is looked for.
            Console.WriteLine(System.IO.Path.Combine(AppContext.BaseDirectory, "App_Data", "logs"));
        }
    }
}
