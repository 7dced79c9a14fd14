/*
 * No explicit values are given, so eDare is 0 and eGnre is 1, one below their attribute arguments.
 */
using GaldeZa.DI.Helpers.Enum;

namespace GaldeZa.DI.GNRE
{
    public enum eGNREType
    {
        [EnumDescription(1)]
        eDare,
        [EnumDescription(2)]
        eGnre
    }
}
