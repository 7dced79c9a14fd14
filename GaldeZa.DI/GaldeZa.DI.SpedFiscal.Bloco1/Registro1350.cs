/*
 * A top-level record that writes one 1350 line per pump in the fiscal store's Bomba1350S. Each
 * pump line is followed by the lines its children write for that pump. Registro1360 (seals) and
 * Registro1370 (nozzles) both accept a Bomba1350 key and so fit as children.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1350 : Registro
    {
        private IFiscalStore _fiscalStore;
        private readonly List<IRegistroFilho> _registrosFilhos;
        private readonly Alpha _serie = new Alpha("SERIE", 255);
        private readonly Alpha _fabricante = new Alpha("FABRICANTE", 60);
        private readonly Alpha _modelo = new Alpha("MODELO", 255);
        private readonly Alpha _tipoMedicao = new Alpha("TIPO_MEDICAO", 1);

        public Registro1350(IFiscalStore fiscalStore, List<IRegistroFilho> registrosFilhos) : base("1350")
        {
            _fiscalStore = fiscalStore;
            _registrosFilhos = registrosFilhos;

            registrosFilhos.ForEach(c => Registros.Add(c));

            AddFields();
        }

        private void AddFields()
        {
            AddField(_serie);
            AddField(_fabricante);
            AddField(_modelo);
            AddField(_tipoMedicao);
        }

        /// <summary>
        /// The parent keys are ignored and the data comes only from the store. An empty Bomba1350S
        /// writes nothing at all, including children.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var bomba in _fiscalStore.Bomba1350S)
            {
                _serie.Value = bomba.Serie;
                _fabricante.Value = bomba.Fabricante;
                _modelo.Value = bomba.Modelo;
                _tipoMedicao.Value = bomba.TipoMedicao;

                AppendLine(stringBuilder);

                foreach (var filho in _registrosFilhos)
                {
                    // Each child is given the current pump as its only key, after the pump's own
                    // line has been written.
                    filho.Append(stringBuilder, bomba);
                }
            }
        }
    }
}
