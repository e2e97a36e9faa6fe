/*
 * Hands out increasing ids starting at 1; each read of Id returns the current value and advances
 * it, and the setter moves the next value.
 */
namespace Service.Core
{
  public static class ProcessId
  {
    private static int _id = 1;

    public static int Id
    {
      get
      {
        int id = _id;
        ++_id;
        return id;
      }
      set
      {
        _id = value;
      }
    }
  }
}
