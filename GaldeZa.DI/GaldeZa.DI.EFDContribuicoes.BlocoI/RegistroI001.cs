using System.Linq;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.EFDContribuicoes.BlocoI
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
            // Fixed nesting: I010 per establishment with I100 under it, then I199 and I200 under
            // I100, with I299 and I300 under I200 and I399 under I300.
            var p010Registro = new RegistroI010(_contribStore, new System.Collections.Generic.List<IRegistroEstabelecimento>
            {
                new RegistroI100(_contribStore, new System.Collections.Generic.List<IRegistroFilho>{
                    new RegistroI199(_contribStore),
                    new RegistroI200(_contribStore, new System.Collections.Generic.List<IRegistroFilho>
                    {
                        new RegistroI299(_contribStore),
                        new RegistroI300(_contribStore, new System.Collections.Generic.List<IRegistroFilho>
                        {
                        new RegistroI399(_contribStore)
                        })
                    })
                })
            });
            AddRecord(p010Registro);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var movimentoValido = _contribStore.I100Records.Any();

            AppendLineIndicadorMovimento(stringBuilder, movimentoValido ? (short)0 : (short)1);

            // With no I100 data, only the opening line with indicator 1 is written and the
            // children are skipped.
            if (!movimentoValido)
            {
                return;
            }

            Registros.ForEach(c =>
            {
                c.Append(stringBuilder);
            });
        }
    }
}
