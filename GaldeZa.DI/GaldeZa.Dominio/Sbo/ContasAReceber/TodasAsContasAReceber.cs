/*
 * Gets receipts by running the payable query and grouping logic of TodasAsContasAPagar against
 * ORCT and RCT2. It then copies each result into the receivable types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Dominio.Sbo.ContasAPagar;
using GaldeZa.Dominio.Sbo.Empresas;

namespace GaldeZa.Dominio.Sbo.ContasAReceber
{
    /// <summary>Os recebimentos (ORCT) não cancelados da filial no período, com as parcelas que receberam (RCT2).</summary>
    public class TodasAsContasAReceber : ITodasAsContasAReceber
    {
        private readonly IEmpresaDoSapConectada _empresa;

        public TodasAsContasAReceber(IEmpresaDoSapConectada empresa)
        {
            _empresa = empresa;
        }

        public List<CabecalhoContasAReceber> ObterTodasContasAReceberPorPeriodo(DateTime dataInicial, DateTime dataFinal, int bplId)
        {
            // DocDate is read by the shared query but has no target here, so it is dropped. Line
            // lists are copied field by field, so an empty one stays empty.
            return TodasAsContasAPagar.Obter(TodasAsContasAPagar.Consulta(_empresa.CompanyDb, "ORCT", "RCT2", dataInicial, dataFinal, bplId))
                .Select(r => new CabecalhoContasAReceber
                {
                    DocEntry = r.DocEntry,
                    DocNum = r.DocNum,
                    TaxDate = r.TaxDate,
                    DocTotal = r.DocTotal,
                    Comments = r.Comments,
                    LinhasContasAReceber = r.LinhasContasAPagar
                        .Select(l => new LinhaContasAReceber { DocNum = l.DocNum, DocEntry = l.DocEntry, InvType = l.InvType, InstId = l.InstId, SumApplied = l.SumApplied })
                        .ToList()
                }).ToList();
        }
    }
}
