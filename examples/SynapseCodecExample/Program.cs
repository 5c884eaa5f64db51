/*
 * Loads codec metadata from the file named in the first argument and prints the byte and bit
 * layout of each cable and parameter for the version named in the second. It then encodes the
 * remaining ID=VALUE arguments into a buffer string for that version and decodes it back, printing
 * each pair.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using PelreLin;

namespace SynapseCodecExample
{
    /// <summary>
    /// Loads a meta file, encodes ID=VALUE pairs into a Synapse buffer and decodes it back.
    /// Usage: SynapseCodecExample &lt;meta file&gt; &lt;version&gt; &lt;ID=VALUE&gt;...
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // Without both a meta file and a version nothing can run, and exit code 2 keeps usage
            // errors apart from codec failures, which return 1.
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Usage: SynapseCodecExample <meta file> <version> <ID=VALUE>...");
                return 2;
            }
            try
            {
                SynapseCodec codec = new SynapseCodec(args[0]);
                foreach (SynapseVersion sv in codec.MetaObject.SynapseVersions)
                {
                    if (sv.Version != args[1])
                    {
                        continue;
                    }
                    Console.WriteLine("Version " + sv.Version + ", MaxBufferSize " + sv.MaxBufferSize);
                    foreach (SynapseCable sc in sv.SynapseCables)
                    {
                        Console.WriteLine("Cable " + sc.Id + " (" + sc.CableName + "), BufferSize " + sc.BufferSize);
                        foreach (SynapseParameter sp in sc.SynapseParameters)
                        {
                            Console.WriteLine("  " + sp.ID + " " + sp.Name + ": byte " + sp.StartByteIndex
                                + ", bit " + sp.StartBitOffset + ", " + sp.LengthInBits + " bits");
                        }
                    }
                }

                Dictionary<int, string> values = new Dictionary<int, string>();
                for (int i = 2; i < args.Length; i++)
                {
                    // The limit of 2 keeps later '=' signs in the value, so "5=a=b" gives ID 5 and
                    // value "a=b"; an argument without '=' gets an empty value.
                    string[] pair = args[i].Split('=', 2);
                    // A repeated ID overwrites its earlier value. A non-numeric ID makes int.Parse
                    // throw a FormatException, which the filter below does not catch.
                    values[int.Parse(pair[0], CultureInfo.InvariantCulture)] = pair.Length > 1 ? pair[1] : string.Empty;
                }
                string buffer = codec.GetSynapseBuffer(values, args[1]);
                Console.WriteLine("Buffer: " + buffer);
                // The buffer is decoded with the same version it was encoded with, so the printed
                // pairs show the round trip.
                foreach (KeyValuePair<int, string> decoded in codec.GetCableConfiguration(buffer, args[1]))
                {
                    Console.WriteLine(decoded.Key + "=" + decoded.Value);
                }
                return 0;
            }
            catch (Exception ex) when (ex is SynapseBufferMetaDataLoadingFailedException || ex is BufferEncodingFailedException
                || ex is BufferDecodingFailedException || ex is UnsupportedVersionException)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
        }
    }
}
