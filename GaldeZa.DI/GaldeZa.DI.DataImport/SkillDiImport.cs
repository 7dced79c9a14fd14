/*
 * Copies import-declaration rows from the company database's [@SKL25IMPOT] table into the Importer
 * table of the database returned by GetDbInvName. Excute inserts them with INSERT ... SELECT.
 * Count returns how many rows the same filter currently selects, so both methods embed an
 * identical WHERE clause and must be edited together. The filter skips rows whose DocEntry,
 * LineNum and ObjType already appear in Importer, so a rerun inserts only rows not yet copied. The
 * placeholders are {0} for the entity ID, {1} for entidade.CompanyDb and {2} for the GetDbInvName
 * database.
 */
namespace GaldeZa.DI.DataImport
{
    using Obberel.DI;
    using GaldeZa.DI.Entidades;
    using GaldeZa.DI.Helpers;

    /// <summary>
    /// Name and Description are display text and take no part in the SQL.
    /// </summary>
    public class SkillDiImport : IImport
    {
        public string Name => "Importação de Dados de Importação";

        public bool ByEntity => true;

        public string Description => "Importa os dados da DI das tabelas dos softwares da SKILL para as tabelas do TaxOne.";

        /// <summary>
        /// The entity ID is written into CompanyId as a quoted literal. The source rows are not
        /// filtered by entity, so the entity only decides that value and the two databases.
        /// </summary>
        public void Excute(Entidade entidade)
        {
            // Names the database that holds Importer; it fills {2} both as the insert target and
            // in the NOT EXISTS lookup.
            var nomeTabelaInvoice = entidade.GetDbInvName();

            // DocEntry is characters 3 to 9 of U_Chave, e.g. 'XY1234567Z' gives '1234567', and the
            // guard uses the same expression. DocNum is SUBSTRING from position 0 with length 11,
            // which in SQL Server yields only the first 10 characters, e.g. '12345678901' gives
            // '1234567890'. ObjType comes from a CASE over eight U_TipoDoc codes, and the guard
            // repeats that CASE. IofValue is always '0.00'. A row is kept only if U_LineNum is
            // non-null, U_Chave has at least three characters so that SUBSTRING from position 3 is
            // non-empty, and U_TipoDoc is not 'NS'.
            Connection.Instance.SqlServerExecute(
                string.Format(
                    @"INSERT INTO [{2}]..[Importer]
                           ([CompanyId]
                           ,[ObjType]
                           ,[DocEntry]
                           ,[LineNum]
                           ,[DocNum]
                           ,[DateRecord]
                           ,[Place]
                           ,[PlaceState]
                           ,[DateClearance]
                           ,[ExporterCode]
                           ,[IofValue])
                            SELECT '{0}' as [CompanyId],
                                    (case [U_TipoDoc] 

                                                        when 'DN' then 14 
						                            when 'EM' THEN 15
						                            WHEN 'DT' then 16
                                                         when 'NS' then 13 
						                            when 'DE' then 19
                                                        when 'NE' then 18 
                                                        WHEN 'RM' THEN 20
                                                        WHEN 'DM' THEN 21
                                  end) as [ObjType],
                                  substring([U_Chave],3,7) as [DocEntry],
                                  isnull([U_LineNum], 0) as [LineNum],
                                  SUBSTRING([U_nDI],0,11) as [DocNum], 
                                  [U_dDi] as [DateRecord], 
                                  [U_xLocDemsemb] as [Place],-- as 'Local de Desembaraço'
                                  [U_UFDesemb] as [PlaceState],-- as 'UF Desembaraço'
                                  [U_dDesemb] as [DateClearance],-- as 'Data de Desembaraço'
                                  [U_cExportador] as [ExporterCode],
                                  '0.00' as [IofValue]
      
      
                              FROM [{1}]..[@SKL25IMPOT]
                              WHERE  SUBSTRING([U_Chave],3 ,5)IS NOT NULL  And Not Exists (
                                                     Select 
                                                                1 
                                                     From 
                                                                 [{2}]..[Importer] 
                                                     Where 
                                                                             [DocEntry] = SUBSTRING([U_Chave],3 ,7)AND 
                                                                             [LineNum] =    [U_LineNum] AND 
                                                                             [ObjType] =  (case [U_TipoDoc] 

                                                        when 'DN' then 14 
						                            when 'EM' THEN 15
						                            WHEN 'DT' then 16
                                                        when 'NS' then 13 
						                            when 'DE' then 19
                                                        when 'NE' then 18 
                                                        WHEN 'RM' THEN 20
                                                        WHEN 'DM' THEN 21
                                  end) )
                          AND [U_LineNum] IS NOT NULL 
                          AND SUBSTRING([U_Chave],3,5) <>''  
                          
                  and [U_TipoDoc] <> 'NS'",
                    entidade.ID, entidade.CompanyDb,
                    nomeTabelaInvoice).ConvertSql());
        }

        /// <summary>
        /// Uses the same FROM and WHERE as Excute without the projected columns. The result
        /// therefore equals what the next Excute would insert, provided the tables do not change in
        /// between.
        /// </summary>
        public int Count(Entidade entidade)
        {
            // Must resolve to the same database as in Excute so that the guard checks the same
            // Importer table.
            var nomeTabelaInvoice = entidade.GetDbInvName();

            // With nothing pending, count(1) returns 0.
            return Connection.Instance.SqlExecuteScalar<int>(
                string.Format(
                @"SELECT count(1)
	                FROM [{1}]..[@SKL25IMPOT]
                      WHERE  SUBSTRING([U_Chave],3 ,5)IS NOT NULL  And Not Exists (
                                             Select 
                                                        1 
                                             From 
                                                         [{2}]..[Importer] 
                                             Where 
                                                                     [DocEntry] = SUBSTRING([U_Chave],3 ,7)AND 
                                                                     [LineNum] =    [U_LineNum] AND 
                                                                     [ObjType] =  (case [U_TipoDoc] 

                                                when 'DN' then 14 
						                    when 'EM' THEN 15
						                    WHEN 'DT' then 16
                                                when 'NS' then 13 
						                    when 'DE' then 19
                                                when 'NE' then 18 
                                                WHEN 'RM' THEN 20
                                                WHEN 'DM' THEN 21
                          end) )
                          AND [U_LineNum] IS NOT NULL 
                          AND SUBSTRING([U_Chave] ,3,5) <>''  
                          
                  and [U_TipoDoc] <> 'NS'", entidade.ID, entidade.CompanyDb, nomeTabelaInvoice).ConvertSql());
        }
    }
}
