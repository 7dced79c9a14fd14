/*
 * Writes one 1310 line per tank from the daily fuel movement handed down by a parent record, and
 * after each tank line lets every child record write its own lines for that same tank. The field
 * objects are shared and overwritten for each tank, so all of a tank's values must be assigned
 * before AppendLine runs, and the children must run after it.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedFiscal.SpedFiscal1300;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1310 : Registro, IRegistroFilho
    {
        private readonly List<IRegistroFilho> _registrosFilhos;
        private readonly Alpha _numeroTanque = new Alpha("NUM_TANQUE", 3);
        private readonly Numerico _estoqueInicio = new Numerico("ESTQ_ABERT", 18, false, false, 3);
        private readonly Numerico _volumeEntradas = new Numerico("VOL_ENTR", 18, false, false, 3);
        private readonly Numerico _volumeDisponivel = new Numerico("VOL_DISP", 18, false, false, 3);
        private readonly Numerico _volumeSaidas = new Numerico("VOL_SAIDAS", 18, false, false, 3);
        private readonly Numerico _estoqueEscritural = new Numerico("ESTQ_ESCR", 18, false, false, 3);
        private readonly Numerico _valorPerda = new Numerico("VAL_AJ_PERDA", 18, false, false, 3);
        private readonly Numerico _valorGanho = new Numerico("VAL_AJ_GANHO", 18, false, false, 3);
        private readonly Numerico _estoqueFechamento = new Numerico("FECH_FISICO", 18, false, false, 3);
        private readonly Numerico _capacidadeDoTanque = new Numerico("CAP_TANQUE", 18, false, false, 0);

        public Registro1310(List<IRegistroFilho> registrosFilhos) : base("1310")
        {
            _registrosFilhos = registrosFilhos;

            // Each child is also added to the inherited Registros collection, in list order, while
            // the list itself is kept for writing the child lines per tank.
            registrosFilhos.ForEach(c => Registros.Add(c));

            AddFields();
        }

        private void AddFields()
        {
            AddField(_numeroTanque);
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
            // Only the first key is looked at. An empty key array, or a first key of another type,
            // makes FirstOrDefault or the cast yield null, and nothing is written.
            var movimentacaoDiariaDeCombustivel = chaveRegistroSuperior.FirstOrDefault() as MovDiariaDeCombustiveis1300;
            if (movimentacaoDiariaDeCombustivel == null)
                return;

            Append(stringBuilder, movimentacaoDiariaDeCombustivel.MovDiariaDeCombustiveisPorTanque1310S);
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            // The `as` test passes only when the sequence really is a
            // List<MovDiariaDeCombustiveisPorTanque1310> or a type derived from it. Null, or any
            // other collection of tanks such as an array, writes nothing, and an empty list writes
            // no lines.
            var combustiveisPorTanques = registros as List<MovDiariaDeCombustiveisPorTanque1310>;

            if (combustiveisPorTanques == null)
                return;

            foreach (var combustivelPorTanque in combustiveisPorTanques)
            {
                // All values are taken from the current tank on every pass, so no value carries
                // over from the tank before.
                _numeroTanque.Value = combustivelPorTanque.NumeroDoTanque;
                _estoqueInicio.Value = combustivelPorTanque.EstoqueInicialDia;
                _volumeEntradas.Value = combustivelPorTanque.VolumeRecebidoDia;
                _volumeDisponivel.Value = combustivelPorTanque.VolumeDisponivel;
                _volumeSaidas.Value = combustivelPorTanque.VolumeTotalDeSaida;
                _estoqueEscritural.Value = combustivelPorTanque.EstoqueEscritural;
                _valorPerda.Value = combustivelPorTanque.ValorDaPerda;
                _valorGanho.Value = combustivelPorTanque.ValorDoGanho;
                _estoqueFechamento.Value = combustivelPorTanque.VolumeAferido;
                _capacidadeDoTanque.Value = combustivelPorTanque.CapacidadeDoTanque;

                // The tank line is written before its children, so child lines follow the tank
                // they belong to. One such child is Registro1320's volume lines, which accept this
                // tank object.
                AppendLine(stringBuilder);

                foreach (var registroFilho in _registrosFilhos)
                {
                    // Each child receives the current tank as its only key. A child that expects a
                    // different type returns without writing.
                    registroFilho.Append(stringBuilder, combustivelPorTanque);
                }
            }
        }
    }
}
