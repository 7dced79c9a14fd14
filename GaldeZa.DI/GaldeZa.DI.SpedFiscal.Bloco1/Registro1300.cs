/*
 * Writes fuel daily-movement lines of type 1300, one per entry in the store's
 * MovDiariaDeCombustiveis1300S list. After each line, every child registered in the constructor is
 * called through IRegistro.Append with that entry as its parent key. Child lines therefore land
 * directly beneath their parent line. The ten fields are registered in column order and
 * overwritten on each pass.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1300 : Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly List<IRegistroFilho> _registrosFilhos;

        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60);
        private readonly NumericoData _dataFechamento = new NumericoData("DT_FECH", true);
        /// <summary>
        /// Volume and adjustment columns are 18 wide with three decimal places.
        /// </summary>
        private readonly Numerico _estoqueInicio = new Numerico("ESTQ_ABERT", 18, false, false, 3);
        private readonly Numerico _volumeEntradas = new Numerico("VOL_ENTR", 18, false, false, 3);
        private readonly Numerico _volumeDisponivel = new Numerico("VOL_DISP", 18, false, false, 3);
        private readonly Numerico _volumeSaidas = new Numerico("VOL_SAIDAS", 18, false, false, 3);
        private readonly Numerico _estoqueEscritural = new Numerico("ESTQ_ESCR", 18, false, false, 3);
        private readonly Numerico _valorPerda = new Numerico("VAL_AJ_PERDA", 18, false, false, 3);
        private readonly Numerico _valorGanho = new Numerico("VAL_AJ_GANHO", 18, false, false, 3);
        private readonly Numerico _estoqueFechamento = new Numerico("FECH_FISICO", 18, false, false, 3);

        public Registro1300(IFiscalStore fiscalStore, List<IRegistroFilho> registrosFilhos) : base("1300")
        {
            _fiscalStore = fiscalStore;
            _registrosFilhos = registrosFilhos;
            // Children are also added to the inherited Registros collection. The cast throws
            // InvalidCastException for a child that is not an IRegistro.
            registrosFilhos.ForEach(c => Registros.Add((IRegistro)c));
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoItem);
            AddField(_dataFechamento);
            AddField(_estoqueInicio);
            AddField(_volumeEntradas);
            AddField(_volumeDisponivel);
            AddField(_volumeSaidas);
            AddField(_estoqueEscritural);
            AddField(_valorPerda);
            AddField(_valorGanho);
            AddField(_estoqueFechamento);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // An empty list writes no 1300 line and calls no child.
            foreach (var movInventario in _fiscalStore.MovDiariaDeCombustiveis1300S)
            {
                _codigoItem.Value = movInventario.ItemCode;
                _dataFechamento.Value = movInventario.DataFechamentoMov;
                _estoqueInicio.Value = movInventario.EstoqueInicialDia;
                _volumeEntradas.Value = movInventario.VolumeEntradaDia;
                _volumeDisponivel.Value = movInventario.VolumeDisponivel;
                _volumeSaidas.Value = movInventario.VolumeSaida;
                _estoqueEscritural.Value = movInventario.EstoqueEscritural;
                _valorPerda.Value = movInventario.ValorDePerda;
                _valorGanho.Value = movInventario.ValorDeGanho;
                _estoqueFechamento.Value = movInventario.EstoqueDeFechamento;
                // Every field is set before this call, so no value carries over from the previous
                // entry.
                AppendLine(stringBuilder);

                // The params overload is used here, so each child receives the entry as
                // chaveRegistroSuperior[0].
                foreach (var registroFilho in _registrosFilhos)
                {
                    ((IRegistro)registroFilho).Append(stringBuilder, movInventario);
                }

            }
        }
    }
}
