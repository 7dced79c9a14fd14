/*
 * Serves the fiscal-analysis export from its own parameters. ObterMovimentos loads the entity
 * once, converts the requested operations, and runs the general movement query with the period,
 * computer and user. It then copies the entity's RazaoSocial, CNPJ, IE and UF onto every returned
 * movement. ObterUtilizacao converts the company's SAP usages into UtilizacaoDoSap items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Helpers;
using GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais;
using GaldeZa.Dominio.Sbo.Utilizacao;

namespace GaldeZa.DI.AnaliseFiscal
{
    /// <summary>O repositório da análise fiscal pelos parâmetros da exportação: os movimentos que a procedure de movimentos gera, com os dados da entidade, e as utilizações do SAP.</summary>
    public partial class AnaliseDeMovimentoFiscalRepository : IAnaliseDeMovimentoFiscalRepositorio
    {
        public List<AnaliseDeMovimentoFiscal> ObterMovimentos(ParametrosAnaliseFiscal parametros)
        {
            var entidade = DBTaxOne.GetByKey<Entidade>(parametros.EntidadeId, "Entidade");
            // The cast goes through int, so each operation becomes the IndicadorOperacaoEnum value
            // with the same number. Both enums must keep matching numbers.
            var operacoes = parametros.Operacao.Select(o => (Sped.IndicadorOperacaoEnum)(int)o).ToArray();
            var movimentos = ObterMovimentos(new MovimentoFiscalParametros(parametros.EntidadeId, string.Empty, operacoes, parametros.DataInicial, parametros.DataFinal) { Computador = parametros.Computador, Usuario = parametros.Usuario });
            movimentos.ForEach(m =>
            {
                m.RazaoSocialEntidade = entidade.RazaoSocial;
                m.CNPJEntidade = entidade.CNPJ;
                m.IEEntidade = entidade.IE;
                m.UFEntidade = entidade.UF;
            });
            return movimentos;
        }

        /// <summary>
        /// A key that Convert.ToInt32 cannot convert throws, and no list is returned.
        /// </summary>
        public List<UtilizacaoDoSap> ObterUtilizacao(ParametrosAnaliseFiscal parametros) =>
            ObterUtilizacoesSAP(parametros.CompanyDB).Select(u => new UtilizacaoDoSap { ID = Convert.ToInt32(u.Key), Usage = u.Value }).ToList();
    }
}
