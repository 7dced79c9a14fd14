/*
 * Writes a fixed-layout text file of service invoices. GerarArquivoServicos loads the Entidade,
 * builds the output path from it, and fills one list of record objects in file order. The list
 * holds a header, then a block for each taken-service invoice, then a block for each
 * provided-service invoice, then a footer with the running count. A running record count is passed
 * by ref through every builder and ends up in the footer. FileHelpers' MultiRecordEngine then
 * writes the list in that same order.
 */
using FileHelpers;
using Obberel.DI;
using Obberel.Framework;
using System;
using System.Collections.Generic;
using GaldeZa.DI.Des_Santana_SP.Arquivo.Registros;
using GaldeZa.DI.Des_Santana_SP.Dominio;
using GaldeZa.DI.DES.DES_Santana_SP.Dominio;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.DES.DES_Santana_SP.Dominio.Tomador;
using GaldeZa.DI.DES.DES_Santana_SP.Dominio.Prestador;
using Obberel.DI.B1;
using Obberel.DI.B1.GetBP;
using TaxOne.Tipos;


namespace GaldeZa.DI.DES_Santana_SP.Infra
{
    public class EscrituracaoDesSantanaSP
    {
        private DesSantanaServico _desServico { get; } = new DesSantanaServico(null);
        /// <summary>
        /// Set by GerarArquivoServicos and read when the file name is built, so the path helper
        /// depends on that load happening first.
        /// </summary>
        private Entidade _entidade;

        /// <summary>
        /// Returns the folder path it was given, not the full file name built by
        /// ObterArquivoEscrituracaoDesSantana.
        /// </summary>
        public string GerarArquivoServicos(string caminhoArquivo, DesSantanaSpEscrituracao escrituracao)
        {
            _entidade = DBTaxOne.GetByKey<Entidade>(escrituracao.EntidadeId, "Entidade");
            var arquivo = ObterArquivoEscrituracaoDesSantana(caminhoArquivo, "Escrituração");
            var registroCount = 0;
            var records = new List<object>();
            var registroCabecalho = new RegistroCabecalho
            {
                TipoRegistro = ConstantesDESSantanaSp.Tipo_Cabecalho,
                Versao = escrituracao.Versao,
                Ccm = escrituracao.CodServico,
                DataInicial = escrituracao.DataInicial,
                DataFinal = escrituracao.DataFinal,
                FimDeLinha = "\r\n"
            };

            // The header is added without raising registroCount, so the footer counts only
            // invoice, item and party records.
            records.Add(registroCabecalho);

            // Adds the invoice, item and party records for both invoice lists, all taken-service
            // blocks before all provided-service blocks.
            GerarRegistroCabecalho(escrituracao, records, ref registroCount);
            // The footer must be added after every counted record, since it captures registroCount
            // at that moment.
            CarregarRodape(records, ref registroCount);            
            GerarArquivo(arquivo, records);
            return caminhoArquivo;
        }

        void GerarRegistroCabecalho(
            DesSantanaSpEscrituracao escrituracao,
            List<object> records,
            ref int registroCount)
        {
            // This call order fixes the file order of the two invoice groups.
            GerarRegistroCabecalhoTomador(escrituracao, records, ref registroCount);
            GerarRegistroCabecalhoPrestador(escrituracao, records, ref registroCount);
        }

        void GerarRegistroCabecalhoTomador(
            DesSantanaSpEscrituracao escrituracao, 
            List<object> records,
            ref int registroCount)
        {
            // Each invoice adds a block: its NF record, then its item lines, then its party lines,
            // each raising the count by one. For example, one invoice with 2 items and 1 party
            // adds 4 to the count.
            foreach (DesSantanaRegistroTomadorNf servicoTomadorNf in escrituracao.NotasDeServicoTomados)
            {
                var registroNf = new RegistroNF()
                {
                    TipoRegistro = ConstantesDESSantanaSp.Registro_Nota_Fiscal,
                    Referencia = servicoTomadorNf.Referencia,
                    DataEmissao = servicoTomadorNf.DataEmissao,
                    LocalPrestacao = servicoTomadorNf.LocalPrestacao.To<int>(),
                    ValorTotalServicos = servicoTomadorNf.ValorTotalServicos,
                    CodigoServico = servicoTomadorNf.CodServico,
                    AliquotaIssSimples = servicoTomadorNf.AliquotaIssSimples,
                    ValorIssRetido = servicoTomadorNf.ValorIssRetido,
                    ValorIRRFRetido = servicoTomadorNf.ValorIRRFRetido,
                    ValorPisRetido = servicoTomadorNf.ValorPisRetido,
                    ValorConfinsRetido = servicoTomadorNf.ValorConfinsRetido,
                    ValorCsllRetido = servicoTomadorNf.ValorCsllRetido,
                    ValorInssRetido = servicoTomadorNf.ValorInssRetido,
                    CnpjTomador = servicoTomadorNf.CnpjTomador.OnlyNumbers(),
                    DataVencimentoFatura = servicoTomadorNf.DataVencimentoFatura,
                    InstrucoesPagamento = servicoTomadorNf.InstrucoesPagamento,
                    ValorDeducaoBase = servicoTomadorNf.ValorDeducaoBase,
                    CodigoDeVencimento = servicoTomadorNf.CodigoDeVencimento.To<int>(),
                    Cfop = servicoTomadorNf.Cfop,
                    FimDeLinha = "\r\n"
                };

                records.Add(registroNf);

                // The NF record is counted before its child records are added.
                registroCount = registroCount + 1;

                CarregarLinhasNotaTomador(servicoTomadorNf, records, ref registroCount);
                CarregarTomadores(servicoTomadorNf, records, ref registroCount);                
            }
        }
        
