/*
 * Mirrors the M230 service for the M600 family. ObterRegistrosM600 fetches the M600 records of a
 * setting's entity, date range and id, each with its M610 list loaded. SalvarPorPlanilha turns the
 * rows of the sheet table named after M630 into M630 records hung under one M610 parent. The
 * parent must already have been saved, because its Id becomes the foreign key of each new row.
 */
using Obberel.DI;

using System.Collections.Generic;
using System.Data;
using System.Linq;

using GaldeZa.DI.Sped.Repositories;

namespace GaldeZa.DI.PisCofins.Settings.Servicos
{
    public class RegistroM630ContribuicoesServico : IRegistroM630ContribuicoesServico
    {
        /// <summary>
        /// The same three filters apply: entity, DocDate between the setting's start and end dates,
        /// and setting id. LoadListM610 then runs once per returned record, so the cost grows with
        /// the number of M600 rows.
        /// </summary>
        public List<PisCofinsM600> ObterRegistrosM600(PisCofinsSetting pisCofinsSetting)
        {
            var m600 = DBTaxOne.CreateObject<PisCofinsM600>();
            TableQuery query = new TableQuery(m600, false);
            query.Where.Add(new QueryParam(m600.Collumns[PisCofinsM600.FieldsName.EntidadeId], pisCofinsSetting.EntidadeId));
            query.Where.Add(new QueryParam(m600.Collumns[PisCofinsM600.FieldsName.DocDate], pisCofinsSetting.DataInicial, pisCofinsSetting.DataFinal));
            query.Where.Add(new QueryParam(m600.Collumns[PisCofinsM600.FieldsName.PisCofinsSettingId], pisCofinsSetting.Id));
            var registros = m600.FillCollection<PisCofinsM600>(query);
            registros.ForEach(c =>
            {
                c.LoadListM610();
            });
            return registros;
        }

        public void SalvarPorPlanilha(IEnumerable<DataTable> tabelas, PisCofinsM610 m610Pai, PisCofinsSetting pisCofinsSetting)
        {
            // Without a table named like the M630 definition, the import is a no-op. Only the
            // first such table counts.
            var tabela = tabelas.FirstOrDefault(t => t.TableName == PisCofinsM630.Definition.TableName);
            if (tabela == null)
                return;

            List<PisCofinsM630> linhas = new List<PisCofinsM630>();
            foreach (DataRow linha in tabela.Rows)
            {
                // Each row inherits the entity from the setting and the contribution code from
                // m610Pai, and GeradoAutomatico is set to false.
                var m630 = DBTaxOne.CreateObject<PisCofinsM630>();
                m630.PisCofinsM610Id = m610Pai.Id;
                m630.EntidadeId = pisCofinsSetting.EntidadeId;
                m630.CodigoContribSocial = m610Pai.CodigoContribSocial;
                m630.GeradoAutomatico = false;
                // Values are read by the caption in FieldsDescription, so renaming a caption
                // changes which sheet column the import expects.
                m630.DocDate = linha.ObterStringParaData(PisCofinsM630.FieldsDescription.DocDate);
                m630.Cnpj = linha.ObterValorString(PisCofinsM630.FieldsDescription.Cnpj);
                m630.CodigoTipoCredito = linha.ObterStringParaInt(PisCofinsM630.FieldsDescription.CodigoTipoCredito);
                m630.ValorVenda = linha.ObterValorDecimal(PisCofinsM630.FieldsDescription.ValorVenda);
                m630.ValorNaoRecebido = linha.ObterValorDecimal(PisCofinsM630.FieldsDescription.ValorNaoRecebido);
                m630.ValorContribDiferida = linha.ObterValorDecimal(PisCofinsM630.FieldsDescription.ValorContribDiferida);
                m630.ValorCreditoDiferido = linha.ObterValorDecimal(PisCofinsM630.FieldsDescription.ValorCreditoDiferido);
                linhas.Add(m630);
            }
            // All rows go to the database in one call after conversion, so a conversion error in
            // any row leaves nothing saved.
            DBTaxOne.SaveLines(linhas);
        }
    }
}
