/*
 * String helpers for user-table names: DefaultNamespace prepends "TX_", and UserField adds the
 * "U_" prefix only once.
 */
using System;

namespace GaldeZa.DI.SboUserTables
{
    public static class UserTablesStringExtentions
    {
        public static string DefaultNamespace(this string name)
        {
            return "TX_" + name;
        }

        public static string UserField(this string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return name;
            }

            // The check is case-sensitive, so "u_x" becomes "U_u_x", while "U_x" stays unchanged.
            if (!name.StartsWith("U_"))
            {
                return "U_" + name;
            }

            return name;
        }
    }
}
