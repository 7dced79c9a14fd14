/*
 * Everything for generating a DCTF: entity and declaration ids, period, establishment and setting,
 * DCTF and MIT choices for situation, qualification, taxation and regime, yes-or-no flags, receipt
 * number, accountant and responsible person, and municipalities. Movement data comes in monthly
 * and quarterly (Trim) pairs, beside suspension lists, suspended debts and special events. Methods
 * resolve a municipality by IBGE code, load movements, read registers by declaration id and import
 * movements for an establishment and range.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.DCTF.Settings;
using GaldeZa.DI.DCTF.Settings.enums;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.DCTF.Layout
{
    public interface IDctfStore
    {
        int EntidadeId { get; set; }
        int DctfId { get; set; }
        DateTime DataInicio { get; set; }
        DateTime DataFinal { get; set; }
        Estabelecimento Estabelecimento{ get; set; }
        DeclaracaoDebitoCreditoSetting DeclaracaoDebitoCreditoSetting { get; set; }
        SituacaoDctfEnum SituacaoDctfEnum { get; set; }
        QualificacaoPessoaJuridicaDctfEnum QualificacaoPessoaJuridicaDctfEnum { get; set; }
        FormaTributacaoLucroDctfEnum FormaTributacaoLucroDctfEnum { get; set; }
        QualificacaoPessoaJuridicaMITEnum QualificacaoPessoaJuridicaMITEnum { get; set; }
        FormaTributacaoMITEnum FormaTributacaoLucroMITEnum { get; set; }
        SituacaoPessoaJuridicaDctfEnum SituacaoPessoaJuridicaDctfEnum { get; set; }
        AnoCalendario2014DctfEnum AnoCalendario2014DctfEnum { get; set; }
        CriterioReconhecimentoDctfEnum CriterioReconhecimentoDctfEnum { get; set; }
        RegimeApuracaoDctfEnum RegimeApuracaoDctfEnum { get; set; }
        PeriodoSemMovimentacaoEnum PeriodoSemMovimentacaoEnum { get; set; }
        /// <summary>
        /// Holds one Contabilista despite the plural name.
        /// </summary>
        Contabilista Contabilistas { get; set; }
        Responsavel Responsavel { get; set; }
        List<TabelasTemporarias.Municipio> Municipios { get; set; }
        bool OptanteSimplesNacional { get; set; }
        bool SuspencaoMes { get; set; }
        bool DebitoScp { get; set; }
        bool OptantePeloCprb { get; set; }
        bool Retificadora { get; set; }
        string NumeroRecibo { get; set; }

        string GetMunicipio(string codigoIbge);
        void LoadMovimento();
        List<MovDctfRegistro> MovimentoRegistroDctfs { get; set; }
        List<MovDctfRegistroTrim> MovimentoRegistroDctfsTrim { get; set; }
        List<MovimentoDctf> MovimentoDctfs { get; set; }
        List<MovimentoDctfTrim> MovimentoDctfsTrim { get; set; }

        /// <summary>
        /// The monthly and Trim readers take the same declaration id and differ only in their
        /// result type.
        /// </summary>
        List<MovDctfRegistro> GetDctf(int dctfid);
        List<MovDctfRegistroTrim> GetDctfTrim(int dctfid);

        /// <summary>
        /// Parameters match IMovDctfRepository.GetAll except for the process-origin argument.
        /// </summary>
        List<MovimentoDctf> ImportDctf(int estabelecimento, TipoDataReceitaCaixaEnum tipoData,
            DateTime dataInicial, DateTime dataFinal);

        List<ListaSuspensoes> ListasSuspensoes { get; set; }
        List<ListaDebitosSuspensos> ListasDebitosSuspensos { get; set; }
        List<EventosEspeciais> ListaEventosEspeciais { get; set; }
    }
}
