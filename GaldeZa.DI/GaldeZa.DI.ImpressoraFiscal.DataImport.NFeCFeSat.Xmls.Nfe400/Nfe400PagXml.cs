/*
 * Maps one payment detail of an NFe 4.00 invoice to IXmlPag. Payment type and card brand codes
 * become ints, with a fallback to the None members when data is missing.
 */
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe400.Xsd400;
using TaxOne.Tipos;
using System;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe400
{
    public class Nfe400PagXml : IXmlPag
    {
        private readonly TNFeInfNFePagDetPag _pag;

        public Nfe400PagXml(TNFeInfNFePagDetPag pag)
        {
            this._pag = pag;
        }

        public int TipoPag
        {
            get => _pag == null ? MovEcfTipoPagamentoEnum.None.To<int>() : Convert.ToInt16(_pag.tPag);
            set { }
        }

        public decimal ValorPag
        {
            get => _pag.vPag.ParseDecimalXml();
            set { }
        }

        public int BandCartao
        {
            // A null payment and a payment without card data both yield the None brand.
            get => _pag?.card == null ? MovEcfBandCartaoPagamentoEnum.None.To<int>() : Convert.ToInt16(_pag.card.tBand);
            set { }
        }
    }
}
