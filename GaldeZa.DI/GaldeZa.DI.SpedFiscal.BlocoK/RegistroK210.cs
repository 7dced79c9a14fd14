/*
 * Emits one K210 line for each disassembly origin entry in the store's block K period, and after
 * each line lets the child records write lines from that entry's destination items. The five field
 * objects are shared across iterations and overwritten before every AppendLine, so each line
 * carries only the values set in the current pass.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedFiscal.BlocoKImport;

namespace GaldeZa.DI.SpedFiscal.BlocoK
{
    public class RegistroK210 : Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly List<IRegistroFilho> _registroFilhos;

        private readonly NumericoData _dataInicioOs = new NumericoData("DT_INI_OS", isMandatory: true);
        private readonly NumericoData _dataFinalOs = new NumericoData("DT_FIN_OS", isMandatory: true);
        private readonly Alpha _codDocOd = new Alpha("COD_DOC_OS", length: 30);
        private readonly Alpha _codItemOri = new Alpha("COD_ITEM_ORI", length: 60);
        private readonly Numerico _qtdOri = new Numerico("QTD_ORI", 18, true, false, scale: 3);
        public RegistroK210(IFiscalStore fiscalStore, List<IRegistroFilho> registroFilhos)
            : base("K210")
        {
            _fiscalStore = fiscalStore;
            _registroFilhos = registroFilhos;

            // Children are also added to the base Registros collection, in addition to being kept
            // in _registroFilhos for the nested writes in Append.
            _registroFilhos.ForEach(c => Registros.Add(c));

            AddField(_dataInicioOs);
            AddField(_dataFinalOs);
            AddField(_codDocOd);
            AddField(_codItemOri);
            AddField(_qtdOri);

        }
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

            foreach (var blocoKDesmontagemMercadoriaOrigem in _fiscalStore.BlocoKPeriodo.DesmontagemMercadoriaOrigem)
            {
                _dataInicioOs.Value = blocoKDesmontagemMercadoriaOrigem.InicioDaOrdemDeServico;
                _dataFinalOs.Value = blocoKDesmontagemMercadoriaOrigem.ConclusaoDaOrdemDeServico;
                _codDocOd.Value = blocoKDesmontagemMercadoriaOrigem.CodIndentOrdemDeServico;
                _codItemOri.Value = blocoKDesmontagemMercadoriaOrigem.CodItemOrigem;
                _qtdOri.Value = blocoKDesmontagemMercadoriaOrigem.QuantidadeItem;



                // The parent line is appended before the children run, so each group of child
                // lines follows the K210 line it belongs to.
                AppendLine(stringBuilder);

                foreach (var registroFilho in _registroFilhos)
                {
                    // Each child receives only this entry's destination collection. If the store
                    // collection is empty, the outer loop writes nothing and no child is called.
                    registroFilho.Append(stringBuilder, blocoKDesmontagemMercadoriaOrigem.DesmontagemMercadoriaDestino);
                }
            }

        }
    }
}
