/*
 * Writes a single line carrying the entity's inscription, the reporting period, the fixed registro
 * value "07400" and the debit adjustment total from the ICMS apuration summary. Append emits
 * exactly one line per call, even when the amount is zero.
 */
using GaldeZa.DI.DAPI.Settings;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DAPI
{
    public class Campo74 : RegistroDapi, IRegistroMovimentoGia, IRegistroGia
    {
        private readonly IDapiStore _dapiStore;

        private readonly AlphaDapiZerosAEsquerda _inscricaoEstadual = new AlphaDapiZerosAEsquerda("InscricaoEstadual", 13);

        private readonly NumericoDataGiaSp _anoMesDia = new NumericoDataGiaSp("AnoMesDiaReferencia");

        private readonly NumericoDia _diaInical = new NumericoDia("DiaInicialReferencia");

        private readonly NumericoCodigoIdentificacaoGiaSp _registro = new NumericoCodigoIdentificacaoGiaSp("registro", 5);

        private readonly NumericoGiaSp _icmsRecolher = new NumericoGiaSp("icmsRecolher", 15, true, true, 2);

        /// <summary>
        /// Passes "10" to the base record and registers the fields once; Append only fills in their
        /// values.
        /// </summary>
        public Campo74(IDapiStore dapiStore)
            : base("10")
        {
            _dapiStore = dapiStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_inscricaoEstadual);
            AddField(_anoMesDia);
            AddField(_diaInical);
            AddField(_registro);
            AddField(_icmsRecolher);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            var entidade = _dapiStore.Entidade;
            var movimentosDebito = _dapiStore.ResumoApuracaoIcms;
        

            _inscricaoEstadual.Value = entidade.IE.NoSimbols();
            _anoMesDia.Value = _dapiStore.DataFinal;
            _diaInical.Value = _dapiStore.DataInicio;

            _registro.Value = "07400";
            // Takes ValorAjusteDebito from ResumoApuracaoIcms as it is, so a null summary in the
            // store would throw here.
            _icmsRecolher.Value = movimentosDebito.ValorAjusteDebito;
            AppendLine(stringBuilder);
        }

        /// <summary>
        /// This overload always throws NotSupportedException, so this record is produced only
        /// through the store-based Append.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, System.Collections.Generic.List<Movimento> movimentos)
        {
            throw new System.NotSupportedException();
        }
    }
}
