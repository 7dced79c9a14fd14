/*
 * Builds the DAPI master record: passes "00" to the base and keeps the movement records it is
 * given as its children. Its field objects are created once and registered with the base by the
 * constructor. Append fills them again from the IDapiStore on each call, so the store must hold
 * the declaration data first. Append then asks each child, in list order, to write into the
 * builder that AppendLine gives its callback, logging managed memory around each child.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DAPI.Settings;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;
using Alpha = GaldeZa.DI.Sped.Campos.Alpha;

namespace GaldeZa.DI.DAPI
{
    public class RegistroMestre : RegistroDapi
    {

        /// <summary>
        /// These are the same child instances the constructor hands to AddRecords, kept here so
        /// Append can run them in list order.
        /// </summary>
        private readonly List<IRegistroMovimentoGia> _registroMovimentoGia;
        private readonly IDapiStore _dapiStore;

        private readonly AlphaDapiZerosAEsquerda _inscricaoEstadual = new AlphaDapiZerosAEsquerda("InscricaoEstadual", 13, false, false);
        private readonly NumericoDataGiaSp _anoMesDia = new NumericoDataGiaSp("AnoMesDiaReferencia", true, 8);
        private readonly NumericoDia _diaInical = new NumericoDia("DiaInicialReferencia", true);
        private readonly Alpha _modeloDapi = new Alpha("Modelo DAPI", 2, false, false);
        private readonly Alpha _substituicao = new Alpha("Substituicao", 1, false, false);
        private readonly NumericoCodigoIdentificacaoGiaSp _cae = new NumericoCodigoIdentificacaoGiaSp("CAE", 7, false);
        private readonly NumericoCodigoIdentificacaoGiaSp _desmembramentoCae = new NumericoCodigoIdentificacaoGiaSp("Desmenbramento", 2, false);
        private readonly NumericoGiaSp _regimeRecolhimento = new NumericoGiaSp("Regime", 2, false);
        private readonly Alpha _regimeFiscalizacao = new Alpha("Regime Fiscalizacao", 1, false, false);
        private readonly NumericoDataDapi _dataLimite = new NumericoDataDapi("Data limite", true, "ddMMyyyy", "00000000");
        private readonly Alpha _fundese = new Alpha("Fundese", 1, false, false);
        private readonly Alpha _dapiComMovimento = new Alpha("Com Movimento", 1, false, false);
        private readonly Alpha _movimentoCafe = new Alpha("Cafe", 1, false, false);
        private readonly NumericoCodigoIdentificacaoGiaSp _cnae = new NumericoCodigoIdentificacaoGiaSp("Cnae", 7, false);
        private readonly NumericoCodigoIdentificacaoGiaSp _desmembramentoCnae = new NumericoCodigoIdentificacaoGiaSp("Desmembramento Cnae", 2, true);
        private readonly Alpha _termoAceite = new Alpha("Termo Aceite", 1, false, false);

        private readonly ILog _log = LogFactory.GetLog<RegistroMestre>();

        /// <summary>
        /// A null list makes the ToList call throw ArgumentNullException. An empty list still gives
        /// a master line, but with no children written.
        /// </summary>
        public RegistroMestre(IDapiStore dapiStore, List<IRegistroMovimentoGia> registroMovimentoGia) : base("00")
        {
            _dapiStore = dapiStore;
            _registroMovimentoGia = registroMovimentoGia;
            // The order of the AddField calls is the order in which the base receives the fields.
            this.AddFields();
            AddRecords(registroMovimentoGia.ToList<IRegistroGia>());
        }

        private void AddFields()
        {
            AddField(_inscricaoEstadual);
            AddField(_anoMesDia);
            AddField(_diaInical);
            AddField(_modeloDapi);
            AddField(_substituicao);
            AddField(_cae);
            AddField(_desmembramentoCae);
            AddField(_regimeRecolhimento);
            AddField(_regimeFiscalizacao);
            AddField(_dataLimite);
            AddField(_fundese);
            AddField(_dapiComMovimento);
            AddField(_movimentoCafe);
            AddField(_cnae);
            AddField(_desmembramentoCnae);
            AddField(_termoAceite);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            var entidade = _dapiStore.Entidade;

            // Every field is overwritten on each call, so output reflects the store at Append
            // time, not at construction.
            _inscricaoEstadual.Value = entidade.IE.NoSimbols();
            _anoMesDia.Value = _dapiStore.DataFinal;
            _diaInical.Value = _dapiStore.DataInicio;
            _modeloDapi.Value = "D1";
            _substituicao.Value = _dapiStore.SubstituiDeclaracaoEntregue ? "S" : "N";
            // CAE and its split are fixed zeros, while CNAE is taken from the entity.
            _cae.Value = "0000000";
            _desmembramentoCae.Value = "00";
            _regimeRecolhimento.Value = _dapiStore.RegimeDeRecolhimetoEnum;
            _regimeFiscalizacao.Value = _dapiStore.RegimeEspecialFiscal ? "S" : "N";
            // The date is set only when the special regime flag is on and a date exists. If the
            // flag is on and there is no date, the field is null.
            _dataLimite.Value = _dapiStore.RegimeEspecialFiscal && _dapiStore.DataLimitePagamento.HasValue ? _dapiStore.DataLimitePagamento.Value : (object)null;
            _fundese.Value = _dapiStore.Fundese ? "S" : "N";
            // The flag is inverted: DapiSemMovimento true writes "N" and false writes "S".
            _dapiComMovimento.Value = _dapiStore.DapiSemMovimento ? "N" : "S";
            _movimentoCafe.Value = _dapiStore.MovimentacaoCafe ? "S" : "N";
            // A null or empty CnaeId is written as "0".
            _cnae.Value = string.IsNullOrEmpty(entidade.CnaeId) ? "0" : entidade.CnaeId;
            _desmembramentoCnae.Value = "00";
            _termoAceite.Value = _dapiStore.TermoAceite ? "S" : "N";

            AppendLine(stringBuilder, builder =>
            {
                _registroMovimentoGia.ForEach(c =>
                {
                    // Integer division by 1,048,576 means 5,500,000 bytes logs as 5, and anything
                    // under one megabyte logs as 0. Passing false measures without forcing a
                    // collection.
                    _log.InfoFormat($"Inicio [{c.RecordName}] Consumo MB [{(GC.GetTotalMemory(false) / (1024 * 1024))}] ");
                    c.Append(builder);
                    _log.InfoFormat($"FIM [{c.RecordName}] Consumo MB [{(GC.GetTotalMemory(false) / (1024 * 1024))}] ");
                });
            });
        }
    }
}
