/*
 * Writes one D209 line for each process number linked to the movements of the parent record. Only
 * processes of origin JusticaFederal or Adiministrativo are included. Each line holds the process
 * number and its origin indicator, and the same two field objects are reused, so their values are
 * overwritten before every AppendLine.
 */
using System.Linq;
using Obberel.DI;
using Obberel.Framework;
using GaldeZa.DI.Comum;
using GaldeZa.DI.Contrib.Store;
using GaldeZa.DI.ProcessosReferenciado;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;


namespace GaldeZa.DI.EFDContribuicoes.BlocoD
{
    /// <summary>
    /// 2.7.23 - Registro D209: Processos Referenciados
    /// </summary>

    public class RegistroD209 : Registro
    {
        private readonly IContribStore _storeContrib;

        private readonly Alpha _identificacaoProcesso = new Alpha("NUM_PROC", 20, false, true);
        private readonly Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 1, false, true);



        public RegistroD209(IContribStore contribStore) : base("D209")
        {
            _storeContrib = contribStore;
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_identificacaoProcesso);
            AddField(_indicadorOrigemProcesso);
        }



        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // A stored process is kept only when some parent movement has the same entity, ObjType
            // and document number, so processes from other documents are left out.
            var movimentos = chaveRegistroSuperior.ChaveSuperiorComoMovimentoContribs();
            var processos = _storeContrib.ProcessoReferenciados
                .Where(c => c.TipoProcessoId == OrigemProcessoReferenciadoEnum.JusticaFederal.To<int>() ||
                            c.TipoProcessoId == OrigemProcessoReferenciadoEnum.Adiministrativo.To<int>())
                .Where(c => movimentos.Any(m => m.Entidade == c.EntidadeId && m.ObjType == c.ObjType && m.DocEntry == c.NumeroDocumento))
                .GroupBy(c => c.NumeroProcesso);

            foreach (var processo in processos)
            {
                _identificacaoProcesso.Value = processo.Key;
                // When rows of one number carry different type ids, Max keeps the larger one. For
                // example, rows with ids 1 and 3 write 3.
                _indicadorOrigemProcesso.Value = processo.Max(c => c.TipoProcessoId);

                AppendLine(stringBuilder);
            }
        }

    }
}
