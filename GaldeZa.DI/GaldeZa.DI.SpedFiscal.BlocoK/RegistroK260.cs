/*
 * Emits one K260 line for each reprocessing or repair entry in the store's block K period, then
 * lets every child record write the consumed-goods lines of that entry. The six field objects are
 * reused and overwritten before each AppendLine. The order of the AddField calls in the
 * constructor is the order in which the fields are registered on the base record.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedFiscal.BlocoKImport;

namespace GaldeZa.DI.SpedFiscal.BlocoK
{
    public class RegistroK260 : Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly List<IRegistroFilho> _registroFilhos;
        private readonly Alpha _codIndOpOs = new Alpha("COD_OP_OS", length: 30);
        private readonly Alpha _codItem = new Alpha("COD_ITEM", length: 60);
        private readonly NumericoData _dataSaidaEstoque = new NumericoData("DT_SAÍDA", isMandatory: true);
        private readonly Numerico _qtdSaida = new Numerico("QTD_SAÍDA", 18, true, false, scale: 3);
        private readonly NumericoData _dataRetornoEstoque = new NumericoData("DT_RET", isMandatory: true);
        private readonly Numerico _qtdRetorno = new Numerico("QTD_RET", 18, true, false, scale: 3);
        public RegistroK260(IFiscalStore fiscalStore, List<IRegistroFilho> registroFilhos)
            : base("K260")
        {
            _fiscalStore = fiscalStore;
            _registroFilhos = registroFilhos;

            // Children go into the base Registros collection as well as into _registroFilhos,
            // which Append walks to write the nested lines.
            _registroFilhos.ForEach(c => Registros.Add(c));

            AddField(_codIndOpOs);
            AddField(_codItem);
            AddField(_dataSaidaEstoque);
            AddField(_qtdSaida);
            AddField(_dataRetornoEstoque);
            AddField(_qtdRetorno);

        }
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var blocoKReprocessamentoReparo in _fiscalStore.BlocoKPeriodo.ReprocessamentoReparoDeProdutoInsumos)
            {
                _codIndOpOs.Value = blocoKReprocessamentoReparo.CodIndOrdem;
                _codItem.Value = blocoKReprocessamentoReparo.CodItem;
                _dataSaidaEstoque.Value = blocoKReprocessamentoReparo.DataSaida;
                _qtdSaida.Value = blocoKReprocessamentoReparo.QtdSaida;
                _dataRetornoEstoque.Value = blocoKReprocessamentoReparo.DataRetorno;
                _qtdRetorno.Value = blocoKReprocessamentoReparo.QtdRetorno;

                // Appending the parent first keeps each entry's child lines directly after its own
                // K260 line.
                AppendLine(stringBuilder);

                foreach (var registroFilho in _registroFilhos)
                {
                    // Only this entry's ReprocessamentoMercadoriaConsumida is passed down. If the
                    // store collection is empty, no K260 line is written and no child is called.
                    registroFilho.Append(stringBuilder, blocoKReprocessamentoReparo.ReprocessamentoMercadoriaConsumida);
                }
            }

        }
    }
}
