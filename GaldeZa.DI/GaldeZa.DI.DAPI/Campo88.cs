/*
 * Writes one DAPI line with the ICMS total of the period's entry movements. The constructor keeps
 * the store and registers five field objects. Append reads the state registration, the period
 * dates and the entry movements from IDapiStore, sets each field's Value, then calls AppendLine on
 * the given builder.
 */
using System;
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.DAPI.Settings;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;

namespace GaldeZa.DI.DAPI
{
    public class Campo88 : RegistroDapi, IRegistroMovimentoGia
    {
        private readonly IDapiStore _dapiStore;

        private readonly AlphaDapiZerosAEsquerda _inscricaoEstadual =
            new AlphaDapiZerosAEsquerda("InscricaoEstadual", 13);

        private readonly NumericoDataGiaSp _anoMesDia = new NumericoDataGiaSp("AnoMesDiaReferencia");

        private readonly NumericoDia _diaInical = new NumericoDia("DiaInicialReferencia");

        private readonly NumericoCodigoIdentificacaoGiaSp _registro = new NumericoCodigoIdentificacaoGiaSp("registro");

        private readonly NumericoGiaSp _icmsEntradas = new NumericoGiaSp("IcmsEntradas", 15, true, true, 2);


        public Campo88(IDapiStore dapiStore) : base("10")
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
            AddField(_icmsEntradas);
        }


        public override void Append(IStringBuilder stringBuilder)
        {
            var entidade = _dapiStore.Entidade;
            var movimentos = _dapiStore.ObterMovimentosEntrada().ToList();
            var resumo = _dapiStore.ResumoApuracaoIcms;

            // Symbols are stripped from the IE before it goes into the 13-character field.
            _inscricaoEstadual.Value = entidade.IE.NoSimbols();
            _anoMesDia.Value = _dapiStore.DataFinal;
            _diaInical.Value = _dapiStore.DataInicio;
            _registro.Value = "08800";
            // Sums ValorIcms over the entry movements; when ehCreditoPresumidoICMS is true,
            // movements whose Utilizacao is in IdsUtilizacoesConfiguradas are skipped. Example:
            // 100 with Utilizacao A and 50 with B, configured {B}: true gives 100, false gives
            // 150; no movements gives 0.
            _icmsEntradas.Value = _dapiStore.ehCreditoPresumidoICMS
                ? movimentos.Where(c=>!_dapiStore.IdsUtilizacoesConfiguradas.Contains(c.Utilizacao)).Sum(c => c.ValorIcms)
                : movimentos.Sum(c => c.ValorIcms);

            AppendLine(stringBuilder);
        }
    }
}
