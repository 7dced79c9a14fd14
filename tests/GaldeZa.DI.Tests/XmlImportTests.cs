/*
 * Tests that the NF-e import wrappers expose item, tax and payment data correctly. A sample
 * processed NF-e 4.00 document is parsed, and each det element is deserialized into the generated
 * schema type and wrapped as an IXmlDet. The tests then check values, how CSOSN codes map to ICMS
 * CST strings, and the defaults when a group is missing. The payment test builds 4.00 and 3.10
 * payment objects by hand and checks that both give the same codes. Itens rebuilds the items on
 * every call, so no state is shared between tests.
 */
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe400;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe400.Xsd400;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe310;
using Xsd310 = GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe310.Xsd310;
using Xunit;

namespace GaldeZa.DI.Tests
{
    public class XmlImportTests
    {
        /// <summary>
        /// The sample has three items. Item 1 is under the normal regime, with every tax group and
        /// a lot record. Item 2 is under Simples with CSOSN 500 and retained ST, PIS not taxed, and
        /// no IPI, COFINS or indEscala. Item 3 carries only an ICMS group with CSOSN 103.
        /// </summary>
        private const string NFe = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<nfeProc versao=""4.00"" xmlns=""http://www.portalfiscal.inf.br/nfe"">
 <NFe><infNFe versao=""4.00"" Id=""NFe35260112345678000195550010000001231000001234"">
  <ide><cUF>35</cUF><mod>55</mod><serie>1</serie><nNF>123</nNF></ide>
  <det nItem=""1"">
   <prod><cProd>A1</cProd><cEAN>SEM GTIN</cEAN><xProd>Parafuso</xProd><NCM>73181500</NCM><indEscala>N</indEscala><CFOP>5102</CFOP>
    <uCom>UN</uCom><qCom>10.0000</qCom><vUnCom>12.5000000000</vUnCom><vProd>125.00</vProd><uTrib>UN</uTrib><qTrib>10.0000</qTrib>
    <vUnTrib>12.50</vUnTrib><vDesc>5.00</vDesc><indTot>1</indTot><xPed>PED-9</xPed>
    <rastro><nLote>L01</nLote><qLote>10.000</qLote><dFab>2026-01-05</dFab><dVal>2027-01-05</dVal></rastro></prod>
   <imposto>
    <ICMS><ICMS00><orig>0</orig><CST>00</CST><modBC>3</modBC><vBC>120.00</vBC><pICMS>18.00</pICMS><vICMS>21.60</vICMS></ICMS00></ICMS>
    <IPI><cEnq>999</cEnq><IPITrib><CST>50</CST><vBC>120.00</vBC><pIPI>5.00</pIPI><vIPI>6.00</vIPI></IPITrib></IPI>
    <PIS><PISAliq><CST>01</CST><vBC>120.00</vBC><pPIS>1.65</pPIS><vPIS>1.98</vPIS></PISAliq></PIS>
    <COFINS><COFINSAliq><CST>01</CST><vBC>120.00</vBC><pCOFINS>7.60</pCOFINS><vCOFINS>9.12</vCOFINS></COFINSAliq></COFINS>
   </imposto>
  </det>
  <det nItem=""2"">
   <prod><cProd>B2</cProd><xProd>Arruela</xProd><NCM>73182200</NCM><CFOP>5405</CFOP><uCom>CX</uCom><qCom>2</qCom><vUnCom>3.00</vUnCom><vProd>6.00</vProd></prod>
   <imposto>
    <ICMS><ICMSSN500><orig>2</orig><CSOSN>500</CSOSN><vBCSTRet>6.00</vBCSTRet><vICMSSTRet>1.08</vICMSSTRet></ICMSSN500></ICMS>
    <PIS><PISNT><CST>06</CST></PISNT></PIS>
   </imposto>
  </det>
  <det nItem=""3"">
   <prod><cProd>C3</cProd><xProd>Porca</xProd><CFOP>5102</CFOP><vProd>1.00</vProd></prod>
   <imposto><ICMS><ICMSSN102><orig>1</orig><CSOSN>103</CSOSN></ICMSSN102></ICMS></imposto>
  </det>
 </infNFe></NFe>
</nfeProc>";

        /// <summary>
        /// Returns the items in document order, so index 0 to 2 match nItem 1 to 3.
        /// </summary>
        private static IXmlDet[] Itens()
        {
            var doc = new XmlDocument();
            doc.LoadXml(NFe);
            var ns = new XmlNamespaceManager(doc.NameTable);
            // The document uses a default namespace with no prefix, and XPath only matches
            // namespaced names through a bound prefix, so the prefix "n" is mapped here.
            ns.AddNamespace("n", Xsd400.Namespace);
            // The root override lets a det node, which is normally nested, be deserialized on its
            // own as the root element.
            var serializer = new XmlSerializer(typeof(TNFeInfNFeDet), new XmlRootAttribute("det") { Namespace = Xsd400.Namespace });
            return doc.SelectNodes("//n:det", ns).Cast<XmlNode>()
                .Select(n => (TNFeInfNFeDet)serializer.Deserialize(new XmlNodeReader(n)))
                .Select(d => (IXmlDet)new Nfe400DetXml(d)).ToArray();
        }

