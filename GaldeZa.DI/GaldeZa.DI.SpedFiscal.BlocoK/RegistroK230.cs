/*
 * Writes one K230 line per produced item of the period, and right after each line lets every child
 * record write its lines from that item's consumed inputs. The children passed to the constructor
 * are kept for that loop and also added to the inherited Registros list, so each must implement
 * IRegistro as well as IRegistroFilho.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedFiscal.BlocoKImport;

namespace GaldeZa.DI.SpedFiscal.BlocoK
{
   public class RegistroK230: Registro
   {
        private readonly IFiscalStore _fiscalStore;
        private readonly List<IRegistroFilho> _registrosFilhos;
        private readonly NumericoData _dtIniOp = new NumericoData(" DT_INI_OP", true);
        private readonly NumericoData _dtFinOp = new NumericoData("DT_FIN_OP", true);
        private readonly Alpha _codDocOp = new Alpha("COD_DOC_OP", 30, false);
        private readonly Alpha _codItem = new Alpha("COD_ITEM", 60, false);
        private readonly GaldeZa.DI.Sped.Campos.Numerico _qtdEnc = new GaldeZa.DI.Sped.Campos.Numerico("QTD_ENC", 18, true, false, 3);

        public RegistroK230(IFiscalStore fiscalStore, List<IRegistroFilho> registrosFilhos) : base("K230")
        {
            _fiscalStore = fiscalStore;
            _registrosFilhos = registrosFilhos;
            // The cast throws InvalidCastException for a child that is not an IRegistro.
            registrosFilhos.ForEach(c => Registros.Add((IRegistro)c));
            AddFields();
        }

        private void AddFields()
        {
            AddField(_dtIniOp);
            AddField(_dtFinOp);
            AddField(_codDocOp);
            AddField(_codItem);
            AddField(_qtdEnc);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (BlocoKItensProduzidos item in _fiscalStore.BlocoKPeriodo.ItensProduzidos)
            {
                _dtIniOp.Value = item.DataInicioOrdemProducao;
                // The end date is kept only when it lies within the store's period, bounds
                // inclusive. For example, a period ending on the 31st and an order ending on the
                // 3rd of the next month give a null DT_FIN_OP.
                _dtFinOp.Value = (item.DataFimOrdemProducao >= _fiscalStore.DataInicio &&
                    item.DataFimOrdemProducao <= _fiscalStore.DataFinal) ? item.DataFimOrdemProducao : null;
                _codDocOp.Value = item.CodigoOrdemProducao;
                _codItem.Value = item.CodigoItem;
                _qtdEnc.Value = item.QuantidadeProducaoAcabada;
                AppendLine(stringBuilder);

                foreach (IRegistroFilho registroFilho in _registrosFilhos)
                {
                    registroFilho.Append(stringBuilder, item.InsumosConsumidos);
                }
            }
        }
    }
}
