/*
 * Writes the expense breakdown lines for record 94, but only when the store's BalancoCheck flag is
 * set. For each of sixteen fixed expense items, it sums the Amount of store entries whose CatCode
 * matches the item's code. It then sets the quadro, item and total fields and appends one line.
 * The three fields are shared, reused state, overwritten before each AppendLine. The movement-list
 * overload is not supported.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DIME.Settings
{
    public class Registro94 : RegistroDime, IRegistroMovimentoDime
    {
        /// <summary>
        /// The store supplies both the BalancoCheck gate and the RelFinanceiroDocumentDespesas
        /// entries summed for each line.
        /// </summary>
        private readonly IDimeStore _dimeStore;
        private readonly AlphaGiaSp _quadro = new AlphaGiaSp("quadro", 2, false, true, null);
        private readonly NumericoCodigoIdentificacao _item = new NumericoCodigoIdentificacao("item", 3, true);
        private readonly NumericoGiaSp _valorTotal = new NumericoGiaSp("ValorTotal", 17, false, true, 2);

        public Registro94(IDimeStore dimeStore) : base("94")
        {
            _dimeStore = dimeStore;
            AddFields();
        }

        /// <summary>
        /// The fields are registered in the order quadro, item, total. Append only changes their
        /// values afterwards.
        /// </summary>
        private void AddFields()
        {
            base.AddField(_quadro);
            base.AddField(_item);
            base.AddField(_valorTotal);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // When the flag is false, nothing is appended at all, not even empty lines.
            if (!_dimeStore.BalancoCheck)
            {
                return;
            }

            // The list holds a single array, so FirstOrDefault returns that sixteen-item array.
            // Its order is the output order: ProLabore (411) comes first and Total (499) last. It
            // is not numeric order, since EncargosSociais (421) follows CombustiveisLubrificantes
            // (431).
            DetalhamentoDespesas[] resultado = new List<DetalhamentoDespesas[]>
            {
                new[]
                {
                    DetalhamentoDespesas.ProLabore,
                    DetalhamentoDespesas.ComissoesSalariosOrdenados,
                    DetalhamentoDespesas.CombustiveisLubrificantes,
                    DetalhamentoDespesas.EncargosSociais,
                    DetalhamentoDespesas.TributosFederais,
                    DetalhamentoDespesas.TributosEstaduais,
                    DetalhamentoDespesas.TributosMunicipais,
                    DetalhamentoDespesas.AguaTelefone,
                    DetalhamentoDespesas.EnergiaEletrica,
                    DetalhamentoDespesas.Alugueis,
                    DetalhamentoDespesas.ServicosProfissionais,
                    DetalhamentoDespesas.Seguros,
                    DetalhamentoDespesas.FretesCarretos,
                    DetalhamentoDespesas.DespesasFinanceiras,
                    DetalhamentoDespesas.OutrasDespesas,
                    DetalhamentoDespesas.Total
                }
            }.FirstOrDefault();

            if (resultado == null)
            {
                return;
            }
            // Each pass reuses the same field objects, so every value must be set again before
            // AppendLine.
            foreach (DetalhamentoDespesas detalhamento in resultado)
            {
                _quadro.Value = "84";
                // The enum's numeric value equals the CatCode string filtered below. For example,
                // ProLabore is 411 and its line sums entries with CatCode "411".
                _item.Value = detalhamento;
                // This is cleared before the switch so a total from the previous item cannot leak
                // into this line if no case assigns it.
                _valorTotal.Value = null;
        
                // The store is read again on each iteration, and each case filters the same
                // collection.
                var listaDetalhamento = _dimeStore.RelFinanceiroDocumentDespesas;

                // Each case compares CatCode as a string and sums Amount. If there are no matches,
                // the Sum over the empty sequence gives 0. For example, entries "412" with 100 and
                // 50 give 150 for ComissoesSalariosOrdenados.
                switch (detalhamento)
                {
                    case DetalhamentoDespesas.ProLabore:
                        var prolabore = listaDetalhamento.Where(c => c.CatCode == "411")
                            .Sum(c => c.Amount);

                        _valorTotal.Value = prolabore;

                        break;

                    case DetalhamentoDespesas.ComissoesSalariosOrdenados:
                        var salarios = listaDetalhamento.Where(c => c.CatCode == "412")
                            .Sum(c => c.Amount);

                        _valorTotal.Value = salarios;

                        break;

                    case DetalhamentoDespesas.CombustiveisLubrificantes:
                        var combustiveiseEnergia = listaDetalhamento.Where(c => c.CatCode == "431")
                            .Sum(c => c.Amount);
                        _valorTotal.Value = combustiveiseEnergia;
                        break;

                    case DetalhamentoDespesas.EncargosSociais:
                        var encagosSociais =
                            listaDetalhamento.Where(c => c.CatCode == "421")
                                .Sum(c => c.Amount);
                        _valorTotal.Value = encagosSociais;

                        break;
                    case DetalhamentoDespesas.TributosFederais:
                        var tributosFederais =
                            listaDetalhamento.Where(c => c.CatCode == "422")
                                .Sum(c => c.Amount);
                        _valorTotal.Value = tributosFederais;

                        break;

                    case DetalhamentoDespesas.TributosEstaduais:
                        var tributosEstados = listaDetalhamento.Where(c => c.CatCode == "423")
                            .Sum(c => c.Amount);
                        _valorTotal.Value = tributosEstados;

                        break;

                    case DetalhamentoDespesas.TributosMunicipais:
                        var tributosMunicipais = listaDetalhamento.Where(c => c.CatCode == "424")
                            .Sum(c => c.Amount);
                        _valorTotal.Value = tributosMunicipais;

                        break;
                    case DetalhamentoDespesas.AguaTelefone:
                        var aguaTelefone = listaDetalhamento.Where(c => c.CatCode == "432")
                            .Sum(c => c.Amount);
                        _valorTotal.Value = aguaTelefone;

                        break;

                    case DetalhamentoDespesas.EnergiaEletrica:
                        var energiaEletrica = listaDetalhamento.Where(c => c.CatCode == "433")
                            .Sum(c => c.Amount);
                        _valorTotal.Value = energiaEletrica;

                        break;
                    case DetalhamentoDespesas.Alugueis:
                        var alugueis = listaDetalhamento.Where(c => c.CatCode == "441")
                            .Sum(c => c.Amount);
                        _valorTotal.Value = alugueis;

                        break;

                    case DetalhamentoDespesas.ServicosProfissionais:
                        var servicosProfissionais = listaDetalhamento.Where(c => c.CatCode == "451")
                            .Sum(c => c.Amount);
                        _valorTotal.Value = servicosProfissionais;

                        break;
                    case DetalhamentoDespesas.Seguros:
                        var seguros = listaDetalhamento.Where(c => c.CatCode == "442")
                            .Sum(c => c.Amount);
                        _valorTotal.Value = seguros;

                        break;

                    case DetalhamentoDespesas.FretesCarretos:
                        var fretes = listaDetalhamento.Where(c => c.CatCode == "443")
                            .Sum(c => c.Amount);
                        _valorTotal.Value = fretes;

                        break;

                    case DetalhamentoDespesas.DespesasFinanceiras:
                        var despesasFinanceiras = listaDetalhamento.Where(c => c.CatCode == "461")
                            .Sum(c => c.Amount);
                        _valorTotal.Value = despesasFinanceiras;

                        break;

                    case DetalhamentoDespesas.OutrasDespesas:
                        var outrasDespesas = listaDetalhamento.Where(c => c.CatCode == "498")
                            .Sum(c => c.Amount);
                        _valorTotal.Value = outrasDespesas;

                        break;
                    case DetalhamentoDespesas.Total:
                        // The total is read from entries coded "499" rather than added up from the
                        // fifteen lines above, so it can differ from their sum.
                        _valorTotal.Value = listaDetalhamento.Where(c => c.CatCode == "499")
                                                .Sum(c => c.Amount);

                        break;
                }

                // One line is appended per item, so a run that passes the gate writes sixteen
                // lines.
                AppendLine(stringBuilder);
                
            }
        }

        /// <summary>
        /// Output from this record comes only through the single-argument Append. This overload
        /// always throws.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The member values double as category codes and as the item written to each line.
        /// Declaration order is not numeric order, and the output order comes from the array in
        /// Append.
        /// </summary>
        public enum DetalhamentoDespesas
        {
            ProLabore = 411,
            ComissoesSalariosOrdenados = 412,
            CombustiveisLubrificantes = 431,
            EncargosSociais = 421,
            TributosFederais = 422,
            TributosEstaduais = 423,
            TributosMunicipais = 424,
            AguaTelefone = 432,
            EnergiaEletrica = 433,
            Alugueis = 441,
            ServicosProfissionais = 451,
            Seguros = 442,
            FretesCarretos = 443,
            DespesasFinanceiras = 461,
            OutrasDespesas = 498,
            Total = 499,
        }
    }
}
