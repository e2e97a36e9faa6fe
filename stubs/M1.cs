// Stand-in for the outside licence check m1.M1 (the vendor's licence library, not served by any registry).
// It always refuses: V() never answers Valid or JustManage. There is no key, setting or switch that passes it.
namespace m1
{
    public class M1
    {
        public enum SystemStatus
        {
            Invalid = 0,
            Valid = 2,
            JustManage = 3
        }

        public M1(string name, int id, int p)
        {
        }

        public SystemStatus V()
        {
            return SystemStatus.Invalid;
        }
    }
}
