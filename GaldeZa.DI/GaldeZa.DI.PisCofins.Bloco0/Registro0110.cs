/*
 * Writes a single 0110 line from the store's tax-regime indicators, followed by the 0111 revenue
 * breakdown only when credit apportionment is proportional. Optional columns stay null when their
 * indicator holds its "none" value.
 */
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.Bloco0
{
    class Registro0110 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly IRegistro _registroFilho;
        private readonly Numerico _incidenciaTributaria = new Numerico("COD_INC_TRIB", 1);
        private readonly Numerico _apropriacaoCredito = new Numerico("IND_APRO_CRED", 1, isMandatory: false);
        private readonly Numerico _tipoContribuicao = new Numerico("COD_TIPO_CONT", 1);
        private readonly Numerico _regimeCumulativo = new Numerico("IND_REG_CUM", 1, isMandatory: false);

        public Registro0110(IContribStore storeContrib) : base("0110")
        {
            _storeContrib = storeContrib;
            // The 0111 child is kept in a field so Append can write it conditionally after this
            // record's line.
            _registroFilho = AddRecord<Registro0111>(new Registro0111(storeContrib));

            AddFields();
        }

        private void AddFields()
        {
            this.AddField(_incidenciaTributaria);
            this.AddField(_apropriacaoCredito);
            this.AddField(_tipoContribuicao);

            // IND_REG_CUM joins the layout only from VersaoLeiautePisCofins200 onward; the version
            // is read once, at construction.
            if (_storeContrib.VersaoLayout >= LayoutDocumentoPisCofinsEnum.VersaoLeiautePisCofins200)
            {
                this.AddField(_regimeCumulativo);
            }
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Each optional value is reset to null first so a previous call's value is not carried
            // into this line.
            _incidenciaTributaria.Value = null;
            if (_storeContrib.IndicadorIncidenciaTributaria != IncidenciaNaoCumulativoCumulativoEnum.NenhumIsentoSuspenso)
            {
                _incidenciaTributaria.Value = _storeContrib.IndicadorIncidenciaTributaria.To<int>();
            }

            _regimeCumulativo.Value = null;
            if (_storeContrib.IndicadorRegimeCumulativo != RegimeCumulativoEnum.NaoApurAnaliseMateria)
            {
                _regimeCumulativo.Value = _storeContrib.IndicadorRegimeCumulativo.To<int>();
            }

            _apropriacaoCredito.Value = null;
            // IND_APRO_CRED is filled only when an apportionment method is set and the incidence
            // indicator is not cumulative per IsAcumuluativo.
            if (_storeContrib.IndicadorApropriacaoCredito != ApropriacaoCreditoEnum.NenhumaOpNaoIncidencia && !_storeContrib.IndicadorIncidenciaTributaria.IsAcumuluativo())
            {
                _apropriacaoCredito.Value = _storeContrib.IndicadorApropriacaoCredito.To<int>();
            }

            _tipoContribuicao.Value = _storeContrib.IndicadorTipoContribuicao.To<int>();

            AppendLine(stringBuilder);

            // The child line comes after the parent line, and only for Proporcional apportionment.
            if (_storeContrib.IndicadorApropriacaoCredito == ApropriacaoCreditoEnum.Proporcional)
            {
                _registroFilho.Append(stringBuilder);
            }
        }
    }
}
