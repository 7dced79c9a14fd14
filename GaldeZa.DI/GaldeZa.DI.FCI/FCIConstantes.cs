/*
 * Declares an empty public class in the FCI namespace, with no members.
 */
namespace GaldeZa.DI.FCI
{
    public class FCIConstantes
    {

    }
}
