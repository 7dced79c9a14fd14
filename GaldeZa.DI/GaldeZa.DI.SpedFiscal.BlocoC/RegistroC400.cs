/*
 * Writes one C400 line per ECF equipment held by the fiscal store, copying document model,
 * equipment model, serial number and register number. After each line, AppendFilhos writes that
 * equipment's child lines.
 */
using GaldeZa.DI.Sped;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC400 : Registro
    {
        private readonly IFiscalStore _fiscalStore;

        private readonly Campos.Alpha _codModelo = new Campos.Alpha("COD_MOD", 2, false);
        private readonly Campos.Alpha _modeloEcf = new Campos.Alpha("ECF_MOD", 20, false);
        private readonly Campos.Alpha _numSerieFabric = new Campos.Alpha("ECF_FAB", 21, false);
        private readonly Campos.Numerico _numCaixaEcf = new Campos.Numerico("ECF_CX", 3, true, false, 0);

        public RegistroC400(IFiscalStore fiscalStore) : base("C400")
        {
            _fiscalStore = fiscalStore;

            AddFields();
        }

        private void AddFields()
        {
            AddField(_codModelo);
            AddField(_modeloEcf);
            AddField(_numSerieFabric);
            AddField(_numCaixaEcf);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // A null equipment list writes nothing. An empty list also writes nothing, because the
            // loop never runs.
            if (_fiscalStore.EquipamentosEcfs == null)
            {
                return;
            }

            foreach (var equipamentoEcf in _fiscalStore.EquipamentosEcfs)
            {
                _codModelo.Value = equipamentoEcf.ModeloDocumento;
                _modeloEcf.Value = equipamentoEcf.ModeloEquipamento;
                _numSerieFabric.Value = equipamentoEcf.NumeroSerie;
                _numCaixaEcf.Value = equipamentoEcf.NumeroCaixa;

                AppendLine(stringBuilder);

                // Children are written right after their own equipment line, so each equipment's
                // lines stay together before the next equipment.
                AppendFilhos(stringBuilder, equipamentoEcf);
            }
        }
    }
}
