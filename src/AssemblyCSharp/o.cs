/*
 * Declares an empty class whose only member is a constructor that does nothing.
 */
namespace AssemblyCSharp
{
    public class o
    {
        public o()
        {
        }
    }
}
