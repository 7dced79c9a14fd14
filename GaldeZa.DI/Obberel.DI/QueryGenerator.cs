/*
 * Enums that describe queries and rows: comparison conditions, field kinds, join types, navigation
 * commands, sort order, logical relationships, record states and union type, plus a constant for
 * "no current row". Most enums add many alias members that share a canonical member's value, so an
 * alias compares equal to its target. A switch can't list an alias and its target as separate
 * cases, because they are the same constant.
 */
using System.Data.Common;
using System.Data.SqlClient;

using Obberel.DI.DataSetAdapter;
using Obberel.DI.SqlDialects;

namespace Obberel.DI
{
    public struct eMoveResult
    {
        /// <summary>
        /// A const int and not an enum member, so it compares directly with plain int positions.
        /// </summary>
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
        ecNotIn = 16,
        /// <summary>
        /// The one-letter member e is also an alias of ecEqual.
        /// </summary>
        Equal = ecEqual, Equals = ecEqual, EqualTo = ecEqual, EQUAL = ecEqual, igual = ecEqual, Igual = ecEqual, ceEQ = ecEqual, EQ = ecEqual, eEqual = ecEqual, Egual = ecEqual, e = ecEqual,
        In = ecIn, IN = ecIn, InList = ecIn, cIn = ecIn, NotIn = ecNotIn, NotInList = ecNotIn, Like = ecLike,
        Between = ecBetween, entre = ecBetween, eBetween = ecBetween, IsNull = ecIsNull, NullQuery = ecIsNull, IsNotNull = ecNotNull, NotIsNull = ecNotNull,
        NotEqual = ecNotEqual, NotEquals = ecNotEqual, Different = ecNotEqual, Diferent = ecNotEqual, DoesNotEqual = ecNotEqual,
        Greater = ecGraterThan, GreaterThan = ecGraterThan, MajorThan = ecGraterThan, MoreThan = ecGraterThan, More = ecGraterThan, BiggerThen = ecGraterThan, BIGGER = ecGraterThan, BIGGER_THAN = ecGraterThan,
        GreaterEqual = ecGraterEqual, GreaterOrEqual = ecGraterEqual, GreaterOrEquals = ecGraterEqual, GreatherOrEqual = ecGraterEqual, MoreThanOrEqual = ecGraterEqual, GreaterThanOrEqual = ecGraterEqual, BiggerOrEqual = ecGraterEqual, MoreOrEqual = ecGraterEqual, MajorEqual = ecGraterEqual, GreaterEqualThan = ecGraterEqual, BiggerThanOrEqualTo = ecGraterEqual,
        LessThan = ecLessThan, SmallerThan = ecLessThan, MinorThan = ecLessThan, MinorThen = ecLessThan,
        LessEqual = ecLessEqual, LessOrEqual = ecLessEqual, LessOrEquals = ecLessEqual, LessThanOrEqual = ecLessEqual, SmallerOrEqual = ecLessEqual, LessThanEqualTo = ecLessEqual, LassOrEqual = ecLessEqual, eLesserEqual = ecLessEqual, MinorEqual = ecLessEqual, LowThanOrEqualTo = ecLessEqual, LessEqualThan = ecLessEqual,
        /// <summary>
        /// BetweenStrict is plain ecBetween. BetweenWithoutParam and BetweenWithoutParamX map to
        /// ecGraterEqual and ecLessEqual, so they act as single-sided comparisons and not as a
        /// range.
        /// </summary>
        BetweenStrict = ecBetween, BetweenWithoutParam = ecGraterEqual, BetweenWithoutParamX = ecLessEqual
    }

    public enum eFieldType
    {
        eResult,
        eValueField,
        eFunction,
        // Campo que a tela de pesquisa filtra pelo valor dado, sem o mostrar entre as colunas (ProcessoService.GetColumns).
        Search,
        /// <summary>
        /// Text and Unknown both equal eValueField (1). A default eFieldType, 0, is therefore
        /// eResult and not Unknown.
        /// </summary>
        Text = eValueField, Unknown = eValueField
    }

