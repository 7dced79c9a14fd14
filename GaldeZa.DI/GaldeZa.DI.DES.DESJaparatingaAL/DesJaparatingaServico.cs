/*
 * Rebuilds the service-taken documents of an EscrituracaoDesJaparatinga from the incoming fiscal
 * movements of its entity and period. CarregarRegistrosEscrituracao runs its steps in a fixed
 * order. It loads the Entidade into _entidade, which later steps read, removes the documents
 * already attached, and turns each group of filtered movements into one
 * DesJaparatingaDocumentoMarket holding one partner record. It then updates the escrituracao.
 * Helpers normalise phone, address and document numbers, and service codes come from a SQL lookup
 * on the company database's OITM table. A record that fails validation aborts the load with an
 * exception.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.DES.DESJaparatingaAL.Registro;
using GaldeZa.DI.DESJaparatingaAL;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.Nfse;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Repositories;
using TaxOne.Tipos;

namespace GaldeZa.DI.DES.DESJaparatingaAL
{
    public class DesJaparatingaServico
    {
        private readonly MovimentoRepositorio _movimentoRepositorio;

        /// <summary>
        /// Set by DefinirEntidade and read while each document is built, so it must be loaded
        /// before CarregarRegistrosServicosTomados runs.
        /// </summary>
        private Entidade _entidade;


        public DesJaparatingaServico()
        {
            _movimentoRepositorio = new MovimentoRepositorio();
        }

        /// <summary>
        /// If validation throws during loading, Update is never reached, although the earlier
        /// documents have already had Remove called on them.
        /// </summary>
        public void CarregarRegistrosEscrituracao(EscrituracaoDesJaparatinga EscrituracaoDesJaparatinga)
        {
            DefinirEntidade(EscrituracaoDesJaparatinga);

            // Earlier documents are cleared before new ones are built, so running the load twice
            // for the same escrituracao does not duplicate documents.
            RemoverRegistrosAnteriores(EscrituracaoDesJaparatinga);

            CarregarRegistrosServicosTomados(EscrituracaoDesJaparatinga);

            EscrituracaoDesJaparatinga.Update();
        }

        private void DefinirEntidade(EscrituracaoDesJaparatinga escrituracaoDesJaparatinga)
        {
            _entidade = DBTaxOne.GetByKey<Entidade>(escrituracaoDesJaparatinga.EntidadeId, nameof(Entidade));
        }
        #region  METODOS PARA NOTAS FISCAIS SERVIÇOS TOMADOS
        private void CarregarRegistrosServicosTomados(EscrituracaoDesJaparatinga EscrituracaoDesJaparatinga)
        {
            // Movement lines that share DocEntry, Serial, SeriesStr, DocDate and CardCode form one
            // document. For example, three item lines of the same note become one document whose
            // totals are the sum of the three lines.
            var notasEntradaAgrupadas = ObterNotasServicoEntrada(EscrituracaoDesJaparatinga)
                .GroupBy(c => new { c.DocEntry, c.Serial, c.SeriesStr, c.DocDate, c.CardCode });
            GaldeZa.DI.Nfse.SettingEntityEnv configuracao = (ObterConfiguracaoNFSE(EscrituracaoDesJaparatinga.EntidadeId) ?? new SettingEntityEnv()); 

            foreach (var nota in notasEntradaAgrupadas)
            {
                // The first line of the group supplies the item code, partner, address and rates;
                // the other lines only add to the sums.
                var itensAuxiliar = nota.First();
                string telefone = ObterTelefone(itensAuxiliar.Fone1, itensAuxiliar.Fone2).OnlyNumbers();

                var doc = DBTaxOne.CreateObject<DesJaparatingaDocumentoMarket>();
                doc.NumeroNotaFiscal = nota.Key.Serial;
                doc.SerieNota = nota.Key.SeriesStr ?? "";
                doc.DataEmissao = nota.Key.DocDate;
                // EstruturaServico and EstruturalSecundario2 resolve through the same OITM lookup
                // for the first line's item. Only the second is null-guarded and trimmed.
                doc.EstruturaServico = ObterCodigoServico(configuracao, itensAuxiliar.Item, _entidade.ID);
                doc.EstruturalSecundario1 = (_entidade?.CnaeId ?? "").Trim();
                doc.EstruturalSecundario2 = ObterCodigoServicoFederalItem(_entidade?.CompanyDb, itensAuxiliar.Item);
                doc.ValorTotalServicos = nota.Sum(c => c.ValorContabil);
                doc.ValorTotalDescontos = nota.Sum(c => c.ValorDesconto);
                // Retentions are the summed ValorIss of the group, and deductions are always zero.
                doc.ValorTotalRetencoes = nota.Sum(c => c.ValorIss);
                doc.ValorTotalDeducoes = decimal.Zero;
                // The rate is kept only when SimplesNacional is 1; any other value stores zero.
                doc.AliquotaIss = itensAuxiliar.SimplesNacional == 1 ? itensAuxiliar.AliqIss : decimal.Zero;
                doc.DocEntry = nota.Key.DocEntry;

                var prestador = DBTaxOne.CreateObject<DesJaparatingaRegistroCadastroPN>();
                PreencherDocumentos(prestador, itensAuxiliar.Cnpj, itensAuxiliar.Cpf);
                // TipoRegistro was just set by PreencherDocumentos. For an "F" partner, trade name
                // and state registration are blanked.
                if (prestador.TipoRegistro == "F")
                {
                    prestador.NomeFantasiaPN = "";
                    prestador.InscricaoEstadual = "";
                }
                else
                {
                    prestador.NomeFantasiaPN = itensAuxiliar.CardName;
                    prestador.InscricaoEstadual = itensAuxiliar.InscrEstadual;
                }
                // Flag is 1 when SimplesNacional is 1 or 3, otherwise 0.
                prestador.PrestadorServico = (itensAuxiliar.SimplesNacional == 1 || itensAuxiliar.SimplesNacional == 3) ? 1 : 0;
                prestador.RazaoSocialPN = itensAuxiliar.CardName;
                prestador.TipoTelefone = 1;
                // Example: telefone "82999998888" gives DDD "82" and number "999998888". "82"
                // alone gives DDD "82" and an empty number, and a single digit leaves both empty.
                prestador.CodigoDDD = telefone.Length >= 2 ? telefone.Substring(0, 2) : "";
                prestador.NumeroTelefone = telefone.Length > 2 ? telefone.Substring(2) : "";
                prestador.RamalTelefone = "";
                prestador.Email = itensAuxiliar.Email;
                prestador.TipoEndereco = 5;
                prestador.Cep = itensAuxiliar.Cep.NoSimbols();
                prestador.Uf = itensAuxiliar.Estado;
                prestador.Municipio = itensAuxiliar.Municipio;
                prestador.Distrito = "";
                prestador.Bairro = itensAuxiliar.Bairro;
                prestador.CodigoTipoLogradouro = ObterCodigoLogradouro(itensAuxiliar.Endereco);
                prestador.Logradouro = ObterNomeLogradouro(itensAuxiliar.Endereco);
                // A blank street number becomes "S/N", and NumeroEndereco repeats whatever
                // NumeroLogradouro ends up with.
                prestador.NumeroLogradouro = string.IsNullOrWhiteSpace(itensAuxiliar.Numero) ? "S/N" : itensAuxiliar.Numero;
                prestador.Complemento = itensAuxiliar.Complemento;
                prestador.NumeroEndereco = prestador.NumeroLogradouro;

                var erroPrestador = ValidarCamposDesJaparatinga.ValidadorPrestador(prestador);
                if (!string.IsNullOrWhiteSpace(erroPrestador))
                {
                    throw new Exception(
                        $"Prestador inválido (DocEntry={doc.DocEntry}, Nota={doc.NumeroNotaFiscal}, Série={doc.SerieNota}, Data={doc.DataEmissao:yyyy-MM-dd}, PN={itensAuxiliar.CardCode}-{itensAuxiliar.CardName}):\n{erroPrestador}");
                }

                // The partner is attached before the document is validated, so
                // ValidadorServicoTomado receives the document with its TomadoresServico already
                // filled.
                doc.TomadoresServico.Add(prestador);

                var erroDoc = ValidarCamposDesJaparatinga.ValidadorServicoTomado(doc);
                if (!string.IsNullOrWhiteSpace(erroDoc))
                {
                    throw new Exception(
                        $"Documento inválido (DocEntry={doc.DocEntry}, Nota={doc.NumeroNotaFiscal}):\n{erroDoc}");
                }

                EscrituracaoDesJaparatinga.NotasDeServicoTomados.Add(doc);
            }
        }

        /// <summary>
        /// Strips a leading street-type prefix case-insensitively. For example, "Av. Brasil"
        /// returns "Brasil" and "Rua das Flores" returns "das Flores". The whole address comes back
        /// when no prefix matches or nothing follows the prefix.
        /// </summary>
        private string ObterNomeLogradouro(string endereco)
        {
            var e = (endereco ?? "").Trim();
            if (e.Length == 0) return "";

            var upper = e.ToUpperInvariant();

            // "AV" is tried before "AV.", so "AV. X" is handled by the "AV" entry's dot branch. A
            // prefix must be followed by a space or a dot, so "AVENIDA X" stays whole.
            foreach (var pref in new[] { "RUA", "AV", "AV.", "TRV", "TRAV", "AL" })
            {
                if (upper.StartsWith(pref + " "))
                {
                    var semPre = e.Substring(pref.Length + 1).Trim();
                    return string.IsNullOrWhiteSpace(semPre) ? e : semPre;
                }
                if (upper.StartsWith(pref + "."))
                {
                    var semPre = e.Substring(pref.Length + 1).Trim(); // remove "AV."
                    return string.IsNullOrWhiteSpace(semPre) ? e : semPre;
                }
            }

            return e;
        }

        /// <summary>
        /// Returns fone1 when it is non-empty, otherwise fone2, and an empty string when both are
        /// null or empty.
        /// </summary>
        private string ObterTelefone(string fone1, string fone2)
        {
            if (string.IsNullOrEmpty(fone1) && string.IsNullOrEmpty(fone2))
            {
                return string.Empty;
            }
            else if (!string.IsNullOrEmpty(fone1))
            {
                return fone1;
            }
            else
            {
                return fone2;
            }
        }

        /// <summary>
        /// Uses bare StartsWith with no separator. "AVENIDA X" gives "206" and "ALAMEDA X" gives
        /// "208", while an empty address or an unmatched one gives "205".
        /// </summary>
        private string ObterCodigoLogradouro(string endereco)
        {
            if (string.IsNullOrWhiteSpace(endereco)) return "205";
            endereco = endereco.Trim().ToUpper();

            if (endereco.StartsWith("RUA")) return "205";
            if (endereco.StartsWith("AV")) return "206";
            if (endereco.StartsWith("TRV") || endereco.StartsWith("TRAV")) return "207";
            if (endereco.StartsWith("AL")) return "208";

            return "205";
        }

        /// <summary>
        /// A non-empty CNPJ wins over the CPF. Example: cnpj "123" becomes "00000000000123" with
        /// CPF zero-filled and Sexo 0. With no CNPJ digits, the CPF is padded to 11 digits or cut
        /// to the first 11, and the CNPJ is zero-filled.
        /// </summary>
        private void PreencherDocumentos(DesJaparatingaRegistroCadastroPN prestador, string cnpj, string cpf)
        {
            var cnpjDigits = (cnpj ?? "").OnlyNumbers();
            var cpfDigits = (cpf ?? "").OnlyNumbers();

            if (!string.IsNullOrWhiteSpace(cnpjDigits))
            {
                prestador.TipoRegistro = "J";
                prestador.Cnpj = cnpjDigits.Length <= 14 ? cnpjDigits.PadLeft(14, '0') : cnpjDigits.Substring(0, 14);
                prestador.Cpf = new string('0', 11);
                prestador.Sexo = 0;
            }
            else
            {
                prestador.TipoRegistro = "F";
                prestador.Cpf = cpfDigits.Length <= 11 ? cpfDigits.PadLeft(11, '0') : cpfDigits.Substring(0, 11);
                prestador.Cnpj = new string('0', 14);
                prestador.Sexo = 1;
            }
        }
        /// <summary>
        /// Keeps entries of models 3A, 03, 3B and 99, then appends model 55 entries whose CFOP is
        /// 2933 or 1933. The result lists the service-model rows first.
        /// </summary>
        private List<Movimento> ObterNotasServicoEntrada(EscrituracaoDesJaparatinga EscrituracaoDesJaparatinga)
        {
            var notasEntrada = _movimentoRepositorio.GetAll(EscrituracaoDesJaparatinga.EntidadeId, IndicadorOperacaoEnum.Entrada, EscrituracaoDesJaparatinga.DataInicial, EscrituracaoDesJaparatinga.DataFinal);
            var notasEntradaServico = notasEntrada.Where(c => c.Model == "3A" || c.Model == "03" || c.Model == "3B" || c.Model == "99").ToList();
            var notas55 = notasEntrada.Where(c => c.Model == "55" && (c.Cfop == "2933" || c.Cfop == "1933")).ToList();
            notasEntradaServico.AddRange(notas55);
            return notasEntradaServico;
        }
        /// <summary>
        /// Calls Remove on each partner and then each document, and empties the collection so the
        /// reload starts from nothing.
        /// </summary>
        private void RemoverRegistrosAnteriores(EscrituracaoDesJaparatinga esc)
        {
            foreach (var doc in esc.NotasDeServicoTomados)
            {
                doc.TomadoresServico.ForEach(t => t.Remove());
                doc.Remove();
            }
            esc.NotasDeServicoTomados.Clear();
        }
        /// <summary>
        /// Returns the OITM code of the item through the loaded entity's CompanyDb. The result can
        /// be null when no item row matches.
        /// </summary>
        private string ObterCodigoServico(GaldeZa.DI.Nfse.SettingEntityEnv configuracao, string codigoItem, int entidadeId)
        {
            string codigoServico = ObterCodigoDeServicoFederal(_entidade.CompanyDb, codigoItem);
            return codigoServico;
        }

        /// <summary>
        /// Turns a null lookup result into an empty string and trims it; a blank database or item
        /// returns "" without querying.
        /// </summary>
        private string ObterCodigoServicoFederalItem(string companyDb, string itemCode)
        {
            if (string.IsNullOrWhiteSpace(companyDb) || string.IsNullOrWhiteSpace(itemCode))
                return "";

            // usa o método específico para ITEM (OITM)
            var codigoServicoFederal = ObterCodigoDeServicoFederal(companyDb, itemCode);
            return (codigoServicoFederal ?? "").Trim();
        }
        /// <summary>
        /// Returns null for a blank database or item name, and also when the query yields no rows.
        /// </summary>
        public string ObterCodigoDeServicoFederal(string companyDb, string itemCode)
        {
            if (string.IsNullOrWhiteSpace(companyDb) || string.IsNullOrWhiteSpace(itemCode))
                return null;

            // Single quotes in the item code are doubled for the string literal, and closing
            // brackets in the database name are doubled for the bracketed identifier.
            string itemCodeSql = itemCode.Replace("'", "''");
            string companyDbSql = companyDb.Replace("]", "]]");

            string sql = $@"
                select
                    [OITM].[U_B1SYS_FedServC]
                from [{companyDbSql}]..[OITM]
                where [OITM].[ItemCode] = '{itemCodeSql}'
                ";

            var dt = Connection.Instance.SqlServerQuery(sql.ConvertSql());

            // Only the first column of the first row is read, even if several rows match.
            if (dt != null && dt.Rows.Count > 0)
                return dt.Rows[0][0].To<string>();

            return null;
        }

        /// <summary>
        /// Returns the first setting whose EntityId matches, or a new empty SettingEntityEnv when
        /// none exists.
        /// </summary>
        private GaldeZa.DI.Nfse.SettingEntityEnv ObterConfiguracaoNFSE(int entidadeId)
        {
            var sql = DBTaxOne.CreateObject<SettingEntityEnv>();
            var tableQuery = new TableQuery(sql);
            tableQuery.Where.Add(new QueryParam(sql.Collumns[GaldeZa.DI.Nfse.SettingEntityEnv.FieldsName.EntityId], eCondition.Equals, entidadeId));

            return sql.FillCollection<SettingEntityEnv>(tableQuery).FirstOrDefault() ?? new SettingEntityEnv();
        }
        #endregion

        #region SALVAR TABELA
        /// <summary>
        /// Persists the escrituracao through DBTaxOne.Save; loading the records does not call this.
        /// </summary>
        public void SalvarEscrituracao(EscrituracaoDesJaparatinga esc)
        {
            DBTaxOne.Save(esc);
        }
        #endregion
    }
}
