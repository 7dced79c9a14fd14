/*
 * Copies NF-e access keys for one company from the [@SKL25NFE] table in the entity's CompanyDb
 * database into the Process table of the database named by GetDbInvName. Excute first makes sure
 * the imported-origin column exists, then calls DeletaImportedRecord with the source id and
 * company id, and only then runs a single INSERT ... SELECT. Count runs the same selection without
 * inserting. Both keep only the newest row per document with status 3 or one of the listed error
 * codes, and skip documents whose BatchId is already in Process.
 */
using Obberel.DI;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Helpers;

namespace GaldeZa.DI.DataImport
{
    public class SkillNfeImport : IImport
    {
        /// <summary>
        /// Origin id written into the imported-origin column of each inserted row and passed to
        /// DeletaImportedRecord along with the company id.
        /// </summary>
        private readonly int _improtedFromId;

        public SkillNfeImport(int improtedFromId)
        {
            _improtedFromId = improtedFromId;
        }

        public string Name => "Importação de Chaves da NFe";
        public bool ByEntity => true;
        public string Description => "Importa os dados das Notas Fiscais Eletrônicas das tabelas dos softwares da SKILL para as tabelas do GaldeZa.";

        /// <summary>
        /// Handles one company per call. The entity gives the target database name, the source
        /// database (CompanyDb) and the ID used for CompanyId and as the BatchId prefix. Only rows
        /// with a non-null U_idLote and a 44-character access key are inserted, and StatusId is
        /// always 4.
        /// </summary>
        public void Excute(Entidade entidade)
        {
            var entidadeName = entidade.GetDbInvName();
            var importedFields = new RecordImported(entidadeName, "Process", "CompanyId");

            // Must run before the insert, whose column list names
            // RecordImported.ImportedFieldName; without that column the INSERT fails.
            importedFields.CreateImportedFieldIfNotExists();
            // Runs before the insert so that anything it removes from Process is already gone when
            // the NOT EXISTS check looks for existing BatchIds.
            importedFields.DeletaImportedRecord(_improtedFromId, entidade.ID);

            // BatchId joins the company id, a two-digit type code and the document entry as text:
            // company 5, type 'NS', entry 123 gives "5" + "13" + "123" = "513123". DocType carries
            // the same code as an integer. A U_tipoDocumento outside the eight listed values makes
            // both CASE expressions NULL. Under SQL Server's default null concatenation, the
            // BatchId then becomes NULL as well. The MAX([Code]) subquery keeps only the highest
            // Code per document entry and type, so earlier rows for the same document are not
            // imported.
            Connection.Instance.SqlServerExecute($@"INSERT INTO [{entidadeName}]..[Process] 
                       (
                        [{RecordImported.ImportedFieldName}]
                       ,[BatchId]
                       ,[CompanyId]
                       ,[DocType]
                       ,[DocEntry]
                       ,[CreateDate]
                       ,[KeyNfe]
                       ,[StatusId]                       
                )
                 Select 
                         {_improtedFromId}, -- Imported from
                         (cast({entidade.ID} as nvarchar(10)) + (case [U_tipoDocumento]
                                                                        when 'DN' then '14'
							                                            when 'EM' THEN '15'
							                                            WHEN 'DT' then '16'
                                                                        when 'NS' then '13' 
							                                            when 'DE' then '19'
                                                                        when 'NE' then '18'
                                                                        WHEN 'RM' THEN '20'
                                                                        WHEN 'DM' THEN '21'
                                                  end) +  cast(T0.[U_DocEntry] as nvarchar(10))) as [BatchId],
                          {entidade.ID} as [CompanyId],
                          (case [U_tipoDocumento] 

                                                                        when 'DN' then 14 
							                                            when 'EM' THEN 15
							                                            when 'DT' then 16
                                                                        when 'NS' then 13 
							                                            when 'DE' then 19
                                                                        when 'NE' then 18 
                                                                        when 'RM' THEN 20
                                                                        when 'DM' THEN 21
                                                  end) as [DocType],
                          T0.[U_DocEntry] as [DocEntry],
                          T0.[U_CreateDate] as [CreateDate],
                          T0.[U_ChaveAcesso] as [KeyNfe], 
                          4 as [StatusId]--into [DBInvOne]..historico                          
              From 
                          [{entidade.CompanyDb}]..[@SKL25NFE] T0
              Where 
                          (T0.[U_inStatus] = 3 or T0.[U_cdErro] In (101,110, 301, 302)) --  NFe com uso Autorizado.
              And T0.[U_idLote] is not null
              And T0.[Code] = (Select MAX([Code]) From [{entidade.CompanyDb}]..[@SKL25NFE] Where [U_DocEntry] = T0.[U_DocEntry] And [U_tipoDocumento] = T0.[U_tipoDocumento] )
              And Not Exists (
                         Select 
                                1 
                         From 
                                [{entidadeName}]..[Process] 
                         Where 
					            [BatchId] = cast({entidade.ID} as nvarchar(10)) + (case [U_tipoDocumento]
                                                            when 'DN' then '14'
						                                    when 'EM' THEN '15'
						                                    when 'DT' then '16'
                                                            when 'NS' then '13' 
						                                    when 'DE' then '19'
                                                            when 'NE' then '18'
                                                            when 'RM' THEN '20'
                                                            when 'DM' THEN '21'
                                      end) +  cast(T0.[U_DocEntry] as nvarchar(10)))
				And Len(IsNull(T0.[U_ChaveAcesso],'')) = 44 ".ConvertSql());
        }

        /// <summary>
        /// Counts the rows using the same status, newest-Code and NOT EXISTS filters as Excute, but
        /// without the 44-character key test, so the count can exceed what Excute inserts. It also
        /// does not call DeletaImportedRecord, so it measures against Process as it currently
        /// stands.
        /// </summary>
        public int Count(Entidade entidade)
        {
            var entidadeName = entidade.GetDbInvName();
            return Connection.Instance.SqlExecuteScalar<int>($@"Select Count(1) From  [{entidade.CompanyDb}]..[@SKL25NFE] T0
                Where 
                          (T0.[U_inStatus] = 3 or T0.[U_cdErro] In (101,110, 301, 302)) --  NFe com uso Autorizado.
                          And T0.[U_idLote] is not null
                          And T0.[Code] = (Select MAX([Code]) From [{entidade.CompanyDb}]..[@SKL25NFE] Where [U_DocEntry] = T0.[U_DocEntry] And [U_tipoDocumento] = T0.[U_tipoDocumento] )
                          And Not Exists (
                                     Select 
                                            1 
                                     From 
                                            [{entidadeName}]..[Process] 
                                     Where 
					                            [BatchId] = cast({entidade.ID} as nvarchar(10)) + (case [U_tipoDocumento]
                                                                        when 'DN' then '14'
							                                            when 'EM' THEN '15'
							                                            when 'DT' then '16'
                                                                        when 'NS' then '13' 
							                                            when 'DE' then '19'
                                                                        when 'NE' then '18'
                                                                        when 'RM' THEN '20'
                                                                        when 'DM' THEN '21'
                                                  end) +  cast(T0.[U_DocEntry] as nvarchar(10)))".ConvertSql());
        }
    }
}
