/*
 * Moves DAI-SP transaction data between Excel workbooks and DaiSpDetalhe records. On import,
 * LeituraDeArquivoExcel loads the first worksheet into a DataTable, with row 1 as column headers.
 * PreencherListaDaiSp turns each row into a DaiSpArquivoExcel of raw strings, dropping rows where
 * every field is empty. PreencherRegistros then converts those into typed DaiSpDetalhe items,
 * skipping and counting rows without an IPTU number. On export, OterDetalhes loads stored details
 * for an entity and period, ExportarParaExcel turns them into string rows, and
 * ExportarPlanilhaPadrao writes the list to a file. DaiSpArquivoExcels is the state shared by
 * these steps, so whatever the last filling call left in it is what gets exported.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Obberel.DI.B1.Counties;
using OfficeOpenXml;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Excel;
using TaxOne.Tipos;

namespace GaldeZa.DI.DAI
{
    public class ServicoDeExportacaoEImportacaoDaDaiSp
    {

        /// <summary>
        /// Data is read from row 2 because row 1 holds the header texts that become DataTable
        /// column names. EPPlus cell indexes are 1-based.
        /// </summary>
        private const int LINHA_INICIO = 2;
        private const int COLUNA_INICIO = 1;
        /// <summary>
        /// Per-row collector, recreated for each spreadsheet row. TratarLinhaVazia adds every
        /// non-empty field to it, and a row whose collector stays empty is discarded as blank.
        /// </summary>
        private List<string> _linhaNaoVazia;
        private string _usuarioLogado;

        /// <summary>
        /// Reset at the start of each PreencherRegistros run. It counts only rows rejected for a
        /// missing IPTU number; fully blank rows are dropped earlier and are not counted here.
        /// </summary>
        public int QtdDeLinhasNaoImportadas { get; set; }
        public List<DaiSpDetalhe> DaiSpDetalhes { get; set; }

        public ServicoDeExportacaoEImportacaoDaDaiSp()
        {
            DaiSpArquivoExcels = new List<DaiSpArquivoExcel>();
        }

        /// <summary>
        /// diretorio is the path of the workbook file itself, and only its first worksheet is
        /// imported. If the workbook has no sheets, the method returns with DaiSpDetalhes empty,
        /// while DaiSpArquivoExcels and QtdDeLinhasNaoImportadas keep whatever earlier calls left
        /// in them.
        /// </summary>
        public void LeituraDeArquivoExcel(string diretorio, string usuarioLogado)
        {
            // Reset before the early return so a caller never sees details from a previous import.
            DaiSpDetalhes = new List<DaiSpDetalhe>();
            _usuarioLogado = usuarioLogado;
            var nomeDasFolhas = ObterNomeDasFolhas(diretorio);
            if (!nomeDasFolhas.Any()) return;
            var listaArquivo = ObterDadosDoArquivo(nomeDasFolhas.First(), diretorio);
            PreencherListaDaiSp(listaArquivo);
            PreencherRegistros();
        }

        private void PreencherRegistros()
        {
            QtdDeLinhasNaoImportadas = 0;
            foreach (var arquivoExcel in DaiSpArquivoExcels)
            {
                // IPTU number is the only field checked. A row with it filled but with bad numbers
                // or dates still goes through the To<T> conversions below.
                if (!ValidarIptu(arquivoExcel))
                {
                    QtdDeLinhasNaoImportadas++;
                    continue;
                }
                var daiSp = new DaiSpDetalhe();
                daiSp.CpfCnpj = arquivoExcel.CpfCnpj;
                // After ValidarSeMatrizOuFilial, "Matriz" arrives here as "1" and "Filial" as "2".
                // Other text is passed to To<Int32> unchanged.
                daiSp.MatrizFilial = arquivoExcel.MatrizFilial.To<Int32>();
                daiSp.DataDaTransacao = ObterDataDaTransacao(arquivoExcel.DataDaTrasacao);
                // A C# cast from int to an enum accepts any integer, so a code missing from
                // CodNaturezaEnum is stored as is. The same holds for situation and property type
                // below.
                daiSp.CodNaturezaEnum = (CodNaturezaEnum)arquivoExcel.CodigoDaNatureza.To<Int32>();
                daiSp.CodSituacaoEnum = (CodSituacaoEnum)arquivoExcel.CodigoDaSituacao.To<Int32>();
                daiSp.ValorTrasacao = arquivoExcel.ValorDaTransacao.To<Decimal>();
                daiSp.Cep = arquivoExcel.Cep;
                daiSp.Logradouro = arquivoExcel.Logradouro;
                daiSp.Numero = arquivoExcel.Numero;
                daiSp.Complemento = arquivoExcel.Complemento;
                daiSp.Bairro = arquivoExcel.Bairro;
                daiSp.CodTipoImovelEnum = (TipoDeImovelEnum)(arquivoExcel.TipoDoImovel.To<Int32>());
                daiSp.AreaUtilConstruida = arquivoExcel.AreaUtilConstruida.To<Decimal>();
                daiSp.AreaTotalConstruida = arquivoExcel.AreaTotalConstruida.To<Decimal>();
                // The sheet has no completion-year column, so AnoConclusao is set from the
                // constant 0.
                daiSp.AnoConclusao = 0m.To<Int32>();
                daiSp.AreaTerreno = arquivoExcel.AreaDoTerreno.To<Decimal>();
                daiSp.QtdVagasGaragem = arquivoExcel.QtdVagasGaragem.To<Int32>();
                daiSp.QtdDormitorios = arquivoExcel.QtdDormitorios.To<int>();
                daiSp.QtdBanheiros = arquivoExcel.QtdDeBanheiros.To<int>();
                daiSp.NumeroIptu = arquivoExcel.NumeroDoIptu;
                daiSp.NumeroIptuSecundario = arquivoExcel.IptuSecundario;
                // Marks the record as coming from a spreadsheet import and stamps it with the user
                // passed to LeituraDeArquivoExcel.
                daiSp.Importado = true;
                daiSp.Usuario = _usuarioLogado;
                DaiSpDetalhes.Add(daiSp);
            }
        }

        /// <summary>
        /// Whitespace-only text counts as present, because only null and "" are rejected.
        /// </summary>
        private bool ValidarIptu(DaiSpArquivoExcel arquivoExcel)
        {
            return !string.IsNullOrEmpty(arquivoExcel.NumeroDoIptu);
        }

        /// <summary>
        /// Falls back to the current date and time when the text is empty or splits into fewer than
        /// three parts on '/'. For example, text with a single slash falls back, while
        /// day/month/year text with two slashes is handed to To&lt;DateTime&gt;.
        /// </summary>
        private DateTime ObterDataDaTransacao(string arquivoExcelDataDaTrasacao)
        {
            if (string.IsNullOrEmpty(arquivoExcelDataDaTrasacao))
                return DateTime.Now;
            var vetor = arquivoExcelDataDaTrasacao.Split('/');
            if (vetor.Length < 3)
                return DateTime.Now;
            return arquivoExcelDataDaTrasacao.To<DateTime>();
        }

        /// <summary>
        /// Looks up each field by its header description. Indexing a DataRow by a column name that
        /// is not in the table throws ArgumentException, so the sheet's row 1 must contain every
        /// expected header. Columns are created with DataColumn's default string type, so each cell
        /// value arrives here as text.
        /// </summary>
        private void PreencherListaDaiSp(DataTable listaArquivo)
        {
            DaiSpArquivoExcels = new List<DaiSpArquivoExcel>();
            foreach(DataRow row in listaArquivo.Rows)
            {
                _linhaNaoVazia = new List<string>();
                var arquivoExcel = new DaiSpArquivoExcel();
                arquivoExcel.CpfCnpj = TratarLinhaVazia(row.Field<string>(DaiSpArquivoExcel.FieldsDescription.CpfCnpj));
                // Normalisation runs before TratarLinhaVazia, so a "Matriz" cell is both recorded
                // as non-empty and stored as "1".
                arquivoExcel.MatrizFilial = TratarLinhaVazia(ValidarSeMatrizOuFilial(row.Field<string>(DaiSpArquivoExcel.FieldsDescription.MatrizFilial)));
                arquivoExcel.DataDaTrasacao = TratarLinhaVazia(row.Field<string>(DaiSpArquivoExcel.FieldsDescription.DataDaTrasacao));
                arquivoExcel.CodigoDaNatureza = TratarLinhaVazia(row.Field<string>(DaiSpArquivoExcel.FieldsDescription.CodigoDaNatureza));
                arquivoExcel.CodigoDaSituacao = TratarLinhaVazia(row.Field<string>(DaiSpArquivoExcel.FieldsDescription.CodigoDaSituacao));
                arquivoExcel.NumeroDoIptu = TratarLinhaVazia(row.Field<string>(DaiSpArquivoExcel.FieldsDescription.NumeroDoIptu));
                arquivoExcel.ValorDaTransacao = TratarLinhaVazia(row.Field<string>(DaiSpArquivoExcel.FieldsDescription.ValorDaTransacao));
                arquivoExcel.Cep = TratarLinhaVazia(row.Field<string>(DaiSpArquivoExcel.FieldsDescription.Cep));
                arquivoExcel.Logradouro = TratarLinhaVazia(row.Field<string>(DaiSpArquivoExcel.FieldsDescription.Logradouro));
                arquivoExcel.Numero = TratarLinhaVazia(row.Field<string>(DaiSpArquivoExcel.FieldsDescription.Numero));
                arquivoExcel.Complemento = TratarLinhaVazia(row.Field<string>(DaiSpArquivoExcel.FieldsDescription.Complemento));
                arquivoExcel.Bairro = TratarLinhaVazia(row.Field<string>(DaiSpArquivoExcel.FieldsDescription.Bairro));
                arquivoExcel.TipoDoImovel = TratarLinhaVazia(row.Field<string>(DaiSpArquivoExcel.FieldsDescription.TipoDoImovel));
                arquivoExcel.AreaUtilConstruida = TratarLinhaVazia(row.Field<string>(DaiSpArquivoExcel.FieldsDescription.AreaUtilConstruida));
                arquivoExcel.AreaTotalConstruida = TratarLinhaVazia(row.Field<string>(DaiSpArquivoExcel.FieldsDescription.AreaTotalConstruida));
                arquivoExcel.AreaDoTerreno = TratarLinhaVazia(row.Field<string>(DaiSpArquivoExcel.FieldsDescription.AreaDoTerreno));
                arquivoExcel.QtdVagasGaragem = TratarLinhaVazia(row.Field<string>(DaiSpArquivoExcel.FieldsDescription.QtdVagasGaragem));
                arquivoExcel.QtdDormitorios = TratarLinhaVazia(row.Field<string>(DaiSpArquivoExcel.FieldsDescription.QtdDormitorios));
                arquivoExcel.QtdDeBanheiros = TratarLinhaVazia(row.Field<string>(DaiSpArquivoExcel.FieldsDescription.QtdDeBanheiros));
                arquivoExcel.IptuSecundario = TratarLinhaVazia(row.Field<string>(DaiSpArquivoExcel.FieldsDescription.IptuSecundario));
                // One non-empty field is enough to keep the row. Whether it has an IPTU number is
                // decided later in PreencherRegistros.
                if (_linhaNaoVazia.Any())
                {
                    DaiSpArquivoExcels.Add(arquivoExcel);
                }
                
            }
        }

        /// <summary>
        /// Returns the value untouched. Its only effect is to record non-empty values in
        /// _linhaNaoVazia for the current row.
        /// </summary>
        private string TratarLinhaVazia(string campo)
        {
            if (!string.IsNullOrEmpty(campo))
                _linhaNaoVazia.Add(campo);
            return campo;
        }
        /// <summary>
        /// Matches only the three exact casings of each word. For example "MATRIZ" gives "1", but
        /// "MaTriz" or "Matriz " is returned unchanged.
        /// </summary>
        private string ValidarSeMatrizOuFilial(string campo)
        {
            if (campo == "MATRIZ" || campo == "Matriz" || campo == "matriz") return "1";
            else if (campo == "FILIAL" || campo == "Filial" || campo == "filial") return "2";
            return campo;
        }

        /// <summary>
        /// Opens the package just to list sheet names in workbook order. ObterDadosDoArquivo opens
        /// the file again to read the data.
        /// </summary>
        private List<string> ObterNomeDasFolhas(string diretorio)
        {
            var lista = new List<string>();
            using (var pacote = new ExcelPackage(new FileInfo(diretorio)))
            {
                foreach (var folha in pacote.Workbook.Worksheets)
                {
                    lista.Add(folha.Name);
                }
                return lista;
            }

        }

        /// <summary>
        /// Builds a table with one column per non-blank header in row 1 and one row for each sheet
        /// row from row 2 to the last used row. Blank rows are included too, and are filtered later
        /// by PreencherListaDaiSp. Columns with an empty header cell are skipped entirely. If two
        /// headers have the same text, they share one column and the rightmost cell's value wins.
        /// </summary>
        public DataTable ObterDadosDoArquivo(string nomeDaFolha, string diretorio)
        {
            using (var pacote = new ExcelPackage(new FileInfo(diretorio)))
            {
                var dados = pacote.Workbook.Worksheets[nomeDaFolha];
                var table = new DataTable(dados.Name);
                bool primeiraLinha = true;
                for (var linha = LINHA_INICIO; linha <= dados.Dimension.End.Row; linha++)
                {
                    var itemDaTabela = table.NewRow();
                    for (int coluna = COLUNA_INICIO; coluna <= dados.Dimension.End.Column; coluna++)
                    {
                        // The header is read from row 1, which equals COLUNA_INICIO, for every
                        // data row. A null cell or value yields an empty name, so that column is
                        // skipped.
                        string nomeDaColuna = dados.Cells[COLUNA_INICIO, coluna] != null && dados.Cells[COLUNA_INICIO, coluna].Value != null ? dados.Cells[COLUNA_INICIO, coluna].Value.ToString() : string.Empty;
                        if (!string.IsNullOrEmpty(nomeDaColuna))
                        {
                            object valorDaCelula = dados.Cells[linha, coluna].Value;
                            // Columns are added only during the first data row. Because the
                            // headers are the same for every row, all of them exist after that
                            // pass, and Contains stops a duplicate header from adding a second
                            // column.
                            if (primeiraLinha && !table.Columns.Contains(nomeDaColuna))
                            {
                                table.Columns.Add(nomeDaColuna);
                            }
                            itemDaTabela[nomeDaColuna] = valorDaCelula;
                        }
                    }
                    table.Rows.Add(itemDaTabela);
                    primeiraLinha = false;
                }
                return table;
            }
        }

        /// <summary>
        /// Finds the county whose AbsId equals the entity's Municipio. SingleOrDefault returns null
        /// when there is no match and throws when more than one matches.
        /// </summary>
        public County ObterMunicipio(Entidade entidade)
        {
            var county = new County(entidade.CompanyDb);
            var tableQuery = new Obberel.DI.TableQuery(county, false);
            tableQuery.Where.Add(new Obberel.DI.QueryParam(county.Collumns[County.FieldsName.AbsId], entidade.Municipio));
            return county.FillCollection<County>(tableQuery, null).SingleOrDefault();
        }

        /// <summary>
        /// Filled by an import, by ExportarParaExcel or by InserirLinhaDeExemplo, and read by
        /// ExportarPlanilhaPadrao. Each of the filling methods except InserirLinhaDeExemplo
        /// replaces the list instead of appending to it.
        /// </summary>
        public List<DaiSpArquivoExcel> DaiSpArquivoExcels { get; set; }

        public void InserirLinhaDeExemplo()
        {
            // The sample row is added only to an empty list, so a template export from a fresh
            // instance gets one instructional row, while exported data is left as it is.
            if (DaiSpArquivoExcels.Any()) return;
            DaiSpArquivoExcels.Add(new DaiSpArquivoExcel
            {
                CpfCnpj = "CPF ou CNPJ",
                MatrizFilial = "Matriz = 1 /Filial = 2",
                DataDaTrasacao = "dd/MM/AAAA",
                CodigoDaNatureza = "Venda = 1 /Locação 2",
                CodigoDaSituacao = "Construído = 1 / Não Construido = 2",
                NumeroDoIptu = "EX: 17124600556",
                ValorDaTransacao = "EX: R$ 100000,00",
                Cep = "EX: 05713-520",
                Logradouro = "EX: Rua Teste",
                Numero = "EX: 270",
                Complemento = "EX: Qd 0 Lt 0",
                Bairro = "EX: Jardim Teste",
                TipoDoImovel = "Preencher conforme tabela",
                AreaUtilConstruida = "EX: 500",
                AreaTotalConstruida = "EX: 500",
                AreaDoTerreno = "EX: 500",
                QtdVagasGaragem = "EX: 2",
                QtdDormitorios = "EX: 2",
                QtdDeBanheiros = "EX: 2",
                IptuSecundario = "EX: 17124600556"
            });
        }

        public void ExportarPlanilhaPadrao(string diretorio)
        {
            ExportadorParaExcel exportadorParaExcel = new ExportadorParaExcel();
            InserirLinhaDeExemplo();

            // Maps each property name to its FieldsDescription text. These are the same texts
            // PreencherListaDaiSp uses as column names, so an exported sheet can be read back by
            // LeituraDeArquivoExcel.
            exportadorParaExcel.Adicionar<DaiSpArquivoExcel>(DaiSpArquivoExcels, new Dictionary<string, string>
            {
                [DaiSpArquivoExcel.FieldsName.CpfCnpj] = DaiSpArquivoExcel.FieldsDescription.CpfCnpj,
                [DaiSpArquivoExcel.FieldsName.MatrizFilial] = DaiSpArquivoExcel.FieldsDescription.MatrizFilial,
                [DaiSpArquivoExcel.FieldsName.DataDaTrasacao] = DaiSpArquivoExcel.FieldsDescription.DataDaTrasacao,
                [DaiSpArquivoExcel.FieldsName.CodigoDaNatureza] = DaiSpArquivoExcel.FieldsDescription.CodigoDaNatureza,
                [DaiSpArquivoExcel.FieldsName.CodigoDaSituacao] = DaiSpArquivoExcel.FieldsDescription.CodigoDaSituacao,
                [DaiSpArquivoExcel.FieldsName.NumeroDoIptu] = DaiSpArquivoExcel.FieldsDescription.NumeroDoIptu,
                [DaiSpArquivoExcel.FieldsName.ValorDaTransacao] = DaiSpArquivoExcel.FieldsDescription.ValorDaTransacao,
                [DaiSpArquivoExcel.FieldsName.Cep] = DaiSpArquivoExcel.FieldsDescription.Cep,
                [DaiSpArquivoExcel.FieldsName.Logradouro] = DaiSpArquivoExcel.FieldsDescription.Logradouro,
                [DaiSpArquivoExcel.FieldsName.Numero] = DaiSpArquivoExcel.FieldsDescription.Numero,
                [DaiSpArquivoExcel.FieldsName.Complemento] = DaiSpArquivoExcel.FieldsDescription.Complemento,
                [DaiSpArquivoExcel.FieldsName.Bairro] = DaiSpArquivoExcel.FieldsDescription.Bairro,
                [DaiSpArquivoExcel.FieldsName.TipoDoImovel] = DaiSpArquivoExcel.FieldsDescription.TipoDoImovel,
                [DaiSpArquivoExcel.FieldsName.AreaUtilConstruida] = DaiSpArquivoExcel.FieldsDescription.AreaUtilConstruida,
                [DaiSpArquivoExcel.FieldsName.AreaTotalConstruida] = DaiSpArquivoExcel.FieldsDescription.AreaTotalConstruida,
                [DaiSpArquivoExcel.FieldsName.AreaDoTerreno] = DaiSpArquivoExcel.FieldsDescription.AreaDoTerreno,
                [DaiSpArquivoExcel.FieldsName.QtdVagasGaragem] = DaiSpArquivoExcel.FieldsDescription.QtdVagasGaragem,
                [DaiSpArquivoExcel.FieldsName.QtdDormitorios] = DaiSpArquivoExcel.FieldsDescription.QtdDormitorios,
                [DaiSpArquivoExcel.FieldsName.QtdDeBanheiros] = DaiSpArquivoExcel.FieldsDescription.QtdDeBanheiros,
                [DaiSpArquivoExcel.FieldsName.IptuSecundario] = DaiSpArquivoExcel.FieldsDescription.IptuSecundario
            },"DAI-SP");

            exportadorParaExcel.Exportar(diretorio, false);
        }

        /// <summary>
        /// Replaces DaiSpArquivoExcels with one string row per detail, in the same order. The
        /// natureza, situation and property-type codes come from CodDaNatureza, CodSitiuacao and
        /// CodTipoImovel, not from the enum properties that PreencherRegistros sets.
        /// </summary>
        public void ExportarParaExcel(List<DaiSpDetalhe> detalhes)
        {
            DaiSpArquivoExcels = new List<DaiSpArquivoExcel>();
            foreach (var info in detalhes)
            {
                var DaiExcel = new DaiSpArquivoExcel();
                DaiExcel.CpfCnpj = info.CpfCnpj;
                DaiExcel.MatrizFilial = info.MatrizFilial.To<string>();
                DaiExcel.DataDaTrasacao = info.DataDaTransacao.To<string>();
                DaiExcel.CodigoDaNatureza = info.CodDaNatureza.To<string>();
                DaiExcel.CodigoDaSituacao = info.CodSitiuacao.To<string>();
                DaiExcel.NumeroDoIptu = info.NumeroIptu;
                DaiExcel.ValorDaTransacao = info.ValorTrasacao.To<string>();
                DaiExcel.Cep = info.Cep;
                DaiExcel.Logradouro = info.Logradouro;
                DaiExcel.Numero = info.Numero;
                DaiExcel.Complemento = info.Complemento;
                DaiExcel.Bairro = info.Bairro;
                DaiExcel.TipoDoImovel = info.CodTipoImovel.To<string>();
                DaiExcel.AreaUtilConstruida = info.AreaUtilConstruida.To<string>();
                DaiExcel.AreaTotalConstruida = info.AreaTotalConstruida.To<string>();
                DaiExcel.AreaDoTerreno = info.AreaTerreno.To<string>();
                DaiExcel.QtdVagasGaragem = info.QtdVagasGaragem.To<string>() ;
                DaiExcel.QtdDormitorios = info.QtdDormitorios.To<string>();
                DaiExcel.QtdDeBanheiros = info.QtdBanheiros.To<string>();
                DaiExcel.IptuSecundario = info.NumeroIptuSecundario;
                DaiSpArquivoExcels.Add(DaiExcel);
            }
        }

        public void OterDetalhes(DaiSpCadastro daiSpCadastro)
        {
            // The database query filters only by EntidadeId. The period filter runs in memory and
            // compares full DateTime values, inclusive at both ends.
            var detalhesBancoDeDados = DBTaxOne.GetAll<DaiSpDetalhe>(new KeyValuePair<string, object>(DaiSpDetalhe.FieldsName.EntidadeId, daiSpCadastro.EntidadeId)).Where(c =>c.DataDaTransacao >= daiSpCadastro.DataInicialDoPeriodo && c.DataDaTransacao <= daiSpCadastro.DataFinalDoPeriodo).ToList();
            ExportarParaExcel(detalhesBancoDeDados);
        }

        public void OterDetalhes(DaiSpCadastro daiSpCadastro, CodNaturezaEnum natureza)
        {
            // Same as the overload above, with an extra in-memory filter that keeps only
            // transactions of the given natureza.
            var detalhesBancoDeDados = DBTaxOne.GetAll<DaiSpDetalhe>(new KeyValuePair<string, object>(DaiSpDetalhe.FieldsName.EntidadeId, daiSpCadastro.EntidadeId)).Where(c => c.CodNaturezaEnum == natureza && c.DataDaTransacao >= daiSpCadastro.DataInicialDoPeriodo && c.DataDaTransacao <= daiSpCadastro.DataFinalDoPeriodo).ToList();
            ExportarParaExcel(detalhesBancoDeDados);
        }
    }
}
