using System;
using System.Collections.Generic;
using GaldeZa.Dominio.FonteDeDadosFiscais.Dmed;
using GaldeZa.Dominio.Sbo;
using GaldeZa.Dominio.Sbo.Empresas;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace GaldeZa.Infra.FonteDeDadosFiscais.Dmed
{
    /// <summary>
    /// As notas de saída (OINV) da filial na empresa do SAP Business One que a Dmed lê: o modelo (ONFM), a situação (02 se cancelada; o documento de cancelamento, CANCELED 'C', fica de fora),
    /// a chave de acesso, o tomador com o seu CPF (INV12) e o valor pago: o total da nota no período, ou, pela data de pagamento,
    /// a soma do que os recebimentos do período (ORCT, RCT2) aplicaram nela.
    /// </summary>
    public class TodosOsMovimentosDaDmed : ITodosOsMovimentosDaDmed
    {
        private readonly IEmpresaDoSapConectada _empresa;

        public TodosOsMovimentosDaDmed(IEmpresaDoSapConectada empresa)
        {
            _empresa = empresa;
        }

        public List<DmedMovimento> ObterMovimentosDmed(int bplId, DateTime dataInicial, DateTime dataFinal, bool filtrarNotasDeSaidaPorDataDePagamento)
        {
            return Connection.Instance.Query(Consulta(_empresa.CompanyDb, bplId, dataInicial, dataFinal, filtrarNotasDeSaidaPorDataDePagamento), reader => new DmedMovimento
            {
                ObjType = 13,
                DocEntry = Convert.ToInt32(reader["DocEntry"]),
                Modelo = Convert.ToString(reader["Modelo"]),
                Situacao = Convert.ToString(reader["Situacao"]),
                ChaveAutenticacao = Convert.ToString(reader["Chave"]),
                Nome = Convert.ToString(reader["CardName"]),
                Cpf = Convert.ToString(reader["Cpf"]),
                ValorPago = reader["ValorPago"] is DBNull ? 0m : Convert.ToDecimal(reader["ValorPago"])
            });
        }

        public static string Consulta(string companyDb, int bplId, DateTime dataInicial, DateTime dataFinal, bool porDataDePagamento)
        {
            var periodo = $"BETWEEN {LiteraisSql.Data(dataInicial)} AND {LiteraisSql.Data(dataFinal)}";
            var valor = porDataDePagamento
                ? $"(SELECT SUM(P.{"SumApplied".Quote()}) FROM {companyDb.TblFullName("RCT2")} P INNER JOIN {companyDb.TblFullName("ORCT")} R ON R.{"DocEntry".Quote()} = P.{"DocNum".Quote()} " +
                  $"WHERE P.{"DocEntry".Quote()} = H.{"DocEntry".Quote()} AND P.{"InvType".Quote()} = '13' AND R.{"Canceled".Quote()} <> 'Y' AND R.{"DocDate".Quote()} {periodo})"
                : $"H.{"DocTotal".Quote()}";
            var filtro = porDataDePagamento ? $"{valor} > 0" : $"H.{"DocDate".Quote()} {periodo}";
            var filial = bplId > 0 ? $" AND H.{"BPLId".Quote()} = {bplId}" : string.Empty;
            return $"SELECT H.{"DocEntry".Quote()}, F.{"NfmCode".Quote()} AS {"Modelo".Quote()}, CASE WHEN H.{"CANCELED".Quote()} = 'Y' THEN '02' ELSE '00' END AS {"Situacao".Quote()}, " +
                   $"H.{"U_ChaveAcesso".Quote()} AS {"Chave".Quote()}, H.{"CardName".Quote()}, X.{"TaxId4".Quote()} AS {"Cpf".Quote()}, {valor} AS {"ValorPago".Quote()} " +
                   $"FROM {companyDb.TblFullName("OINV")} H " +
                   $"LEFT JOIN {companyDb.TblFullName("ONFM")} F ON F.{"AbsEntry".Quote()} = H.{"Model".Quote()} " +
                   $"LEFT JOIN {companyDb.TblFullName("INV12")} X ON X.{"DocEntry".Quote()} = H.{"DocEntry".Quote()} " +
                   $"WHERE H.{"CANCELED".Quote()} <> 'C' AND {filtro}{filial} ORDER BY H.{"DocEntry".Quote()}";
        }
    }
}
