// Stand-in for the outside debug log library Log2: it only remembers the log's name.
namespace Log2.Common
{
    public static class LogFileEx
    {
        public static string Name { get; private set; }

        public static void Init(string name)
        {
            Name = name;
        }
    }
}