        [Fact]
        public void ItemDaNFe400TrazValoresEImpostos()
        {
            var item = Itens()[0];

            Assert.Equal("A1", item.cProd);
            Assert.Equal("73181500", item.NCM);
            Assert.Equal("N", item.indEscala);
            Assert.Equal(10m, item.qCom);
            Assert.Equal(125m, item.vProd);
            Assert.Equal(5m, item.vDesc);
            Assert.Equal("L01", item.InfRastro.Single().nLote);
            // Item 1 has no medicine group, and Med is expected to be an empty collection rather
            // than null.
            Assert.Empty(item.Med);

            var imposto = item.Imposto;
            // Expected form is origin, dot, CST: orig 0 and CST 00 give "0.00".
            Assert.Equal("0.00", imposto.CstForIcms);
            Assert.Equal(120m, imposto.TaxForIcms.BaseSum);
            Assert.Equal(18m, imposto.TaxForIcms.TaxRate);
            // 18% of the 120.00 base is 21.60, matching the vICMS value.
            Assert.Equal(21.60m, imposto.TaxForIcms.TaxSum);
            Assert.Equal("50", imposto.CstForIpi);
            // 5% of 120.00 is the 6.00 IPI.
            Assert.Equal(6m, imposto.TaxForIpi.TaxSum);
            Assert.Equal("01", imposto.CstForPis);
            Assert.Equal(1.98m, imposto.TaxForPis.TaxSum);
            Assert.Equal("01", imposto.CstForCofins);
            Assert.Equal(9.12m, imposto.TaxForCofins.TaxSum);
        }

        [Fact]
        public void CsosnDoSimplesViraCstDoIcms()
        {
            var itens = Itens();

            // 500 (ST cobrada antes) é o CST 60, com a ST retida; 103 (isento) é o 41
            Assert.Equal("2.60", itens[1].Imposto.CstForIcms);
            Assert.Equal(1.08m, itens[1].Imposto.TaxForIcmsSt.TaxSum);
            Assert.Equal("1.41", itens[2].Imposto.CstForIcms);
        }

        [Fact]
        public void GrupoAusenteDeixaImpostoZeradoESemCst()
        {
            var itens = Itens();

            // Item 2 has no IPI group. Its CST is expected to be null, while the tax object still
            // exists with a zero sum.
            Assert.Null(itens[1].Imposto.CstForIpi);
            Assert.Equal(0m, itens[1].Imposto.TaxForIpi.TaxSum);
            // The PISNT group carries a CST but no values, so the sum stays zero.
            Assert.Equal("06", itens[1].Imposto.CstForPis);
            Assert.Equal(0m, itens[1].Imposto.TaxForPis.TaxSum);
            Assert.Null(itens[1].Imposto.CstForCofins);
            Assert.Null(itens[2].Imposto.CstForPis);
            // No IBS/CBS group exists in the sample, yet TaxForCbs is still expected to be a
            // non-null zero.
            Assert.Equal(0m, itens[2].Imposto.TaxForCbs.TaxSum);
            Assert.Null(itens[2].Imposto.Cclasstrib);
            // A missing indEscala is expected as an empty string, unlike the missing CSTs, which
            // are null.
            Assert.Equal(string.Empty, itens[1].indEscala);
        }
        [Fact]
        public void PagamentoDosDoisLeiautesDaOMesmoCodigoDeMeioEBandeira()
        {
            // Layout 4.00 stores codes as strings, while 3.10 uses enum members such as Item03.
            // Both are expected to give tPag 3 and brand 1, and vPag "131.00" is expected to parse
            // to 131.
            var pag400 = new Nfe400PagXml(new TNFeInfNFePagDetPag { tPag = "03", vPag = "131.00", card = new TNFeInfNFePagDetPagCard { tBand = "01" } });
            var pag310 = new Nfe310PagXml(new Xsd310.TNFeInfNFePag { tPag = Xsd310.TNFeInfNFePagTPag.Item03, vPag = "131.00", card = new Xsd310.TNFeInfNFePagCard { tBand = Xsd310.TNFeInfNFePagCardTBand.Item01 } });
            // A payment without a card group is expected to report brand 0.
            var semCartao = new Nfe400PagXml(new TNFeInfNFePagDetPag { tPag = "01", vPag = "10.00" });

            Assert.Equal(3, pag400.TipoPag);
            Assert.Equal(1, pag400.BandCartao);
            Assert.Equal(131m, pag400.ValorPag);
            Assert.Equal(pag400.TipoPag, pag310.TipoPag);
            Assert.Equal(pag400.BandCartao, pag310.BandCartao);
            Assert.Equal(0, semCartao.BandCartao);
        }
    }
}
