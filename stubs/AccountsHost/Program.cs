// Stand-in for the native accounts program (absent): each verb does what that program did with a part,
// calling the part's entry point with the user's input and printing what comes back.
// A verb is a public static method of the partial class Verbs, int Name(string[] args), one file per part.
using System;
using System.Linq;
using System.Reflection;

namespace AccountsHost
{
    public static partial class Verbs
    {
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            var verbs = typeof(Verbs).GetMethods(BindingFlags.Public | BindingFlags.Static)
                .Where(m => m.ReturnType == typeof(int)).OrderBy(m => m.Name).ToList();
            var verb = args.Length > 0 ? verbs.FirstOrDefault(m => string.Equals(m.Name, args[0], StringComparison.OrdinalIgnoreCase)) : null;
            if (verb == null)
            {
                Console.Error.WriteLine("usage: AccountsHost <verb> [arguments]; verbs: " + string.Join(", ", verbs.Select(m => m.Name.ToLowerInvariant())));
                return 2;
            }
            try
            {
                return (int)verb.Invoke(null, new object[] { args.Skip(1).ToArray() });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
                return 1;
            }
        }
    }
}
