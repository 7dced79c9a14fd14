/*
 * Writes M211 lines for a parent writer. The IEnumerable<object> overload scans the elements it is
 * given and keeps only those that are a List<PisCofinsM211>. It writes one line per entry with the
 * cooperative type and four base amounts. Elements of any other type are skipped silently, so a
 * parent can pass the same mixed sequence to all its children.
 */
using System.Collections.Generic;
using GaldeZa.DI.PisCofins.Dao;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.PisCofins.BlocoM
{
    public class RegistroM211 : Registro, IRegistroFilho
    {
        #region Atributos

        private readonly IContribStore _storeContrib;

        /// <summary>
        /// These field objects are shared by every line. Each entry overwrites all five before
        /// AppendLine serialises them, so no value carries over from the previous entry.
        /// </summary>
        private readonly Numerico _identificacaoTipoCooperativa = new Numerico("IND_TIP_COOP", 2, true, false, 0);
        private readonly Numerico _baseContribuicao = new Numerico("VL_BC_CONT_ANT_EXC_COOP", 19, true, false, 2);
        private readonly Numerico _baseExclusaoEspecificaCooper = new Numerico("VL_EXC_COOP_GER", 19, false, false, 2);
        private readonly Numerico _valorExclusaoBaseEspecifica = new Numerico("VL_EXC_ESP_COOP", 19, false, false, 2);
        private readonly Numerico _baseAposExclusoes = new Numerico("VL_BC_CONT", 19, true, false, 2);

        #endregion

        #region Construtores

        public RegistroM211(IContribStore storeContrib) : base("M211")
        {
            _storeContrib = storeContrib;
            AddiFields();
        }

        #endregion

        #region Métodos

        /// <summary>
        /// The column order of the M211 line follows this registration order.
        /// </summary>
        private void AddiFields()
        {
            AddField(_identificacaoTipoCooperativa);
            AddField(_baseContribuicao);
            AddField(_baseExclusaoEspecificaCooper);
            AddField(_valorExclusaoBaseEspecifica);
            AddField(_baseAposExclusoes);
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            foreach (var item in registros)
            {
                // The as cast yields null for anything that is not a List<PisCofinsM211>,
                // including null elements, and such elements produce no output.
                List<PisCofinsM211> m211 = item as List<PisCofinsM211>;
                if (m211 != null)
                {
                    foreach (var m220 in m211)
                    {
                        _identificacaoTipoCooperativa.Value = m220.TipoSociedadeCooperativa;
                        _baseContribuicao.Value = m220.BaseCalculoContribAntesExclusoesCooperativas;
                        _baseExclusaoEspecificaCooper.Value = m220.ValorExclusaoEspecificasGeral;
                        _valorExclusaoBaseEspecifica.Value = m220.ValorExclusoesBaseEspecificaTipoSociedade;
                        _baseAposExclusoes.Value = m220.BaseCalculoAposExclusoesEspecificas;

                        AppendLine(stringBuilder);
                    }
                }
            }
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        #endregion
    }
}
