/*
 * Writes the 0110 record from indicators held in the store, then hands the record to the PisCofins
 * service. Only when credit appropriation is Proporcional does it also write the 0111 child,
 * passing along the service's result. Which fields are registered depends on the layout version
 * read at construction. Append clears each optional field and sets it only when its condition
 * holds, and the int properties read those values back for the service.
 */
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.Bloco0
{
    public class Registro0110 : Registro
    {
        private IContribStore _storeContrib;
        private IRegistro _registroFilho;
        private Numerico _incidenciaTributaria = new Numerico("COD_INC_TRIB", 1, true, false, 0);
        private Numerico _apropriacaoCredito = new Numerico("IND_APRO_CRED", 1, false, false, 0);
        private Numerico _tipoContribuicao = new Numerico("COD_TIPO_CONT", 1, true, false, 0);
        private Numerico _regimeCumulativo = new Numerico("IND_REG_CUM", 1, false, false, 0);

        public Registro0110(IContribStore storeContrib)
                    : base("0110")
        {
            _storeContrib = storeContrib;
            _registroFilho = AddRecord<Registro0111>(new Registro0111(storeContrib));

            // Must run after _storeContrib is assigned, since AddFields reads VersaoLayout from
            // it.
            AddFields();
        }

        private void AddFields()
        {
            AddField<Numerico>(_incidenciaTributaria);
            AddField<Numerico>(_apropriacaoCredito);
            AddField<Numerico>(_tipoContribuicao);

            // For layouts older than Versao300, IND_REG_CUM is not registered, yet Append still
            // assigns it and RegimeCumulativo still reads it.
            if (_storeContrib.VersaoLayout >= EnumEFDContribVersoes.Versao300)
                AddField<Numerico>(_regimeCumulativo);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The field objects live as long as the record. Without this reset, a value from an
            // earlier call would remain when the condition below fails.
            _incidenciaTributaria.Value = null;
            if (_storeContrib.IndicadorIncidenciaTributaria != IncidenciaTributariaEnum.None)
                _incidenciaTributaria.Value = _storeContrib.IndicadorIncidenciaTributaria.To<int>();

            _regimeCumulativo.Value = null;
            // IND_REG_CUM stays null when the regime is None or the activity is Financeira, even
            // if a regime is set.
            if (_storeContrib.IndicadorRegimeCumulativo != RegimeCumulativoEnum.None && 
                _storeContrib.IndicadorAtividade != AtividadePisCofinsEnum.Financeira)
                _regimeCumulativo.Value = _storeContrib.IndicadorRegimeCumulativo.To<int>();

            _apropriacaoCredito.Value = null;
            // IND_APRO_CRED stays null whenever IsAcumuluativo reports the incidence as
            // cumulative, whatever appropriation is configured.
            if (_storeContrib.IndicadorApropriacaoCredito != ApropriacaoCreditoEnum.None &&
                !_storeContrib.IndicadorIncidenciaTributaria.IsAcumuluativo())
                _apropriacaoCredito.Value = _storeContrib.IndicadorApropriacaoCredito.To<int>();

            _tipoContribuicao.Value = _storeContrib.IndicadorTipoContribuicao.To<int>();

            AppendLine(stringBuilder);

            // Runs after the fields are set, because the service receives this instance and can
            // read the properties below, which return the values just assigned.
            PisCofins0110 registro0110 = _storeContrib.PisCofinsServico.AdicionarRegistro0110(this, _storeContrib.PisCofinsSetting);

            if (_storeContrib.IndicadorApropriacaoCredito == ApropriacaoCreditoEnum.Proporcional)
            {
                _registroFilho.Append(stringBuilder, registro0110);
            }
        }

        public int IncidenciaTributaria 
        {
            get
            {
                // Converts the stored value to string, passes it through NoSimbols and turns it
                // back into an int. A null field gives 0, so a cleared field reads the same as a
                // code of 0.
                if (_incidenciaTributaria.Value != null)
                    return _incidenciaTributaria.Value.ToString().NoSimbols().To<int>();

                return default(int);
            }
        }

        public int ApropriacaoCredito
        {
            get
            {
                if (_apropriacaoCredito.Value != null)
                    return _apropriacaoCredito.Value.ToString().NoSimbols().To<int>();

                return default(int);
            }
        }

        public int TipoContribuicao 
        {
            get
            {
                if (_tipoContribuicao.Value != null)
                    return _tipoContribuicao.Value.ToString().NoSimbols().To<int>();

                return default(int);
            }
        }

        public int RegimeCumulativo
        {
            get
            {
                if (_regimeCumulativo.Value != null)
                    return _regimeCumulativo.Value.ToString().NoSimbols().To<int>();

                return default(int);
            }
        }
    }
}
