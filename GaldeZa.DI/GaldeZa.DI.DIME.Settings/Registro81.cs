/*
 * Writes the asset lines of DIME record 81 from financial documents held by the injected store,
 * but only when the store's BalancoCheck flag is set. Append walks a fixed list of fifteen Ativo
 * codes in declaration order. For each code it sums the Amount of every document whose CatCode
 * string equals that code, puts the result into the shared value field and emits one line. The
 * three field objects are created once, registered by the constructor and overwritten before each
 * line, so every line is built from their values at the moment AppendLine runs.
 */
using System.Linq;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DIME.Settings
{
    /// <summary>
    /// The field objects are instance members rewritten for every line, so interleaved Append calls
    /// on one instance would mix their values.
    /// </summary>
    public class Registro81 : RegistroDime, IRegistroMovimentoDime
    {
        /// <summary>
        /// Supplies both the BalancoCheck gate and the document list; the list is read again on
        /// every loop pass rather than kept.
        /// </summary>
        private readonly IDimeStore _dimeStore;
        /// <summary>
        /// Set to "81" before each line, matching the record code given to the base constructor.
        /// </summary>
        private readonly AlphaGiaSp _quadro = new AlphaGiaSp("quadro", 2, false, true, null);
        /// <summary>
        /// Receives the current Ativo member, whose numeric value equals the CatCode string that
        /// member's amounts are filtered by.
        /// </summary>
        private readonly NumericoCodigoIdentificacaoDmaBa _item = new NumericoCodigoIdentificacaoDmaBa("item", 3, true);
        /// <summary>
        /// Reset to null at the start of each pass. It stays null when a code's sum is not
        /// positive, except on the total line.
        /// </summary>
        private readonly NumericoGiaSp _valorTotal = new NumericoGiaSp("ValorTotal", 17, false, true, 2);

        /// <summary>
        /// Registers the fields here so that any later Append call finds them in place.
        /// </summary>
        public Registro81(IDimeStore dimeStore)
            : base("81")
        {
            _dimeStore = dimeStore;
            AddFields();
        }

        /// <summary>
        /// Fields reach AddField in the order quadro, item, value; reordering these calls changes
        /// the order the base class receives them in.
        /// </summary>
        private void AddFields()
        {
            AddField(_quadro);
            AddField(_item);
            AddField(_valorTotal);
        }

        /// <summary>
        /// Adds nothing for the given movements; record 81 lines come only from the parameterless
        /// overload.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, System.Collections.Generic.List<Movimento> movimentos) { }

        public override void Append(IStringBuilder stringBuilder)
        {
            // Without the flag no line at all is written, not even the total.
            if (!_dimeStore.BalancoCheck)
            {
                return;
            }

            // The single-element anonymous array holds the ordered list of codes, and
            // FirstOrDefault picks that element. The order of entries below is the order the lines
            // are written.
            var ativos = new[] {
                new
                {
                    Detalhamentos = new[] {
                        new {TipoValor = Ativo.Circulante},
                        new {TipoValor = Ativo.Disponibilidades},
                        new {TipoValor = Ativo.ContasReceberCirculante},
                        new {TipoValor = Ativo.EstoqueMercadoriasMateriaPrima},
                        new {TipoValor = Ativo.OutrosEstoques},
                        new {TipoValor = Ativo.OutrasContasAtivoCirculante},
                        new {TipoValor = Ativo.RealizavelLongoPrazo},
                        new {TipoValor = Ativo.ContasReceberRealizavel},
                        new {TipoValor = Ativo.OutrasContasRealizavel},
                        new {TipoValor = Ativo.Permanente},
                        new {TipoValor = Ativo.Investimentos},
                        new {TipoValor = Ativo.Imobilizado},
                        new {TipoValor = Ativo.Diferido},
                        new {TipoValor = Ativo.Intangivel},
                        new {TipoValor = Ativo.TotalAtivo},
                    }
                }
            }.FirstOrDefault();

            if (ativos != null)
            {
                // One line per entry, so fifteen lines are written whenever the gate passes.
                foreach (var ativo in ativos.Detalhamentos)
                {
                    // Rewritten on every pass along with the other two fields, since all three are
                    // shared across lines.
                    _quadro.Value = "81";
                    _item.Value = ativo.TipoValor;
                    // Clearing here keeps a previous code's sum from carrying over into a line
                    // whose own sum is zero or negative.
                    _valorTotal.Value = null;
                    // Fetched from the store on each pass; the matching case then enumerates it
                    // once with its own filter.
                    var relFinanceiroDocuments = _dimeStore.RelFinanceiroDocumentAtivoPassivo;
                    // Each case filters on the CatCode string equal to its member's number; for
                    // example, Circulante (110) sums the documents with CatCode "110". A code with
                    // no documents sums to zero.
                    switch (ativo.TipoValor)
                    {
                        case Ativo.Circulante:
                            {
                                var saldoCatCode = relFinanceiroDocuments
                                    .Where(c => c.CatCode == "110")
                                    .Sum(c => c.Amount);
                                // Example: amounts 300 and -50 under "111" give 250, which is
                                // written. Amounts summing to -100 or to 0 leave the value null.
                                if (saldoCatCode > 0)
                                {
                                    _valorTotal.Value = saldoCatCode;
                                }
                            }
                            break;
                        // Same pattern as above: sum the documents with CatCode "111" and keep the
                        // result only when it is positive.
                        case Ativo.Disponibilidades:
                            {
                                var saldoCatCode = relFinanceiroDocuments
                                    .Where(c => c.CatCode == "111")
                                    .Sum(c => c.Amount);
                                if (saldoCatCode > 0)
                                {
                                    _valorTotal.Value = saldoCatCode;
                                }
                            }
                            break;
                        case Ativo.ContasReceberCirculante:
                            {
                                var saldoCatCode = relFinanceiroDocuments
                                    .Where(c => c.CatCode == "113")
                                    .Sum(c => c.Amount);
                                if (saldoCatCode > 0)
                                {
                                    _valorTotal.Value = saldoCatCode;
                                }
                            }
                            break;
                        case Ativo.EstoqueMercadoriasMateriaPrima:
                            {
                                var saldoCatCode = relFinanceiroDocuments
                                    .Where(c => c.CatCode == "121")
                                    .Sum(c => c.Amount);
                                if (saldoCatCode > 0)
                                {
                                    _valorTotal.Value = saldoCatCode;
                                }
                            }
                            break;
                        case Ativo.OutrosEstoques:
                            {
                                var saldoCatCode = relFinanceiroDocuments
                                    .Where(c => c.CatCode == "123")
                                    .Sum(c => c.Amount);
                                if (saldoCatCode > 0)
                                {
                                    _valorTotal.Value = saldoCatCode;
                                }
                            }
                            break;
                        case Ativo.OutrasContasAtivoCirculante:
                            {
                                var saldoCatCode = relFinanceiroDocuments
                                    .Where(c => c.CatCode == "128")
                                    .Sum(c => c.Amount);
                                if (saldoCatCode > 0)
                                {
                                    _valorTotal.Value = saldoCatCode;
                                }
                            }
                            break;
                        case Ativo.RealizavelLongoPrazo:
                            {
                                var saldoCatCode = relFinanceiroDocuments
                                    .Where(c => c.CatCode == "130")
                                    .Sum(c => c.Amount);
                                if (saldoCatCode > 0)
                                {
                                    _valorTotal.Value = saldoCatCode;
                                }
                            }
                            break;
                        case Ativo.ContasReceberRealizavel:
                            {
                                var saldoCatCode = relFinanceiroDocuments
                                    .Where(c => c.CatCode == "131")
                                    .Sum(c => c.Amount);
                                if (saldoCatCode > 0)
                                {
                                    _valorTotal.Value = saldoCatCode;
                                }
                            }
                            break;
                        case Ativo.OutrasContasRealizavel:
                            {
                                var saldoCatCode = relFinanceiroDocuments
                                    .Where(c => c.CatCode == "148")
                                    .Sum(c => c.Amount);
                                if (saldoCatCode > 0)
                                {
                                    _valorTotal.Value = saldoCatCode;
                                }
                            }
                            break;
                        case Ativo.Permanente:
                            {
                                var saldoCatCode = relFinanceiroDocuments
                                    .Where(c => c.CatCode == "150")
                                    .Sum(c => c.Amount);
                                if (saldoCatCode > 0)
                                {
                                    _valorTotal.Value = saldoCatCode;
                                }
                            }
                            break;
                        case Ativo.Investimentos:
                            {
                                var saldoCatCode = relFinanceiroDocuments
                                    .Where(c => c.CatCode == "151")
                                    .Sum(c => c.Amount);
                                if (saldoCatCode > 0)
                                {
                                    _valorTotal.Value = saldoCatCode;
                                }
                            }
                            break;
                        case Ativo.Imobilizado:
                            {
                                var saldoCatCode = relFinanceiroDocuments
                                    .Where(c => c.CatCode == "155")
                                    .Sum(c => c.Amount);
                                if (saldoCatCode > 0)
                                {
                                    _valorTotal.Value = saldoCatCode;
                                }
                            }
                            break;
                        case Ativo.Diferido:
                            {
                                var saldoCatCode = relFinanceiroDocuments
                                    .Where(c => c.CatCode == "157")
                                    .Sum(c => c.Amount);
                                if (saldoCatCode > 0)
                                {
                                    _valorTotal.Value = saldoCatCode;
                                }
                            }
                            break;
                        case Ativo.Intangivel:
                            {
                                var saldoCatCode = relFinanceiroDocuments
                                    .Where(c => c.CatCode == "159")
                                    .Sum(c => c.Amount);
                                if (saldoCatCode > 0)
                                {
                                    _valorTotal.Value = saldoCatCode;
                                }
                            }
                            break;
                        // Closing line of the sequence, because TotalAtivo is the last entry in
                        // the list.
                        case Ativo.TotalAtivo:
                            // Unlike the other codes, the total is assigned without the positive
                            // check, so a sum of 0 or a negative sum is written as is.
                            _valorTotal.Value = relFinanceiroDocuments
                                .Where(c => c.CatCode == "199")
                                .Sum(c => c.Amount);
                            break;
                    }

                    // Emits the line from the fields' current values. This runs for every code,
                    // including codes whose value was left null.
                    AppendLine(stringBuilder);
                }
            }
        }

        /// <summary>
        /// Member values serve both as the CatCode strings searched and as the item values written,
        /// so changing a number changes both.
        /// </summary>
        public enum Ativo
        {
            Circulante = 110,
            Disponibilidades = 111,
            ContasReceberCirculante = 113,
            EstoqueMercadoriasMateriaPrima = 121,
            OutrosEstoques = 123,
            OutrasContasAtivoCirculante = 128,
            RealizavelLongoPrazo = 130,
            ContasReceberRealizavel = 131,
            OutrasContasRealizavel = 148,
            Permanente = 150,
            Investimentos = 151,
            Imobilizado = 155,
            Diferido = 157,
            Intangivel = 159,
            /// <summary>
            /// Highest value and last member; the loop reaches it after all fourteen detail codes.
            /// </summary>
            TotalAtivo = 199
        }
    }
}
