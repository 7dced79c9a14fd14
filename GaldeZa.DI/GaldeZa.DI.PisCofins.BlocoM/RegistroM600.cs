/*
 * Writes the M600 register lines from the contribution store's M600 entries. The twelve field
 * objects are set up once in the constructor and reused for every entry. For each entry, its
 * monetary values are copied into those fields and one line is written through the base class.
 * Each child register then writes its own lines from that entry's M610List, so child lines follow
 * their parent line.
 */
using System.Collections.Generic;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoM
{
    public class RegistroM600 : Registro
    {
        #region Campos

        /// <summary>
        /// All twelve fields use the same Numerico settings and differ only by name. Their values
        /// are overwritten for each entry.
        /// </summary>
        private readonly Numerico _valorContribNaoCumulativaARecolherPeriodo = new Numerico("VL_TOT_CONT_NC_PER", 19, true, false, 2);
        private readonly Numerico _valorCreditoDescontado = new Numerico("VL_TOT_CRED_DESC", 19, true, false, 2);
        private readonly Numerico _valorCreditoDescontadoAnterior = new Numerico("VL_TOT_CRED_DESC_ANT", 19, true, false, 2);
        private readonly Numerico _valorContribNaoCumulativa = new Numerico("VL_TOT_CONT_NC_DEV", 19, true, false, 2);
        private readonly Numerico _valorRetidoDeduzido = new Numerico("VL_RET_NC", 19, true, false, 2);
        private readonly Numerico _valorOutrasDeducoes = new Numerico("VL_OUT_DED_NC", 19, true, false, 2);
        private readonly Numerico _valorContribNaoCumulativaARecolher = new Numerico("VL_CONT_NC_REC", 19, true, false, 2);
        private readonly Numerico _valorTotalContribCumulativaPeriodo = new Numerico("VL_TOT_CONT_CUM_PER", 19, true, false, 2);
        private readonly Numerico _valorRetidoDeduzidoPeriodo = new Numerico("VL_RET_CUM", 19, true, false, 2);
        private readonly Numerico _valorOutrasDeducoesPeriodo = new Numerico("VL_OUT_DED_CUM", 19, true, false, 2);
        private readonly Numerico _valorContribCumulativaARecolher = new Numerico("VL_CONT_CUM_REC", 19, true, false, 2);
        private readonly Numerico _valorContribuicaoRecolher = new Numerico("VL_TOT_CONT_REC", 19, true, false, 2);

        #endregion

        private readonly IContribStore _storeContrib;
        private readonly List<IRegistroFilho> _registrosFilhos;

        /// <summary>
        /// The same child list is kept for writing and is also added to the base Registros
        /// collection.
        /// </summary>
        public RegistroM600(IContribStore storeContrib, List<IRegistroFilho> registrosFilhos) : base("M600")
        {
            _storeContrib = storeContrib;
            _registrosFilhos = registrosFilhos;
            // Children are added in list order, which is also the order they are called in Append.
            registrosFilhos.ForEach(c => Registros.Add(c));
            AddiFields();
        }

        /// <summary>
        /// Registers the twelve fields in this sequence. Reordering these calls changes the field
        /// sequence the base class holds.
        /// </summary>
        private void AddiFields()
        {
            AddField(_valorContribNaoCumulativaARecolherPeriodo);
            AddField(_valorCreditoDescontado);
            AddField(_valorCreditoDescontadoAnterior);
            AddField(_valorContribNaoCumulativa);
            AddField(_valorRetidoDeduzido);
            AddField(_valorOutrasDeducoes);
            AddField(_valorContribNaoCumulativaARecolher);
            AddField(_valorTotalContribCumulativaPeriodo);
            AddField(_valorRetidoDeduzidoPeriodo);
            AddField(_valorOutrasDeducoesPeriodo);
            AddField(_valorContribCumulativaARecolher);
            AddField(_valorContribuicaoRecolher);
        }

        /// <summary>
        /// The chaveRegistroSuperior argument is not read here, and no line is written if the store
        /// holds no M600 entries.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Each M600 entry produces its own line followed by that entry's child lines.
            foreach (PisCofinsM600 item in _storeContrib.M600Records)
            {
                _valorContribNaoCumulativaARecolherPeriodo.Value = item.ValorContribNaoCumulativa;
                _valorCreditoDescontado.Value = item.ValorCreditoDescontadoPeriodoProprio;
                _valorCreditoDescontadoAnterior.Value = item.ValorCreditoDescontadoPeriodoAnterior;
                _valorContribNaoCumulativa.Value = item.ValorContribNaoCumulativaDevida;
                _valorRetidoDeduzido.Value = item.ValorRetidoFontePeriodoNaoCumulativo;
                _valorOutrasDeducoes.Value = item.ValorOutrasDeducoesNaoCumulativo;
                _valorContribNaoCumulativaARecolher.Value = item.ValorContribNaoCumulativaRecolherPagar;
                _valorTotalContribCumulativaPeriodo.Value = item.ValorTotalContribCumulativaPeriodo;
                _valorRetidoDeduzidoPeriodo.Value = item.ValorRetidoFontePeriodoCumulativo;
                _valorOutrasDeducoesPeriodo.Value = item.ValorOutrasDeducoesCumulativo;
                _valorContribCumulativaARecolher.Value = item.ValorContribCumulativaRecolherPagar;
                _valorContribuicaoRecolher.Value = item.ValorTotalContribRecolherPagar;

                // The parent line must be written before the children run so their lines come
                // after it.
                AppendLine(stringBuilder);

                // Each child receives the current entry's M610List as its upper-register key, not
                // this method's chaveRegistroSuperior.
                foreach (IRegistroFilho registroFilho in _registrosFilhos)
                    registroFilho.Append(stringBuilder, item.M610List);
            }
        }
    }
}
