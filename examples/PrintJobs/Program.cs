/*
 * Lists the print jobs queued for one print server, then reports each listed job back as printed.
 * Exit code 2 means wrong arguments, 1 a failed fetch, and 0 otherwise, even when some status
 * updates are refused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EvnoTra;

// Example: fetch the print jobs queued for a print server and mark each one printed.
// Usage: PrintJobs.exe URL API_KEY PRINT_SERVER_ID STORAGE_FOLDER
class Program
{
    static int Main(string[] args)
    {
        if (args.Length != 4)
        {
            Console.WriteLine("Usage: PrintJobs.exe URL API_KEY PRINT_SERVER_ID STORAGE_FOLDER");
            return 2;
        }
        var printing = new EvnoTraPrinting(args[0], "1.0", args[1], message => { Console.WriteLine(message); return 0; });
        var files = new List<EvnoTraPrinting.PrintFile>();
        // The storage folder is created before the fetch that is given it, and an existing folder
        // is kept.
        Directory.CreateDirectory(args[3]);
        // A null return means success; any other string is the error text.
        string error = printing.GalviLioGetJobs("", args[2], args[3], ref files);
        if (error != null)
        {
            Console.WriteLine("getJobs failed: " + error);
            return 1;
        }
        foreach (var file in files)
        {
            Console.WriteLine("Job " + file.PrinterJobID + " for queue " + file.PrinterQueue + ": " + file.FileName);
            // A refused update is printed and the loop goes on, so one refusal neither stops the
            // other jobs nor changes the exit code.
            error = printing.GalviLioUpdatePrintJob(file, args[2], "PRINTED", "");
            Console.WriteLine("  status PRINTED " + (error == null ? "recorded" : "refused: " + error));
        }
        Console.WriteLine(files.Count + " job(s)");
        return 0;
    }
}
