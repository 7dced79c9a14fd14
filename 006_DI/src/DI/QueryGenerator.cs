using System.Data.Common;
using System.Data.SqlClient;

using Obberel.DI.DataSetAdapter;
using Obberel.DI.SqlDialects;

namespace Obberel.DI
{
    public struct eMoveResult
    {
        public const int iNoCurrent = -1;
    }

    public enum eCondition
    {
        ecNone = 0,
        ecEqual = 1,
        ecGraterThan = 2,
        ecLessThan = 3,
        ecGraterEqual = 4,
        ecLessEqual = 5,
        ecNotEqual = 6,
        ecLike = 7,
        ecNotLike = 8,
        ecLikeStart = 9,
        ecLikeEnd = 10,
        ecBetween = 11,
        ecNotBetween = 12,
        ecIsNull = 13,
        ecNotNull = 14,
        ecIn = 15,
        ecNotIn = 16
    }

    public enum eFieldType
    {
        eResult,
        eValueField,
        eFunction
    }

    public enum eJoinRelationShip
    {
        ejrNone,
        ejrInnerJoin,
        ejrLeftJoin,
        ejrOuterJoin
    }

    public enum eMoveCommand
    {
        MoveFirst,
        MoveNext,
        MovePrevious,
        MoveLast,
        MoveTo,
        Rows
    }

    public enum eOrder
    {
        eoNone,
        eoASC,
        eoDESC
    }

    public enum eRelationship
    {
        erNone,
        erAnd,
        erOr
    }

    public enum eState
    {
        eDatabase,
        eAdd,
        eUpdate,
        eRemove
    }

    public enum eUnionType
    {
        eutNone,
        eutAll
    }
}
