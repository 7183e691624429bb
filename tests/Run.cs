using System.IO;
using Xunit;

// The scripts keep their state in statics, as in Unity: one run at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Run
{
    /// <summary>Starts the host as a player does, feeds it the command lines and returns what it printed.</summary>
    public static string Host(string options, params string[] lines)
    {
        StringWriter output = new StringWriter();
        global::Host.Run(options.Split(' ', System.StringSplitOptions.RemoveEmptyEntries), new StringReader(string.Join("\n", lines)), output);
        return output.ToString();
    }
}
