/*
 * Parses the command line, hashes text or files with one or more methods through a Hash object,
 * and prints one result string. The first argument is a comma-separated list of HashAlgoMethod
 * names and the second an OutputFormat name. The rest is either -t with one text or one or more
 * file paths. One method goes to the single-hash calls, several to the multi-hash calls with the
 * whole list, and one Hash built on the first method serves both.
 */
using System;
using System.Linq;
using System.Text;
using RalvoVan.HashManaged;

namespace RalvoVan.Example
{
    /// <summary>
    /// Hashes text, a file or several files with one or more methods and prints the result.
    /// </summary>
    public static class Program
    {
        private const string Usage = "usage: Example.exe <Method[,Method...]> <Hex|Base32|Base64> (-t <text> | <file> [<file>...])";

        public static int Main(string[] args)
        {
            // With fewer than three arguments both stay null, so the check below prints usage; an
            // unknown name becomes a null element instead of throwing.
            var methods = args.Length < 3 ? null : args[0].Split(',').Select(ParseName<Hash.HashAlgoMethod>).ToArray();
            var format = args.Length < 3 ? null : ParseName<Hash.OutputFormat>(args[1]);
            // A -t must be followed by exactly one text, so three or five arguments with -t print
            // usage and return 1.
            if (methods == null || methods.Contains(null) || format == null || (args[2] == "-t" && args.Length != 4))
            {
                Console.Error.WriteLine(Usage);
                return 1;
            }

            var all = methods.Select(method => method.Value).ToArray();
            var hash = new Hash(all[0]);
            // Without -t, every argument from the third on is a file path; in the -t case this
            // array goes unused.
            var files = args.Skip(2).ToArray();
            string result;
            if (args[2] == "-t")
            {
                result = all.Length == 1
                    ? hash.ComputeHashText(args[3], format.Value, Encoding.UTF8, null)
                    : hash.ComputeMultiHashText(args[3], format.Value, Encoding.UTF8, null, all);
            }
            else if (files.Length == 1)
            {
                result = all.Length == 1
                    ? hash.ComputeHashFile(files[0], format.Value, null)
                    : hash.ComputeMultiHashFile(files[0], format.Value, null, all);
            }
            else
            {
                result = all.Length == 1
                    ? hash.ComputeHashFiles(files, format.Value, null)
                    : hash.ComputeMultiHashFiles(files, format.Value, null, all);
            }
            Console.WriteLine(result);
            return 0;
        }

        private static T? ParseName<T>(string name) where T : struct
        {
            // Enum.TryParse also accepts numeric strings; IsDefined then rejects any number that
            // matches no member, so only real members pass.
            return Enum.TryParse(name, out T value) && Enum.IsDefined(typeof(T), value) ? value : (T?)null;
        }
    }
}