    public enum eJoinRelationShip
    {
        ejrNone,
        ejrInnerJoin,
        ejrLeftJoin,
        ejrOuterJoin,
        /// <summary>
        /// ejrOuterJoin has no alias, and ejrNone (0) is the default value.
        /// </summary>
        Inner = ejrInnerJoin, InnerJoin = ejrInnerJoin, Left = ejrLeftJoin, LeftJoin = ejrLeftJoin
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
        eoDESC,
        /// <summary>
        /// The default, 0, is eoNone. Lowercase desc and eDesc also map to eoDESC.
        /// </summary>
        Asc = eoASC, ASC = eoASC, Ascending = eoASC, Crescente = eoASC, Desc = eoDESC, DESC = eoDESC, Descending = eoDESC, Decrescente = eoDESC, eDesc = eoDESC, desc = eoDESC
    }

    public enum eRelationship
    {
        erNone,
        erAnd,
        erOr,
        /// <summary>
        /// Equal and relEqual map to erAnd, so they join conditions with a logical and; they are
        /// not a comparison. Comparisons live in eCondition.
        /// </summary>
        And = erAnd, Or = erOr, OR = erOr, Equal = erAnd, relEqual = erAnd
    }

    public enum eState
    {
        eDatabase,
        eAdd,
        eUpdate,
        eRemove,
        /// <summary>
        /// The default eState, 0, is eDatabase. Each alias on this line, including Unknown and
        /// Unkown, has that same value.
        /// </summary>
        Unchanged = eDatabase, None = eDatabase, Original = eDatabase, Normal = eDatabase, stNormal = eDatabase, Select = eDatabase, PersistentNull = eDatabase, Unmodified = eDatabase, Retrieved = eDatabase, Readonly = eDatabase, DataBase = eDatabase, NoState = eDatabase, Synced = eDatabase, Existing = eDatabase, Unkown = eDatabase, Inalterado = eDatabase, ecsNoData = eDatabase, Selected = eDatabase, Old = eDatabase, Salvo = eDatabase, Loaded = eDatabase, NotChanged = eDatabase, NoChange = eDatabase, INITIAL = eDatabase, browser = eDatabase, Notmal = eDatabase, seStateOld = eDatabase, none = eDatabase, StateNone = eDatabase, Nothing = eDatabase, Unknown = eDatabase,
        stUndefined = eDatabase,
        New = eAdd, Inserted = eAdd, Insert = eAdd, Incluido = eAdd, stNew = eAdd, Create = eAdd, PersistentNew = eAdd, Novo = eAdd, Added = eAdd, Add = eAdd, adNew = eAdd, NewRecord = eAdd, srInsert = eAdd, geInsert = eAdd, StateInsert = eAdd, Inserting = eAdd, Created = eAdd, FormCreatedState = eAdd, Active = eAdd,
        /// <summary>
        /// DataState is an alias of eRemove (3), not of the default state.
        /// </summary>
        DataState = eRemove,
        Modified = eUpdate, Altered = eUpdate, Update = eUpdate, Updated = eUpdate, Alterado = eUpdate, stChanged = eUpdate, Edit = eUpdate, PersistentModified = eUpdate, Changed = eUpdate, Edited = eUpdate, UPDATE = eUpdate, seUpdated = eUpdate, Editing = eUpdate, srUpdate = eUpdate, StateModify = eUpdate, ModifiedState = eUpdate, InEdition = eUpdate,
        Removed = eRemove, Deleted = eRemove, Remove = eRemove, Delete = eRemove, ToDelete = eRemove, Deletado = eRemove, Excluido = eRemove, seRemoved = eRemove, REMOVE = eRemove, Removido = eRemove, simRemove = eRemove, blnRemove = eRemove, dbsDeleted = eRemove, geDelete = eRemove, delete = eRemove, adDelete = eRemove, osDelete = eRemove, ToRemove = eRemove, RemovedState = eRemove, AwaitsDelete = eRemove,
        /// <summary>
        /// AwaitsApproval equals eAdd, and Perhaps below equals eDatabase, so neither can be told
        /// apart from its target.
        /// </summary>
        AwaitsApproval = eAdd,
        Perhaps = eDatabase,
        /// <summary>
        /// Set explicitly to 4, the value after eRemove (3), so Empty is the only state that
        /// differs from all four canonical states.
        /// </summary>
        Empty = 4
    }

    public enum eUnionType
    {
        eutNone,
        eutAll,
        /// <summary>
        /// UnionAll equals eutAll (1), and eutNone (0) is the default.
        /// </summary>
        UnionAll = eutAll
    }
}
