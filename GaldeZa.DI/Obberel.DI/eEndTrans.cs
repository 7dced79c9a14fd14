/*
 * How a transaction ends: scRollback and scCommit alias eRollBack (0) and eCommit (1).
 */
using System.Data.SqlClient;
using System.Data.Common;
using Obberel.DI.SqlDialects;
using static Obberel.DI.SqlDialects.SqlServer;

namespace Obberel.DI
{
    public enum eEndTrans
    {
        eRollBack,
        eCommit,
        scRollback = eRollBack,
        scCommit = eCommit
    }
}
