/*
 * Writes one M611 line for each PisCofinsM611 item found in lists inside the registros sequence.
 * Before each AppendLine, the item's five cooperative base values are copied into reused field
 * objects. Elements of registros that are not a List<PisCofinsM611> are passed over without error.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.PisCofins.Settings;

namespace GaldeZa.DI.PisCofins.BlocoM
{
    public class RegistroM611 : Sped.Registro, Sped.IRegistroFilho
    {
        #region Builders       

        public RegistroM611(IContribStore storeContrib) : base("M611")
        {
            _storeContrib = storeContrib;
            AddiFields();
        }
        #endregion

        #region  Privates Properties
        private readonly IContribStore _storeContrib;
        private List<Sped.Movimento> _movimentos;
        private readonly NumericoCodigoIdentificacao _identificacaoTipoCooperativa = new NumericoCodigoIdentificacao("IND_TIP_COOP", 2);
        private readonly Numerico _baseContribuicao = new Numerico("VL_BC_CONT_ANT_EXC_COOP", 19);
        private readonly Numerico _baseExclusaoEspecificaCooper = new Numerico("VL_EXC_COOP_GER", 19,false);
        private readonly Numerico _valorExclusaoBaseEspecifica = new Numerico("VL_EXC_ESP_COOP", 19, false);
        private readonly Numerico _baseAposExclusoes = new Numerico("VL_BC_CONT", 19);
        #endregion

        #region Privates methods
        /// <summary>
        /// Registers the five fields once, at construction, in the order listed here. Their values
        /// are assigned per item in Append.
        /// </summary>
        void AddiFields()
        {
            AddField(_identificacaoTipoCooperativa);
            AddField(_baseContribuicao);
            AddField(_baseExclusaoEspecificaCooper);
            AddField(_valorExclusaoBaseEspecifica);
            AddField(_baseAposExclusoes);
        }
        #endregion

        #region Publics Methods
        public void Append(Sped.IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            // An empty registros sequence writes no lines. A null one throws when the foreach
            // starts enumerating it.
            foreach (var item in registros)
            {
                // This type test is the only filter. A list of another element type, or a single
                // PisCofinsM611 not wrapped in a list, contributes nothing.
                if (item is List<PisCofinsM611> lista)
                {
                    foreach (var pisCofinsM611 in lista)
                    {
                        // All five values are set before AppendLine, so each line reflects one
                        // item. The fields keep those values until the next item overwrites them.
                        _identificacaoTipoCooperativa.Value = pisCofinsM611.TipoSociedadeCooperativa;
                        _baseContribuicao.Value = pisCofinsM611.BaseCalculoContribAntesExclusoesCooperativas;
                        _baseExclusaoEspecificaCooper.Value = pisCofinsM611.ValorExclusaoEspecificasGeral;
                        _valorExclusaoBaseEspecifica.Value = pisCofinsM611.ValorExclusoesBaseEspecificaTipoSociedade;
                        _baseAposExclusoes.Value = pisCofinsM611.BaseCalculoAposExclusoesEspecificas;
                        AppendLine(stringBuilder);
                    }
                }
            }
        }

        public override void Append(Sped.IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
        #endregion
    }
}
