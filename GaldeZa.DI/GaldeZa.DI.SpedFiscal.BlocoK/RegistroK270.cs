/*
 * Writes one K270 line for each production-order correction in the fiscal store's BlocoK period.
 * Right after each line, every child record writes its own lines from that correction's K275
 * collection, so child rows follow their parent. The seven field objects are shared, mutable
 * state: each iteration overwrites them before AppendLine reads them.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedFiscal.BlocoKImport;

namespace GaldeZa.DI.SpedFiscal.BlocoK
{
    public class RegistroK270 : Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly System.Collections.Generic.List<IRegistroFilho> _registroFilhos;
        private readonly NumericoData _dataInicialDoPeriodo = new NumericoData("DT_INI_AP", isMandatory: true);
        private readonly NumericoData _dataFinalDoPeriodo = new NumericoData("DT_FIN_AP", isMandatory: true);
        private readonly Alpha _codIndOpOs = new Alpha("COD_OP_OS", 30);
        private readonly Alpha _codItem = new Alpha("COD_ITEM", 60);
        private readonly Numerico _qtdCorrecaoPos = new Numerico("QTD_COR_POS", 18, scale: 3);
        private readonly Numerico _qtdCorrecaoNeg = new Numerico("QTD_COR_NEG", 18, scale: 3);
        private readonly Alpha _origem = new Alpha("ORIGEM", 1);
        
        public RegistroK270(
            IFiscalStore fiscalStore,
            System.Collections.Generic.List<IRegistroFilho> registroFilhos) : base("K270")
        {
            _fiscalStore = fiscalStore;
            _registroFilhos = registroFilhos;

            // Children are registered with the base record's Registros collection and also kept in
            // _registroFilhos, which Append walks once for each parent row.
            _registroFilhos.ForEach(c=>Registros.Add(c));

            // Each field is registered with the base Registro in this sequence, and AppendLine
            // later writes the fields' current values.
            AddField(_dataInicialDoPeriodo);
            AddField(_dataFinalDoPeriodo);
            AddField(_codIndOpOs);
            AddField(_codItem);
            AddField(_qtdCorrecaoPos);
            AddField(_qtdCorrecaoNeg);
            AddField(_origem);
        }
        
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var correcaoDeApontamento in _fiscalStore.BlocoKPeriodo.CorrecaoDeApontamento)
            {
                _dataInicialDoPeriodo.Value = correcaoDeApontamento.DataInicialApuracao;
                _dataFinalDoPeriodo.Value = correcaoDeApontamento.DataFinalApuracao;
                _codIndOpOs.Value = correcaoDeApontamento.CodOrdemProducao;
                _codItem.Value = correcaoDeApontamento.CodItem;
                // Both quantities are reset to null on every row because the fields keep the
                // previous row's value; without the reset, a zero quantity would repeat the last
                // nonzero one.
                _qtdCorrecaoPos.Value = null;
                _qtdCorrecaoNeg.Value = null;

                // Only a nonzero quantity is assigned: with 4.5 positive and 0 negative,
                // QTD_COR_POS gets 4.5 and QTD_COR_NEG stays null.
                if (correcaoDeApontamento.QtdCorrecaoPositiva != 0)
                {
                    _qtdCorrecaoPos.Value = correcaoDeApontamento.QtdCorrecaoPositiva;
                }

                if (correcaoDeApontamento.QtdCorrecaoNegativa != 0)
                {
                    _qtdCorrecaoNeg.Value = correcaoDeApontamento.QtdCorrecaoNegativa;
                }

                _origem.Value = correcaoDeApontamento.OrigemCorrecaoId;

                AppendLine(stringBuilder);

                foreach (var registroFilho in _registroFilhos)
                {
                    // The child receives this correction's nested collection through the
                    // IRegistroFilho overload, not a parent key.
                    registroFilho.Append(stringBuilder, correcaoDeApontamento.CorrecaoDeApontamentoK275);
                }
            }
        }
    }
}
