/*
 * Writes one C310 line per distinct Serial among outgoing documents of model "02" in situation
 * "02", and only when the SPED profile is perfilB.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC310 : Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Numerico _numDocCancelado = new Numerico("NUM_DOC_CANC", 1, true, false, 0);

        private static readonly string[] ModelosRegistroC310 = { "02" };
        private static readonly string[] SituacoesRegistroC310 = { "02" };

        public RegistroC310(IFiscalStore fiscalStore) : base("C310")
        {
            _fiscalStore = fiscalStore;
            AddField(_numDocCancelado);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Every profile other than perfilB, nenhum included, writes nothing.
            if (_fiscalStore.PerfilSpedFiscalEnum != PerfilSpedFiscalEnum.perfilB)
            {
                return;
            }

            // Grouping by Serial alone means several movements with the same serial, such as two
            // lines of one document, produce a single C310 line.
            var grupoMovimentosRegistroC310 = ObterMovimentosRegistroC310().ToList().GroupBy(
                c => new
                {
                    c.Serial
                });
            foreach (var movimento in grupoMovimentosRegistroC310)
            {
                _numDocCancelado.Value = movimento.Key.Serial;
                AppendLine(stringBuilder);
            }
        }

        private IEnumerable<Movimento> ObterMovimentosRegistroC310()
        {
            return _fiscalStore
               .Movimentos.SomenteModelos(ModelosRegistroC310)
               .SomenteSituacoes(SituacoesRegistroC310)
               .SomenteSaidas();
        }
    }
}
