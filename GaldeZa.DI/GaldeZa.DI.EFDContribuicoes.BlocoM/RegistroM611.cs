/*
 * Formats M611 lines from PisCofinsM611 items. The constructor registers five field objects with
 * the Registro base once. The list-based Append then copies each item's values into those same
 * field objects and calls AppendLine, so one line is written per item. Because the field objects
 * are reused across items and calls, the last item's values stay set afterwards.
 */
using System.Collections.Generic;

using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.PisCofins.Settings;

namespace GaldeZa.DI.EFDContribuicoes.BlocoM
{
    public class RegistroM611 : Registro, IRegistroFilho
    {
        private readonly IContribStore _storeContrib;
        private List<Movimento> _movimentos;

        private readonly NumericoCodigoIdentificacao _identificacaoTipoCooperativa = new NumericoCodigoIdentificacao("IND_TIP_COOP", 2);

        private readonly Numerico _baseContribuicao = new Numerico("VL_BC_CONT_ANT_EXC_COOP", 19, true, false, 2);
        private readonly Numerico _baseExclusaoEspecificaCooper = new Numerico("VL_EXC_COOP_GER", 19, false, false, 2);
        private readonly Numerico _valorExclusaoBaseEspecifica = new Numerico("VL_EXC_ESP_COOP", 19, false, false, 2);
        private readonly Numerico _baseAposExclusoes = new Numerico("VL_BC_CONT", 19, true, false, 2);

        public RegistroM611(IContribStore storeContrib)
            : base("M611")
        {
            _storeContrib = storeContrib;
            AddiFields();
        }

        /// <summary>
        /// Called once, from the constructor; the AddField order is the order in which the base
        /// class receives the fields.
        /// </summary>
        private void AddiFields()
        {
            AddField(_identificacaoTipoCooperativa);
            AddField(_baseContribuicao);
            AddField(_baseExclusaoEspecificaCooper);
            AddField(_valorExclusaoBaseEspecifica);
            AddField(_baseAposExclusoes);
        }

        /// <summary>
        /// Elements that are not a List&lt;PisCofinsM611&gt; are skipped without error, and an
        /// empty list writes nothing; two lists of three items each give six lines.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            foreach (var registro in registros)
            {
                if (registro is List<PisCofinsM611> registrosM611)
                {
                    foreach (var item in registrosM611)
                    {
                        _identificacaoTipoCooperativa.Value = item.TipoSociedadeCooperativa;
                        _baseContribuicao.Value = item.BaseCalculoContribAntesExclusoesCooperativas;
                        _baseExclusaoEspecificaCooper.Value = item.ValorExclusaoEspecificasGeral;
                        _valorExclusaoBaseEspecifica.Value = item.ValorExclusoesBaseEspecificaTipoSociedade;
                        _baseAposExclusoes.Value = item.BaseCalculoAposExclusoesEspecificas;
                        // Runs only after all five values are assigned, so each line carries the
                        // values of a single item.
                        AppendLine(stringBuilder);
                    }
                }
            }
        }

        /// <summary>
        /// Has no body, so a call through this overload writes nothing.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

        }
    }
}
