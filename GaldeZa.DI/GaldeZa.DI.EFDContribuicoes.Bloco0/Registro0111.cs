/*
 * Writes one 0111 line of gross revenue amounts taken from the store, then registers the record
 * with the PisCofins service together with the parent's PisCofins0110 object. Registro0110.Append
 * calls it and passes that object as the first key. The decimal properties read the field values
 * back through To<decimal>.
 */
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.Bloco0
{
    public class Registro0111 : Registro
    {
        private IContribStore _storeContrib;
        /// <summary>
        /// All five amount fields are built with the same length and flags, and Append assigns
        /// every one of them on each call.
        /// </summary>
        private Numerico _naoCumulativaTributada = new Numerico("REC_BRU_NCUM_TRIB_MI", 20, true, false, 2);
        private Numerico _naoCumulativaNaoTributada = new Numerico("REC_BRU_ NCUM_NT_MI", 20, true, false, 2);
        private Numerico _naoCumulativaExportacao = new Numerico("REC_BRU_ NCUM_EXP", 20, true, false, 2);
        private Numerico _cumulativa = new Numerico("REC_BRU_CUM", 20, true, false, 2);
        private Numerico _total = new Numerico("REC_BRU_TOTAL", 20, true, false, 2);

        public Registro0111(IContribStore storeContrib)
            : base("0111")
        {
            _storeContrib = storeContrib;

            AddFields();
        }

        private void AddFields()
        {
            AddField<Numerico>(_naoCumulativaTributada);
            AddField<Numerico>(_naoCumulativaNaoTributada);
            AddField<Numerico>(_naoCumulativaExportacao);
            AddField<Numerico>(_cumulativa);
            AddField<Numerico>(_total);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Expects the parent's PisCofins0110 at index 0. An empty key array throws, and an
            // object of another type becomes null through the as cast and is passed on as null.
            PisCofins0110 registro0110 = chaveRegistroSuperior[0] as PisCofins0110;

            _naoCumulativaTributada.Value = _storeContrib.ReceitaBrutaNaoAcumulativaTributadaMercadoInterno;
            _naoCumulativaNaoTributada.Value = _storeContrib.ReceitaBrutaNaoAcumulativaNaoTributadaMercadoInterno;
            _naoCumulativaExportacao.Value = _storeContrib.ReceitaBrutaNaoAcumulativaExportacao;
            _cumulativa.Value = _storeContrib.ReceitaBrutaCumulativa;
            _total.Value = _storeContrib.ReceitaBrutaTotal;
            AppendLine(stringBuilder);

            // Called after the fields are set, so the service reading the properties below sees
            // this call's amounts.
            _storeContrib.PisCofinsServico.AdicionarRegistro0111(this, registro0110, _storeContrib.PisCofinsSetting);
        }

        public decimal TotalReceitaNaoCumulativaTributada 
        {
            get
            {
                return _naoCumulativaTributada.Value.To<decimal>();
            }
        }

        public decimal TotalReceitaNaoCumulativaNaoTributada
        {
            get
            {
                return _naoCumulativaNaoTributada.Value.To<decimal>();
            }
        }
        public decimal TotalReceitaNaoCumulativaExportacao
        {
            get
            {
                return _naoCumulativaExportacao.Value.To<decimal>();
            }
        }
        public decimal TotalReceitaCumulativa
        {
            get
            {
                return _cumulativa.Value.To<decimal>();
            }
        }
        public decimal Total
        {
            get
            {
                return _total.Value.To<decimal>();
            }
        }
    }
}