        void GerarRegistroCabecalhoPrestador(
            DesSantanaSpEscrituracao escrituracao, 
            List<object> records, ref int registroCount)
        {
            // Same block layout as the taken-service loop. Here CodigoDeVencimento is assigned
            // without the int conversion.
            foreach (DesSantanaRegistroPrestadorNf servicoPrestadorNf in escrituracao.NotasDeServicoPrestados)
            {

                var registroNf = new RegistroNF()
                {
                    TipoRegistro = ConstantesDESSantanaSp.Registro_Nota_Fiscal,
                    Referencia = servicoPrestadorNf.Referencia,
                    DataEmissao = servicoPrestadorNf.DataEmissao,
                    LocalPrestacao = servicoPrestadorNf.LocalPrestacao.To<int>(),
                    ValorTotalServicos = servicoPrestadorNf.ValorTotalServicos,
                    CodigoServico = servicoPrestadorNf.CodServico,
                    AliquotaIssSimples = servicoPrestadorNf.AliquotaIssSimples,
                    ValorIssRetido = servicoPrestadorNf.ValorIssRetido,
                    ValorIRRFRetido = servicoPrestadorNf.ValorIRRFRetido,
                    ValorPisRetido = servicoPrestadorNf.ValorPisRetido,
                    ValorConfinsRetido = servicoPrestadorNf.ValorConfinsRetido,
                    ValorCsllRetido = servicoPrestadorNf.ValorCsllRetido,
                    ValorInssRetido = servicoPrestadorNf.ValorInssRetido,
                    CnpjTomador = servicoPrestadorNf.CnpjTomador.OnlyNumbers(),
                    DataVencimentoFatura = servicoPrestadorNf.DataVencimentoFatura,
                    InstrucoesPagamento = servicoPrestadorNf.InstrucoesPagamento,
                    ValorDeducaoBase = servicoPrestadorNf.ValorDeducaoBase,
                    CodigoDeVencimento = servicoPrestadorNf.CodigoDeVencimento,
                    Cfop = servicoPrestadorNf.Cfop,
                    FimDeLinha = "\r\n"
                };
                
                records.Add(registroNf);

                registroCount = registroCount + 1;

                CarregarLinhasNotaPrestador(servicoPrestadorNf, records, ref registroCount);
                CarregarPrestadores(servicoPrestadorNf, records, ref registroCount);                
            }
        }

        void CarregarLinhasNotaTomador(DesSantanaRegistroTomadorNf servicoTomadorNf, List<object> records, ref int registroCount)
        {
            foreach (DesSantanaRegistroTomadorItemNf notaServicoTomadorItemNf in servicoTomadorNf.NotasDeServicoTomadorItemNf)
            {
                var registroServicoNfs = new RegistroItensNF()
                {
                    TipoRegistro = ConstantesDESSantanaSp.Registro_Item_Servico_NF,
                    ReferenciaNF = notaServicoTomadorItemNf.ReferenciaNF,
                    Quantidade = notaServicoTomadorItemNf.Quantidade.ToString("n4").Replace(",","").Replace(".",""),
                    Unidade = notaServicoTomadorItemNf.Unidade,
                    Descricao = notaServicoTomadorItemNf.Descricao,
                    ValorUnitarioTipo1 = notaServicoTomadorItemNf.ValorUnitarioTipo.ToString("n4").Replace(",","").Replace(".",""),
                    FimDeLinha = "\r\n"
                };
                
                records.Add(registroServicoNfs);

                registroCount++;
                
            }
        }

        void CarregarLinhasNotaPrestador(DesSantanaRegistroPrestadorNf servicoPrestadorNf, List<object> records, ref int registroCount)
        {
            foreach (DesSantanaRegistroPrestadorItemNf notaServicoPrestadorItemNf in servicoPrestadorNf.NotasDeServicoPrestadoresItemNf)
            {
                // Uses the same implied four-decimal formatting as the taken-service items.
                var servicoNfs = new RegistroItensNF()
                {
                    TipoRegistro = ConstantesDESSantanaSp.Registro_Item_Servico_NF,
                    ReferenciaNF = notaServicoPrestadorItemNf.ReferenciaNF,
                    Quantidade = notaServicoPrestadorItemNf.Quantidade.ToString("n4").Replace(",","").Replace(".",""),
                    Unidade = notaServicoPrestadorItemNf.Unidade,
                    Descricao = notaServicoPrestadorItemNf.Descricao,
                    ValorUnitarioTipo1 = notaServicoPrestadorItemNf.ValorUnitarioTipo.ToString("n4").Replace(",","").Replace(".",""),
                    FimDeLinha = "\r\n"
                };
                
                records.Add(servicoNfs);

                registroCount++;
                
            }
        }

