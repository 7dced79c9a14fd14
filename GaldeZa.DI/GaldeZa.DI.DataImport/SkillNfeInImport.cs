/*
 * Copies access keys of documents for one company into the Process table of the database named by
 * GetDbInvName. The source is the union of four document tables in the entity's CompanyDb database
 * (OPCH, OPDN, ORIN and ORDN), each filtered to rows with a non-empty U_ChaveAcesso. Excute
 * prepares the imported-origin column, calls DeletaImportedRecord and then inserts each unioned
 * row whose BatchId is not yet in Process. Count applies the same union and NOT EXISTS filter and
 * returns the number of rows instead of inserting them.
 */
using Obberel.DI;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Helpers;

namespace GaldeZa.DI.DataImport
{
    public class SkillNfeInImport : IImport
    {
        /// <summary>
        /// Origin id stamped into the imported-origin column of each inserted row and passed to
        /// DeletaImportedRecord along with the company id.
        /// </summary>
        private readonly int _improtedFromId;

        public SkillNfeInImport(int improtedFromId)
        {
            _improtedFromId = improtedFromId;
        }

        public string Name => "Importação de Chaves da Nota Fiscal de Entrada";
        public bool ByEntity => true;
        public string Description => "Importa os dados das Notas Fiscais Eletrônicas das tabelas dos softwares da SKILL para as tabelas do GaldeZa.";

