/*
 * Turns [@SKL25NFE] rows with U_cdErro 102 and U_inStatus 3 into single-number ranges in the
 * DisablingProcess table of the database returned by GetDbInvName. The numbering fields are taken
 * from the company document that each row points to. Excute inserts the rows, and Count returns
 * how many rows the same query currently selects. Both carry identical derived tables and filters,
 * so any change must be made in both. The placeholders are {0} for the entity ID, {1} for
 * entidade.CompanyDb and {2} for the GetDbInvName database.
 */
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Helpers;
using Obberel.DI;

namespace GaldeZa.DI.DataImport
{
    /// <summary>
    /// Excute and Count both call GetDbInvName on the same Entidade; Name and Description are
    /// display text and take no part in the SQL.
    /// </summary>
    public class SkillDisablingImport : IImport
    {
        public string Name => "Importação de Inutilização da Skill";

        public bool ByEntity => true;

        public string Description => "Importa os dados das Notas Fiscais Eletrônicas das tabelas dos softwares da SKILL para as tabelas do TaxOne.";

        public void Excute(Entidade entidade)
        {
            // Names the database that holds DisablingProcess; it fills {2} both as the insert
            // target and in the NOT EXISTS lookup.
            string nomeTabelaInvoice = entidade.GetDbInvName();

            // INSERT ... SELECT matches columns by position, not by alias, so the ten expressions
            // must stay in the order of the column list; the SeriesStr expression fills SerieStr.
            // Inside A, each of the four CASE expressions reads Serial, SeriesStr, SeqCode or
            // U_Justfi from the table that U_tipoDocumento chooses, matching DocEntry =
            // U_DocEntry. A code outside the eight listed, or a U_DocEntry with no document there,
            // leaves SeqCode and Serial NULL, and the outer filter drops the row. Example: a
            // document with SeqCode 7 and Serial 120 becomes ModelId 7, SerialFrom 120 and
            // SerialTo 120, with UserName 'import' and StatusId 17.
            Connection.Instance.SqlServerExecute(
                string.Format(
                @" Insert Into [{2}]..[DisablingProcess] ([CompanyId], [ModelId], [Year], [SerieStr], [SerialFrom], [SerialTo], [Reason], [UserName], [StatusId], [ProtocolNumber])
                Select 
                        {0} as [CompanyID],
                        A.[SeqCode] as [ModelId], 
		                YEAR(A.[U_CreateDate]) as [YEAR], 
		                A.[SeriesStr] as [SeriesStr], 
		                A.[Serial] as [SerialFrom], 
                        A.[Serial] as [SerialTo],
		                A.[Reason] as [Reason],
		                'import' as [UserName],
		                17 as [StatusId],
		                '' as [ProtocolNumber]
                From (	
	                Select 
                        [U_DocEntry] as [DocEntry], 
                        (case [U_tipoDocumento] 
							                when 'DN' then 14 
						                    when 'EM' THEN 15
						                    when 'DT' then 16
                                            when 'NS' then 13 
						                    when 'DE' then 19
                                            when 'NE' then 18 
                                            when 'RM' THEN 20
                                            when 'DM' THEN 21
                                         end) as [ObjType],
	                (case [U_tipoDocumento]
							                when 'DN' then (Select [Serial] From [{1}]..[ORIN] Where [DocEntry] = [U_DocEntry])
						                    when 'EM' THEN (Select [Serial] From [{1}]..[ODLN] Where [DocEntry] = [U_DocEntry])
						                    when 'DT' then (Select [Serial] From [{1}]..[ORDN] Where [DocEntry] = [U_DocEntry])
                                            when 'NS' then (Select [Serial] From [{1}]..[OINV] Where [DocEntry] = [U_DocEntry])
						                    when 'DE' then (Select [Serial] From [{1}]..[ORPC] Where [DocEntry] = [U_DocEntry])
                                            when 'NE' then (Select [Serial] From [{1}]..[OPCH] Where [DocEntry] = [U_DocEntry])
                                            when 'RM' THEN (Select [Serial] From [{1}]..[OPDN] Where [DocEntry] = [U_DocEntry])
                                            when 'DM' THEN (Select [Serial] From [{1}]..[ORPD] Where [DocEntry] = [U_DocEntry])
                                         end) as [Serial],
                   (case [U_tipoDocumento] 
							                when 'DN' then (Select [SeriesStr] From [{1}]..[ORIN] Where [DocEntry] = [U_DocEntry])
						                    when 'EM' THEN (Select [SeriesStr] From [{1}]..[ODLN] Where [DocEntry] = [U_DocEntry])
						                    when 'DT' then (Select [SeriesStr] From [{1}]..[ORDN] Where [DocEntry] = [U_DocEntry])
                                            when 'NS' then (Select [SeriesStr] From [{1}]..[OINV] Where [DocEntry] = [U_DocEntry])
						                    when 'DE' then (Select [SeriesStr] From [{1}]..[ORPC] Where [DocEntry] = [U_DocEntry])
                                            when 'NE' then (Select [SeriesStr] From [{1}]..[OPCH] Where [DocEntry] = [U_DocEntry])
                                            when 'RM' THEN (Select [SeriesStr] From [{1}]..[OPDN] Where [DocEntry] = [U_DocEntry])
                                            when 'DM' THEN (Select [SeriesStr] From [{1}]..[ORPD] Where [DocEntry] = [U_DocEntry])
                                         end) as [SeriesStr],                                                 
	                (case [U_tipoDocumento]
							                when 'DN' then (Select [SeqCode] From [{1}]..[ORIN] Where [DocEntry] = [U_DocEntry])
						                    when 'EM' THEN (Select [SeqCode] From [{1}]..[ODLN] Where [DocEntry] = [U_DocEntry])
						                    when 'DT' then (Select [SeqCode] From [{1}]..[ORDN] Where [DocEntry] = [U_DocEntry])
                                            when 'NS' then (Select [SeqCode] From [{1}]..[OINV] Where [DocEntry] = [U_DocEntry])
						                    when 'DE' then (Select [SeqCode] From [{1}]..[ORPC] Where [DocEntry] = [U_DocEntry])
                                            when 'NE' then (Select [SeqCode] From [{1}]..[OPCH] Where [DocEntry] = [U_DocEntry])
                                            when 'RM' THEN (Select [SeqCode] From [{1}]..[OPDN] Where [DocEntry] = [U_DocEntry])
                                            when 'DM' THEN (Select [SeqCode] From [{1}]..[ORPD] Where [DocEntry] = [U_DocEntry])
                                         end) as [SeqCode],
	                (case [U_tipoDocumento]
							                when 'DN' then (Select [U_Justfi] From [{1}]..[ORIN] Where [DocEntry] = [U_DocEntry])
						                    when 'EM' THEN (Select [U_Justfi] From [{1}]..[ODLN] Where [DocEntry] = [U_DocEntry])
						                    when 'DT' then (Select [U_Justfi] From [{1}]..[ORDN] Where [DocEntry] = [U_DocEntry])
                                            when 'NS' then (Select [U_Justfi] From [{1}]..[OINV] Where [DocEntry] = [U_DocEntry])
						                    when 'DE' then (Select [U_Justfi] From [{1}]..[ORPC] Where [DocEntry] = [U_DocEntry])
                                            when 'NE' then (Select [U_Justfi] From [{1}]..[OPCH] Where [DocEntry] = [U_DocEntry])
                                            when 'RM' THEN (Select [U_Justfi] From [{1}]..[OPDN] Where [DocEntry] = [U_DocEntry])
                                            when 'DM' THEN (Select [U_Justfi] From [{1}]..[ORPD] Where [DocEntry] = [U_DocEntry])
                                         end) as [Reason],
	                [U_CreateDate]
    
                From [{1}]..[@SKL25NFE] 
                Where 
	                [U_cdErro] = 102 And [U_inStatus] = 3 ) A
                Where A.[SeqCode] Is Not null And A.[Serial] is not null
					and Not Exists (Select 
						                1 
					                From 
						                [{2}]..[DisablingProcess] T1
					                Where 
							                T1.[CompanyId] = {0} 
						                And T1.[ModelId] = A.[SeqCode] 
						                And T1.[Year] = YEAR(A.[U_CreateDate]) And
						                T1.[SerieStr] = A.[SeriesStr] And
						                T1.[SerialFrom] = A.[Serial] And 
						                T1.[SerialTo] = A.[Serial] ) ", entidade.ID, entidade.CompanyDb, nomeTabelaInvoice).ConvertSql());
        }

        /// <summary>
        /// Wraps the derived table A of Excute in Count(*), keeping the same outer filter and NOT
        /// EXISTS guard. The number therefore equals the rows the next Excute inserts, provided the
        /// tables do not change in between, and 0 means Excute would insert nothing.
        /// </summary>
        public int Count(Entidade entidade)
        {
            // Must be the same database as in Excute, or the guard would compare against a
            // different DisablingProcess table.
            var nomeTabelaInvoice = entidade.GetDbInvName();

            // The inner WHERE keeps rows with U_cdErro 102 and U_inStatus 3. The outer WHERE then
            // requires non-null SeqCode and Serial, so a row is not counted if its U_tipoDocumento
            // is not one of the eight codes or its U_DocEntry has no document in the chosen table.
            // {0} appears only in the guard's company comparison, so a source row counts for each
            // entity until that entity's DisablingProcess holds it. Example: a qualifying row
            // already imported for entity 1 but not for entity 2 counts 0 for entity 1 and 1 for
            // entity 2.
            return Connection.Instance.SqlExecuteScalar<int>(string.Format(@"Select Count(*)
                From (	
	                Select 

                    [U_DocEntry] as [DocEntry], 
                    (case [U_tipoDocumento]
							                when 'DN' then 14 
						                    when 'EM' THEN 15
						                    when 'DT' then 16
                                            when 'NS' then 13 
						                    when 'DE' then 19
                                            when 'NE' then 18 
                                            when 'RM' THEN 20
                                            when 'DM' THEN 21
                                         end) as [ObjType],
	                (case [U_tipoDocumento] 
							                when 'DN' then (Select [Serial] From [{1}]..[ORIN] Where [DocEntry] = [U_DocEntry])
						                    when 'EM' THEN (Select [Serial] From [{1}]..[ODLN] Where [DocEntry] = [U_DocEntry])
						                    when 'DT' then (Select [Serial] From [{1}]..[ORDN] Where [DocEntry] = [U_DocEntry])
                                            when 'NS' then (Select [Serial] From [{1}]..[OINV] Where [DocEntry] = [U_DocEntry])
						                    when 'DE' then (Select [Serial] From [{1}]..[ORPC] Where [DocEntry] = [U_DocEntry])
                                            when 'NE' then (Select [Serial] From [{1}]..[OPCH] Where [DocEntry] = [U_DocEntry])
                                            when 'RM' THEN (Select [Serial] From [{1}]..[OPDN] Where [DocEntry] = [U_DocEntry])
                                            when 'DM' THEN (Select [Serial] From [{1}]..[ORPD] Where [DocEntry] = [U_DocEntry])
                                         end) as [Serial],
                   (case [U_tipoDocumento] 
							                when 'DN' then (Select [SeriesStr] From [{1}]..[ORIN] Where [DocEntry] = [U_DocEntry])
						                    when 'EM' THEN (Select [SeriesStr] From [{1}]..[ODLN] Where [DocEntry] = [U_DocEntry])
						                    when 'DT' then (Select [SeriesStr] From [{1}]..[ORDN] Where [DocEntry] = [U_DocEntry])
                                            when 'NS' then (Select [SeriesStr] From [{1}]..[OINV] Where [DocEntry] = [U_DocEntry])
						                    when 'DE' then (Select [SeriesStr] From [{1}]..[ORPC] Where [DocEntry] = [U_DocEntry])
                                            when 'NE' then (Select [SeriesStr] From [{1}]..[OPCH] Where [DocEntry] = [U_DocEntry])
                                            when 'RM' THEN (Select [SeriesStr] From [{1}]..[OPDN] Where [DocEntry] = [U_DocEntry])
                                            when 'DM' THEN (Select [SeriesStr] From [{1}]..[ORPD] Where [DocEntry] = [U_DocEntry])
                                         end) as [SeriesStr],                                                 
	                (case [U_tipoDocumento] 
							                when 'DN' then (Select [SeqCode] From [{1}]..[ORIN] Where [DocEntry] = [U_DocEntry])
						                    when 'EM' THEN (Select [SeqCode] From [{1}]..[ODLN] Where [DocEntry] = [U_DocEntry])
						                    when 'DT' then (Select [SeqCode] From [{1}]..[ORDN] Where [DocEntry] = [U_DocEntry])
                                            when 'NS' then (Select [SeqCode] From [{1}]..[OINV] Where [DocEntry] = [U_DocEntry])
						                    when 'DE' then (Select [SeqCode] From [{1}]..[ORPC] Where [DocEntry] = [U_DocEntry])
                                            when 'NE' then (Select [SeqCode] From [{1}]..[OPCH] Where [DocEntry] = [U_DocEntry])
                                            when 'RM' THEN (Select [SeqCode] From [{1}]..[OPDN] Where [DocEntry] = [U_DocEntry])
                                            when 'DM' THEN (Select [SeqCode] From [{1}]..[ORPD] Where [DocEntry] = [U_DocEntry])
                                         end) as [SeqCode],
	                (case [U_tipoDocumento] 
							                when 'DN' then (Select [U_Justfi] From [{1}]..[ORIN] Where [DocEntry] = [U_DocEntry])
						                    when 'EM' THEN (Select [U_Justfi] From [{1}]..[ODLN] Where [DocEntry] = [U_DocEntry])
						                    when 'DT' then (Select [U_Justfi] From [{1}]..[ORDN] Where [DocEntry] = [U_DocEntry])
                                            when 'NS' then (Select [U_Justfi] From [{1}]..[OINV] Where [DocEntry] = [U_DocEntry])
						                    when 'DE' then (Select [U_Justfi] From [{1}]..[ORPC] Where [DocEntry] = [U_DocEntry])
                                            when 'NE' then (Select [U_Justfi] From [{1}]..[OPCH] Where [DocEntry] = [U_DocEntry])
                                            when 'RM' THEN (Select [U_Justfi] From [{1}]..[OPDN] Where [DocEntry] = [U_DocEntry])
                                            when 'DM' THEN (Select [U_Justfi] From [{1}]..[ORPD] Where [DocEntry] = [U_DocEntry])
                                         end) as [Reason],
	                [U_CreateDate]
    
                From [{1}]..[@SKL25NFE] 
                Where 
	                [U_cdErro] = 102 And [U_inStatus] = 3  ) A
                Where A.[SeqCode] Is Not null And A.[Serial] is not null
					and Not Exists (Select 
						                1 
					                From 
						                [{2}]..[DisablingProcess] T1
					                Where 
							                T1.[CompanyId] = {0} 
						                And T1.[ModelId] = A.[SeqCode] 
						                And T1.[Year] = YEAR(A.[U_CreateDate]) And
						                T1.[SerieStr] = A.[SeriesStr] And
						                T1.[SerialFrom] = A.[Serial] And 
						                T1.[SerialTo] = A.[Serial] )", entidade.ID, entidade.CompanyDb, nomeTabelaInvoice).ConvertSql());
        }
    }
}
