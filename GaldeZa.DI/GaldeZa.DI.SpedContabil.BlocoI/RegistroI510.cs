/*
 * Writes a single I510 line describing one field, COD_PROD, with a fixed type, size and column.
 * The line is skipped for the same three bookkeeping forms as I500 and I550.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedContabil;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedContabil.BlocoI
{
    public class RegistroI510 : Registro
    {
        private IContabilStore _contabilStore;

        private readonly Alpha NM_CAMPO = new Alpha("NM_CAMPO", 16);
        private readonly Alpha DESC_CAMPO = new Alpha("DESC_CAMPO", 50);
        private readonly Alpha TIPO_CAMPO = new Alpha("TIPO_CAMPO", 1);
        private readonly Numerico TAM_CAMPO = new Numerico("TAM_CAMPO", 3, true);
        private readonly Numerico DEC_CAMPO = new Numerico("DEC_CAMPO", 2, true);
        private readonly Numerico COL_CAMPO = new Numerico("COL_CAMPO", 3, true);

        public RegistroI510(IContabilStore contabilStore) : base("I510")
        {
            _contabilStore = contabilStore;
            SetFields();
            AddFields();
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The three early returns leave the builder untouched; only forms other than
            // LivroGeral, LivroBalancete and LivroEscrituacaoResumida reach AppendLine.
            if (_contabilStore.FormaDaEscrituracaoContabil == FormaDaEscrituracaoContabilEnum.LivroGeral.To<int>())
                return;

            if (_contabilStore.FormaDaEscrituracaoContabil == FormaDaEscrituracaoContabilEnum.LivroBalancete.To<int>())
                return;

            if (_contabilStore.FormaDaEscrituracaoContabil == FormaDaEscrituracaoContabilEnum.LivroEscrituacaoResumida.To<int>())
                return;

            AppendLine(stringBuilder);
        }

        /// <summary>
        /// Values are set once in the constructor and never changed. Every Append that writes
        /// therefore produces the same line: COD_PROD, CODIGO_DO_PRODUTO, type C, size 13, no
        /// decimals, column 15.
        /// </summary>
        private void SetFields()
        {
            NM_CAMPO.Value = "COD_PROD";
            DESC_CAMPO.Value = "CODIGO_DO_PRODUTO";
            TIPO_CAMPO.Value = "C";
            TAM_CAMPO.Value = 13;
            // DEC_CAMPO is given null rather than a number; how that renders is left to Numerico.
            DEC_CAMPO.Value = null;
            COL_CAMPO.Value = 15;
        }

        private void AddFields()
        {
            AddField(NM_CAMPO);
            AddField(DESC_CAMPO);
            AddField(TIPO_CAMPO);
            AddField(TAM_CAMPO);
            AddField(DEC_CAMPO);
            AddField(COL_CAMPO);
        }
    }
}