        public void Excute(Entidade entidade)
        {
            var entidadeName = entidade.GetDbInvName();
            var importedFields = new RecordImported(entidadeName, "Process", "CompanyId");

            // Must precede the insert, which names RecordImported.ImportedFieldName in its column
            // list.
            importedFields.CreateImportedFieldIfNotExists();
            // Called before the insert so that anything it removes from Process no longer blocks
            // its BatchId in the NOT EXISTS check.
            importedFields.DeletaImportedRecord(_improtedFromId, entidade.ID);

            // BatchId joins the company id, ObjType and DocEntry as text: company 5, ObjType 18,
            // entry 42 gives "5" + "18" + "42" = "51842". The four branches must keep the same
            // column order, because UNION ALL matches columns by position. The outer SELECT maps
            // ObjType to DocType, DocDate to CreateDate and U_ChaveAcesso to KeyNfe, with StatusId
            // fixed at 4. The NOT EXISTS test compares each candidate BatchId with rows already in
            // Process.
            Connection.Instance.SqlServerExecute($@"  INSERT INTO [{entidadeName}]..[Process]
                                       ([{RecordImported.ImportedFieldName}]
                                       ,[BatchId]
                                       ,[CompanyId]
                                       ,[DocType]
                                       ,[DocEntry]
                                       ,[CreateDate]
                                       ,[KeyNfe]
                                       ,[StatusId])
                    Select {_improtedFromId},A.[BatchId], A.[CompanyId], A.[ObjType], A.[DocEntry], A.[DocDate], A.[U_ChaveAcesso], A.[Status] 
                    From (
                        Select 
                            (cast({entidade.ID} as nvarchar(100)) + cast( [ObjType] as nvarchar(100)) + cast( [DocEntry] as nvarchar(100))) as [BatchId],
                            {entidade.ID} as [CompanyId],
                            [ObjType],
                            [DocEntry],
                            [DocDate],
                            [U_ChaveAcesso], 
                            4 as [Status],
                            IsNull([Project],'') as [Project], 
                            IsNull([BPLId],0) as [BPLId] 
                       From [{entidade.CompanyDb}]..[OPCH] T0 Where ISNULL(T0.[U_ChaveAcesso],'') <> '' 
                       UNION ALL
                       Select 
                            (cast({entidade.ID} as nvarchar(100)) + cast( [ObjType] as nvarchar(100)) + cast( [DocEntry] as nvarchar(100))) as [BatchId],
                            {entidade.ID} as [CompanyId],
                            [ObjType],
                            [DocEntry],
                            [DocDate],
                            [U_ChaveAcesso], 
                            4 as [Status],
                            IsNull([Project],'') as [Project], 
                            IsNull([BPLId],0) as [BPLId] 
                       From [{entidade.CompanyDb}]..[OPDN] T0 Where ISNULL(T0.[U_ChaveAcesso],'') <> '' 
                       UNION ALL
                       Select 
                            (cast({entidade.ID} as nvarchar(100)) + cast( [ObjType] as nvarchar(100)) + cast( [DocEntry] as nvarchar(100))) as [BatchId],
                            {entidade.ID} as [CompanyId],
                            [ObjType],
                            [DocEntry],
                            [DocDate],
                            [U_ChaveAcesso], 
                            4 as [Status],
                            IsNull([Project],'') as [Project], 
                            IsNull([BPLId],0) as [BPLId] 
                        From [{entidade.CompanyDb}]..[ORIN] T0 Where ISNULL(T0.[U_ChaveAcesso],'') <> '' 
                        UNION ALL
                        Select 
                            (cast({entidade.ID} as nvarchar(100)) + cast( [ObjType] as nvarchar(100)) + cast( [DocEntry] as nvarchar(100))) as [BatchId],
                            {entidade.ID} as [CompanyId],
                            [ObjType],
                            [DocEntry],
                            [DocDate],
                            [U_ChaveAcesso], 
                            4 as [Status],
                            IsNull([Project],'') as [Project], 
                            IsNull([BPLId],0) as [BPLId] 
                        From [{entidade.CompanyDb}]..[ORDN] T0 Where ISNULL(T0.[U_ChaveAcesso],'') <> '' 
                    ) A
                    Where Not Exists (
                            Select 
                                1 
                            From 
                                [{entidadeName}]..[Process] 
                            Where 
					                [BatchId] = A.[BatchId] )".ConvertSql());
        }

        /// <summary>
        /// Returns the number of unioned rows whose BatchId is not yet in Process. It does not call
        /// DeletaImportedRecord, so it sees Process before any removal that Excute's call would
        /// make.
        /// </summary>
        public int Count(Entidade entidade)
        {
            // Only the target database name is needed here. The query reads just BatchId from
            // Process, so it does not depend on the imported-origin column that Excute creates.
            var entidadeName = entidade.GetDbInvName();
            // The inner union repeats Excute's four branches column for column. Any change to one
            // query's filters or BatchId format must be mirrored in the other, or the count and
            // the insert will disagree.
            return Connection.Instance.SqlExecuteScalar<int>($@"Select Count(*) From (
                        Select 
                            (cast({entidade.ID} as nvarchar(100)) + cast( [ObjType] as nvarchar(100)) + cast( [DocEntry] as nvarchar(100))) as [BatchId],
                            {entidade.ID} as [CompanyId],
                            [ObjType],
                            [DocEntry],
                            [DocDate],
                            [U_ChaveAcesso], 
                            4 as  [Status],
                            IsNull([Project],'') as [Project], 
                            IsNull([BPLId],0) as [BPLId]
                        From [{entidade.CompanyDb}]..[OPCH] T0 Where ISNULL(T0.[U_ChaveAcesso],'') <> '' 
                        UNION ALL
                        Select 
                            (cast({entidade.ID} as nvarchar(100)) + cast( [ObjType] as nvarchar(100)) + cast( [DocEntry] as nvarchar(100))) as [BatchId],
                            {entidade.ID} as [CompanyId],
                            [ObjType],
                            [DocEntry],
                            [DocDate],
                            [U_ChaveAcesso], 
                            4 as  [Status],
                            IsNull([Project],'') as [Project], 
                            IsNull([BPLId],0) as [BPLId]
                        From [{entidade.CompanyDb}]..[OPDN] T0 Where ISNULL(T0.[U_ChaveAcesso],'') <> '' 
                        UNION ALL
                        Select 
                            (cast({entidade.ID} as nvarchar(100)) + cast( [ObjType] as nvarchar(100)) + cast( [DocEntry] as nvarchar(100))) as [BatchId],
                            {entidade.ID} as [CompanyId],
                            [ObjType],
                            [DocEntry],
                            [DocDate],
                            [U_ChaveAcesso], 
                            4 as  [Status],
                            IsNull([Project],'') as [Project], 
                            IsNull([BPLId],0) as [BPLId]
                        From [{entidade.CompanyDb}]..[ORIN] T0 Where ISNULL(T0.[U_ChaveAcesso],'') <> '' 
                        UNION ALL
                        Select 
                            (cast({entidade.ID} as nvarchar(100)) + cast( [ObjType] as nvarchar(100)) + cast( [DocEntry] as nvarchar(100))) as [BatchId],
                            {entidade.ID} as [CompanyId],
                            [ObjType],
                            [DocEntry],
                            [DocDate],
                            [U_ChaveAcesso], 
                            4 as  [Status],
                            IsNull([Project],'') as [Project], 
                            IsNull([BPLId],0) as [BPLId]
                        From [{entidade.CompanyDb}]..[ORDN] T0 Where ISNULL(T0.[U_ChaveAcesso],'') <> '' 

                    ) A
                    Where Not Exists (
                            Select 
                                1 
                            From 
                                [{entidadeName}]..[Process]
                            Where 
					                [BatchId] = A.[BatchId])".ConvertSql());
        }
    }
}
