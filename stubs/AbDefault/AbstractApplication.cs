// Stand-in for the maker's AbDefault library, which no registry serves: holds the program's log.
// Free of WPF, so the tests can compile the classes that log through it.
using AbLog.Commons.Interfaces;

namespace AbDefault
{
    public abstract class AbstractApplication
    {
        public static IAbLog Log { get; set; }
    }
}
