using System;
using System.Collections.Generic;
using GaldeZa.Dominio.ConfiguracoesGerais.Entidades;
using GaldeZa.Dominio.Relatorios.LivrosFiscais.RelatorioSaidasDirb.Modelo;
using GaldeZa.Dominio.Relatorios.LivrosFiscais.RelatorioSaidasDirb.Servico;
using GaldeZa.Dominio.Sbo;
using GaldeZa.Dominio.Sbo.Empresas;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace TaxOne.Infra.FonteDeDadosFiscais.DIRBI
{
    /// <summary>
    /// As linhas das notas de saída (OINV, INV1) da filial da entidade no período, na empresa do SAP Business One: o item, o CST do PIS,
    /// a situação (02 se cancelada; o documento de cancelamento, CANCELED 'C', fica de fora) e a natureza da receita do item (os três primeiros caracteres de ITM3.IncNature).
    /// </summary>
    public class TodosOsDocumentosDaDirby : ITodosOsDocumentosDaDirby
    {
        private readonly IEmpresaDoSapConectada _empresa;
        private readonly ITodasAsEntidades _entidades;

        public TodosOsDocumentosDaDirby(IEmpresaDoSapConectada empresa, ITodasAsEntidades entidades)
        {
            _empresa = empresa;
            _entidades = entidades;
        }

        public List<SaidaDirb> ObterSaidasDIRBI(ParametrosDoLivro parametros)
        {
            var filial = _entidades.ObterPorId(parametros.EntidadeId)?.BusinessPlaceId ?? 0;
            var db = _empresa.CompanyDb;
            var sql = $"SELECT H.{"DocEntry".Quote()}, L.{"ItemCode".Quote()}, L.{"CSTfPIS".Quote()}, CASE WHEN H.{"CANCELED".Quote()} = 'Y' THEN '02' ELSE '00' END AS {"Situacao".Quote()}, " +
                      $"SUBSTRING(N.{"IncNature".Quote()}, 1, 3) AS {"Natureza".Quote()} " +
                      $"FROM {db.TblFullName("OINV")} H INNER JOIN {db.TblFullName("INV1")} L ON L.{"DocEntry".Quote()} = H.{"DocEntry".Quote()} " +
                      $"LEFT JOIN {db.TblFullName("ITM3")} N ON N.{"ItemCode".Quote()} = L.{"ItemCode".Quote()} " +
                      $"WHERE H.{"DocDate".Quote()} BETWEEN {LiteraisSql.Data(parametros.DataInicial)} AND {LiteraisSql.Data(parametros.DataFinal)} " +
                      $"AND H.{"CANCELED".Quote()} <> 'C' AND COALESCE(H.{"BPLId".Quote()}, 0) = {filial} ORDER BY H.{"DocEntry".Quote()}, L.{"LineNum".Quote()}";
            return Connection.Instance.Query(sql, reader => new SaidaDirb
            {
                DocEntry = Convert.ToInt32(reader["DocEntry"]),
                ObjType = 13,
                ItemCode = Convert.ToString(reader["ItemCode"]),
                CstPis = Convert.ToString(reader["CSTfPIS"]),
                Situacao = Convert.ToString(reader["Situacao"]),
                CodigoNaturezaDaReceita = Convert.ToString(reader["Natureza"])
            });
        }
    }
}
