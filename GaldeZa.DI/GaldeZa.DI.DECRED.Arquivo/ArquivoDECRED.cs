/*
 * Builds a DECRED text file from a DecredApuracao by appending fixed-layout records to one file
 * path. GerarArquivo loads the entity, resets the shared line counter to 1 and derives the file
 * name. It then calls the record writers in a fixed order: R01, R02 through R07, and then the
 * closing record. Each writer creates its own FileHelperEngine, fills one layout object per line
 * with the current counter as its sequence number, appends it and advances the counter, so
 * numbering carries on across layouts. R04 to R07 are sorted and keep only positive amounts, and
 * R06 and R07 first sum their values per document and month.
 */
using System.Linq;

using FileHelpers;

using Obberel.DI;

using TaxOne.Tipos;

using GaldeZa.DI.DECRED.Dominio;


namespace GaldeZa.DI.DECRED.Arquivo
{
    /// <summary>
    /// Keeps its per-run state in two fields. GerarArquivo overwrites both at its start, so a
    /// reused instance carries nothing over from the previous file.
    /// </summary>
    public class ArquivoDECRED
    {
        /// <summary>
        /// Set by DefinirEntidade. ObterNomeArquivo reads its CNPJ, so the entity must be loaded
        /// before the name is built.
        /// </summary>
        private GaldeZa.DI.Entidades.Entidade _entidade;

        /// <summary>
        /// Next sequence number to write. After the closing record it equals the number of lines
        /// written plus one.
        /// </summary>
        private int _contadorLinhas;

        /// <summary>
        /// Returns the full path built by ObterNomeArquivo. Every writer appends to that path and
        /// advances the shared counter, so reordering these calls would change both the line order
        /// and the numbering.
        /// </summary>
        public string GerarArquivo(string caminhoArquivo, DecredApuracao decredApuracao)
        {
            DefinirEntidade(decredApuracao);

            // Starting at 1 gives the R01 line sequence number 1 on every run.
            _contadorLinhas = 1;

            string nomeArquivo = ObterNomeArquivo(caminhoArquivo);

            GerarRegistroR01(nomeArquivo, decredApuracao);
            GerarRegistroR02(nomeArquivo, decredApuracao);
            GerarRegistroR03(nomeArquivo, decredApuracao);
            GerarRegistroR04(nomeArquivo, decredApuracao);
            GerarRegistroR05(nomeArquivo, decredApuracao);
            GerarRegistroR06(nomeArquivo, decredApuracao);
            GerarRegistroR07(nomeArquivo, decredApuracao);
            GerarRegistroEncerramento(nomeArquivo, decredApuracao);

            return  nomeArquivo;
        }

        private void DefinirEntidade(DecredApuracao decredApuracao)
        {
            _entidade = DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(decredApuracao.EntidadeId, "Entidade");
        }

        private string ObterNomeArquivo(string caminhoArquivo)
        {
            // One server timestamp feeds all four date and time slots, so the parts of the name
            // cannot straddle a second boundary.
            var dataAtual = DataBaseAdapter.GetServerDate();

            // The yyy format prints the year with at least three digits, and hh is the hour on a
            // 12-hour clock, so a run at 14:05:09 ends in _02h05m09s.txt. The path is joined with
            // a literal backslash, so a trailing backslash in caminhoArquivo gives a doubled
            // separator.
            return string.Format("{0}\\DECRED_{1}_{2:dd-MM-yyy}_{3:hh}h{4:mm}m{5:ss}s.txt", caminhoArquivo, _entidade.CNPJ.SomenteNumeros(), dataAtual,
                                                    dataAtual, dataAtual, dataAtual);
        }

        private void GerarRegistroR01(string nomeArquivo, DecredApuracao decredApuracao)
        {
            // A new engine is made per layout type. AppendToFile adds to the end of the same file,
            // which is how lines of different layouts end up together.
            var registroEngine = new FileHelperEngine<GaldeZa.DI.DECRED.Arquivo.Registros.RegistroR01>();

            var registroR01 = new GaldeZa.DI.DECRED.Arquivo.Registros.RegistroR01
            {
                Sequencial = _contadorLinhas,
                CNPJDeclarante = decredApuracao.CNPJDeclarante.NoSimbols(),
                SemestreAnoCalendario = decredApuracao.SemestreAnoCalendario,
                TipoDeclaracao = decredApuracao.TipoDeclaracao,
                TipoDeclarante = decredApuracao.TipoDeclarante,
                UF = decredApuracao.UF,
                NomeDeclarante = decredApuracao.NomeDeclarante
            };

            registroEngine.AppendToFile(nomeArquivo, registroR01);
            // Advancing after the write makes the first R02 line take the next number.
            _contadorLinhas++;
        }

