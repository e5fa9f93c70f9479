/*
 * Empty console entry point; Main does nothing when run.
 */
namespace SyleNix.Model
{
    class Program
    {
        static void Main(string[] args)
        {
        }
    }
}