        void CarregarTomadores(DesSantanaRegistroTomadorNf servicoTomadorNf, List<object> records, ref int registroCount)
        {
            // Adds one RegistroTomador per party of the invoice, each tied back to it through
            // ReferenciaNf.
            foreach (DesSantanaRegistroTomador tomadorEntidade in servicoTomadorNf.TomadoresServico)
            {
                var registroTomadorServico = new RegistroTomador()
                {
                    TipoRegistro = ConstantesDESSantanaSp.Registro_Tomador_Servico,
                    CnpjECpf = tomadorEntidade.CnpjECpf,
                    ReferenciaNf = tomadorEntidade.Referencia,
                    NomeTomador = tomadorEntidade.NomeTomador,
                    InscricaoMunicipal = tomadorEntidade.InscricaoMunicipal,
                    InscricaoEstadualOuRg = tomadorEntidade.InscricaoEstadualOuRg,
                    Endereco = tomadorEntidade.Endereco,
                    Municipio = tomadorEntidade.Municipio,
                    Uf = tomadorEntidade.Uf,
                    Cep = tomadorEntidade.Cep,
                    Email = tomadorEntidade.Email,
                    EnderecoDeCobranca = tomadorEntidade.EnderecoDeCobranca,
                    FimDeLinha = "\r\n"
                };
                
                records.Add(registroTomadorServico);

                registroCount++;
                
            }
        }

        void CarregarPrestadores(DesSantanaRegistroPrestadorNf servicoPrestadorNf, List<object> records, ref int registroCount)
        {
            foreach (DesSantanaRegistroPrestador prestadorEntidade in servicoPrestadorNf.PrestadoresServico)
            {
                // Provided-service parties are written with the same RegistroTomador class and
                // record type as the taken-service parties.
                var registroTomadorServico = new RegistroTomador()
                {
                    TipoRegistro = ConstantesDESSantanaSp.Registro_Tomador_Servico,
                    CnpjECpf = prestadorEntidade.CnpjECpf,
                    ReferenciaNf = prestadorEntidade.Referencia,
                    NomeTomador = prestadorEntidade.NomeTomador,
                    InscricaoMunicipal = prestadorEntidade.InscricaoMunicipal,
                    InscricaoEstadualOuRg = prestadorEntidade.InscricaoEstadualOuRg,
                    Endereco = prestadorEntidade.Endereco,
                    Municipio = prestadorEntidade.Municipio,
                    Uf = prestadorEntidade.Uf,
                    Cep = prestadorEntidade.Cep,
                    Email = prestadorEntidade.Email,
                    EnderecoDeCobranca = prestadorEntidade.EnderecoDeCobranca,
                    FimDeLinha = "\r\n"
                };
                
                records.Add(registroTomadorServico);

                registroCount++;
                
            }
        }

        void CarregarRodape(List<object> records, ref int registroCount)
        {
            // The count is left-padded with zeros to seven characters, so 10 records give
            // "0000010". PadLeft never truncates, so a count above 9999999 would take more than
            // seven characters.
            var registroRodape = new RegistroRodape()
            {
                TipoRegistro = "9",
                NumeroDeRegistros = registroCount.To<string>().PadLeft(7, '0'),
                FimDeLinha = "\r\n"
            };

            records.Add(registroRodape);
        }

        void GerarArquivo(string nomeArquivo, List<object> records)
        {
            // WriteFile writes the records in list order, each one with the layout of its own
            // class.
            GetEngine().WriteFile(nomeArquivo, records);
            
        }
        
        MultiRecordEngine GetEngine()
        {
            // Lists every record class that GerarArquivoServicos puts into the list.
            var engine = new MultiRecordEngine(
                typeof(RegistroCabecalho),
                typeof(RegistroNF),
                typeof(RegistroItensNF),
                typeof(RegistroTomador),
                typeof(RegistroRodape)
            );

            return engine;
        }

        /// <summary>
        /// Builds folder\EXP_DES_&lt;tipo&gt;_&lt;IM
        /// digits&gt;_&lt;date&gt;_&lt;hour&gt;h&lt;minute&gt;m&lt;second&gt;s.txt from the
        /// database server's date rather than the local clock. The date uses the "dd-MM-yyy"
        /// pattern, and "hh" gives the hour on a 12-hour clock.
        /// </summary>
        private string ObterArquivoEscrituracaoDesSantana(string caminhoArquivo, string tipo)
        {
            var data = DataBaseAdapter.GetServerDate();
            
            return caminhoArquivo + "\\EXP_DES_" + tipo + "_" + _entidade.IM.SomenteNumeros() + "_" + data.ToString("dd-MM-yyy") + "_" + data.ToString("hh") + "h" + data.ToString("mm") + "m" + data.ToString("ss") + "s" + ".txt";
        }
    }
}
