/*
 * Builds the record-type "10" line with code 08700. It carries the state registration, the period
 * dates and the prior period's credit balance from the store's ICMS summary. The fields are
 * created once and registered in the constructor. Each Append rewrites all five values from the
 * injected IDapiStore, then emits the line through AppendLine.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.DAPI.Settings;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DAPI
{
    public class Campo87 : RegistroDapi, IRegistroMovimentoGia
    {
        private readonly IDapiStore _dapiStore;

        private readonly AlphaDapiZerosAEsquerda _inscricaoEstadual =
            new AlphaDapiZerosAEsquerda("InscricaoEstadual", 13);

        private readonly NumericoDataGiaSp _anoMesDia = new NumericoDataGiaSp("AnoMesDiaReferencia", true, 8);

        private readonly NumericoDia _diaInical = new NumericoDia("DiaInicialReferencia", true);

        private readonly NumericoCodigoIdentificacaoGiaSp _registro =
            new NumericoCodigoIdentificacaoGiaSp("registro", 5, true);

        /// <summary>
        /// Despite its field name, this field is filled with ValorSaldoCredorAnterior, copied
        /// unchanged from the summary.
        /// </summary>
        private readonly NumericoGiaSp _saldoIncentivoCulturaPeriodoAnterior =
            new NumericoGiaSp("PeriodoAnteriroCultura", 15, true, true, 2);

        public Campo87(IDapiStore dapiStore) : base("10")
        {
            _dapiStore = dapiStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_inscricaoEstadual);
            AddField(_anoMesDia);
            AddField(_diaInical);
            AddField(_registro);
            // Fields are registered in this order: registration, end date, start day, code,
            // amount.
            AddField(_saldoIncentivoCulturaPeriodoAnterior);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            var entidade = _dapiStore.Entidade;
            var valores = _dapiStore.ResumoApuracaoIcms;

            _inscricaoEstadual.Value = entidade.IE.NoSimbols();
            _anoMesDia.Value = _dapiStore.DataFinal;
            _diaInical.Value = _dapiStore.DataInicio;
            _registro.Value = "08700";
            _saldoIncentivoCulturaPeriodoAnterior.Value = valores.ValorSaldoCredorAnterior;

            AppendLine(stringBuilder);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Only the single-argument Append is usable; this overload always throws.
            throw new NotSupportedException();
        }
    }
}
