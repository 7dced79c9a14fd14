/*
 * Emits M200 lines from the summary records held by the contribution store. For each record it
 * copies the twelve amounts into shared field objects and writes one line. It then hands that
 * record's M210List to every child writer, so the children's lines follow directly beneath their
 * parent. The field objects are reused for every record, so each iteration assigns all values
 * before AppendLine serialises them. The caller supplies the children; they are registered in the
 * base Registros collection and also kept locally for the nested call.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Dao;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoM
{
    public class RegistroM200 : Registro
    {
        #region Atributos

        /// <summary>
        /// Read only inside Append, so the M200Records list is taken when the block is emitted, not
        /// when the writer is built.
        /// </summary>
        private readonly IContribStore _storeContrib;

        /// <summary>
        /// Child writers called once per M200 record, in list order. The constructor also adds this
        /// same list to Registros.
        /// </summary>
        private readonly List<IRegistroFilho> _registrosFilhos;
        /// <summary>
        /// Each field object is created once per writer and overwritten for every emitted line. The
        /// AddField order in AddFields fixes where it appears on the line.
        /// </summary>
        private readonly Numerico _valorContribNaoCumulativa = new Numerico("VL_TOT_CONT_NC_PER", 19, true, false, 2);
        private readonly Numerico _valorCreditoDescontadoPeriodoProprio = new Numerico("VL_TOT_CRED_DESC", 19, true, false, 2);
        private readonly Numerico _valorCreditoDescontadoPeriodoAnterior = new Numerico("VL_TOT_CRED_DESC_ANT", 19, true, false, 2);
        private readonly Numerico _valorContribNaoCumulativaDevida = new Numerico("VL_TOT_CONT_NC_DEV", 19, true, false, 2);
        private readonly Numerico _valorRetidoDeduzido = new Numerico("VL_RET_NC", 19, true, false, 2);
        private readonly Numerico _valorOutrasDeducoes = new Numerico("VL_OUT_DED_NC", 19, true, false, 2);
        private readonly Numerico _valorContribNaoCumulativaARecolher = new Numerico("VL_CONT_NC_REC", 19, true, false, 2);
        private readonly Numerico _valorTotalContribCumulativaPeriodo = new Numerico("VL_TOT_CONT_CUM_PER", 19, true, false, 2);
        private readonly Numerico _valorRetidoDeduzidoPeriodo = new Numerico("VL_RET_CUM", 19, true, false, 2);
        private readonly Numerico _valorOutrasDeducoesPeriodo = new Numerico("VL_OUT_DED_CUM", 19, true, false, 2);
        private readonly Numerico _valorContribCumulativaARecolher = new Numerico("VL_CONT_CUM_REC", 19, true, false, 2);
        private readonly Numerico _valorContribCumulativaARecolherPeriodo = new Numerico("VL_TOT_CONT_REC", 19, true, false, 2);

        #endregion

        #region Construtores

        public RegistroM200(IContribStore storeContrib, List<IRegistroFilho> registrosFilhos) : base("M200")
        {
            _storeContrib = storeContrib;
            _registrosFilhos = registrosFilhos;
            registrosFilhos.ForEach(c => Registros.Add(c));
            AddFields();
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Registration order is the output column order. When adding or moving a field, keep this
        /// order in step with the assignments in Append.
        /// </summary>
        private void AddFields()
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
            // An empty list writes nothing, not even child lines, because the children are only
            // invoked inside this loop.
            List<PisCofinsM200> m200 = _storeContrib.M200Records;
            foreach (PisCofinsM200 item in m200)
            {
                _valorContribNaoCumulativa.Value = item.ValorContribNaoCumulativa;
                _valorCreditoDescontadoPeriodoProprio.Value = item.ValorCreditoDescontadoPeriodoProprio;
                _valorCreditoDescontadoPeriodoAnterior.Value = item.ValorCreditoDescontadoPeriodoAnterior;
                _valorContribNaoCumulativaDevida.Value = item.ValorContribNaoCumulativaDevida;
                _valorRetidoDeduzido.Value = item.ValorRetidoFontePeriodoNaoCumulativo;
                _valorOutrasDeducoes.Value = item.ValorOutrasDeducoesNaoCumulativo;
                _valorContribNaoCumulativaARecolher.Value = item.ValorContribNaoCumulativaRecolherPagar;
                _valorTotalContribCumulativaPeriodo.Value = item.ValorTotalContribCumulativaPeriodo;
                _valorRetidoDeduzidoPeriodo.Value = item.ValorRetidoFontePeriodoCumulativo;
                _valorOutrasDeducoesPeriodo.Value = item.ValorOutrasDeducoesCumulativo;
                _valorContribCumulativaARecolher.Value = item.ValorContribCumulativaRecolherPagar;
                _valorContribCumulativaARecolherPeriodo.Value = item.ValorTotalContribRecolherPagar;

                // The parent line is written before the children, so each nested block appears
                // after its own M200 line.
                AppendLine(stringBuilder);

                foreach (var registro in _registrosFilhos)
                {
                    // Every child receives the same sequence, and each child decides for itself
                    // which of its elements to write.
                    registro.Append(stringBuilder, item.M210List);
                }
            }
        }

        #endregion
    }
}
