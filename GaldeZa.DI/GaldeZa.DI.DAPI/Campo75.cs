/*
 * Writes one line for code 07500. The line carries the ValorAjusteDebito of the store's
 * ResumoApuracaoIcms, together with the entity's IE, the period end date and the start day. The
 * constructor registers five field objects once, and each Append call overwrites their values from
 * the current IDapiStore state before the inherited AppendLine writes them. Because the values
 * live in instance fields, each call's values stay there until the next call replaces them.
 */
using GaldeZa.DI.DAPI.Settings;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DAPI
{
    public class Campo75 : RegistroDapi, IRegistroMovimentoGia
    {
        /// <summary>
        /// Read only inside Append, so the store's contents when Append runs, not at construction,
        /// decide what is written.
        /// </summary>
        private readonly IDapiStore _dapiStore;

        private readonly AlphaDapiZerosAEsquerda _inscricaoEstadual = new AlphaDapiZerosAEsquerda("InscricaoEstadual", 13);

        private readonly NumericoDataGiaSp _anoMesDia = new NumericoDataGiaSp("AnoMesDiaReferencia", true, 8);

        private readonly NumericoDia _diaInical = new NumericoDia("DiaInicialReferencia");

        private readonly NumericoCodigoIdentificacaoGiaSp _registro = new NumericoCodigoIdentificacaoGiaSp("registro", 5);

        private readonly NumericoGiaSp _icmsRecolher = new NumericoGiaSp("icmsRecolher", 15, true, true, 2);


        public Campo75(IDapiStore dapiStore)
            : base("10")
        {
            _dapiStore = dapiStore;
            AddFields();

        }

        /// <summary>
        /// Hands the fields to the base class in this exact sequence, so reordering these calls
        /// changes the sequence the base class holds.
        /// </summary>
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
            var ent = _dapiStore.Entidade;
            var apuracaoPeriodoResumo = _dapiStore.ResumoApuracaoIcms;
            _inscricaoEstadual.Value = ent.IE.NoSimbols();
            _anoMesDia.Value = _dapiStore.DataFinal;
            _diaInical.Value = _dapiStore.DataInicio;
            // Fixed code of five characters, matching the 5 given when this field was created.
            _registro.Value = "07500";
            // The adjustment debit total is copied as is, with no sign check, unlike the clamping
            // done for code 09900.
            _icmsRecolher.Value = apuracaoPeriodoResumo.ValorAjusteDebito;
            AppendLine(stringBuilder);



        }
    }
}
