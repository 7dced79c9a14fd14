/*
 * Maps an eGNREType value to its display label: eDare gives "DARE", eGnre gives "GNRE", and any
 * other value, including an undefined cast, falls back to "Outro".
 */
using System;

namespace GaldeZa.DI.GNRE
{
    public static class GNREType
    {
        public static String GetName(eGNREType pGnreType)
        {
            String wGnreName;
            switch (pGnreType)
            {
                case eGNREType.eDare:
                    wGnreName = "DARE";
                    break;
                case eGNREType.eGnre:
                    wGnreName = "GNRE";
                    break;
                default:
                    wGnreName = "Outro";
                    break;
            }
            return wGnreName;
        }
    }
}
