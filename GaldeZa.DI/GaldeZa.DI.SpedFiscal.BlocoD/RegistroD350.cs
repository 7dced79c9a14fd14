/*
 * Writes one D350 line per ECF equipment in the store, and right after each line hands that
 * equipment's movements to the child records so their lines follow it. Movements are first kept to
 * outgoing ones with a positive ReducaoZId and a model in ModelosRegistroD350. They are then
 * matched to an equipment through the store's Z reductions. RegistroFilhos is a settable property
 * that must be assigned before Append runs.
 */
namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    using System.Collections.Generic;
    using System.Linq;
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Campos;
    using GaldeZa.DI.Sped.Extentions;

    public class RegistroD350 : Registro, IRegistroMovimentoPai
    {
        private readonly IFiscalStore _fiscalStore;

        private readonly Alpha _codModelo = new Alpha("COD_MOD", 2, false, false, null);
        private readonly Alpha _modeloEcf = new Alpha("ECF_MOD", 20, false, false, null);
        private readonly Alpha _numSerieFabric = new Alpha("ECF_FAB", 21, false, false, null);
        private readonly Numerico _numCaixaEcf = new Numerico("ECF_CX", 3, true, false, 0);

        public RegistroD350(IFiscalStore fiscalStore) : base("D350")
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

        private static readonly string[] ModelosRegistroD350 = { "2E", "13", "14", "15", "16" };

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            if (ObterMovimentosRegistroD350() == null)
                return;

            foreach (var equipamentoEcf in _fiscalStore.EquipamentosEcfs)
            {
                _codModelo.Value = equipamentoEcf.ModeloDocumento;
                _modeloEcf.Value = equipamentoEcf.ModeloEquipamento;
                _numSerieFabric.Value = equipamentoEcf.NumeroSerie;
                _numCaixaEcf.Value = equipamentoEcf.NumeroCaixa;
                // The equipment line is written even when no movement matches the equipment, and
                // in that case the children receive an empty sequence.
                AppendLine(stringBuilder);

                // A movement belongs to this equipment when some reduction has the movement's
                // ReducaoZId as Codigo and this equipment's Codigo as EquipamentoId. The base
                // query is rebuilt from the store on every pass of the loop.
                var movimentos = ObterMovimentosRegistroD350()
                    .Where(c => _fiscalStore.ReducoesZ.Any(r => r.Codigo == c.ReducaoZId && r.EquipamentoId == equipamentoEcf.Codigo));
                RegistroFilhos.Append(stringBuilder, movimentos);
            }
        }

        private IEnumerable<Movimento> ObterMovimentosRegistroD350()
        {
            return _fiscalStore.Movimentos.SomenteSaidas()
                .Where(c => c.ReducaoZId > 0)
                .SomenteModelos(ModelosRegistroD350)
                .ToList();
        }

        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
