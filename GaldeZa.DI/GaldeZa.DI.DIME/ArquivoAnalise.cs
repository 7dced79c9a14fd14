/*
 * Builds a plain-text analysis report for one tax declaration, appending it record by record to a
 * file and returning that file's path. The report is organised in record-type sections, from 20
 * through 99. Each section writes a header through one FileHelpers engine, then describes every
 * field through a second engine: where the value comes from and, where one is computed, the value.
 * Values come from the `_dimeStore` instance member. Several totals are computed once and reused
 * by later sections, such as the debit total from type 25 and the list of outgoing movements, so
 * the regions depend on their order.
 */
using System;
using System.Linq;
using FileHelpers;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.DIME.Settings;
using GaldeZa.DI.DIME.Settings.Dominio;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Tabelas;

namespace GaldeZa.DI.DIME
{
    public partial class ArquivoAnalise
    {
        /// <summary>
        /// Writes the whole report in one pass and returns the path produced by GetFileName.
        /// entidadeId is used only to load the entity that names the file; every value printed in
        /// the report is read from `_dimeStore`. Each AppendToFile call writes to the end of the
        /// file identified by fileName, so the file's layout is exactly the order of the calls
        /// below. Moving a block moves its text in the output, and locals shared between regions
        /// must still be assigned before they are used.
        /// </summary>
        public string GerarArquivo(string folder, int entidadeId, IDimeStore dimeStore)
        {
            // The loaded entity feeds only the file-name builder. Company data printed in record
            // 21 comes from `_dimeStore.Entidade` instead, so changing this lookup does not change
            // any line of the report body.
            var entidade = DBGaldeZa.GetByKey<Entidade>(entidadeId);

            // Every append in this method targets this one path. Nothing here deletes or truncates
            // an existing file first, so whatever GetFileName returns decides whether a run starts
            // from an empty file.
            var fileName = GetFileName(folder, entidade);

            #region Reg.20

            // This engine writes only the section headers (title, record type and "Quadro"). A new
            // RelatorioAnalise instance is assigned to `result` for every section, and the single
            // engine instance is reused for all of them.
            var engine = new FileHelperEngine<RelatorioAnalise>();
            var result = new RelatorioAnalise
            {
                Titulo=" - Registro tipo 20 - Dados do Contabilista / Responsável -",
                TipoDoRegistro="Tipo de Registro: 20",
                Quadro="Quadro: Branco"
            };

            // Headers and detail lines go through two engines with different record types but the
            // same file path. Because each append is a separate call, the two record kinds
            // interleave in the file in call order.
            engine.AppendToFile(fileName, result);


            // A single RelatorioAnaliseLinha instance is reused for every detail line in the
            // report. Each write serialises the instance's current Linha, so the pattern must stay
            // "assign Linha, then append". Appending before the assignment would repeat the
            // previous line's text.
            var engineLinha = new FileHelperEngine<RelatorioAnaliseLinha>();
            var resultLinha = new RelatorioAnaliseLinha();

            
            // Interpolated values are formatted with the current thread culture, so decimal
            // separators and date formats in the whole report follow the culture of the process
            // running it. The part of each line before the last arrow is fixed text naming the
            // screen and field the value is taken from.
            resultLinha.Linha = $"CPF: Cadastro de Entidade --> Responsáveis --> Cargo 900 --> CPF --> {_dimeStore.Contabilista.Cpf}";
            engineLinha.AppendToFile(fileName, resultLinha);

            
            resultLinha.Linha = $"Nome do Contabilista: Cadastro de Entidade --> Responsáveis --> Cargo 900 --> Nome --> {_dimeStore.Contabilista.Nome}";
            engineLinha.AppendToFile(fileName, resultLinha);

           
            // This line carries no value; it only states where the field's value comes from. No
            // timestamp is read or formatted here.
            resultLinha.Linha = $"Data e Hora: Data e hora atual";
            engineLinha.AppendToFile(fileName, resultLinha);

            // A line holding a single space separates sections. The same pattern closes nearly
            // every region below, so the sections are visually split in the output.
            resultLinha.Linha = $" ";
            engineLinha.AppendToFile(fileName, resultLinha);
            #endregion

            #region Reg.21

            result = new RelatorioAnalise
            {
                Titulo = " - Registro tipo 21 - Dados iniciais -",
                TipoDoRegistro = "Tipo de Registro: 21",
                Quadro = "Quadro: 00"
            };

            engine.AppendToFile(fileName, result);

            resultLinha.Linha = $"Número de Inscrição: Cadastro de Entidade --> Geral --> Inscr.Estadual --> {_dimeStore.Entidade.IE}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Nome do Contribuinte: Cadastro de Entidade --> Razão Social --> {_dimeStore.Entidade.RazaoSocial}";
            engineLinha.AppendToFile(fileName, resultLinha);

            // Only DataInicio is printed as the reference period. The date is rendered with the
            // default ToString of the current culture, including any time part, not in a fixed
            // pattern.
            resultLinha.Linha = $"Período de referência da declaração: Parâmetros Dime - SC --> Data Inicial --> {_dimeStore.DataInicio}";
            engineLinha.AppendToFile(fileName, resultLinha);

            // These settings are inserted through their ToString, so the printed text is whatever
            // that conversion yields for the stored value.
            resultLinha.Linha = $"Tipo de declaração: Parâmetros Dime - SC --> Tipo de declaração --> {_dimeStore.TipoDeclaracaoEnum}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Regime de Apuração: Parâmetros Dime - SC --> Regime de Apuração --> {_dimeStore.RegimeApuracaoEnum}";
            engineLinha.AppendToFile(fileName, resultLinha);

            // Porte, centralised apportionment, presumed credits and incentive credits are printed
            // as the constant "1" and are not read from any setting. Changing them requires
            // editing these literal strings.
            resultLinha.Linha = $"Porte da empresa: 1";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Apuração consolidada?: Parâmetros Dime - SC --> Apuração consolidada --> {_dimeStore.ApuracaoConsolidadaEnum}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Apuração centralizada?: 1";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Transferência de créditos no período?: Parâmetros Dime - SC --> Transf. de créditos --> {_dimeStore.TransferenciaCreditoPeriodoEnum}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Tem créditos presumidos?: 1";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Tem créditos por incentivos fiscais?: 1";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Movimento: Parâmetros Dime - SC --> Movimentos --> {_dimeStore.PossuiMovimentoEnum}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Substituto Tributário: Parâmetros Dime - SC --> Substituto Tributário --> {_dimeStore.SubstitutoTributarioEnum}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Tem escrita contábil: Parâmetros Dime - SC --> Tem escrita contábil --> {_dimeStore.EscritaContabilEnum}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Quantidade de trabalhadores na atividade: Parâmetros Dime - SC --> Qtde Funcioários --> {_dimeStore.QuantidadeFuncionarios}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $" ";
            engineLinha.AppendToFile(fileName, resultLinha);



            #endregion

            #region Reg.22

            // Record 22 lists incoming movements aggregated per CFOP. Record 23 repeats the same
            // shape for outgoing movements. Record 24 prints the grand totals over the same two
            // movement sets.
            result = new RelatorioAnalise
            {
                Titulo = " - Registro tipo 22 - Valores Fiscais Entradas (agrupado entradas por CFOP) -",
                TipoDoRegistro = "Tipo de Registro: 22",
                Quadro = "Quadro: 01"
            };

            engine.AppendToFile(fileName, result);

            // The grouping key is an anonymous type with one member, so two movements fall in the
            // same group exactly when their Cfop values are equal. Groups are sorted ascending by
            // Cfop with its default comparer. The query is materialised with ToList, so the
            // movement set is enumerated once for the grouping. An empty set of entries produces
            // the header and no CFOP blocks.
            var tipoMovimento = _dimeStore.Movimentos.SomenteEntradas().GroupBy(c => new { c.Cfop }).OrderBy(c => c.Key.Cfop).ToList();

            foreach ( var item in tipoMovimento)
            {
                
                resultLinha.Linha = $"CFOP: Movimento Fiscal --> CFOP --> {item.Key.Cfop}";
                engineLinha.AppendToFile(fileName, resultLinha);

                // Each Sum runs over the movements of the current group only. For example, a CFOP
                // with three entries of valor contábil 100, 250 and 50 prints 400. Every later
                // line in this block sums a different column of those same movements.
                resultLinha.Linha = $"Valor Contábil: Movimento Fiscal --> Soma por CFOP, Valor contábil --> {item.Sum(c => c.ValorContabil)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Base de Cálculo: Movimento Fiscal --> Soma por CFOP, Valor base ICMS --> {item.Sum(c => c.BaseIcms)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Imposto Creditado: Movimento Fiscal --> Soma por CFOP, Valor ICMS --> {item.Sum(c => c.ValorIcms)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Isentas ou Não Tributadas: Movimento Fiscal --> Soma por CFOP, Valor ICMS isentas --> {item.Sum(c => c.ValorIcsmIsentas)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Outras: Movimento Fiscal --> Soma por CFOP, Valor ICMS outras --> {item.Sum(c => c.ValorIcmsOutras)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Base de Cálculo Imposto Retido: Movimento Fiscal --> Soma por CFOP, Valor base ICMS - ST --> {item.Sum(c => c.BaseIcmsSt)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Imposto Retido: Movimento Fiscal --> Soma por CFOP, Valor ICMS - ST --> {item.Sum(c => c.ValorIcmsSt)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                // The difference-of-rate column (ValorICMSDif) is printed for entries only; the
                // outgoing block in record 23 has no matching line.
                resultLinha.Linha = $"Diferença de Alíquota: Movimento Fiscal --> Soma por CFOP, Valor diferencial ICMS(Entradas) --> {item.Sum(c => c.ValorICMSDif)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $" ";
                engineLinha.AppendToFile(fileName, resultLinha);


            }
            #endregion

            #region Reg.23

            result = new RelatorioAnalise
            {
                Titulo = " - Registro tipo 23 - Valores Fiscais Saídas (agrupado saídas por CFOP) -",
                TipoDoRegistro = "Tipo de Registro: 23",
                Quadro = "Quadro: 02"
            };

            engine.AppendToFile(fileName, result);

            // Same grouping and ordering as the incoming block, applied to SomenteSaidas. Each
            // CFOP block in record 23 ends with the fixed "Preenchido com zeros" line instead of a
            // difference-of-rate sum.
            var tipoMovimentoSaida = _dimeStore.Movimentos.SomenteSaidas().GroupBy(c => new { c.Cfop }).OrderBy(c => c.Key.Cfop).ToList();

            foreach (var item in tipoMovimentoSaida)
            {
                
                resultLinha.Linha = $"CFOP: Movimento Fiscal --> CFOP --> {item.Key.Cfop}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Valor Contábil: Movimento Fiscal --> Soma por CFOP, Valor contábil --> {item.Sum(c => c.ValorContabil)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Base de Cálculo: Movimento Fiscal --> Soma por CFOP, Valor base ICMS --> {item.Sum(c => c.BaseIcms)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Imposto Creditado: Movimento Fiscal --> Soma por CFOP, Valor ICMS --> {item.Sum(c => c.ValorIcms)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Isentas ou Não Tributadas: Movimento Fiscal --> Soma por CFOP, Valor ICMS isentas --> {item.Sum(c => c.ValorIcsmIsentas)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Outras: Movimento Fiscal --> Soma por CFOP, Valor ICMS outras --> {item.Sum(c => c.ValorIcmsOutras)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Base de Cálculo Imposto Retido: Movimento Fiscal --> Soma por CFOP, Valor base ICMS-ST --> {item.Sum(c => c.BaseIcmsSt)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Imposto Retido: Movimento Fiscal --> Soma por CFOP, Valor ICMS-ST --> {item.Sum(c => c.ValorIcmsSt)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                // Fixed text with no value; it describes a field that the report does not compute.
                resultLinha.Linha = $"Preenchido com zeros"; 
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $" ";
                engineLinha.AppendToFile(fileName, resultLinha);

            }
            #endregion

            #region Reg.24

            result = new RelatorioAnalise
            {
                Titulo = " - Registro tipo 24 - Resumo dos Valores Fiscais -",
                TipoDoRegistro = "Tipo de Registro: 24",
                Quadro = "Quadro: 03"
            };

            engine.AppendToFile(fileName, result);

            // Both movement sets are materialised here and reused. movimentosSaidas is read again
            // by record 50, so that region depends on this variable being declared first. Record
            // 49 builds its own list of entries instead of reusing movimentosEntradas.
            var movimentosEntradas = _dimeStore.Movimentos.SomenteEntradas().ToList();

            var movimentosSaidas = _dimeStore.Movimentos.SomenteSaidas().ToList();

            // Each total here adds a column over all entries or all exits. It therefore equals the
            // sum of the per-CFOP figures in records 22 and 23, as long as Movimentos yields the
            // same rows on each enumeration.
            resultLinha.Linha = $"Item 010 Valor = Movimento Fiscal --> Soma entradas Valor contábil --> {movimentosEntradas.Sum(c => c.ValorContabil)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 020 Valor = Movimento Fiscal --> Soma entradas Valor base ICMS --> {movimentosEntradas.Sum(c => c.BaseIcms)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 030 Valor = Movimento Fiscal --> Soma entradas Valor ICMS --> {movimentosEntradas.Sum(c => c.ValorIcms)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 040 Valor = Movimento Fiscal --> Soma entradas Valor ICMS isentas --> {movimentosEntradas.Sum(c => c.ValorIcsmIsentas)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 050 Valor = Movimento Fiscal --> Soma entradas Valor ICMS outras --> {movimentosEntradas.Sum(c => c.ValorIcmsOutras)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 053 Valor = Movimento Fiscal --> Soma entradas Valor base ICMS-ST --> {movimentosEntradas.Sum(c => c.BaseIcmsSt)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 054 Valor = Movimento Fiscal --> Soma entradas Valor ICMS-ST --> {movimentosEntradas.Sum(c => c.ValorIcmsSt)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            // Item 057 mirrors the ValorICMSDif column of record 22. There is no matching item for
            // the exit side, so the exit list starts again at 060.
            resultLinha.Linha = $"Item 057 Valor = Movimento Fiscal --> Soma entradas Valor diferencial ICMS (Entradas) --> {movimentosEntradas.Sum(c => c.ValorICMSDif)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 060 Valor = Movimento Fiscal --> Soma saídas Valor contábil --> {movimentosSaidas.Sum(c => c.ValorContabil)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 070 Valor = Movimento Fiscal --> Soma saídas Valor base ICMS --> {movimentosSaidas.Sum(c => c.BaseIcms)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 080 Valor = Movimento Fiscal --> Soma saídas Valor ICMS --> {movimentosSaidas.Sum(c => c.ValorIcms)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 090 Valor = Movimento Fiscal --> Soma saídas Valor ICMS isentas --> {movimentosSaidas.Sum(c => c.ValorIcsmIsentas)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 100 Valor = Movimento Fiscal --> Soma saídas Valor ICMS outras --> {movimentosSaidas.Sum(c => c.ValorIcmsOutras)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 103 Valor = Movimento Fiscal --> Soma saídas Valor base ICMS-ST --> {movimentosSaidas.Sum(c => c.BaseIcmsSt)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 104 Valor = Movimento Fiscal --> Soma saídas Valor ICMS-ST --> {movimentosSaidas.Sum(c => c.ValorIcmsSt)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $" ";
            engineLinha.AppendToFile(fileName, resultLinha);
            #endregion

            #region Reg.25

            result = new RelatorioAnalise
            {
                Titulo = " - Registro tipo 25 - Resumo da Apuração dos Débitos -",
                TipoDoRegistro = "Tipo de Registro: 25",
                Quadro = "Quadro: 04"
            };

            engine.AppendToFile(fileName, result);

            // These strings are passed as the second argument of the adjustment lookups. The
            // printed labels of record 25 describe the codes looked up with "0" as being in Grupo
            // 0 and those looked up with "1" as being in Grupo 1.
            string movimentoOutrosDebitos = "0";

            string ajustesOutrosDebitos = "1";

            // Two codes are combined in one array, so ObterAjustesDosSefaz returns one combined
            // amount for both. The single-code lookups below use BuscaAjustesPorCodigoSefaz
            // instead.
            string[] campo25ajustesOutrosDebitosSefaz2And7 = { "SC40000002", "SC000007" };
            // The local names do not follow the printed item numbers. ajuste040 is printed as Item
            // 020, ajuste050 appears only as a deduction inside Item 050, and ajuste020 is the
            // result printed for Item 050. Check the output lines before renaming or reusing any
            // of these values.
            decimal ajuste040 = ObterAjustesDosSefaz(campo25ajustesOutrosDebitosSefaz2And7, movimentoOutrosDebitos);

            string campo25ajustesForaDoEstabSefaz = "SC40000003";
            // ajuste030 is printed as Item 030. It is deducted in Item 070 and added back in Item
            // 990.
            decimal ajuste030 = BuscaAjustesPorCodigoSefaz(campo25ajustesForaDoEstabSefaz, movimentoOutrosDebitos);


            string campo25OutrosDebitosAcertadosSefaz = "SC50000002";
            // ajuste060 is printed as Item 060. Like ajuste030, it is subtracted inside ajuste070
            // and added again in ajuste990.
            decimal ajuste060 = BuscaAjustesPorCodigoSefaz(campo25OutrosDebitosAcertadosSefaz, movimentoOutrosDebitos);


            string campo25ajustesEstornoSefaz = "SC010007";
            // The estorno code is looked up with the "1" group string. Its amount is used only as
            // a deduction from ValorEstornoCredito when ajuste020 is computed.
            decimal ajuste050 = BuscaAjustesPorCodigoSefaz(campo25ajustesEstornoSefaz, ajustesOutrosDebitos);


            // Both presumed-credit values are read once into locals and reused by record 30.
            // Record 35 reads the same properties directly from `_dimeStore` again.
            var creditoPresumido = _dimeStore.CreditoPresumido;

            var creditoPresumidoCompensar = _dimeStore.CreditoPresumidoCompensar;

            // ObterValor150SaldoCredorTransferidoEstabelecimentoConsolidador is called again for
            // campo190 in record 30. Both results are expected to be the same value, since this
            // method makes no change between the two calls.
            var saldoCredorTransferido = _dimeStore.ObterValor150SaldoCredorTransferidoEstabelecimentoConsolidador();

            // Item 070 starts from the two debit adjustments and subtracts the presumed credits,
            // items 020, 030 and 060, and the transferred credit balance. Example: 1000 + 200 −
            // 100 − 50 − 30 − 20 − 10 − 40 = 950. The result can be negative when the deductions
            // exceed the adjustments.
            var ajuste070 = _dimeStore.ResumoApuracaoIcms.ValorAjusteDebito + _dimeStore.ResumoApuracaoIcms.ValorAjusteDebitoDocFiscal - creditoPresumido -
                            creditoPresumidoCompensar - ajuste040 - ajuste030 - ajuste060 - saldoCredorTransferido;

            string campo25estornoDeCreditoSefaz = "SC010004";
            // ajuste065 is computed here, after ajuste070, because it is needed by ajuste020 just
            // below. It is also added to ajuste990.
            decimal ajuste065 = BuscaAjustesPorCodigoSefaz(campo25estornoDeCreditoSefaz, ajustesOutrosDebitos);

            // Item 050 removes the two estorno codes from the period's credit reversal. Example:
            // 500 − 120 − 80 = 300. ajuste020 + ajuste065 therefore equals ValorEstornoCredito −
            // ajuste050.
            var ajuste020 = _dimeStore.ResumoApuracaoIcms.ValorEstornoCredito - ajuste065 - ajuste050;

            // Because ajuste070 already subtracts ajuste040, ajuste030 and ajuste060, adding them
            // back here cancels those deductions. The total reduces to ValorDebitoMovFiscal +
            // ValorEstornoCredito − ajuste050 + both debit adjustments − both presumed credits −
            // saldoCredorTransferido. This value is carried into record 30 as Item 010.
            var ajuste990 = _dimeStore.ResumoApuracaoIcms.ValorDebitoMovFiscal + ajuste020 + ajuste060 + ajuste065 + ajuste070 + ajuste040 + ajuste030;

            // From here the lines describe each item, and then the arithmetic for 050, 070 and
            // 990, term by term. The displayed terms match the expressions above, so changing a
            // formula means updating the matching lines too.
            resultLinha.Linha = $"Item 010 Valor = Resumo período de apuração ('ApuracaoPeriodoResumo') --> 'Valor Débitos' (ValorDebitoMovFiscal) --> {_dimeStore.ResumoApuracaoIcms.ValorDebitoMovFiscal}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 020 Valor = Código de ajuste de apuração 'SC40000002', 'SC000007' em Grupo 0 --> {ajuste040}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 030 Valor = Código de ajuste de apuração 'SC40000003' em Grupo 0 --> {ajuste030}";
            engineLinha.AppendToFile(fileName, resultLinha);

            // Items 040 and 045 are fixed descriptive text and take no part in any computed total.
            resultLinha.Linha = $"Item 040 Valor = Não é gerado";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 045 Valor = (não preencher a partir do período de referência março de 2023)";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 050 Valor = Resumo período de apuração ('ApuracaoPeriodoResumo') --> 'Estorno Crédito' (ValorEstornoCredito) --> {_dimeStore.ResumoApuracaoIcms.ValorEstornoCredito}";
            engineLinha.AppendToFile(fileName, resultLinha);

            // These indented lines show the subtractions that produce ajuste020. The value printed
            // first for Item 050 is the raw ValorEstornoCredito, not the result.
            resultLinha.Linha = $"                 - Item 065 --> {ajuste065}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 - Código de ajuste de apuração 'SC010007' em Grupo 1 --> {ajuste050}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 = {ajuste020}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 060 Valor = Código de ajuste de apuração 'SC50000002' em Grupo 0 --> {ajuste060}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 065 Valor = Código de ajuste de apuração 'SC010004'(até 31/12/22) 'SC50000055' em Grupo 1 --> {ajuste065}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 070 Valor = (Resumo período de apuração ('ApuracaoPeriodoResumo') --> 'Ajuste Débito' (ValorAjusteDebito) --> {_dimeStore.ResumoApuracaoIcms.ValorAjusteDebito}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 + Resumo período de apuração ('ApuracaoPeriodoResumo') --> 'Ajuste Débito Doc.Fiscal' (ValorAjusteDebitoDocFiscal)) --> {_dimeStore.ResumoApuracaoIcms.ValorAjusteDebitoDocFiscal}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 - Parâmetro Dime-SC --> Municipio --> Crédito Presumido --> Crédito presumido --> {creditoPresumido}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 - Código de ajuste de apuração 'SC54000002' em Grupo 0 --> {creditoPresumidoCompensar}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 - Item 020 --> {ajuste040}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 - Item 030 --> {ajuste030}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 - Item 060 --> {ajuste060}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 - Código de ajuste de apuração 'SC000001' --> {saldoCredorTransferido}";
            engineLinha.AppendToFile(fileName, resultLinha);

            // Final value of Item 070, as computed above; it is printed even when negative.
            resultLinha.Linha = $"                 = {ajuste070}";
            engineLinha.AppendToFile(fileName, resultLinha);

            // The Item 990 breakdown lists the addends of ajuste990 in the same order as the
            // expression, so each printed line matches one term.
            resultLinha.Linha = $"Item 990 Valor = Item 010 --> {_dimeStore.ResumoApuracaoIcms.ValorDebitoMovFiscal}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 + Item 050 --> {ajuste020}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 + Item 060 --> {ajuste060}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 + Item 065 --> {ajuste065}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 + Item 070 --> {ajuste070}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 + Item 020 --> {ajuste040}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 + item 030 --> {ajuste030}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 = {ajuste990}";
            engineLinha.AppendToFile(fileName, resultLinha);

            // Footnotes are printed once per section. The same text is repeated at the end of
            // records 30, 31, 32, 35 and 46.
            resultLinha.Linha = $"* Código de ajuste de apuração: No 'Cadastro de Ajuste de Apuração Fiscal' cadastrar o código de ajuste no Grupo indicado, o valor lançar no 'Movimento de Ajuste de Apuração'";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"** Crédito Presumido: Se não indicado nos 'Parâmetro Dime-SC' então usa Código de ajuste de apuração  'SC10000066', 'SC10000047', 'SC10000070', 'SC020094' em Grupo 2";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $" ";
            engineLinha.AppendToFile(fileName, resultLinha);

            #endregion

            #region Reg.26

            result = new RelatorioAnalise
            {
                Titulo = " - Registro tipo 26 - Resumo da Apuração dos Créditos -",
                TipoDoRegistro = "Tipo de Registro: 26",
                Quadro = "Quadro: 05"
            };

            engine.AppendToFile(fileName, result);

            // The total adds three values: credits from movements, the CIAP credit and the
            // previous credit balance. The two breakdown lines printed below show only the
            // movement credits and the previous balance.
            var ajuste98026Grupo4 = _dimeStore.ResumoApuracaoIcms.ValorCreditoMovFiscal + _dimeStore.ValorCreditoCIAP + 
                                    _dimeStore.ResumoApuracaoIcms.ValorSaldoCredorAnterior;

            resultLinha.Linha = $"Item 010 Valor = Resumo período de apuração (ApuracaoPeriodoResumo) --> 'Saldo Credor Anterior' (ValorSaldoCredorAnterior) --> {_dimeStore.ResumoApuracaoIcms.ValorSaldoCredorAnterior}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 020 Valor = Resumo período de apuração (ApuracaoPeriodoResumo) --> 'Valor Créditos' (ValorCreditoMovFiscal) --> {_dimeStore.ResumoApuracaoIcms.ValorCreditoMovFiscal}";
            engineLinha.AppendToFile(fileName, resultLinha);

            // Item 990's breakdown begins with the previous credit balance and then adds the
            // movement credits. Its result line prints ajuste98026Grupo4.
            resultLinha.Linha = $"Item 990 Valor = Resumo período de apuração (ApuracaoPeriodoResumo) --> 'Saldo Credor Anterior' (ValorSaldoCredorAnterior) --> {_dimeStore.ResumoApuracaoIcms.ValorSaldoCredorAnterior}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 +Resumo período de apuração (ApuracaoPeriodoResumo) --> 'Valor Créditos' (ValorCreditoMovFiscal) --> {_dimeStore.ResumoApuracaoIcms.ValorCreditoMovFiscal}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 = {ajuste98026Grupo4}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $" ";
            engineLinha.AppendToFile(fileName, resultLinha);

            #endregion

            #region Reg.30

            result = new RelatorioAnalise
            {
                Titulo = " - Registro tipo 30 - Cálculo do Imposto a Pagar ou Saldo Credor -",
                TipoDoRegistro = "Tipo de Registro: 30",
                Quadro = "Quadro: 09"
            };

            engine.AppendToFile(fileName, result);

            // campo100 and campo030 stay at their default of zero. They appear in campo990Reg30
            // only as zero terms, matching the items printed as "Não é gerado".
            decimal campo100 = default;
            // campo005 is printed as Item 020 of record 30 and added to Item 040.
            decimal campo005 = _dimeStore.ObterValorSaldosDevedoresRecebidosEstabelecimentosConsolidados();
            decimal campo030 = default;
            // Debits from import operations enter record 30 as Item 037. The same property is
            // printed again in records 31 and 35.
            decimal campo160 = _dimeStore.DebitoOperacaoImportacao;

            // Item 040 of record 30. The presumed credits subtracted inside ajuste070 are added
            // back here, so they cancel out of this total. Example: ajuste990 800, campo005 50,
            // creditoPresumido 100, campo160 30, compensar 20 gives 800 + 0 + 50 + 0 + 100 + 30 +
            // 20 = 1000.
            var campo990Reg30 = ajuste990 + campo100 + campo005 + campo030 + creditoPresumido + campo160 + creditoPresumidoCompensar;

            // Recomputes the record 26 total from the same three terms as ajuste98026Grupo4, in a
            // different order.
            var campo990Reg26 = _dimeStore.ResumoApuracaoIcms.ValorCreditoMovFiscal + _dimeStore.ResumoApuracaoIcms.ValorSaldoCredorAnterior + _dimeStore.ValorCreditoCIAP;

            // Only transfer-type special-authorisation credits are summed into Item 070 here.
            // Record 46 queries the same type again for its "Origem: 01" lines.
            var creditosAutorizacaoEspeciaisCreditosTipo5 = _dimeStore.ObterCreditosAutorizacaoEspeciais(TipoCreditoAutorizacaoEspecial.CreditoTransferencia);

            var campo050 = _dimeStore.ObterValorCreditosPagamentoIndevidoPeriodoAnterior();
            // Sum over an empty collection returns zero, so a period with no such credits prints 0
            // for Item 070.
            var campo070 = creditosAutorizacaoEspeciaisCreditosTipo5.Sum(c => c.Valor);
            var campo080 = _dimeStore.ValorCreditoDCIP;
            var campo090 = _dimeStore.DebitoSaidaCreditoPresumido;
            // Item 080 of record 30 adds the record 26 total, credits from undue payments,
            // transfer credits, DCIP credits and debits on exits with presumed credit. Example:
            // 1000 + 10 + 20 + 30 + 40 = 1100.
            var campo140 = campo990Reg26 + campo050 + campo070 + campo080 + campo090;

            // Item 120: debits minus credits. A positive result is tax due; a negative one is a
            // credit balance, handled by campo185.
            var campo170operacao = campo990Reg30 - campo140;

            // The local name says "credor", but the value comes from the Valor130 "devedor" method
            // and is printed as Item 130. It is subtracted from Item 120 to give campo180.
            var saldoCredorTransferidoEstabelecimentoConsolidador =
                _dimeStore.ObterValor130SaldoDevedorTransferidoEstabelecimentoConsolidador();

            // Printed as Item 150. It takes part in no computation in this section.
            var campo190 = _dimeStore.ObterValor150SaldoCredorTransferidoEstabelecimentoConsolidador();

            // Item 999 of record 30: Item 120 minus Item 130. Example: 200 − 50 = 150. With Item
            // 120 at −200 and Item 130 at 50, it gives −250.
            var campo180 = campo170operacao - saldoCredorTransferidoEstabelecimentoConsolidador;

            // Item 140 carries the magnitude of a negative Item 120 and is zero otherwise.
            // Example: Item 120 = −200 gives 200; Item 120 = 150 gives 0.
            var campo185 = campo170operacao < 0 ? Math.Abs(campo170operacao) : 0;

            // The balance to carry forward is read from the period summary, not computed here. It
            // is printed twice, under Item 998 and Item 190.
            var campo999 = _dimeStore.ResumoApuracaoIcms.ValorSaldoCredorTransp;

            // From here on, record 30 describes each item and the arithmetic for 040, 080, 120 and
            // 999. Each printed term is one of the locals computed above.
            resultLinha.Linha = $"Item 010 Valor = Registro 25 Item 990 --> {ajuste990}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 020 Valor = Código de ajuste de apuração 'SC000002' --> {campo005}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 030 Valor = Não é gerado";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 036 Valor = Parâmetro Dime-SC --> Municipio --> Crédito Presumido --> Crédito presumido --> {creditoPresumido}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 037 Valor = Código de ajuste de apuração ('SC050001' , 'SC050002' , 'SC050004') em Grupo '5'  --> {campo160}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 038 Valor = Código de ajuste de apuração 'SC54000002' em Grupo 0 --> {creditoPresumidoCompensar}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 040 Valor = Item 010 --> {ajuste990}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 + Item 020 --> {campo005}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 + Item 036 --> {creditoPresumido}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 + Item 037 --> {campo160}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 + Item 038 --> {creditoPresumidoCompensar}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 = {campo990Reg30}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 050 Valor = Resumo período de apuração ('ApuracaoPeriodoResumo') --> 'Valor Créditos' (ValorCreditoMovFiscal) --> {_dimeStore.ResumoApuracaoIcms.ValorCreditoMovFiscal}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 + Resumo período de apuração ('ApuracaoPeriodoResumo') --> 'Saldo Credor Anterior' (ValorSaldoCredorAnterior) --> {_dimeStore.ResumoApuracaoIcms.ValorSaldoCredorAnterior}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 = {campo990Reg26}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 060 Valor = Código de ajuste de apuração 'SC020055' --> {campo050}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 070 Valor = Código de ajuste de apuração 'SC020056' em Grupo 2 ou 3 com 'Número Declaração' --> {campo070}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 075 Valor = Código de ajuste de apuração diferente 'SC020056' em Grupo 2 ou 3 com 'Número Declaração' --> {campo080}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 076 Valor =  Parâmetro Dime-SC --> Municipio --> Crédito Presumido --> 'Débitos relativos às saídas' --> {campo090}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 080 Valor = Item 050 --> {campo990Reg26}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 + Item 060 --> {campo050}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 + Item 070 --> {campo070}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 + Item 075 --> {campo080}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 + item 076 --> {campo090}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 = {campo140}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 110 Valor = Não é gerado";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 120 Valor = Item 040 --> {campo990Reg30}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 - Item 080 --> {campo140}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 = {campo170operacao}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 130 Valor = Código de ajuste de apuração 'SC020054' --> {saldoCredorTransferidoEstabelecimentoConsolidador}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 999 Valor = Item 120 --> {campo170operacao}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 - Item 130 --> {saldoCredorTransferidoEstabelecimentoConsolidador}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 = {campo180}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 140 Valor = Se calculo do Item 120 for negativo --> {campo185}";
            engineLinha.AppendToFile(fileName, resultLinha);

            // These two lines set Linha, leave a blank line in the source, then append. The blank
            // source line does not change the output.
            resultLinha.Linha = $"Item 150 Valor = Código de ajuste de apuração 'SC000001' --> {campo190}";

            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 998 Valor = Resumo período de apuração ('ApuracaoPeriodoResumo') --> 'Saldo Credor a Transportar' (ValorSaldoCredorTransp) --> {campo999}";

            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 190 Valor = Resumo período de apuração ('ApuracaoPeriodoResumo') --> 'Saldo Credor a Transportar' (ValorSaldoCredorTransp) --> {campo999}";

            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"* Código de ajuste de apuração: No 'Cadastro de Ajuste de Apuração Fiscal' cadastrar o código de ajuste no Grupo indicado, o valor lançar no 'Movimento de Ajuste de Apuração'";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"** Crédito Presumido: Se não indicado nos 'Parâmetro Dime-SC' então usa Código de ajuste de apuração 'SC10000066', 'SC10000047', 'SC10000070', 'SC020094' em Grupo 2";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"*** Débitos relativos às saídas: Se não indicado nos 'Parâmetro Dime-SC' então usa Código de ajuste de apuração 'SC24000001' em Grupo 2";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $" ";
            engineLinha.AppendToFile(fileName, resultLinha);

            #endregion

            #region Reg.31
            result = new RelatorioAnalise
            {
                Titulo = " - Registro tipo 31 - Débitos Específicos (compensáveis ou não após o recolhimento) -",
                TipoDoRegistro = "Tipo de Registro: 31",
                Quadro = "Quadro: 10"
            };

            engine.AppendToFile(fileName, result);

            resultLinha.Linha = $"Item 010 Valor  = Código de ajuste de apuração ('SC050001' , 'SC050002' , 'SC050004') em Grupo '5' ";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                  + Código de ajuste de apuração ('SC010007') em  Grupo '1'";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 = {_dimeStore.DebitoOperacaoImportacao}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 020 Valor  = Não gera";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 030 Valor  = Não gera";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 040 Valor  = Não gera";
            engineLinha.AppendToFile(fileName, resultLinha);
           
            resultLinha.Linha = $"Item 050 Valor  = Não gera";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 990 Valor  = Item 010 --> {_dimeStore.DebitoOperacaoImportacao}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"* Código de ajuste de apuração: No 'Cadastro de Ajuste de Apuração Fiscal' cadastrar o código de ajuste no Grupo indicado, o valor lançar no 'Movimento de Ajuste de Apuração'  ";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $" ";
            engineLinha.AppendToFile(fileName, resultLinha);

            #endregion

            #region Reg.32

            result = new RelatorioAnalise
            {
                Titulo = " - Registro tipo 32 - Informações sobre Substituição Tributária -",
                TipoDoRegistro = "Tipo de Registro: 32",
                Quadro = "Quadro: 11"
            };

            engine.AppendToFile(fileName, result);

            // The filter is deferred: every Sum over apuracoesPeriodosIcmsSt below enumerates
            // ResumoApuracaoIcmsSt again and keeps only rows whose UF is "SC".
            var apuracoesPeriodosIcmsSt = _dimeStore.ResumoApuracaoIcmsSt.Where(c => c.UF == "SC");

            //Feito em cima do resumo gerado na apuração, agrupado por UF ST
            var ajuste208 = apuracoesPeriodosIcmsSt.Any()? apuracoesPeriodosIcmsSt.Sum(c => c.ValorAjusteDebitoDocFiscal) : 0;
            // The Any guard yields zero when no SC row exists, which is also what Sum returns on
            // an empty sequence. Either way, a period without SC rows prints 0 for these terms.
            var ajuste210 = apuracoesPeriodosIcmsSt.Any()? apuracoesPeriodosIcmsSt.Sum(c => c.ValorAjusteDebito) : 0;
            var ajuste230 = apuracoesPeriodosIcmsSt.Any()? apuracoesPeriodosIcmsSt.Sum(c => c.ValorDebitoMovFiscal) : 0;
            // Item 080 of record 32: adds the document-level debit adjustments, the other debit
            // adjustments and the debits from movements. Example: 10 + 20 + 300 = 330.
            var ajuste231 = ajuste208 + ajuste210 + ajuste230;

            // Only movements that are entries, internal, and whose CFOP is in
            // ConstantesDaDime.CfopsCampo116 qualify. The list is materialised before the Any test
            // and the Sum, so the movement set is filtered once.
            var movimentosEntradasInternasComCFOPUtilizado = _dimeStore.Movimentos.SomenteEntradas().SomenteInternas().SomenteComCfops(ConstantesDaDime.CfopsCampo116).ToList();

            // ajuste116 sums the ST ICMS highlighted on those entries. It is added into ajuste240
            // as the last term of Item 130.
            var ajuste116 = movimentosEntradasInternasComCFOPUtilizado.Any() ? movimentosEntradasInternasComCFOPUtilizado.Sum(c => c.ValorICMSSTDestacado) : 0;

            //Feito em cima do resumo gerado na apuração, agrupado por UF ST
            var ajuste240 = apuracoesPeriodosIcmsSt.Sum(c => c.ValorSaldoCredorAnterior) + apuracoesPeriodosIcmsSt.Sum(c => c.ValorAjusteCredito) +
                            apuracoesPeriodosIcmsSt.Sum(c => c.ValorAjusteCreditoDocFiscal) + apuracoesPeriodosIcmsSt.Sum(c => c.ValorRessarcimento) + ajuste116;
            // Item 170 of record 32: ST debits minus ST credits. Example: ajuste231 330 and
            // ajuste240 400 give −70. The value is printed as computed, under both Item 170 and
            // Item 190.
            var ajuste250 = ajuste231 - ajuste240;

            //NOTE Verificacoes para obter os Impostos pelas resoluçoes de SC do Período
            #region Impostos
            var campo074Tabela511 = new[] { "SC10", "SC11" };

            // These arrays hold the exact aj.Sefaz values accepted by the ajuste086 query. The
            // "Tabela511" codes require an 8-character Sefaz on the UF row; the "Tabela53" codes
            // require 10 characters.
            var campo074Tabela53 = new[] { "SC31", "SC41", "SC51" };

            var campo899Tabela511 = new[] { "SC15" };

            var campo899Tabela53 = new[] { "SC71" };

            // Three inner joins link each adjustment movement to its adjustment, its tax and its
            // per-UF rows. A movement missing any match is dropped. An adjustment with several
            // qualifying UF rows contributes its value once per row. Because && binds tighter than
            // ||, a row passes when its aj.Sefaz is in the first array with an 8-character
            // ajUf.Sefaz, or in the second with 10 characters. Length is read only after the Any
            // test succeeds. The date range is inclusive at both ends.
            var ajuste086 = _dimeStore.AjusteDaApuracaoMov
                .Join(_dimeStore.AjusteDaApuracao, ajm => ajm.AjusteApuracao, aj => aj.ID, (ajm, aj) => new { ajm, aj })
                .Join(_dimeStore.Impostos, a => a.ajm.Imposto, i => i.ID, (a, i) => new { a, i })
                .Join(_dimeStore.AjusteApuracaoUfs, a => a.a.aj.ID, ajUf => ajUf.AjusteApuracaoID, (a, ajUf) => new { a, ajUf })
                ///Campo 083 Imposto 3-ICMS
                .Where(a => a.a.i.Tipo == 3 &&
                ///Campo 075 do Grupo Debito
                a.a.a.aj.Grupo == "0" &&
                ///Campo 079 Codigo UF
                a.a.a.ajm.UF == "SC" &&
                ///Campos (085 e 086) Datas no período
                a.a.a.ajm.DataDocumento >= _dimeStore.DataInicio && a.a.a.ajm.DataDocumento <= _dimeStore.DataFinal &&
                ///Campos 074 Sefaz 
                (campo074Tabela511.Any(c => c == a.a.a.aj.Sefaz) && a.ajUf.Sefaz.Length == 8 || 
                campo074Tabela53.Any(c => c == a.a.a.aj.Sefaz) && a.ajUf.Sefaz.Length == 10))
                .Sum(a=> a.a.a.ajm.Valor);
            

            // Same join and filters as ajuste086, but restricted to group "5" and to the
            // single-code arrays campo899Tabela511 and campo899Tabela53. The result is printed as
            // the total of Item 899.
            var ajuste998 = _dimeStore.AjusteDaApuracaoMov
                .Join(_dimeStore.AjusteDaApuracao, ajm => ajm.AjusteApuracao, aj => aj.ID, (ajm, aj) => new { ajm, aj })
                .Join(_dimeStore.Impostos, a => a.ajm.Imposto, i => i.ID, (a, i) => new { a, i })
                .Join(_dimeStore.AjusteApuracaoUfs, a => a.a.aj.ID, ajUf => ajUf.AjusteApuracaoID, (a, ajUf) => new { a, ajUf })
                ///Campo 096 Imposto 3-ICMS
                .Where(a => a.a.i.Tipo == 3 &&
                ///Campo 088 do Grupo Debito
                a.a.a.aj.Grupo == "5" &&
                ///Campo 092 Codigo UF
                a.a.a.ajm.UF == "SC" &&
                ///Campos (098 e 099) Datas no período
                a.a.a.ajm.DataDocumento >= _dimeStore.DataInicio && a.a.a.ajm.DataDocumento <= _dimeStore.DataFinal &&
                ///Campos 087 Sefaz 
                (campo899Tabela511.Any(c => c == a.a.a.aj.Sefaz) && a.ajUf.Sefaz.Length == 8 ||
                campo899Tabela53.Any(c => c == a.a.a.aj.Sefaz) && a.ajUf.Sefaz.Length == 10))
                .Sum(a => a.a.a.ajm.Valor);

            #endregion

            #region Campos 070 ao 230 ST
            // Item 070 is summed again from the deferred filter instead of reusing ajuste230; both
            // add ValorDebitoMovFiscal over the same SC rows.
            resultLinha.Linha = $"Item 070 Valor = Resumo período de apuração ('ApuracaoPeriodoResumo') --> 'Valor Débitos' (ValorDebitoMovFiscal) de SC --> {apuracoesPeriodosIcmsSt.Sum(c => c.ValorDebitoMovFiscal)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 073 Valor = Não é gerado";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 074 Valor = Código de ajuste de apuração iniciado 'SC10', 'SC11' tamanho de 8 em Grupo 0 imposto Tipo 3";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 + Código de ajuste de apuração iniciado 'SC31', 'SC41', 'SC51' tamanho 10 em Grupo 0 imposto Tipo 3";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 = {ajuste086}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 075 Valor = Não é gerado";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 080 Valor = Resumo período de apuração ('ApuracaoPeriodoResumo') --> 'Ajuste Débito Doc.Fiscal' (ValorAjusteDebitoDocFiscal) de SC --> {ajuste208}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 + Resumo período de apuração ('ApuracaoPeriodoResumo') --> 'Ajuste Débito' (ValorAjusteDebito) de SC --> {ajuste210}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 + Resumo período de apuração ('ApuracaoPeriodoResumo') --> 'Valor Débitos' (ValorDebitoMovFiscal) de SC --> {ajuste230}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 = {ajuste231}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 090 Valor = Resumo período de apuração ('ApuracaoPeriodoResumo') --> 'Saldo Credor Anterior' (ValorSaldoCredorAnterior) de SC --> {apuracoesPeriodosIcmsSt.Sum(c => c.ValorSaldoCredorAnterior)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            // Item 105 adds the two ST credit adjustments. It is printed here but is not itself
            // used in ajuste240, which sums the same two columns separately.
            var ajuste105 = apuracoesPeriodosIcmsSt.Sum(c => c.ValorAjusteCredito) + apuracoesPeriodosIcmsSt.Sum(c => c.ValorAjusteCreditoDocFiscal);

            resultLinha.Linha = $"Item 105 Valor = Resumo período de apuração ('ApuracaoPeriodoResumo') --> 'Ajuste Crédito' (ValorAjusteCredito) de SC --> {apuracoesPeriodosIcmsSt.Sum(c => c.ValorAjusteCredito)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 + Resumo período de apuração ('ApuracaoPeriodoResumo') --> 'Ajuste Crédito Doc.Fiscal' (ValorAjusteCreditoDocFiscal) de SC --> {apuracoesPeriodosIcmsSt.Sum(c => c.ValorAjusteCreditoDocFiscal)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 = {ajuste105}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 115 Valor = Resumo período de apuração ('ApuracaoPeriodoResumo') --> 'Valor Ressarcimento' (ValorRessarcimento) de SC --> {apuracoesPeriodosIcmsSt.Sum(c => c.ValorRessarcimento)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            // The CFOP codes in this label are fixed text, while the filter above uses
            // ConstantesDaDime.CfopsCampo116. Changing the constant does not update this
            // description.
            resultLinha.Linha = $"Item 116 Valor = Valor ICMS-ST destacado: Movimento Fiscal --> Soma por Entradas, Internas e CFOP '1410', '1411', '1918', '2410', '2411'  --> {ajuste116}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 125 Valor = Não é gerado";
            engineLinha.AppendToFile(fileName, resultLinha);

            // The Item 130 breakdown lists the terms of ajuste240: previous balance, Item 105,
            // reimbursement and Item 116.
            resultLinha.Linha = $"Item 130 Valor = Item 090 --> {apuracoesPeriodosIcmsSt.Sum(c => c.ValorSaldoCredorAnterior)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 + Item 105 --> {ajuste105}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 + Item 115 --> {apuracoesPeriodosIcmsSt.Sum(c => c.ValorRessarcimento)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 + Item 116 --> {ajuste116}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 = {ajuste240}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 160 Valor = Não é gerado";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 170 Valor = Item 080 --> {ajuste231}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 - Item 130 --> {ajuste240}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 = {ajuste250}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 180 Valor = Não é gerado";
            engineLinha.AppendToFile(fileName, resultLinha);

            // Item 999 prints ValorImpostoRecolher from the SC summary rows. It is not derived
            // from ajuste250.
            resultLinha.Linha = $"Item 999 Valor = Resumo período de apuração ('ApuracaoPeriodoResumo') --> 'Imposto a Recolher' (ValorImpostoRecolher) de SC --> {apuracoesPeriodosIcmsSt.Sum(c => c.ValorImpostoRecolher)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 190 Valor = Se a conta do Item 170 for negativo --> {ajuste250}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 200 Valor = Não é gerado";
            engineLinha.AppendToFile(fileName, resultLinha);




            // Item 899 describes the codes behind ajuste998 and then prints its value on the
            // result line.
            resultLinha.Linha = $"Item 899 Valor = Código de ajuste de apuração iniciado 'SC15' tamanho de 8 em Grupo 0 imposto Tipo 3";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 + Código de ajuste de apuração iniciado 'SC71' tamanho 10 em Grupo 0 imposto Tipo 3";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 = {ajuste998}";
            engineLinha.AppendToFile(fileName, resultLinha);

            // The ST carry-forward balance is summed from the SC summary rows, not computed in
            // this method.
            resultLinha.Linha = $"Item 998 Valor = Resumo período de apuração ('ApuracaoPeriodoResumo') --> 'Saldo Credor a Transportar' (ValorSaldoCredorTransp) de SC --> {apuracoesPeriodosIcmsSt.Sum(c => c.ValorSaldoCredorTransp)}";
            engineLinha.AppendToFile(fileName, resultLinha);
            #endregion

            resultLinha.Linha = $"* Código de ajuste de apuração: No 'Cadastro de Ajuste de Apuração Fiscal' cadastrar o código de ajuste no Grupo indicado, o valor lançar no 'Movimento de Ajuste de Apuração'";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $" ";
            engineLinha.AppendToFile(fileName, resultLinha);

            #endregion

            #region Reg.33

            result = new RelatorioAnalise
            {
                Titulo = " - Registro tipo 33 - Discriminação dos Pagamentos do Imposto e dos Débitos Específicos -",
                TipoDoRegistro = "Tipo de Registro: 33",
                Quadro = "Quadro: 12"
            };

            engine.AppendToFile(fileName, result);

            // The Origem value and the receita codes in this section are literal text, not read
            // from settings.
            resultLinha.Linha = $"Origem da Recolhimento: 4";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $" ";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"-Parâmetro Dime-SC --> Fumdes e FundoSocial --> Registro 36 --> Fundo Social";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Código de Receita: 3662";
            engineLinha.AppendToFile(fileName, resultLinha);

            // The due date is passed through ObterDataPadraoFundoSocialEFumdes before printing;
            // the raw setting value is not printed.
            resultLinha.Linha = $"Data: Parâmetro Dime-SC --> Fumdes e FundoSocial --> Apuração --> Data Venc. Fundo Social --> {ObterDataPadraoFundoSocialEFumdes(_dimeStore.DimeScSetting.DataVencimentoFundoSocial)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            // The breakdown lines add up every Registro36Dime row and show the previous month's
            // credit. The result line prints `_dimeStore.ValorFUNDOSocial`, so the total comes
            // from the store and is not the arithmetic of these lines.
            resultLinha.Linha = $"Valor: Parâmetro Dime-SC --> Fumdes e FundoSocial --> Registro 36 --> Valor Fundo Social --> {_dimeStore.Registro36Dime.Sum(c => c.ValorFundoSocial)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"       - Parâmetro Dime-SC --> Fumdes e FundoSocial --> Registro 36 --> Valor do Fundo Social Devolução --> {_dimeStore.Registro36Dime.Sum(c => c.ValorFundoSocialDevolucao)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"       - Parâmetro Dime-SC --> Fumdes e FundoSocial --> Apuração --> Valor Fundo Social Credor (mês anterior) --> {_dimeStore.DimeSettingtAnterior.ValorFundoSocialCredor}";
            engineLinha.AppendToFile(fileName, resultLinha);

            // Result of the Fundo Social breakdown; the same store value is printed again under
            // Items 198 and 199 of record 37.
            resultLinha.Linha = $"                 = {_dimeStore.ValorFUNDOSocial}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Classe do Vencimento: 19992";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Número do acordo: Zeros";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $" ";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"-Parâmetro Dime-SC --> Fumdes e FundoSocial --> Registro 36 --> FUMDES";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Código de Receita: 7137";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Data: Parâmetro Dime-SC --> Fumdes e FundoSocial --> Apuração --> Data Venc. Fumdes --> {ObterDataPadraoFundoSocialEFumdes(_dimeStore.DimeScSetting.DataVencimentoFumdes)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Valor: Parâmetro Dime-SC --> Fumdes e FundoSocial --> Registro 36 --> Valor FUMDES --> {_dimeStore.Registro36Dime.Sum(c => c.ValorFumdes)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"       - Parâmetro Dime-SC --> Fumdes e FundoSocial --> Registro 36 --> Valor do Fumdes a Devolução --> {_dimeStore.Registro36Dime.Sum(c => c.ValorFumdesDevolucao)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"       - Parâmetro Dime-SC --> Fumdes e FundoSocial --> Apuração --> Valor Fumdes Credor (mês anterior) --> {_dimeStore.DimeSettingtAnterior.ValorFumdesCredor}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 = {_dimeStore.ValorFUMDES}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Classe do Vencimento: 19992";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Número do acordo: Zeros";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $" ";
            engineLinha.AppendToFile(fileName, resultLinha);

            #endregion

            #region Reg.35
            result = new RelatorioAnalise
            {
                Titulo = " - Registro tipo 35 - Demonstrativo da Apuração do Imposto Devido pela Apropriação de Crédito Presumido em Substituição aos Créditos pelas Entradas (DAICP) -",
                TipoDoRegistro = "Tipo de Registro: 35",
                Quadro = "Quadro: 14"
            };

            engine.AppendToFile(fileName, result);

            resultLinha.Linha = $"Item 010 Valor = Parâmetro Dime-SC --> Municipio --> 'Base de calculo das saídas' --> {_dimeStore.BaseDeCalculoCreditoPresumido}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 020 Valor = Código de ajuste de apuração 'SC24000001' em Grupo 2 --> {_dimeStore.DebitoSaidaCreditoPresumido}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 030 Valor = Parâmetro Dime-SC --> Municipio --> Crédito Presumido --> Crédito presumido --> {_dimeStore.CreditoPresumido}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 031 Valor = Código de ajuste de apuração 'SC54000002' em Grupo 0 --> {_dimeStore.CreditoPresumidoCompensar}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 040 Valor = Item 020 --> {_dimeStore.DebitoSaidaCreditoPresumido}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 - Item 030 --> {_dimeStore.CreditoPresumido}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 - Item 031 --> {_dimeStore.CreditoPresumidoCompensar}";

            // campo040 is computed between setting and appending the Item 031 line. This is
            // harmless because the assignment does not touch resultLinha, so the written text is
            // still the Item 031 line. Example: 500 − 300 − 50 = 150.
            var campo040 = _dimeStore.DebitoSaidaCreditoPresumido - _dimeStore.CreditoPresumido - _dimeStore.CreditoPresumidoCompensar;
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 = {campo040}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 045 Valor = Não é gerado";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 050 Valor = Não é gerado";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 110 Valor = Não é gerado";
            engineLinha.AppendToFile(fileName, resultLinha);

            // Item 120 shows the import debit directly; Items 130's breakdown lines below print
            // the same value as their result.
            resultLinha.Linha = $"Item 120 Valor = Item 130  {_dimeStore.DebitoOperacaoImportacao}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 130 Valor = Código de ajuste de apuração ('SC050001' , 'SC050002' , 'SC050004') em Grupo '5'";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 + Código de ajuste de apuração ('SC010007') em  Grupo '1'";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 = {_dimeStore.DebitoOperacaoImportacao}";
            engineLinha.AppendToFile(fileName, resultLinha);


            resultLinha.Linha = $"Item 150 Valor = Não é gerado";
            engineLinha.AppendToFile(fileName, resultLinha);

            // Item 198 first clamps a negative campo040 to zero. Example: campo040 = −100 gives
            // campo198 = 0.
            var campo198 = campo040 > 0 ? campo040 : 0;

            // The import debit is then subtracted. Example: campo040 150 and import debit 40 give
            // 110; with campo040 = −100, the result is 0 − 40 = −40.
            var campo199 = campo198 - _dimeStore.DebitoOperacaoImportacao;

            // The first breakdown line prints campo040 before clamping, while the result line
            // prints campo199, which is based on the clamped value.
            resultLinha.Linha = $"Item 198 Valor = Item 040 --> {campo040}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 - Item 130 --> {_dimeStore.DebitoOperacaoImportacao}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 = {campo199}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 199 Valor = Se resultado do Item 198 for positivo --> {campo199}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"* Código de ajuste de apuração: No 'Cadastro de Ajuste de Apuração Fiscal' cadastrar o código de ajuste no Grupo indicado, o valor lançar no 'Movimento de Ajuste de Apuração'";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"** Crédito Presumido: Código de ajuste de apuração  'SC10000066' , 'SC10000047', 'SC10000070' , 'SC020094' em Grupo 2";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $" ";
            engineLinha.AppendToFile(fileName, resultLinha);

            #endregion

            #region Reg.36
            result = new RelatorioAnalise
            {
                Titulo = " - Registro tipo 36 - Demonstrativo dos Valores Devidos aos Fundos como Contrapartida pela Utilização de Benefício Fiscal -",
                TipoDoRegistro = "Tipo de Registro: 36",
                Quadro = "Quadro: 15"
            };

            engine.AppendToFile(fileName, result);

            // _seq is a class-level counter shared by records 36 and 46. Each of those sections
            // resets it to zero before numbering its own rows.
            _seq = 0;

            // One block of lines per Registro36Dime row, in the collection's order, numbered from
            // 1. An empty collection leaves just the header.
            foreach (var reg36TotalLinhas in _dimeStore.Registro36Dime)
            {
                _seq++;

                resultLinha.Linha = $"Sequência: Contador de linha --> {_seq}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Código do Benefício TTD: Parâmetro Dime-SC --> Fumdes e FundoSocial --> Registro 36 --> Código do beneficio TDD --> {reg36TotalLinhas.TTDBeneficio}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Número Concessão TTD: Parâmetro Dime-SC --> Fumdes e FundoSocial --> Registro 36 --> Número Concessão TDD --> {reg36TotalLinhas.NumeroConcessaoTTD}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Subtipo DCIP “Tipo 3 - Crédito Presumido” sem exigência de TTD: Parâmetro Dime-SC --> Fumdes e FundoSocial --> Registro 36 --> Subtipo DCIP --> {reg36TotalLinhas.SubtipoDCIP}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Valor da Base de Cálculo do ICMS da Operação ou Prestação Relativo a cada nº de concessão: Parâmetro Dime-SC --> Fumdes e FundoSocial --> Registro 36 --> Valor Base ICMS Concessão --> {reg36TotalLinhas.BaseCalculoOperacao}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Valor do ICMS Exonerado relativo a cada nº de concessão: Parâmetro Dime-SC --> Fumdes e FundoSocial --> Registro 36 --> Valor ICMS Concessão --> {reg36TotalLinhas.ValorIcmsConcessao}";
                engineLinha.AppendToFile(fileName, resultLinha);


                resultLinha.Linha = $"Código do Cálculo FUMDES: Parâmetro Dime-SC --> Fumdes e FundoSocial --> Registro 36 --> Código do Cálculo FUMDES --> {reg36TotalLinhas.CodigoFumdes}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Valor do FUMDES: Parâmetro Dime-SC --> Fumdes e FundoSocial --> Registro 36 --> Valor FUMDES --> {reg36TotalLinhas.ValorFumdes}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Código do cálculo FUNDO SOCIAL: Parâmetro Dime-SC --> Fumdes e FundoSocial --> Registro 36 --> Código do Cálculo FUNDO SOCIAL --> {reg36TotalLinhas.CodigoFundoSocial}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Valor do FUNDO SOCIAL: Parâmetro Dime-SC --> Fumdes e FundoSocial --> Registro 36 --> Valor Fundo Social --> {reg36TotalLinhas.ValorFundoSocial}";
                engineLinha.AppendToFile(fileName, resultLinha);


                resultLinha.Linha = $"Valor Base de Cálculo do ICMS da NF de devolução relativo a cada nº concessão: Parâmetro Dime-SC --> Fumdes e FundoSocial --> Registro 36 --> Valor Base ICMS Dev. Concessão --> {reg36TotalLinhas.ValorBaseCalcDoIcmsNf}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Valor do ICMS exonerado correspondente a NF de devolução relativo a cada nº concessão: Parâmetro Dime-SC --> Fumdes e FundoSocial --> Registro 36 --> Valor ICMS Devolução Concessão --> {reg36TotalLinhas.ValorIcmsDevolucao}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Valor do FUMDES relativo a devolução: Parâmetro Dime-SC --> Fumdes e FundoSocial --> Registro 36 --> Valor Fumdes a Devolução --> {reg36TotalLinhas.ValorFumdesDevolucao}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Valor do FUNDO SOCIAL relativo a devolução: Parâmetro Dime-SC --> Fumdes e FundoSocial --> Registro 36 --> Valor do Fundo Social Devolução --> {reg36TotalLinhas.ValorFundoSocialDevolucao}";
                engineLinha.AppendToFile(fileName, resultLinha);

                // This footnote is inside the loop, so it is repeated after every row instead of
                // printed once.
                resultLinha.Linha = $"* Registro com sequência 999 é totalizador";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $" ";
                engineLinha.AppendToFile(fileName, resultLinha);

            }
            #endregion

            #region Reg.37

            result = new RelatorioAnalise
            {
                Titulo = " - Registro tipo 37 - Demonstrativo da Apuração de Valores Devidos ou Saldo Credor de Fundos -",
                TipoDoRegistro = "Tipo de Registro: 37",
                Quadro = "Quadro: 16"
            };

            engine.AppendToFile(fileName, result);


            resultLinha.Linha = $"Item 010 Valor = Parâmetro Dime-SC --> Fumdes e FundoSocial --> Registro 36 --> Valor FUMDES (soma dos registros) --> {_dimeStore.Registro36Dime.Sum(c => c.ValorFumdes)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 020 Valor = Parâmetro Dime-SC --> Fumdes e FundoSocial --> Apuração --> Valor Fumdes Credor (mês anterior) --> {_dimeStore.DimeSettingtAnterior.ValorFumdesCredor}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 030 Valor = Parâmetro Dime-SC --> Fumdes e FundoSocial --> Registro 36 --> Valor Fumdes a Devolução (soma dos registros) --> {_dimeStore.Registro36Dime.Sum(c => c.ValorFumdesDevolucao)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 098 Valor = Parâmetro Dime-SC --> Fumdes e FundoSocial --> Registro 36 --> Valor FUMDES --> {_dimeStore.Registro36Dime.Sum(c => c.ValorFumdes)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 - Parâmetro Dime-SC --> Fumdes e FundoSocial --> Registro 36 --> Valor do Fumdes a Devolução --> {_dimeStore.Registro36Dime.Sum(c => c.ValorFumdesDevolucao)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 - Parâmetro Dime-SC --> Fumdes e FundoSocial --> Apuração --> Valor Fumdes Credor (mês anterior) --> {_dimeStore.DimeSettingtAnterior.ValorFumdesCredor}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 = {_dimeStore.ValorFUMDES}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"               (Se o resultado do calculo for Negativo)";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 099 Valor = Parâmetro Dime-SC --> Fumdes e FundoSocial --> Registro 36 --> Valor FUMDES --> {_dimeStore.Registro36Dime.Sum(c => c.ValorFumdes)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 - Parâmetro Dime-SC --> Fumdes e FundoSocial --> Registro 36 --> Valor do Fumdes a Devolução --> {_dimeStore.Registro36Dime.Sum(c => c.ValorFumdesDevolucao)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 - Parâmetro Dime-SC --> Fumdes e FundoSocial --> Apuração --> Valor Fumdes Credor (mês anterior) --> {_dimeStore.DimeSettingtAnterior.ValorFumdesCredor}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 = {_dimeStore.ValorFUMDES}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"               (Se o resultado do calculo for Positivo)";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 110 Valor = Parâmetro Dime-SC --> Fumdes e FundoSocial --> Registro 36 --> Valor Fundo Social (soma dos registros) --> {_dimeStore.Registro36Dime.Sum(c => c.ValorFundoSocial)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 120 Valor = Parâmetro Dime-SC --> Fumdes e FundoSocial --> Apuração --> Valor Fundo Social Credor (mês anterior) --> {_dimeStore.DimeSettingtAnterior.ValorFundoSocialCredor}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 130 Valor =  Parâmetro Dime-SC --> Fumdes e FundoSocial --> Registro 36 --> Valor do Fundo Social Devolução (soma dos registros) --> {_dimeStore.Registro36Dime.Sum(c => c.ValorFundoSocialDevolucao)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 198 Valor = Parâmetro Dime-SC --> Fumdes e FundoSocial --> Registro 36 --> Valor Fundo Social --> {_dimeStore.Registro36Dime.Sum(c => c.ValorFundoSocial)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 - Parâmetro Dime-SC --> Fumdes e FundoSocial --> Registro 36 --> Valor do Fundo Social Devolução --> {_dimeStore.Registro36Dime.Sum(c => c.ValorFundoSocialDevolucao)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 - Parâmetro Dime-SC --> Fumdes e FundoSocial --> Apuração --> Valor Fundo Social Credor (mês anterior) --> {_dimeStore.DimeSettingtAnterior.ValorFundoSocialCredor}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 = {_dimeStore.ValorFUNDOSocial}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"               (Se o resultado do calculo for Negativo)";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Item 199 Valor = Parâmetro Dime-SC --> Fumdes e FundoSocial --> Registro 36 --> Valor Fundo Social --> {_dimeStore.Registro36Dime.Sum(c => c.ValorFundoSocial)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 - Parâmetro Dime-SC --> Fumdes e FundoSocial --> Registro 36 --> Valor do Fundo Social Devolução --> {_dimeStore.Registro36Dime.Sum(c => c.ValorFundoSocialDevolucao)}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 - Parâmetro Dime-SC --> Fumdes e FundoSocial --> Apuração --> Valor Fundo Social Credor (mês anterior) --> {_dimeStore.DimeSettingtAnterior.ValorFundoSocialCredor}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"                 = {_dimeStore.ValorFUNDOSocial}";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"               (Se o resultado do calculo for Positivo)";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $" ";
            engineLinha.AppendToFile(fileName, resultLinha);

            #endregion

            #region Reg.46

            result = new RelatorioAnalise
            {
                Titulo = " - Registro tipo 46 - Créditos por Autorizações Especiais	(pode gerar até 3 códigos de Origem) -",
                TipoDoRegistro = "Tipo de Registro: 46",
                Quadro = "Quadro: 46"
            };

            engine.AppendToFile(fileName, result);

            // The counter is reset once here and then keeps increasing across the three loops.
            // DCIP, transfer and ST groups therefore share one continuous sequence, e.g. 1–2 for
            // DCIP and 3 for the first transfer group.
            _seq = 0;

            
            // DCIP-type special-authorisation credits are printed with "Origem: 14".
            var creditosAutorizacaoEspeciaisDCIP = _dimeStore.ObterCreditosAutorizacaoEspeciais(TipoCreditoAutorizacaoEspecial.CreditoDCIP);

            // Credits are grouped by NumDeclaracao, with one block per declaration number. Entries
            // with equal numbers, including null ones, fall into the same group.
            var groupCreditoDCIP = creditosAutorizacaoEspeciaisDCIP.GroupBy(c => c.NumDeclaracao).ToList();


            foreach (var grupo in groupCreditoDCIP)
            {
                _seq++;
                resultLinha.Linha = $"Sequência: Contador de linha --> {_seq}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Identificação: 'Movimento de Ajuste de Apuração' --> 'Cadastro de Ajuste de Apuração' --> 'Número Declaração' --> {grupo.Key}";
                engineLinha.AppendToFile(fileName, resultLinha);

                // Each block prints the sum of Valor over that declaration's credits only.
                resultLinha.Linha = $"Valor: Código de ajuste de apuração diferente 'SC020056' em Grupo 2 ou 3 --> {grupo.Sum(c => c.Valor)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Origem: 14";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $" ";
                engineLinha.AppendToFile(fileName, resultLinha);

            }

            // This repeats the transfer-type query already made for campo070 in record 30. The
            // group sums here should add up to that campo070.
            var creditosAutorizacaoEspeciaisOutrosCreditos = _dimeStore.ObterCreditosAutorizacaoEspeciais(TipoCreditoAutorizacaoEspecial.CreditoTransferencia);

            var groupCreditoOutrosCreditos = creditosAutorizacaoEspeciaisOutrosCreditos.GroupBy(c => c.NumDeclaracao).ToList();

            foreach (var grupo in groupCreditoOutrosCreditos)
            {
                _seq++;
                resultLinha.Linha = $"Sequência: Contador de linha --> {_seq}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Identificação: 'Movimento de Ajuste de Apuração' --> 'Cadastro de Ajuste de Apuração' --> 'Número Declaração' --> {grupo.Key}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Valor: Código de ajuste de apuração 'SC020056' em Grupo 2 ou 3 --> {grupo.Sum(c => c.Valor)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Origem: 01";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $" ";
                engineLinha.AppendToFile(fileName, resultLinha);

            }


            // Substitution credits are printed with "Origem: 16". This loop's blocks are not
            // followed by a blank separator line.
            var creditosAutorizacaoEspeciaisST = _dimeStore.ObterCreditosAutorizacaoEspeciais(TipoCreditoAutorizacaoEspecial.SubstituicaoTributaria);

            var groupAutorizacaoEspeciaisST = creditosAutorizacaoEspeciaisST.GroupBy(c => c.NumDeclaracao).ToList();

            foreach (var grupo in groupAutorizacaoEspeciaisST)
            {
                _seq++;
                resultLinha.Linha = $"Sequência: Contador de linha --> {_seq}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Identificação: 'Movimento de Ajuste de Apuração' --> 'Cadastro de Ajuste de Apuração' --> 'Número Declaração' --> {grupo.Key}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Valor: Código de ajuste de apuração diferente 'SC020056' em Grupo 2 ou 3 para ICMS-ST --> {grupo.Sum(c => c.Valor)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Origem: 16";

                engineLinha.AppendToFile(fileName, resultLinha);
            }

            resultLinha.Linha = $"* Código de ajuste de apuração: No 'Cadastro de Ajuste de Apuração Fiscal' cadastrar o código de ajuste no Grupo indicado, o valor lançar no 'Movimento de Ajuste de Apuração'";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"** Registro com sequência 990 é totalizador";
            engineLinha.AppendToFile(fileName, resultLinha);


            resultLinha.Linha = $" ";
            engineLinha.AppendToFile(fileName, resultLinha);

            #endregion

            #region Reg.47

            result = new RelatorioAnalise
            {
                Titulo = " - Registro tipo 47 - Entradas de Extratores, Produtores Agropecuários e Pescadores (Somente PN produtor rural de SC) -",
                TipoDoRegistro = "Tipo de Registro: 47",
                Quadro = "Quadro: 47"
            };

            engine.AppendToFile(fileName, result);

            // One pair of lines is written per qualifying movement, without grouping. Two entries
            // from the same municipality produce two separate pairs.
            foreach (var movimento in _dimeStore.Movimentos.SomenteEntradas().SomenteProdutorRural().SomenteMunicipiosSantaCatarina().ToList())
            {
                // The municipality code is produced by ObterCodigoMunicipio from the movement
                // itself.
                resultLinha.Linha = $"Código do Município: Código do município da Dime --> {ObterCodigoMunicipio(movimento)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Valor: Valor da nota de entrada --> {movimento.ValorMercadoria}";
                engineLinha.AppendToFile(fileName, resultLinha);
            }

            resultLinha.Linha = $"** Registro com Código do Município 99999 é totalizador";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $" ";
            engineLinha.AppendToFile(fileName, resultLinha);
            #endregion

            #region Reg.48

            result = new RelatorioAnalise
            {
                Titulo = " - Registro tipo 48 - Informações para Rateio do Valor Adicionado -",
                TipoDoRegistro = "Tipo de Registro: 48",
                Quadro = "Quadro: 48"
            };

            engine.AppendToFile(fileName, result);
            // Each Registros48 item is printed as stored. The report does no totalling, even
            // though the footnote mentions a totalling row with code 99999.
            foreach (var item in _dimeStore.Registros48)
            {
                resultLinha.Linha = $"Código do Município: Parâmetro Dime-SC --> Municipio --> Informações Adicionais por Município --> Código Município --> {item.CodigoMunicipio}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Valor ou Percentual: Parâmetro Dime-SC --> Municipio --> Informações Adicionais por Município --> Valor --> {item.Valor}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Código do Tipo de Atividade: Parâmetro Dime-SC --> Municipio --> Informações Adicionais por Município --> Código Tipo Atividade --> {item.CodigoTipoAtividade}";
                engineLinha.AppendToFile(fileName, resultLinha);

            }
            resultLinha.Linha = $"* Registro com Código do Município 99999 é totalizador";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $" ";
            engineLinha.AppendToFile(fileName, resultLinha);

            #endregion

            #region Reg.49

            result = new RelatorioAnalise
            {
                Titulo = " - Registro tipo 49 - Entradas por Unidade da Federação -",
                TipoDoRegistro = "Tipo de Registro: 49",
                Quadro = "Quadro: 49"
            };

            engine.AppendToFile(fileName, result);

            // The same filter as movimentosEntradas in record 24, evaluated again into a new list.
            var movimentosNoPeriodoEntradas = _dimeStore.Movimentos.SomenteEntradas().ToList();

            // GroupBy keeps groups in the order each Estado first appears in the list, unlike the
            // CFOP sections, which sort. The state order in this section therefore follows the
            // movement order.
            var entradasSCUF = movimentosNoPeriodoEntradas.GroupBy(c => new { c.Estado }).ToList();
            foreach (var grp in entradasSCUF)
            {
                resultLinha.Linha = $"Sigla do Estado: Movimento Fiscal --> UF --> {grp.Key.Estado}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Valor Contábil: Movimento Fiscal --> Soma por UF Valor contábil --> {grp.Sum(c => c.ValorContabil)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Base de Cálculo: Movimento Fiscal --> Soma por UF, Valor base ICMS --> {grp.Sum(c => c.BaseIcms)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                // "Outras" adds the other and exempt ICMS amounts of each movement before summing.
                // Example: rows (10 + 5) and (20 + 0) give 35.
                resultLinha.Linha = $"Outras: Movimento Fiscal --> Soma por UF, Valor ICMS outras + Valor ICMS isentas --> {grp.Sum(c => c.ValorIcmsOutras + c.ValorIcsmIsentas)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                // SomenteEnergiaEletrica filters the current state's group, so the ST total covers
                // only that state's electricity movements.
                resultLinha.Linha = $"Petróleo – Energia elétrica: Movimento Fiscal --> Soma por UF, Valor ICMS - ST (somente CFOP de Energia Elétrica) --> {grp.SomenteEnergiaEletrica().Sum(c => c.ValorIcmsSt)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Outros produtos: Zerado";
                engineLinha.AppendToFile(fileName, resultLinha);
            }

            resultLinha.Linha = $"* Registro Sigla do Estado TT é totalizador";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $" ";
            engineLinha.AppendToFile(fileName, resultLinha);

            #endregion

            #region Reg.50

            result = new RelatorioAnalise
            {
                Titulo = " - Registro tipo 50 - Saídas por Unidade da Federação -",
                TipoDoRegistro = "Tipo de Registro: 50",
                Quadro = "Quadro: 50"
            };

            engine.AppendToFile(fileName, result);

            // Reuses the exit list materialised for record 24, grouped by state in first-seen
            // order.
            var saidasSCUF = movimentosSaidas.GroupBy(c => new { c.Estado }).ToList();
            foreach (var grp in saidasSCUF)
            {
                resultLinha.Linha = $"Sigla do Estado: Movimento Fiscal --> UF --> {grp.Key.Estado}";
                engineLinha.AppendToFile(fileName, resultLinha);

                // Contributor and non-contributor totals are two filters over the same group.
                // Movements outside both filters are counted in neither column.
                resultLinha.Linha = $"Valor Contábil Não Contribuinte: Movimento Fiscal --> Soma por UF e não contribuinte Valor contábil --> {grp.SomenteNaoContribuintes().Sum(c => c.ValorContabil)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Valor Contábil Contribuinte: Movimento Fiscal --> Soma por UF e contribuinte Valor contábil --> {grp.SomenteContribuintes().Sum(c => c.ValorContabil)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Base de Cálculo Não Contribuinte: Movimento Fiscal --> Soma por UF e não contribuinte Valor base ICMS --> {grp.SomenteNaoContribuintes().Sum(c => c.BaseIcms)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Base de Cálculo Contribuinte: Movimento Fiscal --> Soma por UF e contribuinte Valor base ICMS --> {grp.SomenteContribuintes().Sum(c => c.BaseIcms)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Outras: Movimento Fiscal --> Soma por UF, Valor ICMS outras + Valor ICMS isentas --> {grp.Sum(c => c.ValorIcmsOutras + c.ValorIcsmIsentas)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"ICMS Cobrado por Substituição Tributária: Movimento Fiscal --> Soma por UF, Valor ICMS - ST --> {grp.Sum(c => c.ValorIcmsSt)}";
                engineLinha.AppendToFile(fileName, resultLinha);


            }
            resultLinha.Linha = $"* Registro Sigla do Estado TT é totalizador";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $" ";
            engineLinha.AppendToFile(fileName, resultLinha);

            #endregion

            #region Reg.80

            result = new RelatorioAnalise
            {
                Titulo = " - Registro tipo 80 - Resumo do Livro Registro de Inventário e Receita Bruta -",
                TipoDoRegistro = "Tipo de Registro: 80",
                Quadro = "Quadro: 80"
            };

            engine.AppendToFile(fileName, result);

            #region Reg.81

            // The Ativo/Passivo document drives both the record 80 items and record 81. When it is
            // null, both print only their headers and separators.
            var campo110 = _dimeStore.RelFinanceiroDocumentAtivoPassivo;

            #region Reg.81

            // The three record 80 values come from stock and total properties of the store, but
            // they are printed only when the Ativo/Passivo document exists.
            if (campo110 != null)
            {
                resultLinha.Linha = $"Item 010 Valor = Parâmetro Dime-SC --> Parametros Gerais --> Balanço Patrimonial --> Estoque no início do exercício --> {_dimeStore.EstoqueInicial}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 020 Valor = Parâmetro Dime-SC --> Parametros Gerais --> Balanço Patrimonial --> Estoque no fim do exercício --> {_dimeStore.EstoqueFinal}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 030 Valor = Parâmetro Dime-SC --> Parametros Gerais --> Balanço Patrimonial --> Receita bruta de vendas e serviços --> {_dimeStore.EstoqueTotal}";
                engineLinha.AppendToFile(fileName, resultLinha);
            }
            #endregion

            resultLinha.Linha = $" ";
            engineLinha.AppendToFile(fileName, resultLinha);

            result = new RelatorioAnalise
            {
                Titulo = " - Registro tipo 81 - Ativo -",
                TipoDoRegistro = "Tipo de Registro: 81",
                Quadro = "Quadro: 81"
            };

            engine.AppendToFile(fileName, result);

            // Each Item line filters the document by an exact CatCode string and sums Amount. A
            // code with no rows prints 0.
            if (campo110 != null)
            {
                // Every line runs its own Where over the whole collection, so the document is
                // enumerated once per printed item.
                resultLinha.Linha = $"Item 110 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 110 --> {campo110.Where(c => c.CatCode == "110").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 111 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 111 --> {campo110.Where(c => c.CatCode == "111").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 113 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 113 --> {campo110.Where(c => c.CatCode == "113").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 121 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 121 --> {campo110.Where(c => c.CatCode == "121").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 123 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 123 --> {campo110.Where(c => c.CatCode == "123").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 128 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 128 --> {campo110.Where(c => c.CatCode == "128").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 130 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 130 --> {campo110.Where(c => c.CatCode == "130").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);


                resultLinha.Linha = $"Item 131 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 131 --> {campo110.Where(c => c.CatCode == "131").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 148 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 148 --> {campo110.Where(c => c.CatCode == "148").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);


                resultLinha.Linha = $"Item 150 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 150 --> {campo110.Where(c => c.CatCode == "150").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 151 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 151 --> {campo110.Where(c => c.CatCode == "151").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 155 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 155 --> {campo110.Where(c => c.CatCode == "155").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 157 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 157 --> {campo110.Where(c => c.CatCode == "157").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 159 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 159 --> {campo110.Where(c => c.CatCode == "159").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 199 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 199 --> {campo110.Where(c => c.CatCode == "199").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);
            }
            #endregion

            resultLinha.Linha = $" ";
            engineLinha.AppendToFile(fileName, resultLinha);

            #region Reg.82

            result = new RelatorioAnalise
            {
                Titulo = " - Registro tipo 82 - Passivo -",
                TipoDoRegistro = "Tipo de Registro: 82",
                Quadro = "Quadro: 82"
            };

            engine.AppendToFile(fileName, result);

            // The same property is read again for record 82; both sections share the null check
            // outcome.
            var campo210 = _dimeStore.RelFinanceiroDocumentAtivoPassivo;
            if (campo210 != null)
            {
                resultLinha.Linha = $"Item 210 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 210 --> {campo210.Where(c => c.CatCode == "210").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 211 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 211 --> {campo210.Where(c => c.CatCode == "211").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 213 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 213 --> {campo210.Where(c => c.CatCode == "213").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 215 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 215 --> {campo210.Where(c => c.CatCode == "215").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 230 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 230 --> {campo210.Where(c => c.CatCode == "230").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 240 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 240 --> {campo210.Where(c => c.CatCode == "240").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 269 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 269 --> {campo210.Where(c => c.CatCode == "269").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 270 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 270 --> {campo210.Where(c => c.CatCode == "270").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 271 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 271 --> {campo210.Where(c => c.CatCode == "271").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 278 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 278 --> {campo210.Where(c => c.CatCode == "278").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 279 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 279 --> {campo210.Where(c => c.CatCode == "279").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 299 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 299 --> {campo210.Where(c => c.CatCode == "299").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);
            }
            #endregion

            resultLinha.Linha = $" ";
            engineLinha.AppendToFile(fileName, resultLinha);

            #region Reg.83

            result = new RelatorioAnalise
            {
                Titulo = " - Registro tipo 83 – Demonstração de Resultados -",
                TipoDoRegistro = "Tipo de Registro: 83",
                Quadro = "Quadro: 83"
            };

            engine.AppendToFile(fileName, result);

            // Record 83 uses a separate result document, with the same filter-and-sum pattern per
            // account code.
            var campo310 = _dimeStore.RelFinanceiroDocumentResultado;

            if (campo310 != null)
            {
                resultLinha.Linha = $"Item 310 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 310 --> {campo310.Where(c => c.CatCode == "310").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 311 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 311 --> {campo310.Where(c => c.CatCode == "311").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 320 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 320 --> {campo310.Where(c => c.CatCode == "320").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 323 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 323 --> {campo310.Where(c => c.CatCode == "323").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 330 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 330 --> {campo310.Where(c => c.CatCode == "330").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 331 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 331 --> {campo310.Where(c => c.CatCode == "331").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 333 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 333 --> {campo310.Where(c => c.CatCode == "333").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 335 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 335 --> {campo310.Where(c => c.CatCode == "335").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 340 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 340 --> {campo310.Where(c => c.CatCode == "340").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 341 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 341 --> {campo310.Where(c => c.CatCode == "341").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 343 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 343 --> {campo310.Where(c => c.CatCode == "343").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 345 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 345 --> {campo310.Where(c => c.CatCode == "345").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 350 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 350 --> {campo310.Where(c => c.CatCode == "350").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 351 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 351 --> {campo310.Where(c => c.CatCode == "351").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 353 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 353 --> {campo310.Where(c => c.CatCode == "353").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 354 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 354 --> {campo310.Where(c => c.CatCode == "354").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 360 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 360 --> {campo310.Where(c => c.CatCode == "360").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 361 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 361 --> {campo310.Where(c => c.CatCode == "361").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 363 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 363 --> {campo310.Where(c => c.CatCode == "363").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 398 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 398 --> {campo310.Where(c => c.CatCode == "398").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);

                resultLinha.Linha = $"Item 399 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 399 --> {campo310.Where(c => c.CatCode == "399").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);
            }
            #endregion

            resultLinha.Linha = $" ";
            engineLinha.AppendToFile(fileName, resultLinha);

            #region Reg.84
            result = new RelatorioAnalise
            {
                Titulo = " - Registro tipo 84 – Detalhamento das Despesas -",
                TipoDoRegistro = "Tipo de Registro: 84",
                Quadro = "Quadro: 84"
            };

            engine.AppendToFile(fileName, result);

            var campo411 = _dimeStore.RelFinanceiroDocumentDespesas;

            if (campo411 != null)
            {
                // Output order follows the order of these statements, not numeric order; for
                // example, 431 is written before 421.
                resultLinha.Linha = $"Item 411 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 411 --> {campo411.Where(c => c.CatCode == "411").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);


                resultLinha.Linha = $"Item 412 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 412 --> {campo411.Where(c => c.CatCode == "412").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);


                resultLinha.Linha = $"Item 431 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 431 --> {campo411.Where(c => c.CatCode == "431").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);


                resultLinha.Linha = $"Item 421 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 421 --> {campo411.Where(c => c.CatCode == "421").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);


                resultLinha.Linha = $"Item 422 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 422 --> {campo411.Where(c => c.CatCode == "422").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);


                resultLinha.Linha = $"Item 423 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 423 --> {campo411.Where(c => c.CatCode == "423").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);


                resultLinha.Linha = $"Item 424 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 424 --> {campo411.Where(c => c.CatCode == "424").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);


                resultLinha.Linha = $"Item 432 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 432 --> {campo411.Where(c => c.CatCode == "432").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);


                resultLinha.Linha = $"Item 433 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 433 --> {campo411.Where(c => c.CatCode == "433").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);


                resultLinha.Linha = $"Item 441 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 441 --> {campo411.Where(c => c.CatCode == "441").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);


                resultLinha.Linha = $"Item 451 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 451 --> {campo411.Where(c => c.CatCode == "451").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);


                resultLinha.Linha = $"Item 442 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 442 --> {campo411.Where(c => c.CatCode == "442").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);


                resultLinha.Linha = $"Item 443 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 443 --> {campo411.Where(c => c.CatCode == "443").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);


                resultLinha.Linha = $"Item 461 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 461 --> {campo411.Where(c => c.CatCode == "461").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);


                resultLinha.Linha = $"Item 498 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 498 --> {campo411.Where(c => c.CatCode == "498").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);


                resultLinha.Linha = $"Item 499 Valor = Finanças --> Modelo relatórios financeiros --> Código da conta = 499 --> {campo411.Where(c => c.CatCode == "499").Sum(c => c.Amount)}";
                engineLinha.AppendToFile(fileName, resultLinha);
            }

            #endregion

            resultLinha.Linha = $" ";
            engineLinha.AppendToFile(fileName, resultLinha);



            #region Reg.98

            result = new RelatorioAnalise
            {
                Titulo = " - Registro tipo 98 - Encerramento da Declaração -",
                TipoDoRegistro = "Tipo de Registro: 98",
                Quadro = "Quadro: Branco"
            };

            engine.AppendToFile(fileName, result);

            // Records 98 and 99 print fixed text only. No record count is computed here.
            resultLinha.Linha = $"Quantidade de registros: Contador interno -";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $" ";
            engineLinha.AppendToFile(fileName, resultLinha);
            #endregion

            #region Reg.99

            result = new RelatorioAnalise
            {
                Titulo = " - Registro tipo 99 - Fechamento do Arquivo -",
                TipoDoRegistro = "Tipo de Registro: 99",
                Quadro = "Quadro: Branco"
            };

            engine.AppendToFile(fileName, result);

            resultLinha.Linha = $"Quantidade de registros: Contador interno";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $"Quantidade de Declarações de ICMS: 1";
            engineLinha.AppendToFile(fileName, resultLinha);

            resultLinha.Linha = $" ";
            engineLinha.AppendToFile(fileName, resultLinha);
            #endregion

            #endregion



            // Only the path is returned; the report content exists only in the file appended
            // above.
            return fileName;
        }
    }
}
