/*
 * Builds the C420 lines, each with its C425 child lines, for one ReducaoZ from the data in the
 * injected IFiscalStore. A single LINQ query unions several kinds of row: ICMS-taxed items grouped
 * by tax rate, a single total for CFOP 5933, and per-item rows for the N1, I1 and F1 totalizers.
 * Cancellation, discount and surcharge totals taken from the reduction itself are then added to
 * that list. The rows are grouped by code and totalizer number, and one C420 line is written per
 * group. Under profile B, C425 lines follow each group, and the shared field objects and the
 * single RegistroC425 instance are overwritten before every write.
 */
using System.Linq;
using GaldeZa.DI.ImpressoraFiscal;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC420 : Sped.Registro
    {
        /// <summary>
        /// Supplies all the data: reduction items, taxes, ECF equipment, block K items and the SPED
        /// profile.
        /// </summary>
        private readonly IFiscalStore _fiscalStore;


        /// <summary>
        /// One child instance is reused for every item: SetFields loads its values and Append
        /// writes them, so the order of those two calls matters.
        /// </summary>
        private RegistroC425 RegistroC425;

        /// <summary>
        /// These four field objects hold only the current line; Append sets all four before each
        /// AppendLine, so no value carries over between lines.
        /// </summary>
        private readonly Alpha _codTotalizador = new Alpha("COD_TOT_PAR", 7);
        private readonly Numerico _valorAcumulado = new Numerico("VLR_ACUM_TOT", 18, false, false, 2);
        private readonly Alpha _numTotalizador = new Alpha("NR_TOT", 2);
        private readonly Alpha _descricao = new Alpha("DESCR_NR_TOT", 255);
        /// <summary>
        /// The child record is registered before the fields, and both happen once per instance.
        /// </summary>
        public RegistroC420(IFiscalStore fiscalStore) : base("C420")
        {
            _fiscalStore = fiscalStore;
            AddRecords();
            AddFields();
        }

        private void AddRecords()
        {
            RegistroC425 = new RegistroC425();
            AddRecord<RegistroC425>(RegistroC425);
        }

        private void AddFields()
        {
            AddField<Alpha>(_codTotalizador);
            AddField<Numerico>(_valorAcumulado);
            AddField<Alpha>(_numTotalizador);
            AddField<Alpha>(_descricao);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

            // First throws if no key is passed; a key that is null or not a ReducaoZ writes
            // nothing.
            var reducao = chaveRegistroSuperior.First() as ReducaoZ;
            if (reducao is null)
            {
                return;
            }

            // Items and taxes are narrowed to this reduction before any query uses them.
            var itensDaReducao = _fiscalStore.ItensDaReducao.SomenteReducaoZ(reducao);
            var impostosDaReducao = _fiscalStore.ImpostosDaReducao.SomenteReducaoZ(reducao);
#pragma warning disable CC0031 // Check for null before calling a delegate
            // First throws InvalidOperationException when no ECF equipment has a Codigo equal to
            // the reduction's EquipamentoId.
            var equipemento = _fiscalStore.EquipamentosEcfs
                .Where(c => c.Codigo == reducao.EquipamentoId)
                .First();


            // Taxed branch: items join taxes on rate and block K items on code, keeping rows not
            // in situation 02, with ICMS above zero and whose tax belongs to this reduction. The
            // code is "T" plus the rate's digits padded to four; if the rate text has two
            // decimals, 7 gives "700" and then "T0700". Union compares anonymous objects by value,
            // so identical rows collapse. In the 5933 branch every qualifying item yields the same
            // row, and only one survives. That row is coded "IS" plus the tax count plus one, so
            // three taxes give "IS4".
            var totalizadores = itensDaReducao.Join(impostosDaReducao, itemDaReducao => itemDaReducao.AliqIcms, imposto => imposto.Aliquota, (itemDaReducao, imposto) => new { itemDaReducao, imposto })
                            .Join(_fiscalStore.ItemsDoBlocoK, a => a.itemDaReducao.ItemCode, item => item.Codigo, (a, item) => new { a, item })
                            .Where(a => a.a.itemDaReducao.Situacao != "02"
                                        && a.a.itemDaReducao.ValorIcms > 0
                                        && a.a.imposto.MovECF == reducao.Codigo)
                            .GroupBy(a => new { a.a.itemDaReducao.ItemCode, a.item.Unidade, a.a.imposto.NTotalizador, a.a.imposto.Aliquota },
                                     a => new { a.a.itemDaReducao, a.a.imposto, a.item })
                            .Select(g => new
                            {
                                NTotalizador = g.Key.NTotalizador,
                                indst = "T" + g.Key.Aliquota.ParseToString(2).OnlyNumbers().PadLeft(4, '0'),
                                ItemCode = g.Key.ItemCode,
                                Quantidade = g.Sum(c => c.itemDaReducao.Quantidade),
                                Unidade = g.Key.Unidade,
                                ValorAcumulado = g.Sum(c => c.itemDaReducao.BaseIcms),
                                ValorPIS = g.Sum(c => c.itemDaReducao.ValorPis),
                                ValorCofins = g.Sum(c => c.itemDaReducao.ValorCofins)
                            })
                            .Union(
                             itensDaReducao.Where(itemDaReducao => itemDaReducao.Situacao != "02" && itemDaReducao.Cfop == "5933")
                              .Where(itemDaReducao => itensDaReducao.Where(c => c.Situacao != "02" && c.Cfop == "5933").Sum(c => c.PrecoItem - c.ValorDesconto) > 0)
                              .Select(itemDaReducao => new
                              {
                                  NTotalizador = 0m,
                                  indst = "IS" + (impostosDaReducao.Count() + 1).ToString(),
                                  ItemCode = "",
                                  Quantidade = 0m,
                                  Unidade = "",
                                  ValorAcumulado = itensDaReducao.Where(c => c.Situacao != "02" && c.Cfop == "5933").Sum(c => c.PrecoItem - c.ValorDesconto),
                                  ValorPIS = 0m,
                                  ValorCofins = 0m
                              })).Union(
                            itensDaReducao.Join(_fiscalStore.ItemsDoBlocoK, itemDaReducao => itemDaReducao.ItemCode, item => item.Codigo, (itemDaReducao, item) => new { itemDaReducao, item })
                            .Where(a => a.itemDaReducao.Situacao != "02" && a.itemDaReducao.Cfop != "5933" && a.itemDaReducao.CodigoTotalizador == "N1")
                            .GroupBy(a => new { a.itemDaReducao.ItemCode, a.item.Unidade },
                                     a => new { a.itemDaReducao, a.item })
                            .Where(g => g.Sum(c => c.itemDaReducao.PrecoItem) - g.Sum(c => c.itemDaReducao.ValorDesconto) > 0)
                            .Select(g => new
                            {
                                NTotalizador = 0m,
                                indst = "N1",
                                ItemCode = g.Key.ItemCode,
                                Quantidade = g.Sum(c => c.itemDaReducao.Quantidade),
                                Unidade = g.Key.Unidade,
                                ValorAcumulado = g.Sum(c => c.itemDaReducao.PrecoItem - c.itemDaReducao.ValorDesconto),
                                ValorPIS = g.Sum(c => c.itemDaReducao.ValorPis),
                                ValorCofins = g.Sum(c => c.itemDaReducao.ValorCofins)
                            })).Union(
                            itensDaReducao.Join(_fiscalStore.ItemsDoBlocoK, itemDaReducao => itemDaReducao.ItemCode, item => item.Codigo, (itemDaReducao, item) => new { itemDaReducao, item })
                            .Where(a => a.itemDaReducao.Situacao != "02" && a.itemDaReducao.CodigoTotalizador == "I1")
                            .GroupBy(a => new { a.itemDaReducao.ItemCode, a.item.Unidade },
                                     a => new { a.itemDaReducao, a.item })
                            .Where(g => g.Sum(c => c.itemDaReducao.PrecoItem) - g.Sum(c => c.itemDaReducao.ValorDesconto) + g.Sum(c => c.itemDaReducao.ValorAcrescimos) > 0)
                            .Select(g => new
                            {
                                NTotalizador = 0m,
                                indst = "I1",
                                ItemCode = g.Key.ItemCode,
                                Quantidade = g.Sum(c => c.itemDaReducao.Quantidade),
                                Unidade = g.Key.Unidade,
                                ValorAcumulado = g.Sum(c => c.itemDaReducao.PrecoItem - c.itemDaReducao.ValorDesconto + c.itemDaReducao.ValorAcrescimos),
                                ValorPIS = g.Sum(c => c.itemDaReducao.ValorPis),
                                ValorCofins = g.Sum(c => c.itemDaReducao.ValorCofins)
                            }))
                            .Union(itensDaReducao.Join(_fiscalStore.ItemsDoBlocoK, itemDaReducao => itemDaReducao.ItemCode, item => item.Codigo, (itemDaReducao, item) => new { itemDaReducao, item })
                        .Where(a => a.itemDaReducao.Situacao != "02" && a.itemDaReducao.CodigoTotalizador == "F1")
                        .GroupBy(a => new { a.itemDaReducao.ItemCode, a.item.Unidade },
                                 a => new { a.itemDaReducao, a.item })
                        .Where(g => g.Sum(c => c.itemDaReducao.PrecoItem) - g.Sum(c => c.itemDaReducao.ValorDesconto) + g.Sum(c => c.itemDaReducao.ValorAcrescimos) > 0)
                        .Select(g => new
                        {
                            NTotalizador = 0m,
                            indst = "F1",
                            ItemCode = g.Key.ItemCode,
                            Quantidade = g.Sum(c => c.itemDaReducao.Quantidade),
                            Unidade = g.Key.Unidade,
                            ValorAcumulado = g.Sum(c => c.itemDaReducao.PrecoItem - c.itemDaReducao.ValorDesconto + c.itemDaReducao.ValorAcrescimos),
                            ValorPIS = g.Sum(c => c.itemDaReducao.ValorPis),
                            ValorCofins = g.Sum(c => c.itemDaReducao.ValorCofins)
                        }))
                        .ToList();
            
            // Cancellations, discounts and surcharges come from the reduction totals, not from the
            // items, and are added only when positive.
            if (reducao.ValorCancelamento > 0)
            {
                totalizadores.Add(new
                {
                    NTotalizador = 0m,
                    indst = "Can-T",
                    ItemCode = "",
                    Quantidade = 0m,
                    Unidade = "",
                    ValorAcumulado = reducao.ValorCancelamento,
                    ValorPIS = 0m,
                    ValorCofins = 0m
                });
            }
            // Same pattern as above: a positive reduction-level discount becomes one DT row with
            // no item or unit.
            if (reducao.ValorDesconto > 0)
            {
                totalizadores.Add(new
                {
                    NTotalizador = 0m,
                    indst = "DT",
                    ItemCode = "",
                    Quantidade = 0m,
                    Unidade = "",
                    ValorAcumulado = reducao.ValorDesconto,
                    ValorPIS = 0m,
                    ValorCofins = 0m
                });
            }
            // A positive reduction-level surcharge becomes one AT row, which never produces C425
            // children below.
            if (reducao.ValorAcrescimo > 0)
            {
                totalizadores.Add(new
                {
                    NTotalizador = 0m,
                    indst = "AT",
                    ItemCode = "",
                    Quantidade = 0m,
                    Unidade = "",
                    ValorAcumulado = reducao.ValorAcrescimo,
                    ValorPIS = 0m,
                    ValorCofins = 0m
                });
            }
            // Rows with the same code and number merge into one C420 line. For example, items
            // worth 100 and 50 under T1800 with number 1 produce one line of 150.
            foreach (var totalizador in totalizadores.GroupBy(c => new { c.indst, c.NTotalizador }))
            {
                _codTotalizador.Value = totalizador.Key.indst;
                _valorAcumulado.Value = totalizador.Sum(c => c.ValorAcumulado);
                // Non-taxed rows carry number 0, which is written as an empty field.
                _numTotalizador.Value = totalizador.Key.NTotalizador == 0 ? string.Empty : totalizador.Key.NTotalizador.ToString();
                // The description field is always written empty.
                _descricao.Value = string.Empty;
                // Writes the four current field values as one line; the C425 lines for this group
                // are appended after it.
                AppendLine(stringBuilder);

                // C425 lines are produced only under profile B; other profiles emit just the C420
                // totals.
                if (_fiscalStore.PerfilSpedFiscalEnum == PerfilSpedFiscalEnum.perfilB)
                {
                    // The rows of the current group are regrouped by item and unit and ordered by
                    // item code, so the C425 lines follow in a stable order.
                    foreach (var item in totalizadores.Where(c => c.indst == totalizador.Key.indst && c.NTotalizador == totalizador.Key.NTotalizador).GroupBy(c => new { c.indst, c.ItemCode, c.Unidade }).OrderBy(c => c.Key.ItemCode))
                    {
                        // Can-T, AT and DT rows and rows with an empty item code, such as the IS
                        // row, get no children.
                        if (totalizador.Key.indst != "Can-T" && totalizador.Key.indst != "AT" && totalizador.Key.indst != "DT" && !string.IsNullOrEmpty(item.Key.ItemCode))
                        {
                            // Quantity, value, PIS and COFINS are summed per item and unit. For
                            // example, two T rows for one item with quantities 2 and 3 give 5.
                            RegistroC425.SetFields(item.Key.ItemCode, item.Key.Unidade, item.Sum(c => c.Quantidade), item.Sum(c => c.ValorAcumulado), item.Sum(c => c.ValorPIS), item.Sum(c => c.ValorCofins));
                            RegistroC425.Append(stringBuilder);
                        }
                    }
                }
            }
        }
    }
#pragma warning restore CC0031 // Check for null before calling a delegate
}