        private void GerarRegistroR02(string nomeArquivo, DecredApuracao decredApuracao)
        {
            var registroEngine = new FileHelperEngine<GaldeZa.DI.DECRED.Arquivo.Registros.RegistroR02>();

            // Lines are written in the collection's own order, with one line per source row and no
            // sorting or filtering.
            foreach (DecredRegistroR02 registroLinha in decredApuracao.RegistrosR02)
            {
                // To<int> turns the stored DDD and phone text into the integer fields, and the
                // extension is fixed at 0.
                var registroR02 = new GaldeZa.DI.DECRED.Arquivo.Registros.RegistroR02
                {
                    Sequencial = _contadorLinhas,
                    NomeRepresentante = registroLinha.NomeRepresentante,
                    CPFRepresentante = registroLinha.CPFRepresentante.NoSimbols(),
                    DDDTelefone = registroLinha.DDDTelefone.To<int>(),
                    Telefone = registroLinha.Telefone.To<int>(),
                    RamalRepresentante = 0,
                };

                // Incrementing before the append changes nothing, because Sequencial was already
                // captured in the initializer.
                _contadorLinhas++;

                registroEngine.AppendToFile(nomeArquivo, registroR02);
            }
        }

        private void GerarRegistroR03(string nomeArquivo, DecredApuracao decredApuracao)
        {
            var registroEngine = new FileHelperEngine<GaldeZa.DI.DECRED.Arquivo.Registros.RegistroR03>();

            // Follows the same shape as R02: unsorted, one line per source row, extension fixed at
            // 0.
            foreach (DecredRegistroR03 registroLinha in decredApuracao.RegistrosR03)
            {
                var registroR03 = new GaldeZa.DI.DECRED.Arquivo.Registros.RegistroR03
                {
                    Sequencial = _contadorLinhas,
                    NomeResponsavel = registroLinha.NomeResponsavel,
                    CPFResponsavel = registroLinha.CPFResponsavel.NoSimbols(),
                    DDDTelefone = registroLinha.DDDTelefone.To<int>(),
                    Telefone = registroLinha.Telefone.To<int>(),
                    RamalRepresentante = 0,
                };

                _contadorLinhas++;

                registroEngine.AppendToFile(nomeArquivo, registroR03);
            }
        }

        private void GerarRegistroR04(string nomeArquivo, DecredApuracao decredApuracao)
        {
            var registroEngine = new FileHelperEngine<GaldeZa.DI.DECRED.Arquivo.Registros.RegistroR04>();

            // Rows are sorted by CPF, then month, then invoice id, and rows with ValorPago of zero
            // or less are dropped. Dropped rows take no sequence number, so numbering stays
            // contiguous. Sorting uses the stored CPF, before NoSimbols is applied.
            var registrosR04 = decredApuracao.RegistrosR04
                                .OrderBy(c => c.CPFTitutlar)
                                    .ThenBy(c => c.MesPagamento)
                                        .ThenBy(c => c.IdentificacaoFatura)
                                            .Where(c => c.ValorPago > 0);

            foreach (DecredRegistroR04 registroLinha in registrosR04)
            {
                var registroR04 = new GaldeZa.DI.DECRED.Arquivo.Registros.RegistroR04
                {
                    Sequencial = _contadorLinhas,
                    CPFTitutlar = registroLinha.CPFTitutlar.NoSimbols(),
                    MesPagamento = registroLinha.MesPagamento,
                    IdentificacaoFatura = registroLinha.IdentificacaoFatura,
                    ValorPago = registroLinha.ValorPago,
                };

                _contadorLinhas++;

                registroEngine.AppendToFile(nomeArquivo, registroR04);
            }
        }

