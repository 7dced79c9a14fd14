/*
 * Builds register 84 of the DIME output, the expense breakdown. When the store's balance flag is
 * set, Append emits one line for each of sixteen expense items. For each item it reuses the same
 * three field objects: the quadro is set to "84", the item to the enum code, and the total to the
 * sum of Amount over the store's expense documents whose CatCode matches that code. The
 * constructor calls AddFields first, so the fields are registered with the base record before any
 * line is appended.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DIME;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DIME.Settings
{
    public class Registro84 : RegistroDime, IRegistroMovimentoDime
    {
        /// <summary>
        /// Supplies the balance flag and the expense documents. Both are read on each Append call,
        /// not captured at construction.
        /// </summary>
        private readonly IDimeStore _dimeStore;
        private readonly AlphaGiaSp _quadro = new AlphaGiaSp("quadro", 2, false, true, null);
        /// <summary>
        /// Receives the DetalhamentoDespesas value itself, whose numeric value is the item code;
        /// for example, ProLabore gives 411.
        /// </summary>
        private readonly NumericoCodigoIdentificacaoDmaBa _item = new NumericoCodigoIdentificacaoDmaBa("item", 3, true);
        /// <summary>
        /// Reset to null before each item and then set from that item's sum, so each line carries
        /// only its own total.
        /// </summary>
        private readonly NumericoGiaSp _valorTotal = new NumericoGiaSp("ValorTotal", 17, false, true, scale: 2);

        /// <summary>
        /// Passes the register code "84" to the base record, then stores the data source and
        /// registers the fields.
        /// </summary>
        public Registro84(IDimeStore dimeStore) : base("84")
        {
            _dimeStore = dimeStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_quadro);
            AddField(_item);
            AddField(_valorTotal);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // Without a balance, nothing at all is written for this register; the item lines are
            // not emitted as zeros.
            if (!_dimeStore.BalancoCheck) return;

            // A one-element array of anonymous objects, so FirstOrDefault returns that element.
            // The order of Detalhamentos sets the output order of the lines, which is not numeric:
            // 431 comes before 421.
            var stucture = new[]
            {
                new
                {
                    Detalhamentos = new[]
                    {
                        new { TipoValor = DetalhamentoDespesas.ProLabore },
                        new { TipoValor = DetalhamentoDespesas.ComissoesSalariosOrdenados },
                        new { TipoValor = DetalhamentoDespesas.CombustiveisLubrificantes },
                        new { TipoValor = DetalhamentoDespesas.EncargosSociais },
                        new { TipoValor = DetalhamentoDespesas.TributosFederais },
                        new { TipoValor = DetalhamentoDespesas.TributosEstaduais },
                        new { TipoValor = DetalhamentoDespesas.TributosMunicipais },
                        new { TipoValor = DetalhamentoDespesas.AguaTelefone },
                        new { TipoValor = DetalhamentoDespesas.EnergiaEletrica },
                        new { TipoValor = DetalhamentoDespesas.Alugueis },
                        new { TipoValor = DetalhamentoDespesas.ServicosProfissionais },
                        new { TipoValor = DetalhamentoDespesas.Seguros },
                        new { TipoValor = DetalhamentoDespesas.FretesCarretos },
                        new { TipoValor = DetalhamentoDespesas.DespesasFinanceiras },
                        new { TipoValor = DetalhamentoDespesas.OutrasDespesas },
                        new { TipoValor = DetalhamentoDespesas.Total }
                    }
                }
            }.FirstOrDefault();
            if (stucture != null)
            {
                // The same field instances are overwritten on every pass, so all three values must
                // be set before AppendLine runs for that item.
                foreach (var itemTipoValor in stucture.Detalhamentos)
                {
                    _quadro.Value = "84";
                    _item.Value = itemTipoValor.TipoValor;
                    // Clearing keeps a previous item's total from leaking into an item that no
                    // case below handles.
                    _valorTotal.Value = null;

                    // Quadro - 84, Registro de Outras despesas
                    var documents = _dimeStore.RelFinanceiroDocumentDespesas;
                    // Each case filters by the CatCode string equal to the enum's number and sums
                    // Amount. For example, two documents with CatCode 411 and amounts 100.00 and
                    // 50.50 give ProLabore 150.50. An item with no matching documents gets 0 from
                    // Sum rather than null.
                    switch (itemTipoValor.TipoValor)
                    {
                        case DetalhamentoDespesas.ProLabore:
                            var proLaboreValue = documents.Where(c => c.CatCode == "411").Sum(c => c.Amount);
                            _valorTotal.Value = proLaboreValue;
                            break;
                        case DetalhamentoDespesas.ComissoesSalariosOrdenados:
                            var comissoesValue = documents.Where(c => c.CatCode == "412").Sum(c => c.Amount);
                            _valorTotal.Value = comissoesValue;
                            break;
                        case DetalhamentoDespesas.CombustiveisLubrificantes:
                            var combustiveisValue = documents.Where(c => c.CatCode == "431").Sum(c => c.Amount);
                            _valorTotal.Value = combustiveisValue;
                            break;
                        case DetalhamentoDespesas.EncargosSociais:
                            var encargosValue = documents.Where(c => c.CatCode == "421").Sum(c => c.Amount);
                            _valorTotal.Value = encargosValue;
                            break;
                        case DetalhamentoDespesas.TributosFederais:
                            var tributosFederaisValue = documents.Where(c => c.CatCode == "422").Sum(c => c.Amount);
                            _valorTotal.Value = tributosFederaisValue;
                            break;
                        case DetalhamentoDespesas.TributosEstaduais:
                            var tributosEstaduaisValue = documents.Where(c => c.CatCode == "423").Sum(c => c.Amount);
                            _valorTotal.Value = tributosEstaduaisValue;
                            break;
                        case DetalhamentoDespesas.TributosMunicipais:
                            var tributosMunicipaisValue = documents.Where(c => c.CatCode == "424").Sum(c => c.Amount);
                            _valorTotal.Value = tributosMunicipaisValue;
                            break;
                        case DetalhamentoDespesas.AguaTelefone:
                            var aguaValue = documents.Where(c => c.CatCode == "432").Sum(c => c.Amount);
                            _valorTotal.Value = aguaValue;
                            break;
                        case DetalhamentoDespesas.EnergiaEletrica:
                            var energiaValue = documents.Where(c => c.CatCode == "433").Sum(c => c.Amount);
                            _valorTotal.Value = energiaValue;
                            break;
                        case DetalhamentoDespesas.Alugueis:
                            var alugueisValue = documents.Where(c => c.CatCode == "441").Sum(c => c.Amount);
                            _valorTotal.Value = alugueisValue;
                            break;
                        case DetalhamentoDespesas.ServicosProfissionais:
                            var servicosValue = documents.Where(c => c.CatCode == "451").Sum(c => c.Amount);
                            _valorTotal.Value = servicosValue;
                            break;
                        case DetalhamentoDespesas.Seguros:
                            var segurosValue = documents.Where(c => c.CatCode == "442").Sum(c => c.Amount);
                            _valorTotal.Value = segurosValue;
                            break;
                        case DetalhamentoDespesas.FretesCarretos:
                            var fretesValue = documents.Where(c => c.CatCode == "443").Sum(c => c.Amount);
                            _valorTotal.Value = fretesValue;
                            break;
                        case DetalhamentoDespesas.DespesasFinanceiras:
                            var despesasFinanceirasValue = documents.Where(c => c.CatCode == "461").Sum(c => c.Amount);
                            _valorTotal.Value = despesasFinanceirasValue;
                            break;
                        case DetalhamentoDespesas.OutrasDespesas:
                            var outrasDespesasValue = documents.Where(c => c.CatCode == "498").Sum(c => c.Amount);
                            _valorTotal.Value = outrasDespesasValue;
                            break;
                        // The total is read from documents tagged 499, not added up from the
                        // fifteen lines written before it, so it can differ from their sum.
                        case DetalhamentoDespesas.Total:
                            var totalValue = documents.Where(c => c.CatCode == "499").Sum(c => c.Amount);
                            _valorTotal.Value = totalValue;
                            break;
                    }

                    // Called once per item, so one pass emits sixteen lines, all with quadro 84.
                    AppendLine(stringBuilder);
                }
            }
        }


        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
        }

        /// <summary>
        /// Tipo de valor despesas
        /// </summary>
        public enum DetalhamentoDespesas
        {            
            /// <summary>
            /// Each value serves both as the item code written to the line and as the CatCode
            /// string matched in Append. Changing a value here requires changing the matching
            /// string literal in the switch too.
            /// </summary>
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
            Total = 499
        }
    }
}
