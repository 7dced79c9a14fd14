/*
 * Opening record I001 of block I. Its constructor builds a fixed tree of child records that all
 * share the store. Append writes the movement indicator and then, only when the store holds I100
 * records, every child record in order.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.PisCofins.BlocoI
{
    public class RegistroI001 : RegistroAbertura
    {
        private readonly IContribStore _contribStore;

        public RegistroI001(IContribStore contribStore) : base("I001")
        {
            _contribStore = contribStore;
            AddRegistroI010();
        }

        private void AddRegistroI010()
        {
            // Nesting order: I010 holds I100, which holds I199 and I200; I200 holds I299 and I300;
            // I300 holds I399.
            var registroI010 = new RegistroI010(_contribStore,
                new List<IRegistroEstabelecimento>() {
                    new RegistroI100(_contribStore, new List<IRegistroFilho>()
                    {
                        new RegistroI199(_contribStore),
                        new RegistroI200(_contribStore, new List<IRegistroFilho>() {
                            new RegistroI299(_contribStore),
                            new RegistroI300(_contribStore, new List<IRegistroFilho>() { new RegistroI399(_contribStore) })
                        })
                    })
                });

            AddRecord(registroI010);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The indicator is 0 when any I100 record exists and 1 otherwise; with 1, only the
            // I001 line is written and every child is skipped.
            var exibirRegistros = _contribStore.I100Records.Any();
            AppendLineIndicadorMovimento(stringBuilder, (short)(exibirRegistros ? 0 : 1));

            if (!exibirRegistros) return;

            foreach (var registro in Registros)
            {
                registro.Append(stringBuilder);
            }
        }
    }
}
