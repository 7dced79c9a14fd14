/*
 * Writes one K280 line for each correction of recorded stock in the fiscal store's BlocoK period,
 * with no child records. Each pass overwrites the shared field objects with one correction's
 * values and then calls AppendLine, so the fields always hold the row being written.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedFiscal.BlocoKImport;

namespace GaldeZa.DI.SpedFiscal.BlocoK
{
    public class RegistroK280 : Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly NumericoData _dataEstFinal = new NumericoData("DT_EST", isMandatory: true);
        private readonly Alpha _codItem = new Alpha("COD_ITEM", 60);
        private readonly Numerico _qtdCorrecaoPos = new Numerico("QTD_COR_POS", 18, scale: 3);
        private readonly Numerico _qtdCorrecaoNeg = new Numerico("QTD_COR_NEG", 18, scale: 3);
        private readonly Alpha _indEstoque = new Alpha("IND_EST", 1);
        private readonly Alpha _codParticipante = new Alpha("COD_PART", 60);
        
        public RegistroK280(IFiscalStore fiscalStore) : base("K280")
        {
            _fiscalStore = fiscalStore;

            AddField(_dataEstFinal);
            AddField(_codItem);
            AddField(_qtdCorrecaoPos);
            AddField(_qtdCorrecaoNeg);
            AddField(_indEstoque);
            AddField(_codParticipante);
        }
        
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var correcaoDeApontamentoEstoqueEscriturado in _fiscalStore.BlocoKPeriodo.CorrecaoDeApontamentoEstoqueEscriturados)
            {
                _dataEstFinal.Value = correcaoDeApontamentoEstoqueEscriturado.DataEstoqueFinal;
                _codItem.Value = correcaoDeApontamentoEstoqueEscriturado.CodItem;
                // Resetting both quantities to null on each pass keeps a zero correction empty
                // instead of leaving the prior row's figure in place.
                _qtdCorrecaoPos.Value = null;
                _qtdCorrecaoNeg.Value = null;

                // Only nonzero values are assigned: a row with 0 positive and 2 negative leaves
                // QTD_COR_POS null and puts 2 in QTD_COR_NEG.
                if (correcaoDeApontamentoEstoqueEscriturado.QtdCorrecaoPositiva != 0)
                {
                    _qtdCorrecaoPos.Value = correcaoDeApontamentoEstoqueEscriturado.QtdCorrecaoPositiva;
                }

                if (correcaoDeApontamentoEstoqueEscriturado.QtdCorrecaoNegativa != 0)
                {
                    _qtdCorrecaoNeg.Value = correcaoDeApontamentoEstoqueEscriturado.QtdCorrecaoNegativa;
                }
                
                // IND_EST and COD_PART are assigned on every row without any check, so null or
                // empty values go straight to the field objects.
                _indEstoque.Value = correcaoDeApontamentoEstoqueEscriturado.IndTipoEstoqueId;
                _codParticipante.Value = correcaoDeApontamentoEstoqueEscriturado.CodParticipante;
                
                AppendLine(stringBuilder);
            }
        }
    }
}
