/*
 * Writes C110 lines for non-cancelled movements, one per document (ObjType, DocEntry) and
 * complementary-information code. It then runs a second pass that writes lines for import
 * declaration numbers found on movements and matched in the fiscal store. Both passes reuse the
 * same _codigo and _descricao field objects and the DocEntry and ObjType properties, overwriting
 * them right before each AppendLine. Child registers run right after each line and read the
 * current parent key from this instance, which is passed to them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Comparidores;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC110 : Sped.Registro, Sped.IRegistroMovimentoPai, Sped.IRegistroMovimentoFilho
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Alpha _codigo = new Alpha("COD_INF", 6, false, true, null);
        private readonly Alpha _descricao = new Alpha("TXT_COMPL", 255, false, false, null);

        public RegistroC110(IFiscalStore fiscalStore) : base("C110")
        {
            _fiscalStore = fiscalStore;

            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigo);
            AddField(_descricao);
        }

        public void Append(Sped.IStringBuilder stringBuilder, List<Sped.Movimento> movimentos)
        {
            // Grouping by the code as well means a document whose movements carry two different
            // codes yields two lines. Movements with no code fall into a null or empty key and are
            // skipped just below.
            var movimentosOperacao = movimentos.SomenteNaoCancelados().GroupBy(j => new { j.ObjType, j.DocEntry, j.CodObservacaoComplementar });

            foreach (var movimento in movimentosOperacao)
            {
                if (string.IsNullOrEmpty(movimento.Key.CodObservacaoComplementar))
                    continue;

                _codigo.Value = movimento.Key.CodObservacaoComplementar;
                // When movements in a group disagree, Max keeps the greatest text by the default
                // string ordering. If every text is null the result is an empty string, and both
                // ends are trimmed.
                _descricao.Value = (movimento.Max(c => c.ObservacaoComplementar) ?? string.Empty).TrimStart().TrimEnd();
                // These properties must be set before the child call, because children such as
                // C112 filter their data by this parent's current DocEntry and ObjType.
                this.DocEntry = movimento.Key.DocEntry;
                this.ObjType = movimento.Key.ObjType;

                AppendLine(stringBuilder);
                // The children get the full movement list, not just this group. Unlike the DI
                // pass, RegistroFilhos is not checked for null here.
                RegistroFilhos.Append(stringBuilder, movimentos, this);
            }

            // DI lines are written after every code line, so they follow all documents rather than
            // appearing next to each document's own lines.
            GerarRegistrosDI(stringBuilder, movimentos);
        }

        private void GerarRegistrosDI(Sped.IStringBuilder stringBuilder, List<Sped.Movimento> movimentos)
        {
            // Nothing is written when the store's complementary-information list is null or empty.
            if (_fiscalStore.InformacoesComplementares == null || !_fiscalStore.InformacoesComplementares.Any())
            {
                return;
            }

            var movimentosComDi = movimentos.SomenteNaoCancelados()
                        .Where(m => m.PossuiDI())
                        .ToList();

            if (!movimentosComDi.Any())
            {
                return;
            }

            // Only entries whose code starts with "DI" are indexed by DI number. A missing number
            // yields an empty sequence, so FirstOrDefault returns null and that DI is skipped.
            var informacoesComplementaresDeDI = _fiscalStore.InformacoesComplementares
                                                            .Where(ic => ic.Codigo.StartsWith("DI"))
                                                            .ToLookup(ic => ic.NumeroDI);

            var movimentosPorObjetoDocEntry = movimentosComDi.GroupBy(m => new { m.ObjType, m.DocEntry });

            foreach (var grupo in movimentosPorObjetoDocEntry)
            {
                // DI numbers from all movements of one document are deduplicated and sorted
                // ascending, so each DI gives at most one line per document.
                var dis = grupo
                        .SelectMany(m => m.ObterDIsDoMovimento())
                        .Distinct()
                        .OrderBy(di => di);

                foreach (var di in dis)
                {
                    // If several entries share the same DI number, only the first is used.
                    var informacaoDaDI = informacoesComplementaresDeDI[di].FirstOrDefault();

                    if (informacaoDaDI == null)
                    {
                        continue;
                    }

                    _codigo.Value = informacaoDaDI.Codigo;
                    _descricao.Value = di;
                    DocEntry = grupo.Key.DocEntry;
                    ObjType = grupo.Key.ObjType;

                    AppendLine(stringBuilder);

                    if (RegistroFilhos != null && RegistroFilhos.Any())
                    {
                        // Children receive only this document's movements that carry a DI.
                        RegistroFilhos.Append(stringBuilder, grupo.ToList<Sped.Movimento>(), this);
                    }
                }
            }
        }

        public IList<Sped.IRegistroMovimentoFilho> RegistroFilhos { get; set; }

        public int DocEntry { get; set; }
        public int ObjType { get; set; }
    }
}
