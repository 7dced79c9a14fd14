/*
 * Loads and imports detail records for one PIS/COFINS setting. ObterRegistrosM200 reads the M200
 * records that match the setting's entity, period and id, and fills each record's M210 children
 * before returning them. SalvarPorPlanilha takes spreadsheet tables already turned into
 * DataTables, picks the one named after the M230 table, and writes one M230 row per data row under
 * a given M210 parent. The two methods share no state, and the parent passed to the import must
 * already carry its Id.
 */
using Obberel.DI;

using System.Collections.Generic;
using System.Data;
using System.Linq;

using GaldeZa.DI.Sped.Repositories;

namespace GaldeZa.DI.PisCofins.Settings.Servicos
{
    public class RegistroM230ContribuicoesServico : IRegistroM230ContribuicoesServico
    {
        /// <summary>
        /// Filters on entity id, on DocDate bounded by the setting's DataInicial and DataFinal, and
        /// on the setting id. It then calls LoadListM210 on every result, one load per record, so
        /// callers get parents with their M210 lists filled.
        /// </summary>
        public List<PisCofinsM200> ObterRegistrosM200(PisCofinsSetting pisCofinsSetting)
        {
            var m200 = DBTaxOne.CreateObject<PisCofinsM200>();
            TableQuery query = new TableQuery(m200, false);
            query.Where.Add(new QueryParam(m200.Collumns[PisCofinsM200.FieldsName.EntidadeId], pisCofinsSetting.EntidadeId));
            query.Where.Add(new QueryParam(m200.Collumns[PisCofinsM200.FieldsName.DocDate], pisCofinsSetting.DataInicial, pisCofinsSetting.DataFinal));
            query.Where.Add(new QueryParam(m200.Collumns[PisCofinsM200.FieldsName.PisCofinsSettingId], pisCofinsSetting.Id));
            var lista = m200.FillCollection<PisCofinsM200>(query);
            lista.ForEach(c =>
            {
                c.LoadListM210();
            });
            return lista;
        }

        public void SalvarPorPlanilha(IEnumerable<DataTable> tabelas, PisCofinsM210 m210Pai, PisCofinsSetting pisCofinsSetting)
        {
            // Only the first table whose name equals the M230 table name is used. If no table
            // matches, the method returns and nothing is written.
            var tabela = tabelas.FirstOrDefault(t => t.TableName == PisCofinsM230.Definition.TableName);
            if (tabela == null)
                return;

            List<PisCofinsM230> linhas = new List<PisCofinsM230>();
            foreach (DataRow linha in tabela.Rows)
            {
                // The parent id, the entity and the social contribution code come from the
                // arguments, not from the sheet, so every imported row belongs to m210Pai and
                // matches its code.
                var m230 = DBTaxOne.CreateObject<PisCofinsM230>();
                m230.PisCofinsM210Id = m210Pai.Id;
                m230.EntidadeId = pisCofinsSetting.EntidadeId;
                m230.CodigoContribSocial = m210Pai.CodigoContribSocial;
                m230.GeradoAutomatico = false;
                // Cells are looked up by the FieldsDescription captions, so the sheet's column
                // headers must match those captions and not the column names.
                m230.DocDate = linha.ObterStringParaData(PisCofinsM230.FieldsDescription.DocDate);
                m230.Cnpj = linha.ObterValorString(PisCofinsM230.FieldsDescription.Cnpj);
                m230.CodigoTipoCredito = linha.ObterStringParaInt(PisCofinsM230.FieldsDescription.CodigoTipoCredito);
                m230.ValorVenda = linha.ObterValorDecimal(PisCofinsM230.FieldsDescription.ValorVenda);
                m230.ValorNaoRecebido = linha.ObterValorDecimal(PisCofinsM230.FieldsDescription.ValorNaoRecebido);
                m230.ValorContribDiferida = linha.ObterValorDecimal(PisCofinsM230.FieldsDescription.ValorContribDiferida);
                m230.ValorCreditoDiferido = linha.ObterValorDecimal(PisCofinsM230.FieldsDescription.ValorCreditoDiferido);
                linhas.Add(m230);
            }
            // Saving happens once, after the loop, so a row that fails to convert stops the import
            // before anything is written. An empty table passes an empty list.
            DBTaxOne.SaveLines(linhas);
        }
    }
}
