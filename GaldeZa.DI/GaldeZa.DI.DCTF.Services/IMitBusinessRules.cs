/*
 * MIT rules in three groups. PodeGerar checks answer whether IRPJ, CSLL, IRRF, IPI, CPSS and RET
 * may be generated, from the qualification and mostly the taxation form. Formatting methods shape
 * a CNPJ for RET and for IPI and CIDE. DeveIncluir checks decide which optional fields go into
 * debts and headers. A last method maps a suspension list and its debts to a Suspensao.
 */
using System.Collections.Generic;
using GaldeZa.DI.DCTF.Layout;
using GaldeZa.DI.DCTF.Layout.JSON;
using GaldeZa.DI.DCTF.Settings;

namespace GaldeZa.DI.DCTF.Services
{
    public interface IMitBusinessRules
    {
        /// <summary>
        /// The only PodeGerar check that takes the qualification alone, without taxation form.
        /// </summary>
        bool PodeGerarIrpj(QualificacaoPessoaJuridicaMITEnum qualificacao);
        bool PodeGerarCsll(QualificacaoPessoaJuridicaMITEnum qualificacao, FormaTributacaoMITEnum formaTributacao);
        bool PodeGerarIrrf(QualificacaoPessoaJuridicaMITEnum qualificacao, FormaTributacaoMITEnum formaTributacao);
        bool PodeGerarIpi(QualificacaoPessoaJuridicaMITEnum qualificacao, FormaTributacaoMITEnum formaTributacao);
        bool PodeGerarCpss(QualificacaoPessoaJuridicaMITEnum qualificacao, FormaTributacaoMITEnum formaTributacao);
        bool PodeGerarRet(QualificacaoPessoaJuridicaMITEnum qualificacao, FormaTributacaoMITEnum formaTributacao);

        /// <summary>
        /// RET formatting also takes a record type and a debit SCP value, while the IPI and CIDE
        /// variant takes only the CNPJ.
        /// </summary>
        string FormatarCnpjParaRet(string cnpj, string tipoRegistro, string debitoSCPINC);
        string FormatarCnpjParaIpiECide(string cnpj);

        bool DeveIncluirPaDebito(string codigoReceita);
        /// <summary>
        /// Unlike the other include checks, it gets the whole DctfStore besides the tax type.
        /// </summary>
        bool DeveIncluirAnoDebito(string tipoTributo, DctfStore dctfStore);
        bool DeveIncluirCodigoMunicipioOuro(string tipoTributo, string codigoReceita);
        bool DeveIncluirRegimePisCofins(QualificacaoPessoaJuridicaMITEnum qualificacao, FormaTributacaoMITEnum formaTributacao);
        /// <summary>
        /// Takes the special-events list, not a qualification, with the taxation form.
        /// </summary>
        bool DeveIncluirBalancoLucroReal(List<EventosEspeciais> eventoEspecials, FormaTributacaoMITEnum formaTributacao);
        bool DeveIncluirTributacaoLucro(QualificacaoPessoaJuridicaMITEnum qualificacao);

        /// <summary>
        /// Takes a DebitoSuspenso list, a different type from the ListaDebitosSuspensos held by the
        /// store.
        /// </summary>
        Suspensao AplicarRegrasSuspensao(ListaSuspensoes suspensao, List<DebitoSuspenso> debitosSuspensos);
    }
}
