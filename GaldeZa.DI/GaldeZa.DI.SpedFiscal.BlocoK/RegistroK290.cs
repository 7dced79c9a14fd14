/*
 * Writes one K290 line per order in BlocoK290ProdConjOrdensDeProducao, and after each line has
 * every child record write its own lines for that order. Children are called through the IRegistro
 * overload with the order as the first key, which K291 and K292 read back with FirstOrDefault.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoK
{
    public class RegistroK290 : Registro
    {
        private IFiscalStore _fiscalStore;
        private List<IRegistroFilho> _registrosFilhos;

        private readonly NumericoData _dataInicioOp = new NumericoData("DT_INI_OP", true);
        private readonly NumericoData _dataFinalOp = new NumericoData("DT_FIN_OP", true);
        private readonly Alpha _codDocOp = new Alpha("COD_DOC_OP", 30, false);

        public RegistroK290(IFiscalStore fiscalStore, List<IRegistroFilho> registrosFilhos) : base("K290")
        {
            _fiscalStore = fiscalStore;
            _registrosFilhos = registrosFilhos;
            // Each child must also be an IRegistro, or this cast throws.
            _registrosFilhos.ForEach(c => Registros.Add((IRegistro)c));
            // This call resolves to the private parameterless AddField below, not to the base
            // overload that takes a field.
            AddField();
        }

        private void AddField()
        {
            AddField(_dataInicioOp);
            AddField(_dataFinalOp);
            AddField(_codDocOp);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var item in _fiscalStore.BlocoKPeriodo.BlocoK290ProdConjOrdensDeProducao)
            {
                _dataInicioOp.Value = item.DataInicioOp;
                _dataFinalOp.Value = item.DataFimOp;
                _codDocOp.Value = item.CodigoIndOp;
                AppendLine(stringBuilder);

                foreach (IRegistroFilho registroFilho in _registrosFilhos)
                {
                    ((IRegistro)registroFilho).Append(stringBuilder, item);
                }
            }
        }
    }
}
