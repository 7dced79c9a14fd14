/*
 * Parameters and loaded data for a DAPI declaration: entity, period, collection regime, yes-or-no
 * declaration flags, staff, payroll and energy figures, taxes, ICMS summaries, adjustments with
 * their UF and linked movements, and the movements themselves. The methods split movements into
 * entries and exits, look up adjustment values by SEFAZ code and tax type, return a
 * presumed-credit ICMS value and map UtilizacaoProcesso lists to id arrays.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.DAPI.Settings
{
    public interface IDapiStore
    {
        int EntidadeId { get; set; }
        DateTime DataInicio { get; set; }
        DateTime DataFinal { get; set; }
        Entidade Entidade { get; set; }

        /// <summary>
        /// A regime left unset holds 0, which matches no RegimeRecolhimetoEnum member.
        /// </summary>
        RegimeRecolhimetoEnum RegimeDeRecolhimetoEnum { get; set; }
        bool Fundese { get; set; }
        bool RegimeEspecialFiscal { get; set; }
        bool EscrituraCentralizada { get; set; }
        bool DapiSemMovimento { get; set; }
        bool SubstituiDeclaracaoEntregue { get; set; }
        bool MovimentacaoCafe { get; set; }
        int QuantidadeFuncionarios { get; set; }
        decimal ValorFolhaPagamento { get; set; }
        int EnergiaEletrica { get; set; }
        bool ProdutorRural { get; set; }
        bool TermoAceite { get; set; }
        Estabelecimento Estabelecimento { get; set; }
        bool ehCreditoPresumidoICMS { get; set; }
        List<Imposto> Impostos { get; set; }
        /// <summary>
        /// Same int[] shape that ObterUtilizacoes returns.
        /// </summary>
        int[] IdsUtilizacoesConfiguradas { get; set; }
        ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }
        List<ApuracaoPeriodoResumo> ResumoApuracaoIcmsSt { get; set; }
        List<AjusteApuracaoMovimento> AjusteApuracaoIcms { get; set; }
        List<AjusteApuracao> AjusteApuracaos { get; set; }
        List<AjusteApuracaoUF> AjusteApuracaoUfs { get; set; }
        List<MovimentoAjusteVinculado> MovimentosAjustesVinculados { get; set; }
        List<Movimento> Movimentos { get; set; }
        /// <summary>
        /// Nullable, so a payment deadline may be absent.
        /// </summary>
        DateTime? DataLimitePagamento { get; set; }

        IEnumerable<Movimento> ObterMovimentosEntrada();
        IEnumerable<Movimento> ObterMovimentosSaidas();
        decimal BuscaAjustesApuracaoCodigoSefaz(string codigoSefaz, int impostoTipoId);
        void LoadMovimento();

        decimal BuscaValorICMSCreditoPresumido();
        int[] ObterUtilizacoes(List<UtilizacaoProcesso> utilizacoes);
    }

    /// <summary>
    /// Codes are explicit and gapped: 1, 3, 29, 30, 40, 41, then Faixa1 to Faixa10 run 42 to 51, so
    /// Faixa10 is 51.
    /// </summary>
    public enum RegimeRecolhimetoEnum
    {
        DebitoCredito = 1,
        IsentoImune = 3,
        MicroProdutor = 29,
        ProdutorPequenoPorte = 30,
        MicroEmpresa = 40,
        MicroEmpresaIsncricaoColetiva = 41,
        Faixa1 = 42,
        Faixa2 = 43,
        Faixa3 = 44,
        Faixa4 = 45,
        Faixa5 = 46,
        Faixa6 = 47,
        Faixa7 = 48,
        Faixa8 = 49,
        Faixa9 = 50,
        Faixa10 = 51

    }
}