        private void GerarRegistroR05(string nomeArquivo, DecredApuracao decredApuracao)
        {
            var registroEngine = new FileHelperEngine<GaldeZa.DI.DECRED.Arquivo.Registros.RegistroR05>();

            // Uses the same selection as R04 but keyed by CNPJTitular. Only positive amounts are
            // written.
            var registrosR05 = decredApuracao.RegistrosR05
                                .OrderBy(c => c.CNPJTitular)
                                    .ThenBy(c => c.MesPagamento)
                                        .ThenBy(c => c.IdentificacaoFatura)
                                            .Where(c => c.ValorPago > 0);

            foreach (DecredRegistroR05 registroLinha in registrosR05)
            {
                var registroR05 = new GaldeZa.DI.DECRED.Arquivo.Registros.RegistroR05
                {
                    Sequencial = _contadorLinhas,
                    CNPJTitular = registroLinha.CNPJTitular.NoSimbols(),
                    MesPagamento = registroLinha.MesPagamento,
                    IdentificacaoFatura = registroLinha.IdentificacaoFatura,
                    ValorPago = registroLinha.ValorPago,
                };

                _contadorLinhas++;

                registroEngine.AppendToFile(nomeArquivo, registroR05);
            }
        }

        private void GerarRegistroR06(string nomeArquivo, DecredApuracao decredApuracao)
        {
            var registroEngine = new FileHelperEngine<GaldeZa.DI.DECRED.Arquivo.Registros.RegistroR06>();

            // Rows sharing CPF and month collapse into one line that carries their summed
            // ValorRepasse, and groups whose sum is zero or less are dropped. For example, 10.00
            // and -4.00 for one CPF and month give a single 6.00 line, while 5.00 and -5.00 give
            // none.
            var registrosR06 = 
                decredApuracao.RegistrosR06
                .GroupBy(c => new { c.CPF, c.MesRepasse })
                    .OrderBy(c => c.Key.CPF)
                        .ThenBy(c => c.Key.MesRepasse)
                            .Where(c => c.Sum(x => x.ValorRepasse) > 0);
            

            foreach (var registroLinha in registrosR06)
            {
                // The sum is computed again here for each group, giving the same total the filter
                // checked.
                var registroR06 = new GaldeZa.DI.DECRED.Arquivo.Registros.RegistroR06
                {
                    Sequencial = _contadorLinhas,
                    CPF = registroLinha.Key.CPF.NoSimbols(),
                    MesRepasse = registroLinha.Key.MesRepasse,
                    ValorRepasse = registroLinha.Sum(x => x.ValorRepasse),
                };

                _contadorLinhas++;

                registroEngine.AppendToFile(nomeArquivo, registroR06);
            }
        }

        private void GerarRegistroR07(string nomeArquivo, DecredApuracao decredApuracao)
        {
            var registroEngine = new FileHelperEngine<GaldeZa.DI.DECRED.Arquivo.Registros.RegistroR07>();

            // Groups the same way as R06, keyed by CNPJ and month. Lines are ordered by CNPJ, then
            // month, with non-positive totals removed.
            var registrosR07 =
                decredApuracao.RegistrosR07
                .GroupBy(c => new { c.CNPJ, c.MesRepasse })
                    .OrderBy(c => c.Key.CNPJ)
                        .ThenBy(c => c.Key.MesRepasse)
                            .Where(c => c.Sum(x => x.ValorRepasse) > 0);


            foreach (var registroLinha in registrosR07)
            {
                var registroR07 = new GaldeZa.DI.DECRED.Arquivo.Registros.RegistroR07
                {
                    Sequencial = _contadorLinhas,
                    CNPJ = registroLinha.Key.CNPJ.NoSimbols(),
                    MesRepasse = registroLinha.Key.MesRepasse,
                    ValorRepasse = registroLinha.Sum(x => x.ValorRepasse),
                };

                _contadorLinhas++;

                registroEngine.AppendToFile(nomeArquivo, registroR07);
            }
        }


        private void GerarRegistroEncerramento(string nomeArquivo, DecredApuracao decredApuracao)
        {
            var registroEngine = new FileHelperEngine<GaldeZa.DI.DECRED.Arquivo.Registros.RegistroEncerramento>();

            // QuantidadeRegistros takes the counter before it is incremented, so it counts every
            // earlier line plus this one. With one R01 and two R02 lines the counter is 4, and the
            // closing line reports 4.
            var registroEncerramento = new GaldeZa.DI.DECRED.Arquivo.Registros.RegistroEncerramento
            {
                QuantidadeRegistros = _contadorLinhas,
                SemestreAnoCalendario = decredApuracao.SemestreAnoCalendario
            };

            // Leaves the counter one past the total, and the next GerarArquivo call resets it.
            _contadorLinhas++;

            registroEngine.AppendToFile(nomeArquivo, registroEncerramento);
        }

    }
}
