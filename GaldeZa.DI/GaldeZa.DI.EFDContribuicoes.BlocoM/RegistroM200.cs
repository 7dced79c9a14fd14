/*
 * Writes the period's M200 summary lines from the store's M200Records rather than from a parent
 * key. After each line, every child passed to the constructor writes its lines for that record.
 * Children are stored twice: once in the inherited Registros list and once in _registrosFilhos.
 * Append walks only _registrosFilhos, calling the IRegistroFilho overload with the record's
 * M210List. The twelve field objects are registered in output order and overwritten for each
 * record.
 */
using System.Collections.Generic;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoM
{
    public class RegistroM200 : Registro
    {
        readonly Numerico _valorContribNaoCumulativa = new Numerico("VL_TOT_CONT_NC_PER", 19);
        readonly Numerico _valorCreditoDescontadoPeriodoProprio = new Numerico("VL_TOT_CRED_DESC", 19);
        readonly Numerico _valorCreditoDescontadoPeriodoAnterior = new Numerico("VL_TOT_CRED_DESC_ANT", 19);
        readonly Numerico _valorContribNaoCumulativaDevida = new Numerico("VL_TOT_CONT_NC_DEV", 19);
        readonly Numerico _valorRetidoDeduzido = new Numerico("VL_RET_NC", 19);
        readonly Numerico _valorOutrasDeducoes = new Numerico("VL_OUT_DED_NC", 19);
        readonly Numerico _valorContribNaoCumulativaARecolher = new Numerico("VL_CONT_NC_REC", 19);
        readonly Numerico _valorTotalContribCumulativaPeriodo = new Numerico("VL_TOT_CONT_CUM_PER", 19);
        readonly Numerico _valorRetidoDeduzidoPeriodo = new Numerico("VL_RET_CUM", 19);
        readonly Numerico _valorOutrasDeducoesPeriodo = new Numerico("VL_OUT_DED_CUM", 19);
        readonly Numerico _valorContribCumulativaARecolher = new Numerico("VL_CONT_CUM_REC", 19);
        readonly Numerico _valorContribCumulativaARecolherPeriodo = new Numerico("VL_TOT_CONT_REC", 19);

        readonly IContribStore _storeContrib;
        readonly List<IRegistroFilho> _registrosFilhos;

        public RegistroM200(IContribStore storeContrib, List<IRegistroFilho> registrosFilhos) : base("M200")
        {
            _storeContrib = storeContrib;
            _registrosFilhos = registrosFilhos;
            // The same child objects also go into the inherited Registros list, but Append below
            // iterates _registrosFilhos instead.
            registrosFilhos.ForEach(c => Registros.Add(c));
            AddFields();
        }

        void AddFields()
        {
            AddField(_valorContribNaoCumulativa);
            AddField(_valorCreditoDescontadoPeriodoProprio);
            AddField(_valorCreditoDescontadoPeriodoAnterior);
            AddField(_valorContribNaoCumulativaDevida);
            AddField(_valorRetidoDeduzido);
            AddField(_valorOutrasDeducoes);
            AddField(_valorContribNaoCumulativaARecolher);
            AddField(_valorTotalContribCumulativaPeriodo);
            AddField(_valorRetidoDeduzidoPeriodo);
            AddField(_valorOutrasDeducoesPeriodo);
            AddField(_valorContribCumulativaARecolher);
            AddField(_valorContribCumulativaARecolherPeriodo);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The parent key argument is ignored here. An empty M200Records writes no M200 line
            // and calls no child.
            foreach (var m200 in _storeContrib.M200Records)
            {
                _valorContribNaoCumulativa.Value = m200.ValorContribNaoCumulativa;
                _valorCreditoDescontadoPeriodoProprio.Value = m200.ValorCreditoDescontadoPeriodoProprio;
                _valorCreditoDescontadoPeriodoAnterior.Value = m200.ValorCreditoDescontadoPeriodoAnterior;
                _valorContribNaoCumulativaDevida.Value = m200.ValorContribNaoCumulativaDevida;
                _valorRetidoDeduzido.Value = m200.ValorRetidoFontePeriodoNaoCumulativo;
                _valorOutrasDeducoes.Value = m200.ValorOutrasDeducoesNaoCumulativo;
                _valorContribNaoCumulativaARecolher.Value = m200.ValorContribNaoCumulativaRecolherPagar;
                _valorTotalContribCumulativaPeriodo.Value = m200.ValorTotalContribCumulativaPeriodo;
                _valorRetidoDeduzidoPeriodo.Value = m200.ValorRetidoFontePeriodoCumulativo;
                _valorOutrasDeducoesPeriodo.Value = m200.ValorOutrasDeducoesCumulativo;
                _valorContribCumulativaARecolher.Value = m200.ValorContribCumulativaRecolherPagar;
                // VL_TOT_CONT_REC is copied from the record as given. Nothing here derives it
                // from, or checks it against, VL_CONT_NC_REC and VL_CONT_CUM_REC.
                _valorContribCumulativaARecolherPeriodo.Value = m200.ValorTotalContribRecolherPagar;
                // The M200 line must be written before the children run, so that their lines
                // follow it.
                AppendLine(stringBuilder);

                // Each child gets this record's M210List. RegistroM205, for one, ignores that
                // argument and rereads M200Records from the store.
                foreach (var registro in _registrosFilhos)
                    registro.Append(stringBuilder, m200.M210List);
            }
        }
    }
}
