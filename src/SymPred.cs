/*
 * Declares SymPred, an empty class with only a parameterless constructor.
 */
#region Header


#endregion // Header

namespace FenvaTra
{
  public class SymPred
  {
    public SymPred () { }
  } // class SymPred
}
