/*
 * Builds the DOT-ES import XML. ObterXmlDotEs fills a single IMPORTAR_DOTS declaration from the
 * declaration header, the QuadroA and QuadroBCD totals and the detail rows. It then serializes the
 * declaration with XmlSerializer and strips the XML declaration and root attributes. Escrever
 * saves the resulting text to a timestamped file in a given folder. ObterDetalhamentos maps each
 * Detalhamento, drops rows with municipality code 0, pads each detail code with zero-valued rows
 * for the cities in ConstantesDotES.Cidades it lacks, and sorts the rows by detail code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using GaldeZa.DI.DotES.Dominio.Auxiliares;
using GaldeZa.DI.DotES.Dominio.Configuracoes;
using GaldeZa.DI.DotES.Dominio.Detalhamento;
using GaldeZa.DI.DotES.Dominio.Quadros;
using TaxOne.Tipos;

namespace GaldeZa.DI.DotES.Arquivo
{
    public class GeradorXMLDotEs
    {
        public static string ObterXmlDotEs(DeclaracaoDotES declaracaoDotES, QuadroA quadroA, QuadroBCD quadroBCD, string ie)
        {
            IMPORTAR_DOTS arquivoImportarDotEs = new IMPORTAR_DOTS
            {
                DECLARACAO = new[]
                {
                    new IMPORTAR_DOTSDECLARACAO
                    {
                        // The state registration is stripped of symbols and then shaped by the
                        // mask, where each '#' takes one character. The dates become eight-digit
                        // yyyyMMdd numbers, so later dates give larger values.
                        NUM_INSCEST = ie.NoSimbols().Mask("###.###.##-#", '#'),
                        DATA_INICIO_DECLARACAO = uint.Parse(declaracaoDotES.DataInicial.ToString("yyyyMMdd")),
                        DATA_FIM_DECLARACAO = uint.Parse(declaracaoDotES.DataFinal.ToString("yyyyMMdd")),
                        CODG_MUNICIPIO = declaracaoDotES.Municipio.To<ushort>(),
                        CODG_APRESENTACAO = declaracaoDotES.Apresentacao.To<byte>(),
                        VALR_ESTOQUE_INICIAL = quadroA.EstoqueInicial,
                        VALR_COMPRA_DEVOL_TRANSF = quadroA.ComprasTransferenciasDevolucoesDoEstado,
                        VALR_PROD_RURAL_PROPRIA = quadroA.EntradaProducaoRuralPropria,
                        VALR_AQZ_PESSOA_FISICA = quadroA.ComprasPFouNaoContribuinteIcmsEstado,
                        VALR_COMPRA_FORA_EST = quadroA.ComprasTransferenciasDevolucoesOutrosEstados,
                        VALR_COMPRA_EXTERIOR = quadroA.ComprasTransferenciasDevolucoesExterior,
                        VALR_VENDA_DEVOLUCAO = quadroA.VendasTransferenciasDevolucoesInternas,
                        VALR_VENDA_FORA_ESTADO = quadroA.VendasTransferenciasDevolucoesOutrosEstados,
                        VALR_VENDA_EXTERIOR = quadroA.VendasExterior,
                        VALR_ESTOQUE_FINAL = quadroA.EstoqueFinal,
                        VALR_TRANSPORTE = quadroBCD.Transporte,
                        VALR_COMUNICACAO = quadroBCD.Comunicacao,
                        VALR_ENERGIA_ELETRICA = quadroBCD.EnergiaEletrica,
                        VALR_EXTRACAO_PETROLEO = quadroBCD.ExtracaoPetroleo,
                        VALR_AGUA = quadroBCD.DistribuicaoAguaCanalizada,
                        VALR_OUTRAS_ATIVIDADES = quadroBCD.OutrasAtividades,
                        VALR_OUTROS_SER_TRANS = quadroBCD.Outros,
                        MEMO_OBS = quadroBCD.InformacoesComplementares,
                        DETALHAMENTOS = ObterDetalhamentos(declaracaoDotES)
                    }
                }
            };

            XmlSerializer xml = new XmlSerializer(typeof(IMPORTAR_DOTS));
            using (StringWriter stringwriter = new StringWriter())
            {
                xml.Serialize(stringwriter, arquivoImportarDotEs);
                // The text is re-parsed into an XDocument so the declaration and the root
                // attributes can be removed before it is returned.
                XDocument doc = XDocument.Parse(stringwriter.ToString());
                doc.Declaration = null;
                // Removes every attribute on the root element, including the xsi and xsd namespace
                // declarations that XmlSerializer writes there.
                doc.Root.Attributes().Remove();
                return doc.ToString();
            }
        }

        public static void Escrever(string xml, string path)
        {
            // The name holds seconds, day, month and year but no hour or minute. Two writes on the
            // same day at the same seconds value get the same name, and this StreamWriter
            // constructor overwrites an existing file.
            using (StreamWriter outputFile = new StreamWriter(Path.Combine(path, $"arquivo_dot_es_{DateTime.Now:ss_dd_MM_yyyy}.xml")))
            {
                outputFile.Write(xml);
            }
        }

        private static IMPORTAR_DOTSDECLARACAODETALHAMENTO[] ObterDetalhamentos(DeclaracaoDotES declaracaoDotES)
        {
            List<IMPORTAR_DOTSDECLARACAODETALHAMENTO> detalhamentos = new List<IMPORTAR_DOTSDECLARACAODETALHAMENTO>();

            foreach (Detalhamento detalhamento in declaracaoDotES.Detalhamentos)
            {
                // Code 1 carries two amounts, generation in the first value and distribution in
                // the second; every other code puts Valor in the first value and zero in the
                // second.
                bool tipoImportacao = detalhamento.CodDetalhamento == 1;
                detalhamentos.Add(new IMPORTAR_DOTSDECLARACAODETALHAMENTO
                {
                    CODG_MUNICIPIO = detalhamento.CodMunicipio.To<ushort>(),
                    CODG_DETALHAMENTO = detalhamento.CodDetalhamento.To<byte>(),
                    VALR_DETALHADO_1 = tipoImportacao ? detalhamento.ValorGeracao : detalhamento.Valor,
                    VALR_DETALHADO_2 = tipoImportacao ? detalhamento.ValorDistribuicao : decimal.Zero
                });
            }

            // Runs after the conversion to ushort, so a Detalhamento whose municipality converts
            // to 0 is dropped before padding.
            detalhamentos.RemoveAll(x => x.CODG_MUNICIPIO == 0);

            AdicionarCidadesSemValorDetalhamento(detalhamentos);
            
            // OrderBy is stable, so within one detail code the mapped rows stay ahead of the
            // zero-valued rows added by the padding step.
            return detalhamentos.OrderBy(x => x.CODG_DETALHAMENTO).ToArray();
        }

        /// <summary>
        /// Example: if Cidades holds keys 10, 20 and 30 and detail code 2 has rows for city 10
        /// only, rows for 20 and 30 are appended under code 2 with both values zero. A code with no
        /// rows forms no group and gets no padding. Rows for cities outside Cidades are left in
        /// place.
        /// </summary>
        private static void AdicionarCidadesSemValorDetalhamento(List<IMPORTAR_DOTSDECLARACAODETALHAMENTO> detalhamentos)
        {
            List<int> cidades = ConstantesDotES.Cidades.Keys.ToList();

            // GroupBy builds all groups when the loop first enumerates them, so rows added inside
            // the loop are not regrouped and do not disturb the iteration.
            var detalhamentosAgrupados = detalhamentos.GroupBy(x => x.CODG_DETALHAMENTO);

            foreach (var detalhamentosAgrupado in detalhamentosAgrupados)
            {
                // Except yields each missing city once, even if a city code repeats within the
                // group.
                var cidadesFaltantes = cidades.Except(detalhamentosAgrupado.Select(x => x.CODG_MUNICIPIO.To<int>()));
                foreach (int cidadeId in cidadesFaltantes)
                {
                    var detalhamento = new IMPORTAR_DOTSDECLARACAODETALHAMENTO
                    {
                        CODG_MUNICIPIO = cidadeId.To<ushort>(),
                        CODG_DETALHAMENTO = detalhamentosAgrupado.Key,
                        VALR_DETALHADO_1 = decimal.Zero,
                        VALR_DETALHADO_2 = decimal.Zero
                    };

                    detalhamentos.Add(detalhamento);
                }
            }
        }
    }
}
