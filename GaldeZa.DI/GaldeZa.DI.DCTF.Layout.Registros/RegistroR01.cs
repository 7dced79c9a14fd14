/*
 * Writes the R01 line of the declaration from the declaration settings and the establishment held
 * in the store. The constructor fixes the record type and the field order. Append fills the fields
 * at write time and writes one line. Most values are copied straight from the settings. The
 * exceptions are the event date, the period bounds, the taxation-form choice and the inactive
 * flag, which are worked out here. The overload that takes a movement list ignores the list and
 * writes the same single line.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.DCTF.Layout.Dados;
using GaldeZa.DI.DCTF.Settings;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaRJ.Campos;
using GaldeZa.DI.Modelo22TextFile.Campos;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;

namespace GaldeZa.DI.DCTF.Layout.Registros
{
    public class RegistroR01 : RegistroDctf, IRegistroMovimentoDctf
    {
        /// <summary>
        /// Read on every Append, so the line reflects the store's state at write time.
        /// </summary>
        private readonly IDctfStore _dctfStore;
        private readonly AlphaGiaSp _tipoRegistro = new AlphaGiaSp("Tipo", 3);
        private readonly NumericoCodigoIdentificacaoModel22 _cnpj = new NumericoCodigoIdentificacaoModel22("CNPJ", 14, true);
        private readonly NumericoAnoMes _anoMesCompetencia = new NumericoAnoMes("Ano e Mes Competência da Declaração", true);
        private readonly NumericoGiaSp _situacao = new NumericoGiaSp("Situação", 1, true);
        private readonly NumericoDataDctf2 _dataEvento = new NumericoDataDctf2("Data de Ocorrência do Evento", true);
        private readonly NumericoDiaMesDctf _inicioPeriodo = new NumericoDiaMesDctf("Início do Período", true);
        private readonly NumericoDiaMesDctf _finalPeriodo = new NumericoDiaMesDctf("Final do Período", true);
        private readonly NumericoGiaSp _retificadora = new NumericoGiaSp("Declaração Retificadora", 1, true);
        private readonly NumericoGiaSp _numeroRecibo = new NumericoGiaSp("Número do Recibo", 12, true);
        private readonly NumericoGiaSp _formaTributacao = new NumericoGiaSp("Forma de Tributação do Lucro", 1, true);
        private readonly NumericoCodigoIdentificacaoModel22 _qualificacao = new NumericoCodigoIdentificacaoModel22("Qualificação da Pessoa Jurídica", 2, true);
        private readonly NumericoGiaSp _pJBalancoBalancete = new NumericoGiaSp("PJ levantou balanço/balancete de suspensão no mês", 1, true);
        private readonly NumericoGiaSp _pJDebitosScp = new NumericoGiaSp("PJ com débitos de SCP a serem declarados", 1, true);
        private readonly NumericoGiaSp _simplesNacional = new NumericoGiaSp("Empresa optante pelo Simples Nacional", 1, true);
        private readonly NumericoGiaSp _pJcprb = new NumericoGiaSp("PJ optante pela CPRB", 1, true);
        private readonly NumericoGiaSp _pjInativaMes = new NumericoGiaSp("PJ inativa no mês da declaração", 1, true);
        private readonly NumericoGiaSp _criterioReconhecimento = new NumericoGiaSp("Critério de Reconhecimento", 1, true);
        private readonly NumericoGiaSp _reservado1 = new NumericoGiaSp("Reseravado", 11, true);
        private readonly NumericoGiaSp _regimeApuracao = new NumericoGiaSp("Regime de Apuração", 1, true);
        private readonly NumericoGiaSp _situacapPjMsDeclaracao = new NumericoGiaSp("Situação da PJ no mês da declaração", 1, true);
        private readonly NumericoGiaSp _anoCalendario2014 = new NumericoGiaSp("ano-calendário de 2014", 1, true);
        private readonly NumericoGiaSp _reservaldo2 = new NumericoGiaSp("Reservado", 10, true);

        /// <summary>
        /// The record type is fixed once here because Append never changes it.
        /// </summary>
        public RegistroR01(IDctfStore dctfStore)
        {
            _dctfStore = dctfStore;
            _tipoRegistro.Value = "R01";
            AddFields();
        }

        /// <summary>
        /// The AddField order is the column order of the line. Moving, adding or removing a call
        /// shifts every later field.
        /// </summary>
        private void AddFields()
        {
            AddField(_tipoRegistro);
            AddField(_cnpj);
            AddField(_anoMesCompetencia);
            AddField(_situacao);
            AddField(_dataEvento);
            AddField(_inicioPeriodo);
            AddField(_finalPeriodo);
            AddField(_retificadora);
            AddField(_numeroRecibo);
            AddField(_formaTributacao);
            AddField(_qualificacao);
            AddField(_pJBalancoBalancete);
            AddField(_pJDebitosScp);
            AddField(_simplesNacional);
            AddField(_pJcprb);
            AddField(_pjInativaMes);
            AddField(_criterioReconhecimento);
            AddField(_reservado1);
            AddField(_regimeApuracao);
            AddField(_situacapPjMsDeclaracao);
            AddField(_anoCalendario2014);
            AddField(_reservaldo2);
        }

        /// <summary>
        /// All fields except the record type are set again on every call, so repeated calls write
        /// identical lines.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            var declaracao = _dctfStore.DeclaracaoDebitoCreditoSetting;
            // The CNPJ is assigned exactly as stored, without the NoSimbols call the header and
            // R02 apply.
            _cnpj.Value = _dctfStore.Estabelecimento.Cnpj;
            _anoMesCompetencia.Value = declaracao.DataInicial;
            _situacao.Value = declaracao.SituacaoId;
            // An original declaration gets a null event date. Otherwise the event date is the last
            // day of DataInicial's month, so a DataInicial on the 10th of a 30-day month gives the
            // 30th of that month.
            if (_dctfStore.SituacaoDctfEnum == SituacaoDctfEnum.TituloOriginal)
                _dataEvento.Value = null;
            else
                _dataEvento.Value = declaracao.DataInicial.LastDayOfMonth();
            // Both period bounds come only from DataInicial's month, and DataFinal is not used. A
            // DataInicial on the 10th of a 31-day month gives day 1 as the start and day 31 as the
            // end.
            _inicioPeriodo.Value = declaracao.DataInicial.FirstDayOfMonth();
            _finalPeriodo.Value = declaracao.DataInicial.LastDayOfMonth();
            _retificadora.Value = declaracao.Retificadora;
            _numeroRecibo.Value = declaracao.NumeroRecibo;
            // The cutoff compares the full DateTime, so a DataInicial on the cutoff date itself
            // already uses FormaTributacaoMitId. Any earlier date uses FormaTributacaoLucroId.
            _formaTributacao.Value = declaracao.DataInicial >= new DateTime(2025, 1, 1) ? declaracao.FormaTributacaoMitId : declaracao.FormaTributacaoLucroId;
            _qualificacao.Value = _dctfStore.QualificacaoPessoaJuridicaDctfEnum;
            _pJBalancoBalancete.Value = declaracao.SuspencaoMes;
            _pJDebitosScp.Value = declaracao.DebitoScp;
            _simplesNacional.Value = declaracao.OptanteSimplesNacional;
            _pJcprb.Value = declaracao.OptantePeloCprb;
            // The inactive flag is always written as zero, whatever the settings hold.
            _pjInativaMes.Value = 0m;
            _criterioReconhecimento.Value = declaracao.CriterioReconhecimentoId;
            _regimeApuracao.Value = declaracao.RegimeApuracaoId;
            _situacapPjMsDeclaracao.Value = declaracao.SituacaoPessoaJuridicaId;
            _anoCalendario2014.Value = declaracao.AnoCalendario2014Id;
            AppendLine(stringBuilder);
        }

        /// <summary>
        /// Lets this record be handled through IRegistroMovimentoDctf. The movement list is ignored
        /// and the output matches the single-argument Append.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<MovDctfRegistro> movimentoDctfs)
        {
            Append(stringBuilder);
        }
    }
}
