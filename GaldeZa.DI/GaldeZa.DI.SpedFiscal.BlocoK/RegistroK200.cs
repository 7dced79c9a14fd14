/*
 * Writes one K200 stock line per entry in the period's recorded-stock list, filling five field
 * objects from that entry and emitting a line for each.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoK
{
    public class RegistroK200 : Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly NumericoData _dtEst = new Sped.Campos.NumericoData("DT_EST", true);
        private readonly Alpha _codItem = new Alpha("COD_ITEM", 60, false, false, null);
        private readonly GaldeZa.DI.Sped.Campos.Numerico _qtd = new GaldeZa.DI.Sped.Campos.Numerico("QTD", 18, true, false, 3);
        private readonly Alpha _indEst = new Alpha("IND_EST", 1, false);
        private readonly Alpha _codPart = new Alpha("COD_PART", 60, false);

        public RegistroK200(IFiscalStore fiscalStore) : base("K200")
        {
            _fiscalStore = fiscalStore;
            // Field initializers run before this body, so all five fields already exist when
            // AddFields registers them.
            AddFields();
        }

        private void AddFields()
        {
            AddField(_dtEst);
            AddField(_codItem);
            AddField(_qtd);
            AddField(_indEst);
            AddField(_codPart);
        }

        /// <summary>
        /// An empty EstoquesEscriturados list writes no K200 line at all.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var estoqueEscriturado in _fiscalStore.BlocoKPeriodo.EstoquesEscriturados)
            {
                // Every field is overwritten per entry before AppendLine, so no value from the
                // previous entry carries into the next line.
                _dtEst.Value = estoqueEscriturado.DataEstoqueFinal;
                _codItem.Value = estoqueEscriturado.CodigoItem;
                _qtd.Value = estoqueEscriturado.QuantidadeEstoque;
                _indEst.Value = estoqueEscriturado.IndicadorEstoque;
                _codPart.Value = estoqueEscriturado.CodigoParticipante;
                AppendLine(stringBuilder);
            }
        }
    }
}
