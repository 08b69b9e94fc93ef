/*
 * Keeps a set of named flags as bits of one long. Each flag object knows its bit number and its
 * owner, and adds its name to that owner's list when it is constructed. The mutators return the
 * previous bit pattern, so a caller can later put it back with restorePrev. ToString lists the
 * names of the bits that are set.
 */
using System.Text;

namespace FenvaTra
{
  public class MyFlagEnumBase
  {
    private long ______current;
    public long current { get { return ___current; } }
    /// <summary>
    /// Each mutator returns the pattern from before the change, e.g. SetBit on bit 2 when current
    /// is 1 returns 1 and leaves 5.
    /// </summary>
    public long SetBit(MyFlagEnumBase.flag flags)
    {
      var rt = ___current;
      ___current |= flags.theFlag;
      return rt;
    }

    public long SetOnly(MyFlagEnumBase.flag flags)
    {
      var rt = ___current;
      ___current = flags.theFlag;
      return rt;
    }

    public long ClrBit(MyFlagEnumBase.flag flags)
    {
      var rt = ___current;
      ___current &= ~flags.theFlag;
      return rt;
    }

    public long ClrAllBits()
    {
      var rt = ___current;
      ___current = 0;
      return rt;
    }
    public void restorePrev(long prev)
    {
      ___current = prev;
    }

    private long ___current { get { return ______current; } set { ______current = value; } }
    private bool isSet(MyFlagEnumBase.flag flags)
    {
      return (___current & flags.theFlag) != 0;
    }
    private bool isSet(int bitNum)
    {
      return (___current & (1L << bitNum)) != 0;
    }
    private MyArrayList<string> names = new MyArrayList<string>();
    /// <summary>
    /// Names are trimmed of trailing spaces and appended to the owner's list in construction order.
    /// </summary>
    public class flag
    {
      private MyFlagEnumBase _this_;
      public int bitNum;
      public string name;
      public flag(int num, MyFlagEnumBase t, string n)
      {
        this.bitNum = num;
        _this_ = t;
        this.name = n.TrimEnd(' ');
        _this_.names.Add(name);
      }
      public bool b { get { return _this_.isSet(this); } }
      /// <summary>
      /// A long shift, so every bit number up to 63 maps to its own bit.
      /// </summary>
      public long theFlag { get { return 1L << bitNum; } }
      public string ToString()
      {
        return name;
      }
    }

    public string ToString()
    {
      var s = new StringBuilder();
      // Name i is paired with bit i, so the listing matches the flags only if they were
      // constructed in order of bit number starting at 0; each set name is followed by a space.
      if (names.isValid(1))
      {
        int i = 0;
        foreach (var name in names)
        {
          if (isSet(i)) s.AppendFormat("{0} ", name);
          i++;
        }
      }
      return s.ToString();
    }
  }

}
