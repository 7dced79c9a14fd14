/*
 * Writes one M600 line for each record in the store's M600Records. Right after each line, every
 * child record given to the constructor writes its own lines, so child lines follow their parent.
 * The children are also added to the base Registros collection. Twelve Numerico fields are shared
 * across iterations and reassigned for every record before the line is emitted.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoM
{
    public class RegistroM600 : Registro
    {
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// The same child instances are kept here so that Append can call them directly, in list
        /// order, after each parent line.
        /// </summary>
        private readonly List<IRegistroFilho> _registrosFilhos;
        private readonly Numerico _valorContribNaoCumulativaARecolherPeriodo = new Numerico("VL_TOT_CONT_NC_PER", 19, true, false);
        private readonly Numerico _valorCreditoDescontado = new Numerico("VL_TOT_CRED_DESC", 19, true, false);
        private readonly Numerico _valorCreditoDescontadoAnterior = new Numerico("VL_TOT_CRED_DESC_ANT", 19, true, false);
        private readonly Numerico _valorContribNaoCumulativa = new Numerico("VL_TOT_CONT_NC_DEV", 19, true, false);
        private readonly Numerico _valorRetidoDeduzido = new Numerico("VL_RET_NC", 19, true, false);
        private readonly Numerico _valorOutrasDeducoes = new Numerico("VL_OUT_DED_NC", 19, true, false);
        private readonly Numerico _valorContribNaoCumulativaARecolher = new Numerico("VL_CONT_NC_REC", 19, true, false);
        private readonly Numerico _valorTotalContribCumulativaPeriodo = new Numerico("VL_TOT_CONT_CUM_PER", 19, true, false);
        private readonly Numerico _valorRetidoDeduzidoPeriodo = new Numerico("VL_RET_CUM", 19, true, false);
        private readonly Numerico _valorOutrasDeducoesPeriodo = new Numerico("VL_OUT_DED_CUM", 19, true, false);
        private readonly Numerico _valorContribCumulativaARecolher = new Numerico("VL_CONT_CUM_REC", 19, true, false);
        private readonly Numerico _valorContribuicaoRecolher = new Numerico("VL_TOT_CONT_REC", 19, true, false);

        public RegistroM600(IContribStore storeContrib, List<IRegistroFilho> registrosFilhos) : base("M600")
        {
            _storeContrib = storeContrib;
            _registrosFilhos = registrosFilhos;
            // Each child is cast to IRegistro, so a child that implements IRegistroFilho but not
            // IRegistro throws InvalidCastException here. List order is kept in Registros.
            registrosFilhos.ForEach(c => Registros.Add((IRegistro)c));
            AddiFields();
        }

        private void AddiFields()
        {
            // These calls set the twelve-column order of each M600 line. The assignments in Append
            // must stay in step with it field by field.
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
        /// chaveRegistroSuperior is not read; all data comes from the store. M600Records must
        /// therefore be filled before this runs. An empty list writes nothing, not even the
        /// children.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var m600 in _storeContrib.M600Records)
            {
                // Field names and source properties do not line up one for one. For example, the
                // ..._ARecolherPeriodo field takes ValorContribNaoCumulativa, while
                // _valorContribNaoCumulativa takes the ...Devida value. Check this mapping, not
                // the field names, when changing a column.
                _valorContribNaoCumulativaARecolherPeriodo.Value = m600.ValorContribNaoCumulativa;
                _valorCreditoDescontado.Value = m600.ValorCreditoDescontadoPeriodoProprio;
                _valorCreditoDescontadoAnterior.Value = m600.ValorCreditoDescontadoPeriodoAnterior;
                _valorContribNaoCumulativa.Value = m600.ValorContribNaoCumulativaDevida;
                _valorRetidoDeduzido.Value = m600.ValorRetidoFontePeriodoNaoCumulativo;
                _valorOutrasDeducoes.Value = m600.ValorOutrasDeducoesNaoCumulativo;
                _valorContribNaoCumulativaARecolher.Value = m600.ValorContribNaoCumulativaRecolherPagar;
                _valorTotalContribCumulativaPeriodo.Value = m600.ValorTotalContribCumulativaPeriodo;
                _valorRetidoDeduzidoPeriodo.Value = m600.ValorRetidoFontePeriodoCumulativo;
                _valorOutrasDeducoesPeriodo.Value = m600.ValorOutrasDeducoesCumulativo;
                _valorContribCumulativaARecolher.Value = m600.ValorContribCumulativaRecolherPagar;
                _valorContribuicaoRecolher.Value = m600.ValorTotalContribRecolherPagar;
                AppendLine(stringBuilder);

                // Each child receives this record's M610List. Both Append methods of RegistroM605
                // ignore that argument and read the store's M600Records themselves.
                foreach (var registroM605 in _registrosFilhos)
                {
                    registroM605.Append(stringBuilder, m600.M610List);
                }
            }
        }
    }
}
